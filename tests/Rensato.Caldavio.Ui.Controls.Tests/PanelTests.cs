/*
 * Checks the scrolling containers. MetroUserControl and MetroTreeView show their own
 * MetroScrollBar controls when their content outgrows them, and move the content by the bar
 * values. MetroScrollBar clamps its value and pages, and EnhancedTreeView expands nodes from the
 * arrow area. Content positions are checked as negative locations that mirror the bar values.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    public class PanelTests
    {
        [Fact]
        public void MetroUserControlShowsBothBarsForALargeChildAndScrollsBothWays()
        {
            var panel = new MetroUserControl();
            var child = new Panel { Size = new Size(200, 200) };
            panel.Controls.Add(child);
            using (Ui.Show(panel))
            {
                // A 200x200 child in a 200x200 panel fits exactly, so neither bar shows.
                panel.Size = new Size(200, 200);
                var bars = panel.Controls.OfType<MetroScrollBar>().ToList();
                var vertical = bars.Single(b => b.Orientation == ScrollOrientation.VerticalScroll);
                var horizontal = bars.Single(b => b.Orientation == ScrollOrientation.HorizontalScroll);
                Assert.False(vertical.Visible || horizontal.Visible);

                // The panel is resized after the child grows, and a 500x500 child inside it needs
                // both bars.
                child.Size = new Size(500, 500);
                panel.Size = new Size(201, 201);
                Assert.True(vertical.Visible && horizontal.Visible);

                // Bar values move the child the opposite way: vertical 50 and horizontal 30 give
                // the location (-30, -50). DoEvents runs the queued messages before the location
                // is read.
                vertical.Value = 50;
                horizontal.Value = 30;
                Application.DoEvents();
                Assert.Equal(new Point(-30, -50), child.Location);

                horizontal.Value = 0;
                // Dragging the thumb from the left end to the full width of the bar ends at the
                // farthest reachable value, Maximum - LargeChange + 1. That value is then passed
                // on to the panel's own HorizontalScroll.
                Ui.Raise(horizontal, "OnMouseDown", Ui.Left(5, 5));
                Ui.Raise(horizontal, "OnMouseMove", Ui.Left(horizontal.Width, 5));
                Ui.Raise(horizontal, "OnMouseUp", Ui.Left(horizontal.Width, 5));
                Assert.Equal(horizontal.Maximum - horizontal.LargeChange + 1, panel.HorizontalScroll.Value);
            }
        }

        [Fact]
        public void ScrollBarClampsItsValueAndPagesOnTrackClicks()
        {
            // With Maximum 199 and LargeChange 50, the farthest a page step can reach is 199 - 50
            // + 1 = 150.
            var bar = new MetroScrollBar { Size = new Size(10, 100), Maximum = 199, LargeChange = 50 };
            var events = new System.Collections.Generic.List<ScrollEventArgs>();
            bar.Scroll += (s, e) => events.Add(e);
            using (Ui.Show(bar))
            {
                // A press at y = 90, below the thumb, pages down by LargeChange, from 0 to 50,
                // with LargeIncrement. Three presses reach 150, and a press at y = 2, above the
                // thumb, pages back to 100.
                Ui.Raise(bar, "OnMouseDown", Ui.Left(5, 90));
                Assert.Equal(50, bar.Value);
                Assert.Equal(ScrollEventType.LargeIncrement, events[0].Type);
                Ui.Raise(bar, "OnMouseUp", Ui.Left(5, 90));
                Ui.Raise(bar, "OnMouseDown", Ui.Left(5, 90));
                Ui.Raise(bar, "OnMouseUp", Ui.Left(5, 90));
                Ui.Raise(bar, "OnMouseDown", Ui.Left(5, 90));
                Ui.Raise(bar, "OnMouseUp", Ui.Left(5, 90));
                Assert.Equal(150, bar.Value);
                Ui.Raise(bar, "OnMouseDown", Ui.Left(5, 2));
                Assert.Equal(100, bar.Value);
                Ui.Raise(bar, "OnMouseUp", Ui.Left(5, 2));

                // A value set in code may go past the paging limit: 500 clamps to the Maximum of
                // 199 and raises Scroll with NewValue 199. Setting the same value again raises
                // nothing, and lowering Maximum to 20 pulls Value down to 20.
                bar.Value = 500;
                Assert.Equal(199, bar.Value);
                Assert.Equal(199, events[events.Count - 1].NewValue);
                int count = events.Count;
                bar.Value = 199;
                Assert.Equal(count, events.Count);
                bar.Maximum = 20;
                Assert.Equal(20, bar.Value);
            }
        }

        [Fact]
        public void MetroTreeViewMovesTheTreeWithItsBars()
        {
            var tree = new MetroTreeView { Size = new Size(100, 100) };
            // Twenty long node texts in a 100x100 control overflow it both ways once
            // CalculateDisplayArea has measured them.
            for (int i = 0; i < 20; i++)
                tree.Nodes.Add("Camera group number " + i);
            using (Ui.Show(tree))
            {
                tree.CalculateDisplayArea();
                Assert.True(tree.VerticalScrollBar.Visible);
                Assert.True(tree.HorizontalScrollBar.Visible);
                // As with MetroUserControl, bar values of 40 and 10 place the inner TreeView at
                // (-10, -40).
                tree.VerticalScrollBar.Value = 40;
                tree.HorizontalScrollBar.Value = 10;
                Assert.Equal(new Point(-10, -40), tree.TreeView.Location);

                // LoadDefaultStyle copies DefaultTheme's tree background set and scroll bar thumb
                // set onto the control.
                tree.LoadDefaultStyle();
                Assert.Equal(DefaultTheme.TreeViewBackgroundColorSet.Selected, tree.BackgroundColorSet.Selected);
                Assert.Equal(DefaultTheme.ScrollBarThumbColorSet.Normal, tree.VScrollBarContentsColorSet.Normal);
            }
        }

        [Fact]
        public void TreeNodesExpandFromTheirArrow()
        {
            var tree = new EnhancedTreeView { Size = new Size(200, 200) };
            var group = tree.Nodes.Add("Building");
            group.Nodes.Add("Gate");
            int requests = 0;
            tree.RequestUpdateScrollBar += (s, e) => requests++;
            using (Ui.Show(tree))
            {
                // A press 12 pixels into the node's bounds hits the expand arrow and opens the
                // group. The display area then holds two rows, parent and child, and a scroll bar
                // update is requested.
                int left = group.Bounds.Left;
                Ui.Raise(tree, "OnMouseDown", Ui.Left(left + 12, group.Bounds.Top + 5));
                Assert.True(group.IsExpanded);
                Assert.Equal(2 * tree.ItemHeight, tree.DisplayArea.Height);
                Assert.True(requests > 0);
                // A press farther in, at 60 pixels, selects the node without collapsing it.
                Ui.Raise(tree, "OnMouseDown", Ui.Left(left + 60, group.Bounds.Top + 5));
                Assert.True(group.IsExpanded);
                Assert.Same(group, tree.SelectedNode);
            }
        }
    }
}
