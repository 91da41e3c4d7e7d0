/*
 * A flow layout panel that paints through a double buffer, to avoid flicker while its children
 * reflow.
 */
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    public class DoubleBufferedFlowPanel : FlowLayoutPanel
    {
        public DoubleBufferedFlowPanel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }
    }
}
