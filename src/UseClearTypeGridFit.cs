/*
 * Switches a Graphics to ClearType grid-fit text rendering for this object's lifetime, and Dispose
 * restores the earlier hint, which suits a using block around text drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace Rensato.Caldavio.Ui.Controls
{
    public class UseClearTypeGridFit : IDisposable
    {
        private Graphics graphics;
        private TextRenderingHint previousHint;

        public UseClearTypeGridFit(Graphics graphics)
        {
            this.graphics = graphics;
            // The hint is saved before being changed.
            this.previousHint = this.graphics.TextRenderingHint;
            this.graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        }

        public void Dispose()
        {
            graphics.TextRenderingHint = previousHint;
        }
    }
}
