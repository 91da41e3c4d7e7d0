/*
 * Draws a self-painting Windows Forms chart frame: title, both axes, horizontal grid lines, Y-axis
 * value labels and a centred legend for the series in SeriesCollection, leaving the data itself to
 * derived controls. OnPaint reserves TitleHeight pixels at the top only when the title is shown,
 * then lays everything out inside InnerPadding, widening its left edge to fit the largest Y label.
 * GetHighestValue and GetHighestItemCount give derived classes the vertical scale and the
 * horizontal slot count. The collection is given the control itself when it is built.
 * UpdateXAxisLabels has to be called to fit the label list to the first series' length.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// Derived controls draw their data after calling base.OnPaint, so the frame painted here sits
    /// underneath the plotted series.
    /// </summary>
    public class BaseGraph : Control, IGraph
    {
        #region FIELDS
        /// <summary>
        /// Created once in the constructor with this control as its argument, and never replaced,
        /// so the designer and callers always edit the same collection.
        /// </summary>
        private readonly SeriesCollection seriesCollection;
        /// <summary>
        /// Padding order is left, top, right, bottom; the 60-pixel bottom band holds the X labels,
        /// the X-axis title and the legend. OnPaint can raise Left but never lowers it.
        /// </summary>
        private Padding innerPadding = new Padding(40, 20, 40, 60);
        /// <summary>
        /// Position i holds the label for item i of the series; UpdateXAxisLabels pads or trims it
        /// to the first series' item count.
        /// </summary>
        private List<string> xAxisLabels = new List<string>();
        private string title = string.Empty,
                       xAxisTitle = string.Empty,
                       yAxisTitle = string.Empty,
                       yAxisUnit = string.Empty;
        private bool showTitle = true,
                     showYAxisLabel = true,
                     showValueLabel = false,
                     showXAxisLables = true,
                     showTickMark = true,
                     showLegends = true,
                     showXAxisTitle = true,
                     showYAxisTitle = true,
                     showGridLine = true,
                     highlightValue = false;
        /// <summary>
        /// Legend gap and square size are in pixels and feed both the legend width estimate and the
        /// drawing loop in OnPaint, so the two stay in step.
        /// </summary>
        protected readonly int LegendGap = 20;
        protected readonly int LegendSize = 16;
        /// <summary>
        /// Fixed at 30 pixels whether or not the title is visible; only the base OnPaint checks
        /// ShowTitle before reserving it.
        /// </summary>
        private readonly int titleHeight = 30;
        #endregion
        #region CONSTRUCTOR
        public BaseGraph()
        {
            // UserPaint makes the control draw itself, AllPaintingInWmPaint skips the separate
            // background erase and DoubleBuffer draws off screen, which together stop flicker on
            // every Invalidate.
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            base.UpdateStyles();
            this.seriesCollection = new SeriesCollection(this);
        }
        #endregion
        #region PROPERTIES
        /// <summary>
        /// Content makes the designer write out the series inside the collection rather than try to
        /// assign the read-only property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        public SeriesCollection SeriesCollection
        {
            get { return this.seriesCollection; }
        }
        [DefaultValue(typeof(Padding), "40, 20, 40, 60")]
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        public Padding InnerPadding
        {
            get { return this.innerPadding; }
            // Setting the property replaces the whole Padding; OnPaint later changes Left on the
            // field directly, because Padding is a struct and the getter returns a copy.
            set { this.innerPadding = value; this.Invalidate(); }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        public string Title
        {
            get { return this.title; }
            set
            {
                this.title = value;
                this.Invalidate();
            }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        public string XAxisTitle
        {
            get { return this.xAxisTitle; }
            set
            {
                this.xAxisTitle = value;
                this.Invalidate();
            }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        public string YAxisTitle
        {
            get { return this.yAxisTitle; }
            set
            {
                this.yAxisTitle = value;
                this.Invalidate();
            }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        public string YAxisUnit
        {
            get { return this.yAxisUnit; }
            set
            {
                this.yAxisUnit = value;
                this.Invalidate();
            }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowTitle
        {
            get { return this.showTitle; }
            set
            {
                // Unlike the string setters, the boolean setters repaint only when the value
                // really changes.
                if (this.showTitle != value)
                {
                    this.showTitle = value;
                    this.Invalidate();
                }
            }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowYAxisLabel
        {
            get { return this.showYAxisLabel; }
            set
            {
                if (this.showYAxisLabel != value)
                {
                    this.showYAxisLabel = value;
                    this.Invalidate();
                }
            }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool ShowValueLabel
        {
            get { return this.showValueLabel; }
            set
            {
                if (this.showValueLabel != value)
                {
                    this.showValueLabel = value;
                    this.Invalidate();
                }
            }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool HighlightValue
        {
            get { return this.highlightValue; }
            set
            {
                if (this.highlightValue != value)
                {
                    this.highlightValue = value;
                    this.Invalidate();
                }
            }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowTickMark
        {
            get { return this.showTickMark; }
            set
            {
                if (this.showTickMark != value)
                {
                    this.showTickMark = value;
                    this.Invalidate();
                }
            }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowXAxisLables
        {
            get { return this.showXAxisLables; }
            set
            {
                if (this.showXAxisLables != value)
                {
                    this.showXAxisLables = value;
                    this.Invalidate();
                }
            }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowLegends
        {
            get { return this.showLegends; }
            set
            {
                if (this.showLegends != value)
                {
                    this.showLegends = value;
                    this.Invalidate();
                }
            }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowXAxisTitle
        {
            get { return this.showXAxisTitle; }
            set
            {
                if (this.showXAxisTitle != value)
                {
                    this.showXAxisTitle = value;
                    this.Invalidate();
                }
            }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowYAxisTitle
        {
            get { return this.showYAxisTitle; }
            set
            {
                if (this.showYAxisTitle != value)
                {
                    this.showYAxisTitle = value;
                    this.Invalidate();
                }
            }
        }
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowGridLine
        {
            get { return this.showGridLine; }
            set
            {
                if (this.showGridLine != value)
                {
                    this.showGridLine = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// There is no setter, so callers fill the returned list in place; UpdateXAxisLabels swaps
        /// in a new list instance, so a reference taken before that call then points at the old,
        /// emptied list.
        /// </summary>
        [Browsable(false)]
        public List<string> XAxisLabels
        {
            get { return this.xAxisLabels; }
        }
        /// <summary>
        /// Derived classes subtract this from the height even when the title is hidden.
        /// </summary>
        [Browsable(false)]
        protected int TitleHeight
        {
            get { return this.titleHeight; }
        }
        #endregion
        #region FUNCTIONS
        /// <summary>
        /// Makes the label list exactly as long as the first series' item list, keeping existing
        /// labels by position; with no series it empties the list.
        /// </summary>
        public void UpdateXAxisLabels()
        {
            if (this.seriesCollection.Count > 0)
            {
                List<string> labels = new List<string>();
                // Enough labels: copy just the first Items.Count of them, dropping the rest.
                if (this.xAxisLabels.Count >= this.seriesCollection[0].Items.Count)
                {
                    for (int i = 0; i < this.seriesCollection[0].Items.Count; i++) { labels.Add(this.xAxisLabels[i]); }
                }
                else
                {
                    // Too few labels: for 3 labels and 5 items, the result is the 3 labels
                    // followed by 2 empty strings, so indexing by item position stays in range.
                    for (int i = 0; i < this.seriesCollection[0].Items.Count; i++)
                    {
                        if (i < this.xAxisLabels.Count) { labels.Add(this.xAxisLabels[i]); }
                        else { labels.Add(string.Empty); }
                    }
                }
                // The old list is emptied before the field takes the new one.
                this.xAxisLabels.Clear();
                this.xAxisLabels = labels;
            }
            else { this.xAxisLabels.Clear(); }
        }

        /// <summary>
        /// Every layout value in OnPaint comes from Width and Height, so a resize needs a full
        /// repaint.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Stays 0 when the title is hidden, so the plot moves up by the full TitleHeight.
            int adjustHeight = 0;
            if (this.showTitle)
            {
                adjustHeight = this.TitleHeight;
                using (Font titleFont = new Font(this.Font.FontFamily, 12))
                    TextRenderer.DrawText(e.Graphics, this.title,
                         titleFont, new Rectangle(5, 0, this.ClientRectangle.Width, adjustHeight), this.ForeColor,
                         TextFormatFlags.VerticalCenter);
            }
            // The plot area is the client size minus the padding and the title band; it is
            // measured before Left is widened below, so a widening takes effect on the next paint.
            float graphWidth = this.Width - this.InnerPadding.Horizontal;
            float graphHeight = this.Height - this.InnerPadding.Vertical - adjustHeight;
            // The plot height is split into five bands: grid lines at steps 1 to 4 and Y labels at
            // steps 1 to 5 counted from the bottom.
            float incrementVertical = graphHeight / 5;

            if (this.SeriesCollection.Count > 0)
            {
                // Measures the scale maximum with thousands separators plus 8 pixels of margin,
                // raising Left when the label would not fit; Left only grows. The axes drawn next
                // start 3 pixels above the plot top and 3 pixels past its right edge.
                Size yAxisLabelSize = DrawingHelper.MeasureString(this.GetHighestValue().ToString("#,###"), this.Font);
                innerPadding.Left = ((yAxisLabelSize.Width + 8) > innerPadding.Left) ? yAxisLabelSize.Width + 8 : innerPadding.Left;
            }
            //Y Axis
            e.Graphics.DrawLine(Pens.DimGray,
                new PointF(this.InnerPadding.Left, this.InnerPadding.Top - 3 + adjustHeight),
                new PointF(this.InnerPadding.Left, this.InnerPadding.Top + adjustHeight + graphHeight));
            //X Axis
            e.Graphics.DrawLine(Pens.DimGray,
                new PointF(this.InnerPadding.Left, this.InnerPadding.Top + adjustHeight + graphHeight),
                new PointF(this.InnerPadding.Left + graphWidth + 3, this.InnerPadding.Top + adjustHeight + graphHeight));

            // The X-axis title sits just under the right end of the X axis, 3 pixels before the
            // plot's right edge.
            if (showXAxisTitle)
            {
                using (Font axisTitleFont = new Font(this.Font.FontFamily, 10))
                    TextRenderer.DrawText(e.Graphics, this.xAxisTitle,
                        axisTitleFont,
                        new Point(this.InnerPadding.Left + Convert.ToInt32(graphWidth) - 3, this.InnerPadding.Top + Convert.ToInt32(graphHeight) + 5 + adjustHeight),
                        this.ForeColor);
            }

            // The Y-axis title is placed halfway across the left padding and 25 pixels above the
            // plot top.
            if(showYAxisTitle)
            {
                using (Font axisTitleFont = new Font(this.Font.FontFamily, 10))
                    TextRenderer.DrawText(e.Graphics, this.yAxisTitle, axisTitleFont, new Point(this.InnerPadding.Left / 2, this.InnerPadding.Top - 25 + adjustHeight), this.ForeColor);
            }           

            if (this.ShowGridLine)
            {
                // Starts at 1 and stops at 4, because steps 0 and 5 would fall on the X axis and
                // on the plot top.
                for (int i = 1; i < 5; i++)
                {
                    //Y- Axis Major Line
                    e.Graphics.DrawLine(Pens.Gainsboro,
                        new PointF(this.InnerPadding.Left, this.InnerPadding.Top + adjustHeight + (incrementVertical * i)),
                        new PointF(this.InnerPadding.Left + graphWidth + 3, this.InnerPadding.Top + adjustHeight + (incrementVertical * i)));
                }
            }
            if (this.SeriesCollection.Count > 0)
            {
                int labelIndex = 0;
                double highestValue = this.GetHighestValue();
                if (this.ShowYAxisLabel)
                {
                    // The step is the scale maximum divided by five with integer division; for a
                    // maximum of 40 the labels read 8, 16, 24, 32 and 40, each with the unit
                    // appended.
                    int yLabel = Convert.ToInt32(highestValue) / 5;
                    labelIndex = 1;
                    for (; labelIndex < 6; labelIndex++)
                    {
                        // Each label is drawn at x = 10 and moved up half a font height so its
                        // text centres on its grid line.
                        TextRenderer.DrawText(e.Graphics, (yLabel * labelIndex).ToString("#,##0") + yAxisUnit, this.Font,
                                              new Point(10, Convert.ToInt32(this.InnerPadding.Top + adjustHeight + graphHeight - (incrementVertical * labelIndex) - (this.Font.Height / 2))),
                                              this.ForeColor);
                    }
                }
                //LEGEND
                if (this.ShowLegends)
                {
                    // Legend height is the whole bottom padding; only half of it is used to place
                    // the row.
                    Size legendSize = new Size(0, this.innerPadding.Bottom);
                    int titleWidthTotal = 0;
                    foreach (Series series in this.SeriesCollection) { titleWidthTotal += DrawingHelper.MeasureString(series.Title, this.Font).Width; }
                    // Width is every title's measured width plus, per series, one gap, one square
                    // and 3 pixels, plus a trailing gap; this matches how far the loop below
                    // advances.
                    legendSize.Width = titleWidthTotal + ((this.LegendSize + 3 + this.LegendGap) * this.SeriesCollection.Count) + this.LegendGap;
                    // Centres the row horizontally and puts its top half the bottom padding above
                    // the control's bottom edge.
                    Point legendLocation = new Point((this.Width / 2) - (legendSize.Width / 2), this.Height - (legendSize.Height / 2));
                    foreach (Series series in this.SeriesCollection)
                    {
                        // Each entry advances by a gap, draws the colour square, skips the square
                        // and 3 pixels, draws the title, then skips the title's width.
                        legendLocation.X += this.LegendGap;
                        using (SolidBrush brush = new SolidBrush(series.Color))
                        { e.Graphics.FillRectangle(brush, legendLocation.X, legendLocation.Y, this.LegendSize, this.LegendSize); }
                        Size legendText = DrawingHelper.MeasureString(series.Title, this.Font);
                        legendLocation.X += (this.LegendSize + 3);
                        TextRenderer.DrawText(e.Graphics, series.Title, this.Font, new Point(legendLocation.X, legendLocation.Y + (legendText.Height / 2)), this.ForeColor, TextFormatFlags.VerticalCenter);
                        legendLocation.X += legendText.Width;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the scale maximum: the largest item across all series, floored and rounded up to
        /// a multiple of ten, never below 1. For a peak of 37.6, floor gives 37 and the loop climbs
        /// to 40.
        /// </summary>
        protected double GetHighestValue()
        {
            if (this.seriesCollection.Count > 0)
            {
                // Starting at 0 means negative items never raise the maximum; with only zero or
                // negative items the result becomes 1.
                double highestValue = 0;
                foreach (Series set in this.seriesCollection) 
                {
                    foreach (double item in set.Items)
                    {
                        if (item > highestValue) { highestValue = item; }
                    }
                }
                highestValue = Math.Floor(highestValue);
                int val = Convert.ToInt32(highestValue);
                // Counts up one at a time until divisible by ten; a value already divisible, such
                // as 50, is kept.
                while (val % 10 != 0) { val++; }
                // Keeps the scale non-zero, since callers divide item values by it.
                if (val == 0) { val = 1; }
                highestValue = Convert.ToDouble(val);
                return highestValue;
            }
            else { return 1d; }
        }

        /// <summary>
        /// Returns the longest item count among the series, or 1 when there is no series, so
        /// callers can divide the plot width by it.
        /// </summary>
        protected int GetHighestItemCount()
        {
            if (this.seriesCollection.Count > 0)
            {
                int highestItemCount = 0;
                foreach (Series set in this.seriesCollection)
                {
                    if (set.Items.Count > highestItemCount) { highestItemCount = set.Items.Count; }
                }
                return highestItemCount;
            }
            else { return 1; }
        }

        /// <summary>
        /// Routes the IGraph Invalidate to the control's own Invalidate, requesting a repaint.
        /// </summary>
        void IGraph.Invalidate()
        {
            this.Invalidate();
        }
        #endregion
    }
}
