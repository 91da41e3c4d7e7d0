/*
 * Builds DeviceListView instances filled with tiles made from CameraData and checks how the list
 * selects, sorts, checks, removes and disposes those tiles, and how a registered tile renames
 * itself and unregisters. Each test fills the list through CreateList before showing it. It then
 * drives the list and its tiles through their On* handlers and reads back properties, events and
 * child controls found by name.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    public class DeviceListTests
    {
        /// <summary>
        /// Tiles come from the list's own CreateDeviceItem and are added in argument order, so
        /// index 0 is the first CameraData given. The 420x420 size and Registration mode are the
        /// starting state every test here relies on.
        /// </summary>
        private static DeviceListView CreateList(params CameraData[] cameras)
        {
            var list = new DeviceListView { Size = new Size(420, 420), ViewMode = ViewMode.Registration };
            foreach (var camera in cameras)
                list.ItemCollection.Add(list.CreateDeviceItem(camera));
            return list;
        }

        [Fact]
        public void TilesMadeFromCameraDataAreSelectedByClickAndCtrlA()
        {
            var list = CreateList(
                new CameraData("Gate", "10.0.0.3", 80, "00:11"),
                new CameraData("Lobby", "10.0.0.1", 8080, "00:22", true));
            list.Location = new Point(30, 20);
            // The strip is attached before the list is shown so that the right click below has a
            // menu to open.
            list.OwnContextMenuStrip = new ContextMenuStrip();
            list.OwnContextMenuStrip.Items.Add("Refresh");
            using (Ui.Show(list))
            {
                var body = Ui.Part<Control>(list, "pnlBody");
                Ui.Raise(body, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                // The menu opens at the click point converted to screen coordinates, so (5, 5) in
                // the body lands at body.PointToScreen(5, 5).
                Assert.Equal(body.PointToScreen(new Point(5, 5)), list.OwnContextMenuStrip.Bounds.Location);
                list.OwnContextMenuStrip.Close();

                var gate = list.ItemCollection[0];
                var lobby = list.ItemCollection[1];
                Assert.Equal("10.0.0.3", gate.Ip);
                Assert.Equal("10.0.0.3:80", Ui.Part<Label>(gate, "lblIp").Text);
                Assert.Equal(8080, lobby.Port);
                Assert.True(lobby.IsRegistered);
                // No click has happened yet, so the first tile added is already the selected one.
                Assert.Same(gate, list.SelectedItem);
                // IsExist looks tiles up by the fourth CameraData value, the one later read back
                // as MacAddress.
                Assert.True(list.ItemCollection.IsExist("00:22"));
                Assert.False(list.ItemCollection.IsExist("00:33"));

                object changed = null;
                list.SelectedItemChanged += (s, e) => changed = s;
                // A plain click makes Lobby the only selection and deselects Gate. It raises
                // SelectedItemChanged with the tile, not the list, as sender.
                Ui.Raise(lobby, "OnClick", System.EventArgs.Empty);
                Assert.Same(lobby, changed);
                Assert.Equal(new IDeviceItem[] { lobby }, list.SelectedItems);
                Assert.False(gate.IsSelected);

                int selectionChanges = 0;
                list.SelectedItemsChanged += (s, e) => selectionChanges++;
                // Ctrl+A selects every tile with a single SelectedItemsChanged, and SelectedItem
                // stays on Gate, the first tile in the collection.
                Ui.Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.A));
                Assert.Equal(1, selectionChanges);
                Assert.Equal(2, list.SelectedItems.Count);
                Assert.True(gate.IsSelected && lobby.IsSelected);
                Assert.Same(gate, list.SelectedItem);

                // Removing the selected tile disposes it and moves SelectedItem to the remaining
                // tile. Removing the last tile leaves SelectedItem null and SelectedItems empty.
                list.ItemCollection.Remove(gate);
                Assert.Same(lobby, list.SelectedItem);
                Assert.True(gate.IsDisposed);
                list.ItemCollection.Remove(lobby);
                Assert.Null(list.SelectedItem);
                Assert.Empty(list.SelectedItems);
            }
        }

        [Fact]
        public void SortKeepsRegisteredTilesApartAndCheckAllSkipsThemAndViewMode()
        {
            var list = CreateList(
                new CameraData("B", "10.0.0.2", 80, "b"),
                new CameraData("C", "10.0.0.3", 80, "c", true),
                new CameraData("A", "10.0.0.1", 80, "a"));
            using (Ui.Show(list))
            {
                // Only c is registered. Sorting by Ip with true gives c, b, a, and sorting by
                // Model with false gives a, b, c. In both orders c ends up at one end of the list,
                // away from a and b.
                list.SortItems(SortType.Ip, true);
                Assert.Equal(new[] { "c", "b", "a" }, list.ItemCollection.Cast<DeviceItem>().Select(d => d.MacAddress));
                list.SortItems(SortType.Model, false);
                Assert.Equal(new[] { "a", "b", "c" }, list.ItemCollection.Cast<DeviceItem>().Select(d => d.MacAddress));
                // After sorting, neighbouring tiles are laid out 192 pixels apart horizontally.
                Assert.Equal(list.ItemCollection[1].Left, list.ItemCollection[0].Left + 192);

                // In View mode CheckAllDevices checks nothing, and the list passes its ViewMode on
                // to its tiles.
                list.ViewMode = ViewMode.View;
                list.CheckAllDevices();
                Assert.DoesNotContain(list.ItemCollection.Cast<DeviceItem>(), d => d.IsChecked);
                Assert.Equal(ViewMode.View, list.ItemCollection[0].ViewMode);
                list.ViewMode = ViewMode.Registration;
                // Back in Registration mode, CheckAllDevices checks a and b but skips the
                // registered c, which is the last tile after the Model sort.
                list.CheckAllDevices();
                Assert.Equal(new[] { true, true, false }, list.ItemCollection.Cast<DeviceItem>().Select(d => d.IsChecked));

                var tiles = list.ItemCollection.Cast<DeviceItem>().ToList();
                // Clear disposes every tile and resets the selection, so the tiles are copied to a
                // list first in order to check them afterwards.
                list.ItemCollection.Clear();
                Assert.All(tiles, tile => Assert.True(tile.IsDisposed));
                Assert.Null(list.SelectedItem);
                Assert.Empty(list.SelectedItems);
            }
        }

        [Fact]
        public void RegisteredTileUnregistersFromItsCrossAndRenamesInPlace()
        {
            // The single tile starts registered, so the later click near its top-right corner
            // (Width - 17, 11) has a registration to remove.
            var list = CreateList(new CameraData("Gate", "10.0.0.3", 80, "00:11", true));
            using (Ui.Show(list))
            {
                var tile = list.ItemCollection[0];
                var name = Ui.Part<EditableLabel>(tile, "lblDeviceName");
                var box = (TextBox)name.Controls[0];
                // Focus and DoEvents come before the text change so that the focus messages are
                // handled first. Enter then commits the typed text to the tile's DeviceName.
                box.Focus();
                Application.DoEvents();
                box.Text = "Front gate";
                Ui.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal("Front gate", tile.DeviceName);

                var picture = Ui.Part<Control>(tile, "picBackground");
                int repaints = 0;
                // Changing IsChecked invalidates the background picture once, counted here for the
                // first change only.
                picture.Invalidated += (s, e) => repaints++;
                tile.IsChecked = true;
                Assert.Equal(1, repaints);
                tile.IsChecked = false;
                // A click at the tile's centre (Width / 2, 60) leaves a registered tile
                // registered. Only the click near the top-right corner unregisters it, and after
                // that the same centre click checks the tile.
                Ui.Raise(picture, "OnMouseClick", Ui.Left(tile.Width / 2, 60));
                Assert.True(tile.IsRegistered);
                Ui.Raise(picture, "OnMouseClick", Ui.Left(tile.Width - 17, 11));
                Assert.False(tile.IsRegistered);
                Ui.Raise(picture, "OnMouseClick", Ui.Left(tile.Width / 2, 60));
                Assert.True(tile.IsChecked);
            }
        }
    }
}
