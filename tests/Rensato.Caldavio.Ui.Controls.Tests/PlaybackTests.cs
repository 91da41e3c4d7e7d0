/*
 * Checks PlaybackController. The speed combo box and the transport buttons report through
 * StatusChanged and PlaySpeedChanged, and ChangeSpeed steps wrap at the fastest speed.
 * LoadDefaultStyle passes DefaultTheme on to the buttons and the speed box. Buttons are found by
 * name and clicked with PerformClick.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    public class PlaybackTests
    {
        private static MetroButton Button(PlaybackController controller, string name)
        {
            return Ui.Part<MetroButton>(controller, name);
        }

        [Fact]
        public void SpeedListAndButtonsReportCommandsAndSpeeds()
        {
            var controller = new PlaybackController();
            var statuses = new List<string>();
            int speedChanges = 0;
            controller.StatusChanged += (s, e) => statuses.Add(e.CommandType + ":" + e.PlaySpeed);
            controller.PlaySpeedChanged += (s, e) => speedChanges++;
            using (Ui.Show(controller))
            {
                var speeds = Ui.Part<MetroComboBox>(controller, "cmbSpeed");
                // The speed box lists 14 entries and starts at Forward. Choosing 4x sets PlaySpeed
                // to enum value 3 and raises one PlaySpeedChanged.
                Assert.Equal(14, speeds.Items.Count);
                Assert.Equal(PlaySpeed.Forward, controller.PlaySpeed);
                speeds.SelectedItem = "4x";
                Assert.Equal((PlaySpeed)3, controller.PlaySpeed);
                Assert.Equal(1, speedChanges);

                // Each status is recorded as command:speed. Fast forward from 4x gives Forward8,
                // and Play then pauses. Rewind starts at Backward and steps to Backward2. Play
                // pauses, a second Play resumes at Forward, and the ten-second jump keeps Forward
                // with playback on.
                Button(controller, "btnFastForward").PerformClick();
                Button(controller, "btnPlay").PerformClick();
                Button(controller, "btnRewind").PerformClick();
                Button(controller, "btnRewind").PerformClick();
                Button(controller, "btnPlay").PerformClick();
                Button(controller, "btnPlay").PerformClick();
                Button(controller, "btnBackTenSeconds").PerformClick();
                Assert.Equal(new[]
                {
                    "FastForward:Forward8", "Pause:Forward8", "Rewind:Backward", "Rewind:Backward2",
                    "Pause:Backward2", "Play:Forward", "BackToTen:Forward"
                }, statuses);
                Assert.True(controller.IsPlaying);
            }
        }

        [Fact]
        public void SpeedStepsWrapAtTheFastestSpeedEachWay()
        {
            var controller = new PlaybackController { PlaySpeed = PlaySpeed.Forward64 };
            // Stepping past Forward64 wraps back to Forward, and stepping past Backward64 wraps
            // back to Backward. A forward step from Backward goes straight to Forward.
            controller.ChangeSpeed(true);
            Assert.Equal(PlaySpeed.Forward, controller.PlaySpeed);
            controller.PlaySpeed = PlaySpeed.Backward64;
            controller.ChangeSpeed(false);
            Assert.Equal(PlaySpeed.Backward, controller.PlaySpeed);
            controller.ChangeSpeed(true);
            Assert.Equal(PlaySpeed.Forward, controller.PlaySpeed);
            // The controller is never shown, so it is disposed directly rather than through a
            // using block.
            controller.Dispose();
        }

        [Fact]
        public void DefaultStylePassesTheThemeToTheButtonsAndSpeedBox()
        {
            var controller = new PlaybackController();
            using (Ui.Show(controller))
            {
                controller.LoadDefaultStyle();
                // After LoadDefaultStyle, the play button takes the normal button background set,
                // and the speed box takes the combo box sets with the content colour as its
                // ForeColor.
                Assert.Equal(DefaultTheme.NormalButtonBackgroundColorSet.HotTracked, Button(controller, "btnPlay").BackgroundColorSet.HotTracked);
                Assert.Equal(DefaultTheme.ComboBoxBackgroundColorSet.HotTracked, controller.PlaySpeedBackgroundColorSet.HotTracked);
                var speeds = Ui.Part<MetroComboBox>(controller, "cmbSpeed");
                Assert.Equal(DefaultTheme.ComboBoxContentColorSet.Normal, speeds.ForeColor);
            }
        }
    }
}
