/*
 * Draws a grey prompt string over the text box while its Text is null or empty. The drawPrompt
 * flag records that state: the constructor sets it and OnTextChanged updates it. The prompt is
 * painted in OnPaint when the control uses UserPaint. Otherwise WndProc paints it after the native
 * control has drawn. Focus, mouse-down and alignment changes invalidate the control so the prompt
 * is drawn again.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Represents an Extended TextBox with ToolTip Support for empty text fields.
    /// </summary>
    public class PromptedTextBox : TextBox
    {
        /// <summary>
        /// True while Text is null or empty; every prompt draw and most of the repaint requests
        /// depend on it.
        /// </summary>
        private bool drawPrompt;
        private string emptyText = "Empty Text";
        private Color emptyTextColor = Color.DimGray;

        public PromptedTextBox()
        {
            drawPrompt = string.IsNullOrEmpty(Text);
        }

        #region Properties

        [Category("Additional Appearance")]
        public string EmptyText
        {
            get { return emptyText; }
            set { 
                emptyText = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(Color), "DimGray")]
        [Category("Additional Appearance")]
        public Color EmptyTextColor
        {
            get { return emptyTextColor; }
            set { emptyTextColor = value;
                Invalidate();
            }
        }
        #endregion

        #region Painting Methods
        /// <summary>
        /// This only runs when the UserPaint style is set; WndProc covers native painting.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (drawPrompt)
                DrawTextPrompt(e.Graphics);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (drawPrompt)
                Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (drawPrompt)
                Invalidate();
        }

        protected override void OnTextAlignChanged(EventArgs e)
        {
            base.OnTextAlignChanged(e);
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Invalidate only when the box has become empty, so the prompt appears for the new
            // state.
            drawPrompt = string.IsNullOrEmpty(Text);
            if (drawPrompt)
                Invalidate();

            base.OnTextChanged(e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The prompt is drawn after base processing so it sits on top of the native drawing;
            // it is skipped under UserPaint because OnPaint already draws it.
            if (m.Msg == 0x000F || m.Msg == 0x210F)
                if (drawPrompt && !this.GetStyle(ControlStyles.UserPaint))
                    DrawTextPrompt();
        }

        private void DrawTextPrompt()
        {
            // A Graphics made outside a paint event is disposed in finally, even if drawing
            // throws.
            Graphics graphics = CreateGraphics();
            try
            {
                DrawTextPrompt(graphics);
            }
            finally
            {
                graphics.Dispose();
            }
        }

        private void DrawTextPrompt(Graphics g)
        {
            // Alignment flags follow TextAlign; EndEllipsis trims a prompt wider than the client
            // rectangle.
            TextRenderer.DrawText(g, EmptyText, Font, ClientRectangle,
                emptyTextColor, BackColor, DrawingHelper.GetTextFormatFlags(TextAlign) | TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis);
        }
        #endregion
    }
}
