/*
 * Menu renderer, built on the professional renderer, that paints context and drop-down menus with
 * one flat back color. It fills only the hovered enabled item with a selection color, switches
 * item text between black and white, and draws its own check mark from
 * GraphicPathes.MakeCheckPoints. The two shorter constructors chain to the two-color one, filling
 * in a default gray and blue.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Security;
using Rensato.Caldavio.Ui.Controls;

namespace Rensato.Caldavio.Ui.Controls
{
    public class EnhancedRenderer :ToolStripProfessionalRenderer
    { 
        public EnhancedRenderer()
            : this(Color.FromArgb(205, 205, 205), Color.FromArgb(0, 122, 204))
        {
        }

        public EnhancedRenderer(Color backColor)
            : this(backColor, Color.FromArgb(0, 122, 204))
        {
        }

        /// <summary>
        /// These initial values are overwritten in every constructor, since each one ends in the
        /// two-color constructor.
        /// </summary>
        private Color backColor = Color.FromArgb(205, 205, 205);
        private Color selectionColor = Color.FromArgb(0, 122, 204);

        public EnhancedRenderer(Color backColor, Color selectionColor)
        {
            this.backColor = backColor;
            this.selectionColor = selectionColor;

        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            // Other tool strips get no image-margin painting at all, because the base method is
            // not called.
            if (e.ToolStrip is ContextMenuStrip || e.ToolStrip is ToolStripDropDownMenu)
            {
                Rectangle rect = e.AffectedBounds;
                using (SolidBrush fill = new SolidBrush(backColor))
                {
                    e.Graphics.FillRectangle(fill, rect);
                }
            }
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            // Uses only the item's size, inset 2 pixels on the left and 1 on the right; a
            // 100-pixel item is filled from x 2 through 98.
            Rectangle itemArea = new Rectangle(2, 0, e.Item.Bounds.Width - 3, e.Item.Bounds.Height);

            // Unselected or disabled items get no fill here, and since the base is never called,
            // no default highlight is drawn.
            if (e.Item.Selected == true && e.Item.Enabled == true)
            {
                using (SolidBrush sb = new SolidBrush(selectionColor))
                {
                    e.Graphics.FillRectangle(sb, itemArea);
                }
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            if (e.ToolStrip is ContextMenuStrip || e.ToolStrip is ToolStripDropDownMenu)
            {
                if (e.Item.Enabled == true)
                {
                    if (e.Item.Selected == false)
                    {
                        // Black on the plain back color and white on the selection fill; disabled
                        // items keep the text color they arrived with.
                        e.TextColor = System.Drawing.Color.Black;
                    }
                    else
                    {
                        e.TextColor = System.Drawing.Color.White;
                    }
                }

                using (new UseClearTypeGridFit(e.Graphics))
                {
                    base.OnRenderItemText(e);
                }
            }
            else
            {
                base.OnRenderItemText(e);
            }

        }

        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            Rectangle newSpot = e.ImageRectangle;
            // Grows the image rectangle by 1 pixel on every side before placing the check.
            newSpot.Inflate(1, 1);
            // Non-menu items and indeterminate items draw nothing, so only Checked produces a
            // mark, and no base check glyph is ever drawn.
            CheckState state = CheckState.Unchecked;

            if (e.Item is ToolStripMenuItem)
            {
                ToolStripMenuItem item = (ToolStripMenuItem)e.Item;
                state = item.CheckState;

            }

            using (new UseAntiAlias(e.Graphics))
            {

                if (state == CheckState.Checked)
                {
                    using (Pen pen = new Pen(Color.Black, 3f))
                    {
                        pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                        pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                        // The point types {0, 1, 1} mean one start point followed by two line
                        // points, giving an open two-segment tick.
                        using (GraphicsPath path = new GraphicsPath(GraphicPathes.MakeCheckPoints(newSpot.Top, newSpot.Left), new byte[3] { 0, 1, 1 }))
                        {
                            e.Graphics.DrawPath(pen, path);
                        }
                    }
                }
            }


        }

    }
}
