/*
 * Each test builds one button and runs its steps inside a Ui.Show scope. The steps are handler
 * calls and property changes in a set order, and the test asserts the back colour, Click count or
 * closing-event counts after each one.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    public class ButtonTests
    {
        [Fact]
        public void MetroButtonBackColorFollowsMouseSelectionAndEnabledState()
        {
            var button = new MetroButton { Style = ButtonStyle.Close };
            // By the asserts below, the five colours are the normal, hot-tracked, pressed,
            // disabled and selected back colours.
            Stylist.SetStyle(button.BackgroundColorSet, new ColorSet(Color.White, Color.Blue, Color.Navy, Color.Gray, Color.Orange));
            using (Ui.Show(button))
            {
                Assert.Equal(Color.White, button.BackColor);
                Ui.Raise(button, "OnMouseEnter", System.EventArgs.Empty);
                Assert.Equal(Color.Blue, button.BackColor);
                Ui.Raise(button, "OnMouseDown", Ui.Left(5, 5));
                Assert.Equal(Color.Navy, button.BackColor);
                Ui.Raise(button, "OnMouseUp", Ui.Left(5, 5));
                // Releasing while still hovered returns to the hot-tracked colour, not the normal
                // one.
                Assert.Equal(Color.Blue, button.BackColor);
                Ui.Raise(button, "OnMouseLeave", System.EventArgs.Empty);
                Assert.Equal(Color.White, button.BackColor);
                button.IsSelected = true;
                Assert.Equal(Color.Orange, button.BackColor);
                button.Enabled = false;
                // Disabled wins over the selection.
                Assert.Equal(Color.Gray, button.BackColor);
                button.Enabled = true;
                // Once re-enabled, the button shows the normal colour even though IsSelected was
                // left true.
                Assert.Equal(Color.White, button.BackColor);
            }
        }

        [Fact]
        public void MetroButtonClickIsRaisedExceptForTheRightButton()
        {
            var button = new MetroButton { Text = "OK" };
            int clicks = 0;
            button.Click += (s, e) => clicks++;
            using (Ui.Show(button))
            {
                button.PerformClick();
                Ui.Raise(button, "OnClick", Ui.Left(2, 2));
                Ui.Raise(button, "OnClick", new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0));
                // PerformClick and the left-button OnClick count; the right-button one does not.
                Assert.Equal(2, clicks);
            }
        }

        [Fact]
        public void ClosableButtonCrossClosesUnlessClosingIsCancelled()
        {
            var button = new ClosableButton { Text = "Tab", AutoSize = false, Size = new Size(100, 28) };
            bool cancel = true;
            int closings = 0, closed = 0;
            button.ButtonClosing += (s, e) => { closings++; e.Cancel = cancel; };
            button.ButtonClosed += (s, e) => closed++;
            using (Ui.Show(button))
            {
                // x = 100 - 5 - 4 = 91, and y 14 is the middle of the 28-pixel height.
                var cross = new Point(100 - 5 - 4, 14);
                Ui.Raise(button, "OnMouseClick", Ui.Left(cross.X, cross.Y));
                // Cancelled: closing is raised, closed is not.
                Assert.Equal(new[] { 1, 0 }, new[] { closings, closed });

                cancel = false;
                // A click at x 10, away from the cross, raises neither event.
                Ui.Raise(button, "OnMouseClick", Ui.Left(10, 14));
                Assert.Equal(new[] { 1, 0 }, new[] { closings, closed });
                Ui.Raise(button, "OnMouseClick", Ui.Left(cross.X, cross.Y));
                // Not cancelled, the cross raises both.
                Assert.Equal(new[] { 2, 1 }, new[] { closings, closed });

                button.IsClosable = false;
                Ui.Raise(button, "OnMouseClick", Ui.Left(cross.X, cross.Y));
                // With IsClosable false, the cross click raises nothing.
                Assert.Equal(new[] { 2, 1 }, new[] { closings, closed });
            }
        }
    }
}
