/*
 * Tab control whose tab strip is hidden at run time, so pages change only from code. The
 * constructor sets flat buttons, a 0×1 item size and fixed sizing. The hiding properties below
 * ignore any assigned value, so those three settings stay fixed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    public class WizardTabControl : TabControl
    {
        public WizardTabControl()
        {
            Appearance = TabAppearance.FlatButtons;
            ItemSize = new Size(0, 1);
            SizeMode = TabSizeMode.Fixed;
        }

        [Browsable(false)]
        public new TabAppearance Appearance
        {
            get { return base.Appearance; }
            set { base.Appearance = TabAppearance.FlatButtons; }
        }

        [Browsable(false)]
        public new Size ItemSize
        {
            get { return base.ItemSize; }
            // Any value is discarded: setting (100, 20) still leaves (0, 1).
            set { base.ItemSize = new Size(0, 1); }
        }

        [Browsable(false)]
        public new TabSizeMode SizeMode
        {
            get { return base.SizeMode; }
            set { base.SizeMode = TabSizeMode.Fixed; }
        }

        protected override void WndProc(ref Message m)
        {
            const int TcmAdjustRect = 0x1328;
            if (m.Msg == TcmAdjustRect)
            {
                // Answering TCM_ADJUSTRECT with 1 and skipping the base keeps the page area from
                // being shrunk for tabs. The designer still gets normal handling, so pages can be
                // picked there.
                if (!DesignMode)
                {
                    m.Result = (System.IntPtr)1;
                    return;
                }
            }
            base.WndProc(ref m);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                // These keys would switch pages, and returning true consumes them.
                case Keys.Control | Keys.Tab:
                case Keys.Control | Keys.Shift | Keys.Tab:
                case Keys.Control | Keys.PageDown:
                case Keys.Control | Keys.PageUp:
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
