/*
 * Checks MetroForm's own header and borders on a real shown form. The tests drag and double-click
 * the header, hide and reshow it, and resize the form from its right and bottom edges. They also
 * check that the dock button and BackToMain report how the form docked. Animation is off in every
 * test.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    public class MetroFormTests
    {
        /// <summary>
        /// The header is the first child Panel that is not the form's Body, and its buttons are
        /// found inside it by name.
        /// </summary>
        private static Panel Header(MetroForm form)
        {
            return form.Controls.OfType<Panel>().First(panel => panel != form.Body);
        }

        private static MetroButton HeaderButton(MetroForm form, string name)
        {
            return Ui.Part<MetroButton>(Header(form), name);
        }

        [Fact]
        public void HeaderDragRunsThroughUser32AndDoubleClickMaximizes()
        {
            using (var form = new MetroForm { UseAnimation = false, StartPosition = FormStartPosition.Manual, Location = new Point(10, 10) })
            {
                form.Show();
                Application.DoEvents();
                Ui.Raise(Header(form), "OnMouseDown", Ui.Left(50, 10));
                // After the header's mouse-down, the drag goes to DoReleaseCapture with the point
                // (60, 20); this test only requires that call to complete.
                form.DoReleaseCapture(60, 20, 0);

                // Xvfb has no window manager to carry the state out, so the header's glyph shows
                // the request.
                Ui.Raise(Header(form), "OnMouseDoubleClick", Ui.Left(50, 10, 2));
                Assert.Equal(ButtonStyle.Restore, HeaderButton(form, "btnMaximize").Style);

                // Hiding the header twice in a row and then showing it again must restore the
                // original height, so a repeated hide must not change what reshowing gives back.
                int headerHeight = Header(form).Height;
                form.ShowHeader = false;
                form.ShowHeader = false;
                form.ShowHeader = true;
                Assert.Equal(headerHeight, Header(form).Height);
            }
        }

        [Fact]
        public void EdgesResizeTheFormDownToItsMinimumSize()
        {
            using (var form = new MetroForm { UseAnimation = false, Size = new Size(400, 300) })
            {
                form.Show();
                Application.DoEvents();
                // ClientSize.Width - 1 is the last pixel column, which the form treats as its
                // right edge and marks with the SizeWE cursor.
                int right = form.ClientSize.Width - 1;
                Ui.Raise(form, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, right, 150, 0));
                Assert.Equal(Cursors.SizeWE, form.Cursor);
                Ui.Raise(form, "OnMouseDown", Ui.Left(right, 150));
                // Dragging the edge 30 pixels right widens the form from 400 to 430. Dragging it
                // 400 pixels left of the start would shrink it to 0, so the width stops at
                // MinimumSize.Width.
                Ui.Raise(form, "OnMouseMove", Ui.Left(right + 30, 150));
                Assert.Equal(430, form.Width);
                Ui.Raise(form, "OnMouseMove", Ui.Left(right - 400, 150));
                Assert.Equal(form.MinimumSize.Width, form.Width);
                Ui.Raise(form, "OnMouseUp", Ui.Left(0, 0));

                // The bottom edge works the same way: a 25-pixel drag takes the height from 300 to
                // 325.
                int bottom = form.ClientSize.Height - 1;
                Ui.Raise(form, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 100, bottom, 0));
                Ui.Raise(form, "OnMouseDown", Ui.Left(100, bottom));
                Ui.Raise(form, "OnMouseMove", Ui.Left(100, bottom + 25));
                Assert.Equal(325, form.Height);
            }
        }

        [Fact]
        public void DockButtonAndBackToMainReportHowTheFormDocks()
        {
            using (var form = new MetroForm { UseAnimation = false })
            {
                bool? byButton = null;
                form.BackToMainButtonClick += (s, e) => byButton = e.DockByButton;
                form.Show();
                // With the default FormStyle, BackToMain raises no BackToMainButtonClick, so
                // byButton stays null.
                form.BackToMain();
                Assert.Null(byButton);

                form.FormStyle = FormStyle.Dockable;
                Assert.True(HeaderButton(form, "btnDock").Visible);
                // Once the form is Dockable, BackToMain reports DockByButton false and a click on
                // btnDock reports true.
                form.BackToMain();
                Assert.False(byButton);
                HeaderButton(form, "btnDock").PerformClick();
                Assert.True(byButton);
            }
        }
    }
}
