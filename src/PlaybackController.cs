namespace Rensato.Caldavio.Ui.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Rensato.Caldavio.Ui.Controls.Properties;

    /// <summary>
    /// Provides a user inteface for controlling media playback.
    /// </summary>
    public partial class PlaybackController : UserControl, IStylistable
    {
        /// <summary>
        /// Both sets are handed to every child in UpdateColors, so changing one affects all buttons
        /// and the speed box together.
        /// </summary>
        private readonly ColorSet backgroundColorSet;
        private readonly ColorSet contentsColorSet;

        /// <summary>
        /// A value indicating whether the media are playing or not.
        /// </summary>
        private bool isPlaying;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlaybackController"/> class.
        /// </summary>
        public PlaybackController()
        {
            // This must run first: it creates cmbSpeed and fills its items, and selecting index 0
            // before that would fail.
            this.InitializeComponent();

            this.backgroundColorSet = new ColorSet(this.BackColor);

            this.contentsColorSet = new ColorSet(Color.Black);
            // Starts on the first entry, "1x". No handlers are attached yet, so this first
            // SelectedIndexChanged reaches no subscriber.
            this.cmbSpeed.SelectedIndex = 0;
        }

        #region Events
        /// <summary>
        /// Occurs when a command changes the status of the playback.
        /// </summary>
        [Category("Additional Appearance")]
        public event PlaybackEventHandler StatusChanged;

        /// <summary>
        /// Occurs when the PlaySpeed property value changes.
        /// </summary>
        [Category("Additional Appearance")]
        public event EventHandler PlaySpeedChanged
        {
            // Subscribers are attached to the combo box itself, so the sender they receive is
            // cmbSpeed, not this controller.
            add { this.cmbSpeed.SelectedIndexChanged += value; }
            remove { this.cmbSpeed.SelectedIndexChanged -= value; }
        }

        /// <summary>
        /// Occurs when the Value property value changes.
        /// </summary>
        [Category("Additional Appearance")]
        public event EventHandler VolumeChanged
        {
            // As with PlaySpeedChanged, the sender is trackBarVolume, not this controller.
            add { this.trackBarVolume.ValueChanged += value; }
            remove { this.trackBarVolume.ValueChanged -= value; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating a playing media.
        /// </summary>
        /// <value><c>true</c> if a media are playing or <c>false</c> if not.</value>
        [Browsable(true)]
        [Category("Additional Appearance")]
        public bool IsPlaying
        {
            get
            {
                return this.isPlaying;
            }

            set
            {
                // The icon is swapped only on a real change. While playing, the button shows
                // Pause, so a click means "pause".
                if (this.isPlaying != value)
                {
                    this.isPlaying = value;
                    if (value)
                    {
                        this.btnPlay.MonoImage = Resources.Pause;
                    }
                    else
                    {
                        this.btnPlay.MonoImage = Resources.Play;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the speed of playback.
        /// </summary>
        /// <value>The playback speed.</value>
        [Category("Additional Appearance")]
        [Browsable(true)]
        public PlaySpeed PlaySpeed
        {
            // The value is the list index plus one. For example, index 0 ("1x") gives 1 and index
            // 7 ("-1x") gives 8, so the enum must follow the item order in the designer.
            get { return (PlaySpeed)(this.cmbSpeed.SelectedIndex + 1); }
            // A value of 0 gives index -1, which clears the selection. Values beyond the item
            // count make the combo box throw ArgumentOutOfRangeException.
            set { this.cmbSpeed.SelectedIndex = (int)value - 1; }
        }

        /// <summary>
        /// Gets or sets the volume of media playback.
        /// </summary>
        /// <value>The volume as a value between <c>0</c> and <c>100</c>.</value>
        [Category("Additional Appearance")]
        [Browsable(true)]
        public int Volume
        {
            get { return this.trackBarVolume.Value; }
            // The track bar decides what happens to values outside its range.
            set { this.trackBarVolume.Value = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="Volume"/> is changeable or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if the volume is changeble; otherwise, <c>false</c>.
        /// </value>
        [Category("Additional Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool CanChangeVolume
        {
            get { return this.trackBarVolume.Enabled; }
            set { this.trackBarVolume.Enabled = value; }
        }

        /// <summary>
        /// Gets the controller's background <see cref="ColorSet"/>.
        /// </summary>
        /// <value>The controller's background <see cref="ColorSet"/>.</value>
        [Browsable(false)]
        public ColorSet BackgroundColorSet
        {
            get { return this.backgroundColorSet; }
        }

        /// <summary>
        /// Gets the controller's contents <see cref="ColorSet"/>.
        /// </summary>
        /// <value>The controller's contents <see cref="ColorSet"/>.</value>
        [Browsable(false)]
        public ColorSet ContentsColorSet
        {
            get { return this.contentsColorSet; }
        }

        /// <summary>
        /// Gets the background <see cref="ColorSet"/> of the play speed comboBox.
        /// </summary>
        /// <value>The background <see cref="ColorSet"/> of the play speed comboBox.</value>
        [Browsable(false)]
        public ColorSet PlaySpeedBackgroundColorSet
        {
            get { return this.cmbSpeed.BackgroundColorSet; }
        }

        /// <summary>
        /// Gets the contents <see cref="ColorSet"/> of the play speed comboBox.
        /// </summary>
        /// <value>The contents <see cref="ColorSet"/> of the play speed comboBox.</value>
        [Browsable(false)]
        public ColorSet PlaySpeedContentsColorSet
        {
            get { return this.cmbSpeed.ContentsColorSet; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the default style.
        /// </summary>
        /// <remarks>
        /// Overrides the current background <see cref="ColorSet"/> with the default values.
        /// </remarks>
        public virtual void LoadDefaultStyle()
        {
            Stylist.SetDefaultStyles(this);
        }

        /// <summary>
        /// Updates the colors of the used <see cref="ColorSet"/>s.
        /// </summary>
        /// <remarks>
        /// Call this method if you have manipulated the values of the current color sets directly.
        /// </remarks>
        public void UpdateColors()
        {
            // Buttons and the speed box take both sets. The volume track bar gets no background
            // set, so its own background stays as it is.
            Stylist.SetStyle<IStylistable>(this.btnFastForward, this.backgroundColorSet, this.contentsColorSet);
            Stylist.SetStyle<IStylistable>(this.btnPlay, this.backgroundColorSet, this.contentsColorSet);
            Stylist.SetStyle<IStylistable>(this.btnRewind, this.backgroundColorSet, this.contentsColorSet);
            Stylist.SetStyle<IStylistable>(this.btnBackTenSeconds, this.backgroundColorSet, this.contentsColorSet);
            Stylist.SetStyle<IStylistable>(this.btnBackFiveSeconds, this.backgroundColorSet, this.contentsColorSet);
            Stylist.SetStyle<IStylistable>(this.cmbSpeed, this.backgroundColorSet, this.contentsColorSet);
            Stylist.SetStyle<IStylistable>(this.trackBarVolume, null, this.contentsColorSet);
        }

        /// <summary>
        /// Changes the speed.
        /// </summary>
        /// <param name="isForward">if set to <c>true</c> the speed is increased.</param>
        public void ChangeSpeed(bool isForward)
        {
            // Stepping relies on the enum order. Every forward speed sorts below Backward, and
            // Backward64 is the largest value.
            if (!isForward)
            {
                // Switching from any forward speed to rewind always restarts at Backward instead
                // of accelerating.
                if (this.PlaySpeed < PlaySpeed.Backward)
                {
                    this.PlaySpeed = PlaySpeed.Backward;
                    return;
                }
                else
                {
                    if (this.PlaySpeed != PlaySpeed.Backward64)
                    {
                        // This moves to the next larger enum value, the next faster rewind step.
                        PlaySpeed acceleration = Enum.GetValues(typeof(PlaySpeed)).Cast<PlaySpeed>()
                            .Where(item => item > this.PlaySpeed)
                            .OrderBy(item => item)

                            .First();
                        this.PlaySpeed = acceleration;
                        return;
                    }
                    else
                    {
                        // At the fastest rewind, the next step wraps back to Backward.
                        this.PlaySpeed = PlaySpeed.Backward;
                        return;
                    }
                }
            }


            // Switching from rewind to forward always restarts at Forward.
            if (this.PlaySpeed >= PlaySpeed.Backward)
            {
                this.PlaySpeed = PlaySpeed.Forward;
                return;
            }
            else
            {
                if (this.PlaySpeed != PlaySpeed.Forward64)
                {
                    // This moves to the next larger value, the next faster forward step. It never
                    // reaches Backward, because Forward64 is handled below.
                    PlaySpeed acceleration = Enum.GetValues(typeof(PlaySpeed)).Cast<PlaySpeed>()
                        .Where(item => item > this.PlaySpeed)
                        .OrderBy(item => item)

                        .First();
                    this.PlaySpeed = acceleration;
                    return;
                }
                else
                {
                    // At the fastest forward speed, the next step wraps back to Forward.
                    this.PlaySpeed = PlaySpeed.Forward;
                    return;
                }
            }
        }

        /// <summary>
        /// The play button is clicked only when the requested state differs from the current one.
        /// This keeps the icon, speed and StatusChanged exactly as for a user click, and a matching
        /// state does nothing.
        /// </summary>
        public void PlayAndStop(bool play)
        {
            if ((!IsPlaying && play == true) || (IsPlaying && !play))
            {
                this.btnPlay.PerformClick();
            }
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handles the <see cref="MetroButton.Click"/> event, comming from all media control buttons.
        /// </summary>
        private void OnButtonClick(object sender, EventArgs e)
        {
            MetroButton button = sender as MetroButton; // cast object to MetroButton
            if (button != null)
            {
                // Play is the default command. Only the buttons wired to this handler reach the
                // branches below.
                CommandType commandType = CommandType.Play;
                if (button.Equals(this.btnPlay))
                {
                    if (this.isPlaying)
                    {
                        commandType = CommandType.Pause;
                    }
                    else
                    {
                        commandType = CommandType.Play;
                    }

                    // Resuming always resets the speed to Forward, so a rewind or fast-forward
                    // speed is dropped on play.
                    if (commandType == CommandType.Play)
                    {
                        this.PlaySpeed = PlaySpeed.Forward;
                    }

                    // This goes through the property so the button icon follows the new state.
                    this.IsPlaying = !this.isPlaying;
                }
                else if (button.Equals(this.btnFastForward))
                {
                    commandType = CommandType.FastForward;
                    this.ChangeSpeed(true);
                    // Seeking always counts as playing, even if playback was paused.
                    this.IsPlaying = true;
                }
                else if (button.Equals(this.btnRewind))
                {
                    commandType = CommandType.Rewind;
                    this.ChangeSpeed(false);
                    this.IsPlaying = true;
                }
                else if (button.Equals(this.btnBackTenSeconds))
                {
                    // The skip-back buttons change neither speed nor playing state; they only
                    // report the command.
                    commandType = CommandType.BackToTen;
                }
                else if (button.Equals(this.btnBackFiveSeconds))
                {
                    commandType = CommandType.BackToFive;
                }

                // Raise the event to notify changes in the playback status.
                if (this.StatusChanged != null)
                {
                    // The reported speed is the one after this click's changes, for example
                    // Forward after Play.
                    this.StatusChanged(this, new PlaybackEventArgs(commandType, this.PlaySpeed));
                }
            }
        }
        #endregion
    }
}
