/*
 * Designer that, for an ITabControl, enables design-time editing of the control from its
 * TabControl property under the name "TabControl".
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Rensato.Caldavio.Ui.Controls.Designer
{
    public class ITabControlDesigner : ParentControlDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            if (Control is ITabControl)
                EnableDesignMode(((ITabControl)Control).TabControl, "TabControl");
        }
    }
}
