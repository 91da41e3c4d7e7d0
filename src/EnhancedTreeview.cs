/*
 * Draws a tree view entirely by hand. Each row gets a full-width background, a filled triangle for
 * nodes with children, an optional icon looked up by the node's ImageKey, and the node text. The
 * control keeps no scrollbars of its own. Instead it tracks the size of its content in DisplayArea
 * and raises RequestUpdateScrollBar on every change, so the host can drive its own scrolling.
 * DisplayArea is recomputed after each expand or collapse and grows during painting when text
 * reaches past it. Mouse and keyboard handlers replace the hidden plus/minus glyphs for toggling
 * nodes.
 */
namespace Rensato.Caldavio.Ui.Controls {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class EnhancedTreeView : TreeView, IStylistable {
		private readonly ColorSet backgroundColorSet;
		private readonly ColorSet contentsColorSet;
		private bool showFocusRect;
		/// <summary>
		/// Content size in pixels: the width reaches the rightmost text extent plus 1, and the
		/// height is the number of visible rows times ItemHeight. It starts at the control's own
		/// size.
		/// </summary>
		private Size displayArea;

		public EnhancedTreeView() {
			// With OwnerDrawAll every part of a node is painted in OnDrawNode, so the built-in
			// lines and plus/minus glyphs are switched off below.
			DrawMode = TreeViewDrawMode.OwnerDrawAll;

			ShowPlusMinus = false;
			ShowLines = false;
			ShowRootLines = false;
			FullRowSelect = true;

			BorderStyle = BorderStyle.None;

			// Also used as the row pitch in GetDisplaySize and for centring icons vertically.
			ItemHeight = 19;

			contentsColorSet = new ColorSet(Color.Black);
			backgroundColorSet = new ColorSet(BackColor);

			SetStyle(ControlStyles.DoubleBuffer, true);
			UpdateStyles();

			displayArea = new Size(Size.Width,
									Size.Height);

			Scrollable = false;
		}

		public event EventHandler RequestUpdateScrollBar;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(true)]
		public Size DisplayArea {
			get { return displayArea; }
			// Only the control assigns this. Every assignment raises RequestUpdateScrollBar, even
			// when the size is unchanged.
			private set {
				displayArea = new Size(value.Width, value.Height);

				if(RequestUpdateScrollBar != null)
					RequestUpdateScrollBar(this, new EventArgs());
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		[Category("Additional Appearance")]
		public virtual ColorSet BackgroundColorSet {
			get { return backgroundColorSet; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		[Category("Additional Appearance")]
		public virtual ColorSet ContentsColorSet {
			get { return contentsColorSet; }
		}

		public virtual void LoadDefaultStyle() {
			Stylist.SetDefaultStyles(this);
		}

		public void UpdateColors() {
		}

		/// <summary>
		/// Lets callers force a recount, for example after adding nodes. Otherwise the size is
		/// updated only on expand, on collapse, and by growth in OnDrawNode.
		/// </summary>
		public void CalculateDisplayArea() {
			DisplayArea = GetDisplaySize();
		}

		protected override void OnDrawNode(DrawTreeNodeEventArgs e) {
			var nodeBackColor = backgroundColorSet.Normal;
			var nodeForeColor = contentsColorSet.Normal;

			// Selected rows use the selected colours. The selected node in an unfocused tree keeps
			// the normal text colour on a fixed grey background.
			if((e.State & TreeNodeStates.Selected) != 0) {
				nodeBackColor = backgroundColorSet.Selected;
				nodeForeColor = contentsColorSet.Selected;
			}
			else if(!Focused && e.Node.Equals(SelectedNode))
				nodeBackColor = Color.FromArgb(204, 206, 219);

			using(var brush = new SolidBrush(nodeBackColor)) {
				// NodeBounds spans the whole client width, so the fill covers the full row, not
				// just the text.
				e.Graphics.FillRectangle(brush, NodeBounds(e.Node));
			}

			var nodeFont = e.Node.NodeFont;
			if(nodeFont == null)
				nodeFont = Font;

			// When an ImageList is set, the origin moves left by the image width plus 6. The
			// button, icon and text offsets below share this origin with the hit test in
			// OnMouseDown.
			var left = e.Node.Bounds.Left;
			if(ImageList != null)
				left -= ImageList.ImageSize.Width + 6;

			// Rows with zero width get only their background.
			if(e.Node.Bounds.Width > 0) {
				if(e.Node.Nodes.Count > 0) {
					e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;

					// Centres the triangle in the row. With a height of 19, an expanded button
					// starts 6 px below Top ((19-7)/2) and a collapsed one 5 px below ((19-8)/2).
					var points = e.Node.IsExpanded
									? GraphicPathes.ExpandedButtonPoints(left + 10, e.Node.Bounds.Top + (e.Node.Bounds.Height - 7) / 2)
									: GraphicPathes.CollapsedButtonPoints(left + 11, e.Node.Bounds.Top + (e.Node.Bounds.Height - 8) / 2);
					using(var buttonPath = new System.Drawing.Drawing2D.GraphicsPath(points, new[] { (byte)System.Drawing.Drawing2D.PathPointType.Start, (byte)System.Drawing.Drawing2D.PathPointType.Line, (byte)System.Drawing.Drawing2D.PathPointType.Line })) {
						if(e.Node.IsExpanded) {
							using(var brush = new SolidBrush(nodeForeColor)) {
								e.Graphics.FillPath(brush, buttonPath);
							}
						}
						else {
							using(var brush = new SolidBrush(nodeForeColor)) {
								e.Graphics.FillPath(brush, buttonPath);
							}
						}
					}
				}

				var width = 0;
				Image icon = null;
				// An icon is drawn only when the node's ImageKey is found in the ImageList.
				if(ImageList != null && ImageList.Images.ContainsKey(e.Node.ImageKey)) {
					icon = ImageList.Images[e.Node.ImageKey];
					width = ImageList.ImageSize.Width;
				}		

				if(icon != null) {
					// Centres the icon in ItemHeight, clamped to 0 for taller icons. A 16 px image
					// in a 19 px row gets an offset of (19-16)/2 = 1.
					var imgY = (ItemHeight - ImageList.ImageSize.Height) / 2 > 0 ? (ItemHeight - ImageList.ImageSize.Height) / 2 : 0;
					imgY += e.Node.Bounds.Top;

					// The icon sits at left+26 and the text at left+30+width, leaving a 4 px gap.
					// Without an icon the text starts at left+24.
					var imgX = left + 26;
					var imgRect = new Rectangle(imgX,
												imgY,
												icon.Width,
												icon.Height);

					e.Graphics.DrawImage(icon,
										 imgRect,
										 0,
										 0,
										 imgRect.Width,
										 imgRect.Height,
										 GraphicsUnit.Pixel);
				}

				var nodeRect = new Rectangle(left + (icon != null ? 30 + width : 24),
											 e.Node.Bounds.Top,
											 e.Node.Bounds.Width,
											 e.Node.Bounds.Height);

				// Only widens, never shrinks. Because it assigns DisplayArea, it can raise
				// RequestUpdateScrollBar while painting.
				if(nodeRect.Right > displayArea.Width)
					DisplayArea = new Size(nodeRect.Right + 1, DisplayArea.Height);

				TextRenderer.DrawText(e.Graphics,
									  e.Node.Text,
									  nodeFont,
									  nodeRect,
									  nodeForeColor,
									  TextFormatFlags.VerticalCenter);

				if(showFocusRect && (e.State & TreeNodeStates.Focused) != 0) {
					using(var focusPen = new Pen(Color.Black)) {
						focusPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
						var focusBounds = NodeBounds(e.Node);
						// Shrinks the rectangle by one pixel, because DrawRectangle covers width+1
						// by height+1 pixels. This keeps the dotted outline inside the row.
						focusBounds.Size = new Size(focusBounds.Width - 1, focusBounds.Height - 1);
						e.Graphics.DrawRectangle(focusPen, focusBounds);
					}
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);

			// The second press of a double-click is ignored here.
			if(e.Clicks != 2) {
				var node = GetNodeAt(e.X, e.Y);

				if(node != null) {
					var bounds = NodeBounds(node);

					if(bounds.Contains(e.X, e.Y)) {
						var left = node.Bounds.Left;
						if(ImageList != null)
							left -= ImageList.ImageSize.Width + 6;

						// The hit box is 7 px wide from left+10 and the full row tall, matching
						// where the triangle is drawn. A click anywhere else in the row selects
						// the node.
						var buttonRect = new Rectangle(left + 10, node.Bounds.Top, 7, ItemHeight);

						if(buttonRect.Contains(e.X, e.Y) && node.Nodes.Count > 0) {
							if(node.IsExpanded)
								node.Collapse();
							else
								node.Expand();
						}
						else {
							SelectedNode = node;
						}
					}
				}
			}
		}

		protected override void OnAfterCollapse(TreeViewEventArgs e) {
			base.OnAfterCollapse(e);

			DisplayArea = GetDisplaySize();
		}

		protected override void OnAfterExpand(TreeViewEventArgs e) {
			base.OnAfterExpand(e);

			DisplayArea = GetDisplaySize();
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);

			// Enter or Space toggles the selected node, but only when it has children.
			if(e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space) {
				if(SelectedNode != null && SelectedNode.Nodes.Count > 0) {
					if(SelectedNode.IsExpanded)
						SelectedNode.Collapse();
					else
						SelectedNode.Expand();
				}
			}
		}

		/// <summary>
		/// Walks the visible nodes from the first root via NextVisibleNode. The width is the
		/// largest Bounds.Left + 24 + Bounds.Width, plus 1, and the height is the visible count
		/// times ItemHeight. Three visible rows at 19 px give a height of 57. An empty tree gives
		/// Size(1, 0).
		/// </summary>
		Size GetDisplaySize() {
			var width = 0;
			var height = 0;

			if(Nodes != null && Nodes.Count > 0) {
				height++;
				width = Nodes[0].Bounds.Left + 24 + Nodes[0].Bounds.Width;
				var node = Nodes[0].NextVisibleNode;
				if(node != null) {
					height++;
					while(node != null) {
						width = width < node.Bounds.Left + 24 + node.Bounds.Width ? node.Bounds.Left + 24 + node.Bounds.Width : width;

						node = node.NextVisibleNode;

						if(node != null)
							height++;
					}
				}
			}

			return new Size(width + 1,
							height * ItemHeight);
		}
		/// <summary>
		/// Returns a full-width row rectangle at the node's Top and Height, or an empty rectangle
		/// for null.
		/// </summary>
		private Rectangle NodeBounds(TreeNode node) {
			if(node != null)
				return new Rectangle(0,
									node.Bounds.Top,
									ClientRectangle.Width,
									node.Bounds.Height);
			return new Rectangle();
		}
	}
}
