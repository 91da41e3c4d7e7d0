/*
 * Checks the two tab controls through their strip buttons, their shortcut methods and tab
 * tear-off. Each test hosts a control with Ui.Show, feeds it input with Ui.Raise, and calls
 * Application.DoEvents so layout and queued messages finish before it asserts. TabButtons and
 * ClickCross find and hit the strip buttons the way a user would. TearOffAndDockBack takes the
 * pages and floating-form list as separate arguments, so both control types can share one drag
 * scenario.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    public class TabTests
    {
        /// <summary>
        /// Gathers the strip buttons from two depths below the tab control: children of its
        /// children, and one level further down. This works whichever panel holds the strip. A
        /// control has only one parent, so no button is counted twice. Sorting by Left turns list
        /// order into screen order, so index 0 is the leftmost tab.
        /// </summary>
        private static List<ClosableButton> TabButtons(Control tabControl)
        {
            var buttons = new List<ClosableButton>();
            foreach (Control control in tabControl.Controls)
                buttons.AddRange(control.Controls.OfType<ClosableButton>());
            foreach (Control control in tabControl.Controls)
                foreach (Control inner in control.Controls)
                    buttons.AddRange(inner.Controls.OfType<ClosableButton>());
            return buttons.OrderBy(b => b.Left).ToList();
        }

        /// <summary>
        /// Clicks 9 pixels in from the right edge at half height, the spot these tests treat as the
        /// close cross. For a 100 by 24 button the click lands at (91, 12).
        /// </summary>
        private static void ClickCross(ClosableButton button)
        {
            Ui.Raise(button, "OnMouseClick", Ui.Left(button.Width - 9, button.Height / 2));
        }

        [Fact]
        public void ChromeTabControlAddsSelectsClosesAndAddsThroughItsButtons()
        {
            var tabs = new ChromeTabControl { Dock = DockStyle.Fill };
            int addClicks = 0;
            TabPage removed = null;
            tabs.AddButtonClick += (s, e) => addClicks++;
            // Records the page handed to BeforeTabPageRemoved, so the assertion can check which
            // tab a cross click closed.
            tabs.BeforeTabPageRemoved += (s, e) => removed = (TabPage)e.Control;
            using (Ui.Show(tabs))
            {
                // Labels 0 and 1 become tab contents through AddTab. Labels 2 and 3 are added to
                // the same two pages afterwards, so closing a page must dispose every child on it,
                // not only the control given to AddTab.
                var contents = new[] { new Label(), new Label(), new Label(), new Label() };
                tabs.AddTab("One", contents[0]);
                tabs.AddTab("Two", contents[1]);
                tabs.AddTab("Three", new Label());
                tabs.TabPages[0].Controls.Add(contents[2]);
                tabs.TabPages[1].Controls.Add(contents[3]);
                // Lets the strip create and lay out its buttons before TabButtons reads them.
                Application.DoEvents();
                Assert.Equal(3, tabs.TabPages.Count);
                Assert.Equal("Three", tabs.SelectedTab.Text);
                Assert.True(TabButtons(tabs)[2].IsSelected);

                // Single throws unless the control's second child holds exactly one MetroButton,
                // so this also pins down where the add button lives.
                var addButton = tabs.Controls[1].Controls.OfType<MetroButton>().Single();
                // Down, up and click are raised in the order a real click produces them, at (10,
                // 10), well left of the close cross.
                Ui.Raise(TabButtons(tabs)[0], "OnMouseDown", Ui.Left(10, 10));
                Ui.Raise(TabButtons(tabs)[0], "OnMouseUp", Ui.Left(10, 10));
                Ui.Raise(TabButtons(tabs)[0], "OnMouseClick", Ui.Left(10, 10));
                Assert.Equal("One", tabs.SelectedTab.Text);
                Assert.True(addButton.Visible);

                // Closing the middle tab must raise the removal event with that page and drop its
                // button. It must also dispose both labels that page held: contents[1] from AddTab
                // and contents[3] added later.
                ClickCross(TabButtons(tabs)[1]);
                Assert.Equal("Two", removed.Text);
                Assert.Equal(new[] { "One", "Three" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal(2, TabButtons(tabs).Count);
                Assert.True(contents[1].IsDisposed && contents[3].IsDisposed);

                // The add button and PerformClickAddButton each count once. The total of 2 shows
                // that PerformClickAddButton raises nothing once ShowAddButton is false.
                addButton.PerformClick();
                tabs.PerformClickAddButton();
                tabs.ShowAddButton = false;
                tabs.PerformClickAddButton();
                Assert.Equal(2, addClicks);

                // Every tab added here is expected to close, and the labels of both remaining
                // pages must end up disposed.
                tabs.CloseAllClosableTab();
                Assert.Empty(tabs.TabPages);
                Assert.True(contents[0].IsDisposed && contents[2].IsDisposed);
            }
        }

        [Fact]
        public void TabShortcutsMoveBetweenAndCloseTabs()
        {
            var tabs = new ChromeTabControl { Dock = DockStyle.Fill };
            // The shortcuts go through the ITabControl interface, so it is the interface
            // implementation that gets exercised.
            ITabControl shortcuts = tabs;
            using (Ui.Show(tabs))
            {
                tabs.AddTab("One");
                tabs.AddTab("Two");
                tabs.AddTab("Three");
                // A DoEvents after each shortcut lets queued messages run before SelectedTab is
                // read.
                Application.DoEvents();
                shortcuts.SelectNextMenu(false);
                Application.DoEvents();
                Assert.Equal("Two", tabs.SelectedTab.Text);
                shortcuts.SelectNextMenu(false);
                Application.DoEvents();
                shortcuts.SelectNextMenu(false);
                Application.DoEvents();
                Assert.Equal("One", tabs.SelectedTab.Text);
                shortcuts.SelectPreviousTab();
                Application.DoEvents();
                Assert.Equal("Two", tabs.SelectedTab.Text);
                // CloseCurrentTab closes the selected tab, Two, and keeps the order of the rest.
                shortcuts.CloseCurrentTab();
                Application.DoEvents();
                Assert.Equal(new[] { "One", "Three" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
            }
        }

        [Fact]
        public void EnhancedTabControlClosesOnlyClosableTabs()
        {
            var tabs = new EnhancedTabControl { Dock = DockStyle.Fill };
            using (Ui.Show(tabs))
            {
                // Home is added as not closable and Cameras as closable. Every later close is
                // checked against that split.
                tabs.AddTab("Home", false);
                tabs.AddTab("Cameras", true);
                var contents = new[] { new Label(), new Label() };
                tabs.TabPages[1].Controls.AddRange(contents);
                Application.DoEvents();
                tabs.SelectNextMenu(false);
                Application.DoEvents();
                Assert.Equal("Home", tabs.SelectedTab.Text);
                // Home is selected, and the count staying at 2 shows a non-closable tab ignores
                // CloseCurrentTab.
                tabs.CloseCurrentTab();
                Assert.Equal(2, tabs.TabPages.Count);

                // The page is kept before closing, because after removal it can only be reached
                // this way to check that it was disposed.
                var page = tabs.TabPages[1];
                ClickCross(TabButtons(tabs)[1]);
                Assert.Equal(new[] { "Home" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Single(TabButtons(tabs));
                Assert.True(contents[0].IsDisposed && contents[1].IsDisposed && page.IsDisposed);

                tabs.AddTab("Playback", true);
                page = tabs.TabPages[1];
                // Only Playback is closable, so closing all leaves Home and disposes the Playback
                // page.
                tabs.CloseAllClosableTab();
                Assert.Equal(1, tabs.TabPages.Count);
                Assert.True(page.IsDisposed);
            }
        }

        /// <summary>
        /// Drags the second of two tabs along the bottom strip, where it stays, then out of the
        /// strip, then docks its floating form back.
        /// </summary>
        private static void TearOffAndDockBack(Control tabs, TabControl.TabPageCollection pages, List<Form> floatingForms)
        {
            // The label travels with the torn-off tab. Its Parent shows where the content lives at
            // each stage.
            var content = new Label { Text = "live view" };
            using (var form = Ui.Show(tabs))
            {
                pages.Add("One");
                pages.Add("Two");
                pages[1].Controls.Add(content);
                Application.DoEvents();
                var button = TabButtons(tabs)[1];
                // A press followed by a two-pixel move starts the drag.
                button.DoMouseDown(new Point(20, 10));
                Ui.Raise(button, "OnMouseMove", Ui.Left(22, 10));
                // OnMouseLeave carries no coordinates, so the drop point is given by moving the
                // real cursor. Here it stays on the button inside the strip, so no floating form
                // may appear.
                Cursor.Position = button.PointToScreen(new Point(5, 5));
                Ui.Raise(button, "OnMouseLeave", System.EventArgs.Empty);
                Assert.Empty(floatingForms);

                button.DoMouseDown(new Point(20, 10));
                Ui.Raise(button, "OnMouseMove", Ui.Left(22, 10));
                // The second drag ends at a point on the form that the scenario expects to lie
                // outside the bottom strip, which tears the tab off.
                Cursor.Position = form.PointToScreen(new Point(300, 300));
                Ui.Raise(button, "OnMouseLeave", System.EventArgs.Empty);

                // The floating form takes the tab's text and holds its content in Body. The page
                // leaves the collection.
                var floating = (MetroForm)floatingForms.Single();
                Assert.Equal("Two", floating.Text);
                Assert.Same(floating.Body, content.Parent);
                Assert.Single(pages);

                // BackToMain closes the floating form and returns the tab to the end of the strip,
                // with the label parented to that page again.
                floating.BackToMain();
                Application.DoEvents();
                Assert.Empty(floatingForms);
                Assert.Equal(new[] { "One", "Two" }, pages.Cast<TabPage>().Select(p => p.Text));
                Assert.Same(pages[1], content.Parent);
            }
        }

        [Fact]
        public void DraggedChromeTabTearsOffIntoAFormAndDocksBack()
        {
            // The strip is placed at the bottom, which the drag points in TearOffAndDockBack
            // assume.
            var tabs = new ChromeTabControl { Dock = DockStyle.Fill, Alignment = TabAlignment.Bottom };
            TearOffAndDockBack(tabs, tabs.TabPages, tabs.FlyOutForms);
        }

        [Fact]
        public void DraggedEnhancedTabTearsOffIntoAFormAndDocksBack()
        {
            var tabs = new EnhancedTabControl { Dock = DockStyle.Fill, Alignment = TabAlignment.Bottom };
            TearOffAndDockBack(tabs, tabs.TabPages, tabs.FlyOutForms);
        }
    }
}
