/*
 * Main builds one MetroForm, docks a ChromeTabControl into its Body and adds five tabs in a fixed
 * order. Each page comes from its own Create method, which builds a control, styles it with
 * LoadDefaultStyle where it does so, and fills it with hard-coded cameras, recordings, series or
 * steps. The Create methods share no state, and each returns its page as a plain Control for
 * AddTab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rensato.Caldavio.Ui.Controls.Controls;

namespace Rensato.Caldavio.Ui.Controls.Example
{
    /// <summary>
    /// Shows the library's controls on the tabs of a ChromeTabControl in a MetroForm, filled with
    /// made-up data.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms expects the UI thread in a single-threaded apartment; without it,
        /// OLE-based features such as the clipboard and drag-and-drop fail.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            var form = new MetroForm { Text = "Rensato.Caldavio.Ui.Controls", Size = new Size(1000, 650) };
            var tabs = new ChromeTabControl { Dock = DockStyle.Fill };
            // The tabs go into Body, not the form itself, so Dock Fill fills only Body.
            form.Body.Controls.Add(tabs);
            tabs.AddTab("Timeline", CreateTimeLineList());
            tabs.AddTab("Devices", CreateDeviceListView());
            tabs.AddTab("Playback", CreatePlaybackController());
            tabs.AddTab("Graphs", CreateGraphs());
            tabs.AddTab("Controls", CreateControls());
            Application.Run(form);
        }

        private static Control CreateTimeLineList()
        {
            // Mono's MonthCalendar refuses null bolded dates, which .NET takes as none, so the
            // calendar behind the date button gets the days with recordings.
            var list = new TimeLineList { RecordedDates = new[] { DateTime.Today } };
            list.LoadDefaultStyle();
            foreach (string camera in new[] { "Gate", "Lobby" })
            {
                // Each camera name gets one row, and its timeline is filled only after the row is
                // in ItemCollection.
                TimeLineItem row = list.CreateItem(camera);
                list.ItemCollection.Add(row);
                // The current-time mark is today at 12:00.
                row.TimeLine.CurrentTime = DateTime.Today.AddHours(12);
                // A motion recording from 02:00 to 05:00 today, coloured by the row for that
                // recording type.
                row.TimeLine.TimeItemList.Add(new TimeItem(row.GetTimeLineColor(RecordingType.Motion), DateTime.Today.AddHours(2), DateTime.Today.AddHours(5), false));
                // A sensor recording from 09:00 to 14:00, so it spans the 12:00 mark.
                row.TimeLine.TimeItemList.Add(new TimeItem(row.GetTimeLineColor(RecordingType.Sensor), DateTime.Today.AddHours(9), DateTime.Today.AddHours(14), false));
            }
            return list;
        }

        private static Control CreateDeviceListView()
        {
            var devices = new DeviceListView { ViewMode = ViewMode.Registration };
            devices.LoadDefaultStyle();
            // The first camera passes an extra true; the second leaves that parameter at its
            // default.
            devices.ItemCollection.Add(devices.CreateDeviceItem(new CameraData("Gate", "192.168.0.11", 80, "00:1A:2B:3C:4D:01", true)));
            devices.ItemCollection.Add(devices.CreateDeviceItem(new CameraData("Lobby", "192.168.0.12", 80, "00:1A:2B:3C:4D:02")));
            return devices;
        }

        private static Control CreatePlaybackController()
        {
            var controller = new PlaybackController();
            controller.LoadDefaultStyle();
            return controller;
        }

        private static Control CreateGraphs()
        {
            var graph = new EnhancedGraph { Title = "Visitors", Dock = DockStyle.Fill };
            var pie = new PieGraph { Title = "Share", Dock = DockStyle.Fill };
            graph.SeriesCollection.Add(CreateSeries("In", Color.SteelBlue, 12, 30, 22, 41));
            graph.SeriesCollection.Add(CreateSeries("Out", Color.Orange, 8, 25, 27, 33));
            // The pie values are the sums of the graph series: 12+30+22+41 = 105 and 8+25+27+33 =
            // 93.
            pie.SeriesCollection.Add(CreateSeries("In", Color.SteelBlue, 105));
            pie.SeriesCollection.Add(CreateSeries("Out", Color.Orange, 93));
            // The default vertical split puts Panel1 on the left: 330 pixels for the graph, and
            // about 666 for the pie after the default 4-pixel splitter.
            var split = new SplitContainer { Size = new Size(1000, 560), SplitterDistance = 330 };
            split.Panel1.Controls.Add(graph);
            split.Panel2.Controls.Add(pie);
            return split;
        }

        /// <summary>
        /// With no values the series is created empty; otherwise Items receive the values in
        /// argument order.
        /// </summary>
        private static Series CreateSeries(string title, Color color, params double[] values)
        {
            var series = new Series(title) { Color = color };
            foreach (double value in values)
            {
                series.Items.Add(value);
            }
            return series;
        }

        private static Control CreateControls()
        {
            // Controls stack top to bottom and start a new column when the panel's height runs
            // out.
            var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = true };
            var checkbox = new MetroCheckbox { Text = "Record audio", Width = 150 };
            var radioButton = new MetroRadioButton { Text = "Main stream", Width = 150 };
            var tree = new MetroTreeView { Size = new Size(180, 120) };
            var steps = new StepIndicator { Size = new Size(300, 30) };
            // Only these three are styled here; the other controls keep their own colours.
            checkbox.LoadDefaultStyle();
            radioButton.LoadDefaultStyle();
            tree.LoadDefaultStyle();
            // Nodes.Add returns the new node, so the second Add puts the camera under its
            // building.
            tree.Nodes.Add("Building A").Nodes.Add("Gate");
            tree.Nodes.Add("Building B").Nodes.Add("Lobby");
            steps.StepItems.Add(new Step("Search"));
            steps.StepItems.Add(new Step("Register"));
            steps.StepItems.Add(new Step("Done"));
            // Index 1 is Register, the second of the three steps added above.
            steps.CurrentIndex = 1;
            panel.Controls.AddRange(new Control[]
            {
                new MetroButton { Text = "Search", ShowBorder = true },
                checkbox,
                radioButton,
                new MetroTextBox { EmptyText = "Camera name", Width = 150 },
                new EditableLabel { Text = "Edit me", Width = 150 },
                new MetroTrackBar { Size = new Size(150, 20) },
                new MetroProgressSpinner { Size = new Size(32, 32), Spinning = true, Value = -1 },
                steps,
                new Thermometer { Size = new Size(110, 260), Value = 36 },
                tree
            });
            return panel;
        }
    }
}
