using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    /// <summary>
    /// Shows controls on a form and raises the input a user would give them.
    /// </summary>
    internal static class Ui
    {
        public static Form Show(Control control, int width = 600, int height = 400)
        {
            var form = new Host { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(width, height) };
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// A named part inside a control, as its designer code names it.
        /// </summary>
        public static T Part<T>(Control owner, string name) where T : Control
        {
            return (T)owner.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Calls a control's protected input handler, as the window would on a mouse or key event.
        /// </summary>
        public static void Raise(object target, string handler, params object[] args)
        {
            MethodInfo method = target.GetType()
                .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == handler && m.GetParameters().Length == args.Length
                            && m.GetParameters().Select((p, i) => p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
            method.Invoke(target, args);
            Application.DoEvents();
        }

        /// <summary>
        /// Under Mono a TabControl re-entered while its pages are cleared reads a stale index and
        /// throws. Disposing a tab control's strip buttons can hand focus to it, so the host puts
        /// focus there before it disposes its controls.
        /// </summary>
        private class Host : Form
        {
            protected override void Dispose(bool disposing)
            {
                var tabControl = Controls.Find("tabControlBase", true).FirstOrDefault();
                if (disposing && tabControl != null)
                    tabControl.Focus();
                base.Dispose(disposing);
            }
        }

        public static MouseEventArgs Left(int x, int y, int clicks = 1)
        {
            return new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0);
        }
    }
}
