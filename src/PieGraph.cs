/*
 * Paints a donut chart in which each series contributes the first value in its Items. Slices are
 * sized by their share of the total and run clockwise from the top. The layout is an optional 30
 * px title band, a legend column on the left and the pie to its right. The centre is punched out
 * in the background colour, and value labels are placed at the outer midpoint of each slice. The
 * control hands itself to its SeriesCollection as the IGraph, so adding, removing or refreshing a
 * series leads back to Invalidate.
 */
namespace Rensato.Caldavio.Ui.Controls {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using Drawing2D = System.Drawing.Drawing2D;

	public class PieGraph : Control, IGraph {
		#region consts

		/// <summary>
		/// Spacing in pixels between legend entries, between each swatch and its text, and between
		/// the legend and the pie.
		/// </summary>
		private readonly int legendGap = 15;
		/// <summary>
		/// Side length of the legend colour square. It is also the minimum height of a legend
		/// entry.
		/// </summary>
		private readonly int legendSize = 16;

		#endregion

		#region fields

		private readonly SeriesCollection seriesCollection;
		private Font legendFont;
		private Padding innerPadding = new Padding(25);

		private string title = string.Empty;
		private bool showLegends = true;

		#endregion

		#region ctor

		public PieGraph() {
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();

			seriesCollection = new SeriesCollection(this);

			// A copy taken at construction, so later changes to Font do not affect it.
			legendFont = new Font(Font, FontStyle.Regular);
		}

		#endregion

		#region Properties

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Additional Appearance")]
		public SeriesCollection SeriesCollection {
			get { return seriesCollection; }
		}

		[Category("Additional Appearance")]
		[DefaultValue(typeof(Padding), "25, 25, 25, 25")]
		[Browsable(true)]
		public Padding InnerPadding {
			get {
				return innerPadding;
			}
			set {
				innerPadding = value;
				Invalidate();
			}
		}

		[Browsable(true)]
		[Category("Additional Appearance")]
		public string Title {
			get { return title; }
			set {
				if(title != value) {
					title = value;
					Invalidate();
				}
			}
		}

		[Category("Additional Appearance")]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool ShowLegends {
			get { return showLegends; }
			set {
				if(showLegends != value) {
					showLegends = value;
					Invalidate();
				}
			}
		}

		[Category("Additional Appearance")]
		[Browsable(true)]
		public Font LegendFont {
			get { return legendFont; }
			set {
				// Compares references, so assigning an equal but separate Font still repaints.
				if(ReferenceEquals(legendFont, value) == false) {
					legendFont = value;
					Invalidate();
				}
			}
		}

		#endregion

		#region events

		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);

			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);

			e.Graphics.CompositingQuality = Drawing2D.CompositingQuality.HighQuality;
			e.Graphics.SmoothingMode = Drawing2D.SmoothingMode.AntiAlias;

			var titleHeight = 0;

			if(string.IsNullOrEmpty(title) == false) {
				titleHeight = 30;
				using(var titleFont = new Font(Font.FontFamily, 12))
					TextRenderer.DrawText(e.Graphics, title, titleFont, new Rectangle(5, 0, ClientRectangle.Width, titleHeight), ForeColor, TextFormatFlags.VerticalCenter);
			}

			if(seriesCollection.Count > 0) {
				var legendWidth = 0;
				var legendHeight = legendSize;

				// The legend column is as wide as the widest title and as tall as the tallest, but
				// never shorter than legendSize.
				foreach(Series series in seriesCollection) {
					var size = series.Title.MeasureString(legendFont);
					legendHeight = size.Height > legendHeight ? size.Height : legendHeight;
					legendWidth = size.Width > legendWidth ? size.Width : legendWidth;
				}

				legendWidth += legendGap * 2;

				// Half of the smaller free dimension. Legend space is reserved even when
				// ShowLegends is false. At 400x300 with padding 25, legendWidth 100 and no title,
				// this is min(235, 250) / 2 = 117.
				var radius = Math.Min(Width - innerPadding.Horizontal - legendWidth - legendGap, Height - innerPadding.Vertical - titleHeight) / 2;

				if(showLegends) {
					var size = new Size(legendWidth, (legendHeight + legendGap) * seriesCollection.Count + legendGap);
					var point = new Point(
					innerPadding.Left + (ClientRectangle.Width - legendWidth - innerPadding.Horizontal - legendGap - radius * 2) / 2,
					titleHeight +
						(ClientRectangle.Height - size.Height) / 2);

					foreach(Series series in SeriesCollection) {
						// Each entry is preceded by a gap, and its swatch is centred vertically
						// within the entry height.
						point.Y += legendGap;
						using(var brush = new SolidBrush(series.Color)) {
							e.Graphics.FillRectangle(brush, point.X, point.Y + (legendHeight - legendSize) / 2, legendSize, legendSize);
						}
						TextRenderer.DrawText(e.Graphics, series.Title, legendFont,
											  new Rectangle(point.X + legendGap + legendSize, point.Y, legendWidth, legendHeight), ForeColor, TextFormatFlags.VerticalCenter);
						point.Y += legendHeight;
					}
				}

				// Pies with a radius of 5 or less are not drawn.
				if(radius > 5) {
					var rect = new Rectangle(innerPadding.Left + legendWidth + legendGap + (ClientRectangle.Width - innerPadding.Horizontal - legendWidth - radius * 2) / 2,
											 titleHeight + innerPadding.Top + (Height - radius * 2 - innerPadding.Vertical - titleHeight) / 2,
											 radius * 2,
											 radius * 2);

					// A negative quarter of the radius, so Inflate shrinks each side by r/4. For r
					// = 117 this gives -29 and a hole diameter of 234 - 58 = 176.
					var gapSlice = radius / -4;
					var labelPoints = new List<KeyValuePair<string, Point>>();
					if(rect.Width > 0) {
						// Sums only Items[0] of each series. A zero total returns after the title
						// and legend, drawing no pie.
						double valueTotal = 0;
						foreach(Series series in seriesCollection)
							if(series.Items.Count > 0)
								valueTotal += series.Items[0];

						if(valueTotal == 0)
							return;

						double seriesOffset = 0;

						float centerX = (rect.Left + rect.Right) / 2;
						float centerY = (rect.Top + rect.Bottom) / 2;
						foreach(Series series in seriesCollection) {
							double value = 0;
							if(series.Items.Count > 0)
								value = series.Items[0] / valueTotal;
							if(value > 0) {
								using(var brush = new SolidBrush(series.Color)) {
									// seriesOffset is the running fraction, and 270 is straight up
									// in GDI+ angles. Values 1 and 3 give a slice from 270 with a
									// 91° sweep (90 + 1), then one starting at 0 with 271°.
									float startAngle = (float)(seriesOffset * 360);
									float endAngle = startAngle + (float)(360 * value);
									e.Graphics.FillPie(brush, rect, 270 + startAngle, endAngle - startAngle + 1);

									// The middle of the slice in radians. The label anchor lies on
									// the outer circle at that angle.
									var midAngle = Math.PI * (startAngle + 270f + value * 360d / 2d) / 180;
									var labelX = centerX + (float)(radius * Math.Cos(midAngle));
									var labelY = centerY + (float)(radius * Math.Sin(midAngle));

									// With "##.##", 3 prints as "3" and 0.5 as ".5".
									labelPoints.Add(new KeyValuePair<string, Point>(series.Items[0].ToString("##.##"), new Point((int)labelX, (int)labelY)));
								}
							}
							seriesOffset += value;
						}

						// The hole is painted after the slices and before the labels, so the
						// labels stay visible.
						rect.Inflate(gapSlice, gapSlice);

						if(rect.Width > 0) {
							using(var holeBrush = new SolidBrush(BackColor)) {
								e.Graphics.FillPie(holeBrush, rect, 270, 360);
							}
						}

						if(labelPoints.Count > 0) {
							foreach(var dataPoint in labelPoints) {
								TextRenderer.DrawText(e.Graphics, dataPoint.Key, Font, dataPoint.Value, Color.Black);
							}
						}
					}
				}
			}
		}

		#endregion

		#region IGraph

		/// <summary>
		/// Implemented explicitly for SeriesCollection, which calls it through IGraph.
		/// </summary>
		void IGraph.Invalidate() {
			Invalidate();
		}

		#endregion
	}
}
