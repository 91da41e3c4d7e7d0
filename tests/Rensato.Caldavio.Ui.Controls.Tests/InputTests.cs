/*
 * Exercises the input controls one by one: check and radio boxes, MetroTextBox, EditableLabel,
 * MetroTrackBar and MetroProgressSpinner. Each test builds a control, hooks its events and shows
 * it. It then sets properties or feeds keyboard and mouse events and checks the resulting value
 * and the events raised. For the check marks, it also checks pixels drawn to a bitmap.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    public class InputTests
    {
        [Fact]
        public void CheckAndRadioBoxesRaiseCheckedChangedAndDrawTheMarkInTheirColours()
        {
            // Both radio buttons share this panel, and the test expects that checking the second
            // clears the first.
            var panel = new Panel { Size = new Size(300, 100) };
            var checkbox = new MetroCheckbox { Text = "Check", Location = new Point(0, 0), Size = new Size(100, 20) };
            var first = new MetroRadioButton { Text = "One", Location = new Point(0, 30), Size = new Size(100, 20), Checked = true };
            var second = new MetroRadioButton { Text = "Two", Location = new Point(0, 60), Size = new Size(100, 20) };
            panel.Controls.AddRange(new Control[] { checkbox, first, second });
            int changes = 0;
            checkbox.CheckedChanged += (s, e) => changes++;
            using (Ui.Show(panel))
            {
                checkbox.Checked = true;
                second.Checked = true;
                // Only the checkbox is hooked, so the count of 1 comes from its single Checked
                // change.
                Assert.Equal(1, changes);
                Assert.False(first.Checked);

                second.ContentsColorSet.Normal = Color.Red;
                using (var bitmap = new Bitmap(second.Width, second.Height))
                {
                    second.DrawToBitmap(bitmap, new Rectangle(Point.Empty, second.Size));
                    // The radio mark is drawn in ContentsColorSet.Normal, and pixel (6, Height /
                    // 2), six pixels in at mid-height, is expected to be red.
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(6, second.Height / 2).ToArgb());
                }

                checkbox.Height = 40;
                checkbox.ContentsColorSet.Normal = Color.Blue;
                using (var bitmap = new Bitmap(checkbox.Width, checkbox.Height))
                {
                    checkbox.DrawToBitmap(bitmap, new Rectangle(Point.Empty, checkbox.Size));
                    // Scans the first 12 columns of the 40-row bitmap: i runs from 0 to 479, with
                    // x = i % 12 and y = i / 12, and the row of every blue pixel is kept. Rows 14
                    // to 26 bracket the middle row 20 by 6, so the tick must stay vertically
                    // centred when the checkbox grows.
                    var tick = Enumerable.Range(0, 12 * 40).Where(i => bitmap.GetPixel(i % 12, i / 12).ToArgb() == Color.Blue.ToArgb()).Select(i => i / 12).ToList();
                    Assert.NotEmpty(tick);
                    Assert.All(tick, y => Assert.InRange(y, 14, 26));
                }
            }
        }

        [Fact]
        public void MetroTextBoxReRaisesTextAndKeysWithItselfAsSender()
        {
            var box = new MetroTextBox { EmptyText = "Search" };
            // The editor is the first child control, a PromptedTextBox that receives the outer
            // EmptyText.
            var inner = (TextBox)box.Controls[0];
            object textSender = null, keySender = null;
            box.TextChanged += (s, e) => textSender = s;
            box.KeyDown += (s, e) => keySender = s;
            using (Ui.Show(box))
            {
                Assert.Equal("Search", ((PromptedTextBox)inner).EmptyText);
                inner.Text = "camera";
                // Text and key events on the inner box reach the outer handlers with the
                // MetroTextBox as sender, and the outer Text mirrors the inner text.
                Ui.Raise(inner, "OnKeyDown", new KeyEventArgs(Keys.A));
                Assert.Same(box, textSender);
                Assert.Same(box, keySender);
                Assert.Equal("camera", box.Text);

                box.IsSelected = true;
                Assert.True(box.IsSelected);
            }
        }

        [Fact]
        public void EditableLabelKeepsTextOnEnterAndRevertsOnEscape()
        {
            var label = new EditableLabel { Size = new Size(150, 24), Text = "Lobby" };
            var inner = (TextBox)label.Controls[0];
            int applied = 0;
            label.ApplyTextChange += (s, e) => applied++;
            using (var form = Ui.Show(label))
            {
                // The form is activated and pending messages are run after Focus, so the inner box
                // holds focus before its text changes.
                form.Activate();
                inner.Focus();
                Application.DoEvents();
                inner.Text = "Entrance";
                // Enter keeps the edit: ApplyTextChange fires once and the label's Text takes the
                // new value.
                Ui.Raise(inner, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal(1, applied);
                Assert.Equal("Entrance", label.Text);

                inner.Focus();
                Application.DoEvents();
                inner.Text = "Garage";
                // Escape drops the edit back to the last kept text, Entrance, and raises no
                // ApplyTextChange, so the count stays at 1.
                Ui.Raise(inner, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                Assert.Equal(1, applied);
                Assert.Equal("Entrance", label.Text);

                // Selection passes through to the inner box: replacing the first three characters,
                // "Ent", with "Side" turns "Entrance" into "Siderance".
                label.Select(0, 3);
                label.SelectedText = "Side";
                Assert.Equal("Siderance", inner.Text);
            }
        }

        [Fact]
        public void MetroTrackBarMovesByKeysWheelAndDragWithinItsRange()
        {
            var bar = new MetroTrackBar { Size = new Size(203, 20), Value = 50 };
            int valueChanges = 0;
            ScrollEventType lastScroll = ScrollEventType.EndScroll;
            bar.ValueChanged += (s, e) => valueChanges++;
            bar.Scroll += (s, e) => lastScroll = e.Type;
            using (Ui.Show(bar))
            {
                // Keys act on key-up. Right adds 1 (50 to 51, SmallIncrement), and PageDown
                // subtracts 5 (51 to 46).
                Ui.Raise(bar, "OnKeyUp", new KeyEventArgs(Keys.Right));
                Assert.Equal(51, bar.Value);
                Assert.Equal(ScrollEventType.SmallIncrement, lastScroll);
                Ui.Raise(bar, "OnKeyUp", new KeyEventArgs(Keys.PageDown));
                Assert.Equal(46, bar.Value);
                // A wheel delta of +120 adds 10 (46 to 56), and End jumps to the maximum of 100
                // with ScrollEventType.Last.
                Ui.Raise(bar, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal(56, bar.Value);
                Ui.Raise(bar, "OnKeyUp", new KeyEventArgs(Keys.End));
                Assert.Equal(100, bar.Value);
                Assert.Equal(ScrollEventType.Last, lastScroll);

                // Pressing at x = 50 on the 203-pixel bar sets the value to 25. Dragging to x =
                // -30 clamps the value at 0 and reports ScrollEventType.First.
                Ui.Raise(bar, "OnMouseDown", Ui.Left(50, 10));
                Assert.Equal(25, bar.Value);
                Ui.Raise(bar, "OnMouseMove", Ui.Left(-30, 10));
                Assert.Equal(0, bar.Value);
                Assert.Equal(ScrollEventType.First, lastScroll);
                Ui.Raise(bar, "OnMouseUp", Ui.Left(-30, 10));

                // Assigned values are clamped to the range, so 500 becomes 100. A Maximum below 1
                // is raised to 1, and Value is pulled down with it.
                bar.Value = 500;
                Assert.Equal(100, bar.Value);
                bar.Maximum = -5;
                Assert.Equal(1, bar.Maximum);
                Assert.Equal(1, bar.Value);
                // The value changes counted are 51, 46, 56, 100, 25, 0, 100 and 1, which makes 8.
                Assert.True(valueChanges >= 8);
            }
        }

        [Fact]
        public void ProgressSpinnerTreatsOutOfRangeAsIndeterminateAndResetsToMinimum()
        {
            var spinner = new MetroProgressSpinner { Minimum = 10, Maximum = 20 };
            using (Ui.Show(spinner))
            {
                spinner.Value = 15;
                Assert.Equal(15, spinner.Value);
                // Out-of-range values are not clamped: 25, above the Maximum of 20, reads back as
                // -1, the indeterminate value.
                spinner.Value = 25;
                Assert.Equal(-1, spinner.Value);
                spinner.Spinning = true;
                Assert.True(spinner.Spinning);
                // Reset puts Value back at Minimum, which is 10.
                spinner.Reset();
                Assert.Equal(10, spinner.Value);
                spinner.Spinning = false;
                // Setting Maximum to 5, below the Minimum of 10, gives 11, one above Minimum.
                spinner.Maximum = 5;
                Assert.Equal(11, spinner.Maximum);
            }
        }
    }
}
