/*
 * Draws series data as a line or bar chart over the frame BaseGraph paints, and shows the value
 * under the mouse when per-point value labels are off. OnMouseMove turns the cursor's X position
 * into an item index in mouseOverIndex, using the step width of the current chart type, and
 * repaints. OnPaint lets the base class draw axes, grid and legend first, then calls DrawLineGraph
 * or DrawBarGraph. Both drawing methods scale each value against GetHighestValue and space items
 * by GetHighestItemCount. Each collects one popup rectangle per series for the hovered index, and
 * draws NO DATA when there is no series or no room.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    public class EnhancedGraph : BaseGraph
    {
        #region FIELDS
        /// <summary>
        /// Starts as Bar, matching the DefaultValue attribute on the property.
        /// </summary>
        private GraphType type = GraphType.Bar;
        /// <summary>
        /// -1 means no item is hovered; the drawing methods compare it against each item's
        /// position.
        /// </summary>
        private int mouseOverIndex = -1, mouseLocationY = 0; 
        #endregion
        #region CONSTRUCTOR
        public EnhancedGraph() : base()
        { }
        #endregion
        #region PROPERTIES
        [Category(@"Additional Appearance")]
        [Browsable(true)]
        [DefaultValue(typeof(GraphType), "Bar")]
        public GraphType GraphType
        {
            get { return this.type; }
            set
            {
                if (this.type != value)
                {
                    // Pie is turned into Bar before storing, so the field only ever holds the
                    // types this class can draw.
                    if (value.Equals(GraphType.Pie)) { value = GraphType.Bar; }
                    type = value;
                    this.Invalidate();
                }
            }
        } 
        #endregion
        #region FUNCTIONS
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Hover tracking runs only when value labels are off, because with ShowValueLabel
            // every value is already drawn.
            if (!this.ShowValueLabel)
            {
                // Uses the same plot size formulas as the drawing methods, so the hit area lines
                // up with what is drawn.
                float graphWidth = this.Width - this.InnerPadding.Horizontal;
                float graphHeight = this.Height - this.InnerPadding.Vertical - this.TitleHeight;
                //Get the graph rect
                Rectangle graphRect = new Rectangle(this.InnerPadding.Left, this.InnerPadding.Top + this.TitleHeight
                    , (int)graphWidth, (int)graphHeight);
                //Calculate the index
                if (graphRect.Contains(e.Location) && this.SeriesCollection.Count > 0)
                {
                    // Uses the longest series, the same count the drawing methods space items by.
                    int itemCount = this.GetHighestItemCount();
                    float increment = graphWidth;
                    switch (this.type)
                    {
                        case GraphType.Bar: increment = graphWidth / itemCount; break;
                        // The line chart spaces its points over itemCount - 1 gaps, as it draws them.
                        case GraphType.Line: increment = itemCount > 1 ? graphWidth / (itemCount - 1) : graphWidth; break;
                    }
                    // For example, a bar plot 400 pixels wide with 4 items gives steps of 100, so a
                    // mouse 250 pixels into the plot gives index 2. Line points sit on the step
                    // edges, so half a step is added to take the nearest point.
                    float offset = this.type == GraphType.Line && itemCount > 1 ? increment / 2 : 0;
                    // For a line plot 300 pixels wide with 4 items the step is 100 and the offset
                    // 50, so a mouse 140 pixels in gives (140 + 50) / 100 = 1, and 160 pixels in
                    // gives 2.
                    this.mouseOverIndex = (int)((e.Location.X - this.InnerPadding.Left + offset) / increment);
                    this.mouseLocationY = e.Location.Y;
                    this.Invalidate();
                }
                else
                {
                    // Repaints only when a popup was showing, so moving over the margins does not
                    // redraw on every event.
                    if (this.mouseOverIndex != -1)
                    {
                        this.mouseOverIndex = -1;
                        this.mouseLocationY = 0;
                        this.Invalidate();
                    }
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clears the index and repaints, so a popup already on screen goes.
            this.mouseOverIndex = -1;
            this.Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Resets the index without repainting; the next mouse move sets it and invalidates.
            this.mouseOverIndex = -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paint runs first so bars, lines and popups are drawn over the axes and grid
            // lines.
            base.OnPaint(e);
            switch (this.type)
            {
                case GraphType.Line: this.DrawLineGraph(e.Graphics); break;
                case GraphType.Bar: this.DrawBarGraph(e.Graphics); break;
            }
        }

        private void DrawLineGraph(Graphics graphics)
        {
            // The plot height always subtracts TitleHeight, matching the rectangle OnMouseMove
            // tests.
            float graphWidth = this.Width - this.InnerPadding.Horizontal;
            float graphHeight = this.Height - this.InnerPadding.Vertical - this.TitleHeight;

            // A control too small for any plot, or with no series, falls through to the NO DATA
            // text.
            if (graphWidth > 0 && graphHeight > 0 && this.SeriesCollection.Count > 0)
            {
                int itemCount = this.GetHighestItemCount();
                double highestValue = this.GetHighestValue();
                // Points sit on both plot edges, so n items share n - 1 gaps; 5 items over 400
                // pixels gives a step of 100. A single item uses the whole width and sits on the Y
                // axis.
                float increment = graphWidth / (itemCount > 1 ? (itemCount - 1) : 1);
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.SmoothingMode = SmoothingMode.AntiAlias;

                if (this.ShowTickMark)
                {
                    // Skips the first and last positions, which lie on the Y axis and at the X
                    // axis's right end.
                    for (int i = 1; i < itemCount - 1; i++)
                    {
                        //tick
                        PointF tickLoc = new PointF(
                            this.InnerPadding.Left + (increment * i), 0);
                        //Tick Mark
                        graphics.DrawLine(Pens.DimGray,
                            new PointF(tickLoc.X, this.InnerPadding.Top + this.TitleHeight + graphHeight),
                            new PointF(tickLoc.X, this.InnerPadding.Top + this.TitleHeight + graphHeight + 5)
                        );
                    }
                }

                if (this.ShowXAxisLables)
                {
                    // Each label box starts half a step left of its point and is one step wide, so
                    // the text lines up with the point above it.
                    for (int i = 0; i < itemCount; i++)
                    {
                        //tick text
                        Rectangle tickTextLoc = new Rectangle(
                            this.InnerPadding.Left + (int)(increment * (i - 0.5f)),
                            this.InnerPadding.Top + this.TitleHeight + (int)graphHeight + 5, (int)increment, 20);
                        //tick text
                        TextRenderer.DrawText(graphics, this.XAxisLabels[i], this.Font, tickTextLoc, this.ForeColor);
                    }
                }
                // Keyed by the popup rectangle; there is one hover index, so each series adds at
                // most one entry.
                Dictionary<Rectangle, double> valueLabels = new Dictionary<Rectangle, double>(this.SeriesCollection.Count);
                foreach (Series series in this.SeriesCollection)
                {
                    if (series.Items.Count > 0)
                    {
                        int i = 0;
                        PointF[] points = new PointF[series.Items.Count];
                        foreach (double item in series.Items)
                        {
                            //location of each item calculated with the ratio between the value and its height
                            PointF itemLoc = new PointF(
                                this.InnerPadding.Left + (increment * i),
                                this.InnerPadding.Top + this.TitleHeight + (float)(graphHeight - ((item / highestValue) * graphHeight)));
                            // Y is measured down from the plot top: with a scale of 40 and a plot
                            // 200 pixels high, an item of 10 lands 200 - 50 = 150 pixels below the
                            // top.
                            points[i++] = itemLoc;
                        }
                        if (series.FillArea)
                        {
                            //Fill
                            PointF[] fillingPoints = new PointF[series.Items.Count + 2];
                            // The fill polygon starts on the baseline at the left edge, runs
                            // through every point and returns to the baseline under the last
                            // point; both baseline corners sit 1 pixel inside so the fill leaves
                            // the axis lines visible.
                            fillingPoints[0] = new PointF(this.InnerPadding.Left + 1, this.InnerPadding.Top + this.TitleHeight + graphHeight - 1);
                            fillingPoints[series.Items.Count + 1] = new PointF(points[series.Items.Count - 1].X, this.InnerPadding.Top + this.TitleHeight + graphHeight - 1);
                            i = 1;
                            foreach (PointF p in points) { fillingPoints[i++] = p; }
                            // Alpha 128 makes the fill half transparent, so lines and fills of
                            // other series stay visible beneath it.
                            using (SolidBrush brush = new SolidBrush(Color.FromArgb(128, series.Color)))
                            {
                                graphics.FillPolygon(brush, fillingPoints, FillMode.Alternate);
                            }
                        }
                        using (Pen graphPen = new Pen(series.Color, 2))
                        {
                            graphPen.StartCap = LineCap.Round;
                            graphPen.EndCap = LineCap.Round;
                            graphPen.LineJoin = LineJoin.Round;
                            // DrawLines needs at least two points, so a one-item series draws no
                            // line, only its fill, dot or label.
                            if (points.Length > 1) { graphics.DrawLines(graphPen, points); }
                        }
                        //Display value and highlight the value's point on mouse-over
                        i = 0;
                        foreach (PointF p in points)
                        {
                            //Prepare for drawing the value
                            if (this.mouseOverIndex.Equals(i))
                            {
                                // The popup box starts 5 pixels left and 20 pixels above the
                                // point.
                                Rectangle valueRect = new Rectangle((int)p.X - 5, (int)p.Y - 20, 100, 16);
                                // When two series hit the same spot, the box is moved up 16 pixels
                                // until its rectangle is not yet a key, so no entry is lost.
                                while (valueLabels.ContainsKey(valueRect))
                                {
                                    valueRect = new Rectangle(valueRect.X, valueRect.Y - 16, 100, 16);
                                }
                                valueLabels.Add(valueRect, series.Items[i]);
                            }
                            //Draw highlighting
                            if (this.HighlightValue)
                            {
                                // Draws a dot 4 pixels across centred on each point.
                                int pointRadius = 2;
                                using (SolidBrush pointBrush = new SolidBrush(series.Color))
                                { graphics.FillEllipse(pointBrush, p.X - pointRadius, p.Y - pointRadius, pointRadius * 2, pointRadius * 2); }
                            }
                            //Draw Value
                            if (this.ShowValueLabel)
                            {
                                // With ShowValueLabel every value is written 20 pixels above its
                                // point, with up to two decimals.
                                TextRenderer.DrawText(graphics, series.Items[i].ToString("#,##0.##"),
                                                       this.Font, new Point(Convert.ToInt32(p.X), Convert.ToInt32(p.Y) - 20),
                                                       this.ForeColor);
                            }
                            i++;
                        }
                    }
                }
                //Draw Value
                if (!this.ShowValueLabel && valueLabels.Count > 0)
                {
                    //Stack overlapping labels
                    IOrderedEnumerable<Rectangle> orderedRects = valueLabels.Keys.ToList().OrderBy(item => item.Y);
                    // Labels go top to bottom; any label whose top is above the previous label's
                    // bottom is pushed down to that bottom. For boxes at y 100 and 108, each 16
                    // high, the second moves to 116.
                    int lastValueY = 0;
                    using (Font popUpFont = new Font(this.Font.FontFamily, 9))
                    {
                        foreach (Rectangle rect in orderedRects)
                        {
                            String popUpValue = valueLabels[rect].ToString("#,##0.##");
                            Rectangle labelRect = rect;
                            if (lastValueY > labelRect.Y) { labelRect.Offset(0, lastValueY - labelRect.Y); }
                            TextRenderer.DrawText(graphics, popUpValue, popUpFont, labelRect, Color.Black, TextFormatFlags.Bottom);
                            lastValueY = labelRect.Bottom;
                        }
                    }
                }
            }
            else
            {
                // Drawn in a 36-point font, centred in the whole client area.
                using (Font noDataFont = new Font(this.Font.FontFamily, 36))
                    TextRenderer.DrawText(graphics, "NO DATA",
                    noDataFont, this.ClientRectangle,
                    this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        private void DrawBarGraph(Graphics graphics)
        {
            float graphWidth = this.Width - this.InnerPadding.Horizontal;
            float graphHeight = this.Height - this.InnerPadding.Vertical - this.TitleHeight;
            int seriesIndex = 0;
            if (graphWidth > 0 && graphHeight > 0 && this.SeriesCollection.Count > 0)
            {
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.SmoothingMode = SmoothingMode.AntiAlias;

                int itemCount = this.GetHighestItemCount();
                double highestValue = this.GetHighestValue();
                // Each item gets an equal slot, and the series bars share it: bar width is the
                // slot divided by the series count plus two, at least 1 pixel. For a 100-pixel
                // slot and 3 series, bars are 20 wide.
                float increment = graphWidth / itemCount;
                float barWidth = ((increment / (this.SeriesCollection.Count + 2)) < 1) ? 1 : (increment / (this.SeriesCollection.Count + 2));

                //Ticks
                if (this.ShowTickMark)
                {
                    // Ticks fall on the borders between slots, so n items get n - 1 ticks.
                    for (int i = 1; i < itemCount; i++)
                    {
                        //tick
                        PointF tickLoc = new PointF(
                            this.InnerPadding.Left + (increment * i), 0);
                        //Tick Mark
                        graphics.DrawLine(Pens.DimGray
                            , new PointF(tickLoc.X, this.InnerPadding.Top + this.TitleHeight + graphHeight)
                            , new PointF(tickLoc.X, this.InnerPadding.Top + this.TitleHeight + graphHeight + 5));
                    }
                }

                if (this.ShowXAxisLables)
                {
                    // Each label fills its slot from the slot's left edge, one step wide, directly
                    // under the X axis.
                    for (int i = 0; i < itemCount; i++)
                    {
                        //tick text
                        Rectangle tickTextLoc = new Rectangle(this.InnerPadding.Left + (int)(increment * i), this.InnerPadding.Top + this.TitleHeight + (int)graphHeight, (int)increment, 20);
                        //tick text
                        TextRenderer.DrawText(graphics, this.XAxisLabels[i], this.Font, tickTextLoc, this.ForeColor);
                    }
                }
                //Dictionary to store the label's rectangles (key) and corresponding value (item)
                Dictionary<Rectangle, double> valueLabels = new Dictionary<Rectangle, double>(this.SeriesCollection.Count);
                foreach (Series series in this.SeriesCollection)
                {
                    if (series.Items.Count > 0)
                    {
                        int i = 0;
                        PointF[] points = new PointF[series.Items.Count];
                        foreach (double item in series.Items)
                        {
                            //location of each item calculated with the ratio between the value and its height
                            PointF itemLoc = new PointF(
                                this.InnerPadding.Left + (increment * i) + ((barWidth * seriesIndex) + barWidth),
                                this.InnerPadding.Top + this.TitleHeight + (float)(graphHeight - ((item / highestValue) * graphHeight)));
                            // Series k's bar starts (k + 1) bar widths into the slot, so with
                            // 20-pixel bars series 0 starts at 20, series 1 at 40 and series 2 at
                            // 60, leaving a bar-width gap on each side.
                            points[i] = itemLoc;
                            // The bar runs from the value's height down to the baseline and is
                            // drawn 1 pixel narrower than its share, leaving a gap between
                            // neighbouring bars.
                            using (SolidBrush brush = new SolidBrush(series.Color))
                            { graphics.FillRectangle(brush, new RectangleF(itemLoc.X, itemLoc.Y, barWidth - 1, (float)(item / highestValue) * graphHeight)); }
                            //Prepare for drawing the value
                            if (this.mouseOverIndex.Equals(i))
                            {
                                // The popup box is 100 pixels wide and centred on the bar, with
                                // its bottom 20 pixels below the bar top; text is drawn
                                // bottom-aligned in it.
                                valueLabels.Add(new Rectangle((int)(itemLoc.X + (barWidth / 2)) - 50, (int)itemLoc.Y - 20, 100, 20), item);
                            }
                            i++;
                        }
                        i = 0;
                        //Draw Value
                        if (this.ShowValueLabel)
                        {
                            foreach (PointF p in points)
                            {
                                TextRenderer.DrawText(graphics, series.Items[i].ToString("#,##0.##"),
                                                       this.Font, new Point(Convert.ToInt32(p.X), Convert.ToInt32(p.Y) - 20),
                                                       this.ForeColor);
                                i++;
                            }
                        }
                    }
                    // seriesIndex advances for empty series too, so each series keeps its own column even
                    // when an earlier series has no items.
                    seriesIndex++;
                }
                // Popups are drawn after all series, so no bar from a later series covers them.
                if (!this.ShowValueLabel)
                {
                    using (Font popUpFont = new Font(this.Font.FontFamily, 9))
                    {
                        foreach (KeyValuePair<Rectangle, double> item in valueLabels)
                        {
                            TextRenderer.DrawText(graphics, item.Value.ToString("#,##0.##"), popUpFont
                            , item.Key, Color.Black, TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter);
                        }
                    }
                }
            }
            else
            {
                // Same NO DATA fallback as the line chart, used when there is no series or no room
                // for a plot.
                using (Font noDataFont = new Font(this.Font.FontFamily, 36))
                    TextRenderer.DrawText(graphics, "NO DATA",
                    noDataFont, this.ClientRectangle,
                    this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
        #endregion
    }
}
