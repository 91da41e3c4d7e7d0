/*
 * Static helpers that restyle a ContextMenuStrip in place. Each one sets the back color, switches
 * to professional rendering with an EnhancedRenderer built from the given or system colors, and
 * turns the image and check margins on or off. The shorter overloads forward to the longer ones
 * with the image margin turned off.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;

namespace Rensato.Caldavio.Ui.Controls
{
    public class ContextStylist
    {
        /// <summary>
        /// The constructor is private, so the class is used only through its static methods.
        /// </summary>
        private ContextStylist()
        { }

        #region public methods

        public static void SetContextMenuStyle(ContextMenuStrip contextMenu, bool includeCheckbox)
        {
            SetContextMenuStyle(contextMenu, includeCheckbox, false);
        }

        public static void SetContextMenuStyle(ContextMenuStrip contextMenu, Color backColor, Color selectionColor, bool includeCheckbox)
        {
            SetContextMenuStyle(contextMenu, backColor, selectionColor, includeCheckbox, false);
        }

        public static void SetContextMenuStyle(ContextMenuStrip contextMenu,
            bool includeCheckbox, bool includeImage)
        {
            contextMenu.BackColor = SystemColors.Control;
            contextMenu.RenderMode = ToolStripRenderMode.Professional;
            // Only the back color is passed, so the renderer keeps its default selection color.
            // Renderer is assigned after RenderMode, so this renderer is the one in effect.
            contextMenu.Renderer = new EnhancedRenderer(SystemColors.Control);
            contextMenu.ShowImageMargin = includeImage;
            contextMenu.ShowCheckMargin = includeCheckbox;

        }

        public static void SetContextMenuStyle(ContextMenuStrip contextMenu,
            Color backColor,Color selectionColor, bool includeCheckbox, bool includeImage)
        {
            contextMenu.BackColor = backColor;
            contextMenu.RenderMode = ToolStripRenderMode.Professional;
            contextMenu.Renderer = new EnhancedRenderer(backColor,selectionColor);
            contextMenu.ShowImageMargin = includeImage;
            contextMenu.ShowCheckMargin = includeCheckbox;

        }

        #endregion
    }
}
