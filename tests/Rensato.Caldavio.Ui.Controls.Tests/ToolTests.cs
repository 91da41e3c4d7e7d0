/*
 * Checks the smaller controls: step colouring, full-screen switching, window flashing,
 * context-menu styling and the thermometer gauge. Each control is hosted with Ui.Show, or shown
 * directly, and then checked through its properties or its drawn colours via Pixels.Shows. Each of
 * the tests covers one control.
 */
using System.Drawing;
using System.Windows.Forms;
using Rensato.Caldavio.Ui.Controls.Controls;
using Xunit;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    public class ToolTests
    {
        [Fact]
        public void StepIndicatorColoursStepsAroundTheClampedCurrentIndex()
        {
            // Each step state gets its own colour, so the drawn pixels show which states are
            // present.
            var steps = new StepIndicator { Size = new Size(300, 30), CompletedColor = Color.Green, CurrentColor = Color.Red, UncompletedColor = Color.Gray };
            steps.StepItems.Add(new Step("Search"));
            steps.StepItems.Add(new Step("Register"));
            steps.StepItems.Add(new Step("Done"));
            using (Ui.Show(steps))
            {
                // With three steps and index 1, step 0 is drawn as completed (green) and step 2 as
                // uncompleted (gray).
                steps.CurrentIndex = 1;
                Assert.True(Pixels.Shows(steps, Color.Green));
                Assert.True(Pixels.Shows(steps, Color.Gray));
                // 7 is held at the last index, 2, so no step is uncompleted and no gray is drawn.
                steps.CurrentIndex = 7;
                Assert.Equal(2, steps.CurrentIndex);
                Assert.False(Pixels.Shows(steps, Color.Gray));
                // -3 is raised to 0, so no step is completed and no green is drawn.
                steps.CurrentIndex = -3;
                Assert.Equal(0, steps.CurrentIndex);
                Assert.False(Pixels.Shows(steps, Color.Green));
            }
        }

        [Fact]
        public void ScreenConverterFillsTheFormAndPutsEverythingBack()
        {
            var holder = new Panel { Bounds = new Rectangle(10, 10, 200, 150) };
            var view = new Panel { Dock = DockStyle.Top, Height = 40 };
            holder.Controls.Add(view);
            using (var form = Ui.Show(holder))
            {
                // The form's bounds are saved so leaving full screen can be checked to restore
                // them exactly.
                var bounds = form.Bounds;
                var converter = new ScreenConverter(view);
                // Full screen moves the view onto the form itself, fills it, drops the border and
                // keeps the form on top.
                converter.FullScreen = true;
                Assert.Same(form, view.Parent);
                Assert.Equal(DockStyle.Fill, view.Dock);
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.True(form.TopMost);

                // Turning it off restores the view's old parent and Top docking, the Sizable
                // border, TopMost off and the saved bounds.
                converter.FullScreen = false;
                Assert.Same(holder, view.Parent);
                Assert.Equal(DockStyle.Top, view.Dock);
                Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
                Assert.False(form.TopMost);
                Assert.Equal(bounds, form.Bounds);
            }
        }

        [Fact]
        public void FlashWindowCallsRunThroughUser32()
        {
            var form = new Form();
            form.Show();
            // Every call here returns false. The call after Dispose also returns false rather than
            // throwing.
            Assert.False(FlashWindow.Flash(form));
            Assert.False(FlashWindow.Flash(form, 3));
            Assert.False(FlashWindow.Start(form));
            Assert.False(FlashWindow.Stop(form));
            form.Dispose();
            Assert.False(FlashWindow.Flash(form, 3));
        }

        [Fact]
        public void ContextStylistDrawsTheMenuFlatWithItsSelectionColour()
        {
            using (var menu = new ContextMenuStrip())
            {
                var item = new ToolStripMenuItem("Rename") { Checked = true };
                menu.Items.Add(item);
                // This overload installs EnhancedRenderer, shows the check margin, hides the image
                // margin and sets the back colour.
                ContextStylist.SetContextMenuStyle(menu, Color.White, Color.Purple, true);
                Assert.IsType<EnhancedRenderer>(menu.Renderer);
                Assert.True(menu.ShowCheckMargin);
                Assert.False(menu.ShowImageMargin);
                Assert.Equal(Color.White, menu.BackColor);

                // The menu is shown and the item selected so the renderer draws the purple
                // selection highlight.
                menu.Show(new Point(50, 50));
                item.Select();
                Application.DoEvents();
                Assert.True(Pixels.Shows(menu, Color.Purple));
                menu.Close();

                // The false overload brings back the system back colour and hides the check
                // margin.
                ContextStylist.SetContextMenuStyle(menu, false);
                Assert.Equal(SystemColors.Control, menu.BackColor);
                Assert.False(menu.ShowCheckMargin);
            }
        }

        [Fact]
        public void ThermometerClampsConvertsUnitsAndTakesAClickedValue()
        {
            var thermometer = new Thermometer { Size = new Size(60, 300) };
            using (Ui.Show(thermometer))
            {
                // In Celsius, 150 is held at the 100 maximum.
                thermometer.Value = 150;
                Assert.Equal(100, thermometer.Value);
                thermometer.Value = 25;
                // Switching units converts the range and the value: 0 becomes 32, 100 becomes 212,
                // and 25 becomes 25 × 9 / 5 + 32 = 77.
                thermometer.Unit = TemperatureUnit.Fahrenheit;
                Assert.Equal(new[] { 32f, 212f, 77f }, new[] { thermometer.MinimumValue, thermometer.MaximumValue, thermometer.Value });
                thermometer.Unit = TemperatureUnit.Celsius;
                // Converting back must give 25 to three decimal places.
                Assert.Equal(25f, thermometer.Value, 3);

                // The tube runs from y = 15 down to y = 240 on a 60 x 300 gauge.
                Ui.Raise(thermometer, "OnMouseClick", Ui.Left(30, 15 + 225 / 2));
                // 225 / 2 is integer division, 112, so the click lands at y 127, near the middle
                // of the tube. The expected value is the midpoint of the 0 to 100 range.
                Assert.Equal(50f, thermometer.Value);
            }
        }
    }
}
