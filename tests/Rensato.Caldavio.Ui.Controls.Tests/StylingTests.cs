/*
 * Checks that theme colours flow from a control to its parts. The tests cover TimeLineList with
 * its buttons, track bar, ruler and new rows, MetroForm's header and close button, and
 * ChromeTabControl's tab buttons and floating forms. AssertColours compares all five states of two
 * ColorSets in a fixed order.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    public class StylingTests
    {
        /// <summary>
        /// Normal, HotTracked, Pressed, Disabled and Selected are packed in the same order on both
        /// sides, so a mismatch shows which state differs.
        /// </summary>
        private static void AssertColours(ColorSet expected, ColorSet actual)
        {
            Assert.Equal(
                new[] { expected.Normal, expected.HotTracked, expected.Pressed, expected.Disabled, expected.Selected },
                new[] { actual.Normal, actual.HotTracked, actual.Pressed, actual.Disabled, actual.Selected });
        }

        [Fact]
        public void DefaultStyleColoursTheTimeLineListItsButtonsTrackBarAndRuler()
        {
            var list = new TimeLineList { Size = new Size(500, 150) };
            using (Ui.Show(list))
            {
                var ruler = Ui.Part<Control>(list, "flowPnlTime");
                Color rulerColor = DefaultTheme.TimeLineControlBackgroundColorSet.Selected;
                // The ruler is checked for the selected background colour both before and after
                // LoadDefaultStyle, so the colour on screen comes from the style load.
                Assert.False(Pixels.Shows(ruler, rulerColor));

                list.LoadDefaultStyle();
                AssertColours(DefaultTheme.TimeLineControlBackgroundColorSet, list.BackgroundColorSet);
                AssertColours(DefaultTheme.TimeLineControlContentsColorSet, list.ContentsColorSet);
                var today = Ui.Part<MetroButton>(list, "btnCurrentDay");
                var zoomIn = Ui.Part<MetroButton>(list, "btnZoomIn");
                var trackBar = Ui.Part<MetroTrackBar>(list, "trackBarZoom");
                AssertColours(DefaultTheme.TimeLineCalandarButtonContentsColorSet, today.ContentsColorSet);
                AssertColours(DefaultTheme.TimeLineCalandarButtonBackgroundColorSet, zoomIn.BackgroundColorSet);
                AssertColours(DefaultTheme.TrackBarThumbColorSet, trackBar.ContentsColorSet);
                AssertColours(DefaultTheme.ScrollBarThumbColorSet, list.ScrollBarContentsColorSet);
                // The today button gets its BackColor from the normal calendar button background,
                // not only through its ColorSet.
                Assert.Equal(DefaultTheme.TimeLineCalandarButtonBackgroundColorSet.Normal, today.BackColor);
                Assert.True(Pixels.Shows(ruler, rulerColor));

                var row = list.CreateItem("Gate");
                // A row created after the style load picks up the list's contents colours.
                AssertColours(DefaultTheme.TimeLineControlContentsColorSet, row.ContentsColorSet);
                row.Dispose();
            }
        }

        [Fact]
        public void HeaderColorRecoloursTheMetroFormHeaderAndItsButtons()
        {
            using (var form = new MetroForm { UseAnimation = false })
            {
                form.Show();
                // Setting HeaderColor recolours the header panel and both the normal background
                // and the BackColor of the close button, and the property reads back the same
                // colour.
                form.HeaderColor = Color.DarkSlateBlue;
                var header = form.Controls.OfType<Panel>().First(panel => panel != form.Body);
                var close = Ui.Part<MetroButton>(header, "btnClose");
                Assert.Equal(Color.DarkSlateBlue, header.BackColor);
                Assert.Equal(Color.DarkSlateBlue, close.BackgroundColorSet.Normal);
                Assert.Equal(Color.DarkSlateBlue, close.BackColor);
                Assert.Equal(Color.DarkSlateBlue, form.HeaderColor);
            }
        }

        [Fact]
        public void LoadedTabControlTakesTheThemeAndPassesItToItsButtonsAndFloatingForms()
        {
            var tabs = new ChromeTabControl { Dock = DockStyle.Fill };
            using (Ui.Show(tabs))
            {
                tabs.AddTab("One");
                // DoEvents runs the queued messages after AddTab, before the colours are read.
                Application.DoEvents();
                AssertColours(DefaultTheme.TabButtonBackgroundColorSet, tabs.BackgroundColorSet);
                AssertColours(DefaultTheme.FormButtonContentsColorSet, tabs.FormContentsColorSet);
                // The tab's ClosableButton sits one level down, inside a child of the tab control,
                // and exactly one exists for the one tab.
                var button = tabs.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<ClosableButton>()).Single();
                AssertColours(DefaultTheme.TabButtonContentColorSet, button.ContentsColorSet);
                Assert.Equal(DefaultTheme.TabButtonBackgroundColorSet.Selected, button.BackColor);

                // SetStyle with only a background set changes the button's BackColor to Teal and
                // leaves its contents colours at the theme values.
                Stylist.SetStyle<IStylistable>(tabs, new ColorSet(Color.Teal), null);
                Assert.Equal(Color.Teal, button.BackColor);
                AssertColours(DefaultTheme.TabButtonContentColorSet, button.ContentsColorSet);

                using (var floating = new MetroForm())
                {
                    // A form in FlyOutForms takes later changes to FormBackgroundColorSet, which
                    // shows on its close button. The list is cleared before the form is disposed
                    // at the end of the using block.
                    tabs.FlyOutForms.Add(floating);
                    Stylist.SetStyle(tabs.FormBackgroundColorSet, new ColorSet(Color.Olive));
                    var close = Ui.Part<MetroButton>(floating, "btnClose");
                    Assert.Equal(Color.Olive, close.BackgroundColorSet.Normal);
                    tabs.FlyOutForms.Clear();
                }
            }
        }
    }
}
