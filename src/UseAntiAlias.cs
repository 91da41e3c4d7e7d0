/*
 * Switches a Graphics to anti-aliased smoothing for this object's lifetime, and Dispose restores
 * the earlier mode, which suits a using block around drawing code.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Rensato.Caldavio.Ui.Controls
{
    public class UseAntiAlias : IDisposable
    {
        private Graphics graphics;
        private SmoothingMode previousMode;

        public UseAntiAlias(Graphics graphics)
        {            
            this.graphics = graphics;
            // The mode is saved before being changed.
            this.previousMode = this.graphics.SmoothingMode;
            this.graphics.SmoothingMode = SmoothingMode.AntiAlias;
        }

        public void Dispose()
        {            
            graphics.SmoothingMode = previousMode;
        }
    }
}
