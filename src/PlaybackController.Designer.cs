namespace Rensato.Caldavio.Ui.Controls
{
    partial class PlaybackController
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tblPnlBase = new System.Windows.Forms.TableLayoutPanel();
            this.btnBackFiveSeconds = new Rensato.Caldavio.Ui.Controls.MetroButton();
            this.btnBackTenSeconds = new Rensato.Caldavio.Ui.Controls.MetroButton();
            this.btnRewind = new Rensato.Caldavio.Ui.Controls.MetroButton();
            this.btnPlay = new Rensato.Caldavio.Ui.Controls.MetroButton();
            this.btnFastForward = new Rensato.Caldavio.Ui.Controls.MetroButton();
            this.cmbSpeed = new Rensato.Caldavio.Ui.Controls.MetroComboBox();
            this.picVolume = new System.Windows.Forms.PictureBox();
            this.trackBarVolume = new Rensato.Caldavio.Ui.Controls.MetroTrackBar();
            this.tblPnlBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // tblPnlBase
            // 
            this.tblPnlBase.ColumnCount = 12;
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblPnlBase.Controls.Add(this.btnBackFiveSeconds, 1, 1);
            this.tblPnlBase.Controls.Add(this.btnBackTenSeconds, 2, 1);
            this.tblPnlBase.Controls.Add(this.btnRewind, 3, 1);
            this.tblPnlBase.Controls.Add(this.btnPlay, 4, 1);
            this.tblPnlBase.Controls.Add(this.btnFastForward, 5, 1);
            this.tblPnlBase.Controls.Add(this.cmbSpeed, 7, 1);
            this.tblPnlBase.Controls.Add(this.picVolume, 9, 1);
            this.tblPnlBase.Controls.Add(this.trackBarVolume, 10, 1);
            this.tblPnlBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPnlBase.Location = new System.Drawing.Point(0, 0);
            this.tblPnlBase.Name = "tblPnlBase";
            this.tblPnlBase.RowCount = 3;
            this.tblPnlBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblPnlBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tblPnlBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblPnlBase.Size = new System.Drawing.Size(509, 76);
            this.tblPnlBase.TabIndex = 0;
            // 
            // btnBackFiveSeconds
            // 
            this.btnBackFiveSeconds.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
            this.btnBackFiveSeconds.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
            this.btnBackFiveSeconds.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
            this.btnBackFiveSeconds.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
            this.btnBackFiveSeconds.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
            this.btnBackFiveSeconds.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.btnBackFiveSeconds.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.btnBackFiveSeconds.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.btnBackFiveSeconds.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.btnBackFiveSeconds.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnBackFiveSeconds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnBackFiveSeconds.Location = new System.Drawing.Point(52, 18);
            this.btnBackFiveSeconds.Margin = new System.Windows.Forms.Padding(0);
            this.btnBackFiveSeconds.MonoImage = global::Rensato.Caldavio.Ui.Controls.Properties.Resources.BackToFiveSecond;
            this.btnBackFiveSeconds.Name = "btnBackFiveSeconds";
            this.btnBackFiveSeconds.Size = new System.Drawing.Size(35, 40);
            this.btnBackFiveSeconds.Style = Rensato.Caldavio.Ui.Controls.ButtonStyle.MonoImage;
            this.btnBackFiveSeconds.TabIndex = 0;
            this.btnBackFiveSeconds.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // btnBackTenSeconds
            // 
            this.btnBackTenSeconds.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
            this.btnBackTenSeconds.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
            this.btnBackTenSeconds.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
            this.btnBackTenSeconds.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
            this.btnBackTenSeconds.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
            this.btnBackTenSeconds.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.btnBackTenSeconds.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.btnBackTenSeconds.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.btnBackTenSeconds.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.btnBackTenSeconds.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnBackTenSeconds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnBackTenSeconds.Location = new System.Drawing.Point(87, 18);
            this.btnBackTenSeconds.Margin = new System.Windows.Forms.Padding(0);
            this.btnBackTenSeconds.MonoImage = global::Rensato.Caldavio.Ui.Controls.Properties.Resources.BackToTenSecond;
            this.btnBackTenSeconds.Name = "btnBackTenSeconds";
            this.btnBackTenSeconds.Size = new System.Drawing.Size(35, 40);
            this.btnBackTenSeconds.Style = Rensato.Caldavio.Ui.Controls.ButtonStyle.MonoImage;
            this.btnBackTenSeconds.TabIndex = 0;
            this.btnBackTenSeconds.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // btnRewind
            // 
            this.btnRewind.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
            this.btnRewind.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
            this.btnRewind.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
            this.btnRewind.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
            this.btnRewind.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
            this.btnRewind.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.btnRewind.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.btnRewind.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.btnRewind.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.btnRewind.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnRewind.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRewind.Location = new System.Drawing.Point(122, 18);
            this.btnRewind.Margin = new System.Windows.Forms.Padding(0);
            this.btnRewind.MonoImage = global::Rensato.Caldavio.Ui.Controls.Properties.Resources.Rewind;
            this.btnRewind.Name = "btnRewind";
            this.btnRewind.Size = new System.Drawing.Size(35, 40);
            this.btnRewind.Style = Rensato.Caldavio.Ui.Controls.ButtonStyle.MonoImage;
            this.btnRewind.TabIndex = 0;
            this.btnRewind.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // btnPlay
            // 
            this.btnPlay.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
            this.btnPlay.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
            this.btnPlay.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
            this.btnPlay.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
            this.btnPlay.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
            this.btnPlay.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.btnPlay.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.btnPlay.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.btnPlay.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.btnPlay.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnPlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnPlay.Location = new System.Drawing.Point(157, 18);
            this.btnPlay.Margin = new System.Windows.Forms.Padding(0);
            this.btnPlay.MonoImage = global::Rensato.Caldavio.Ui.Controls.Properties.Resources.Play;
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(40, 40);
            this.btnPlay.Style = Rensato.Caldavio.Ui.Controls.ButtonStyle.MonoImage;
            this.btnPlay.TabIndex = 0;
            this.btnPlay.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // btnFastForward
            // 
            this.btnFastForward.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
            this.btnFastForward.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
            this.btnFastForward.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
            this.btnFastForward.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
            this.btnFastForward.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
            this.btnFastForward.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.btnFastForward.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.btnFastForward.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.btnFastForward.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.btnFastForward.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnFastForward.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnFastForward.Location = new System.Drawing.Point(197, 18);
            this.btnFastForward.Margin = new System.Windows.Forms.Padding(0);
            this.btnFastForward.MonoImage = global::Rensato.Caldavio.Ui.Controls.Properties.Resources.FastForward;
            this.btnFastForward.Name = "btnFastForward";
            this.btnFastForward.Size = new System.Drawing.Size(35, 40);
            this.btnFastForward.Style = Rensato.Caldavio.Ui.Controls.ButtonStyle.MonoImage;
            this.btnFastForward.TabIndex = 0;
            this.btnFastForward.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // cmbSpeed
            // 
            this.cmbSpeed.BorderColor = System.Drawing.SystemColors.Control;
            this.cmbSpeed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbSpeed.FormattingEnabled = true;
            this.cmbSpeed.ItemHeight = 17;
            this.cmbSpeed.Items.AddRange(new object[] {
            "1x",
            "2x",
            "4x",
            "8x",
            "16x",
            "32x",
            "64x",
            "-1x",
            "-2x",
            "-4x",
            "-8x",
            "-16x",
            "-32x",
            "-64x"});
            this.cmbSpeed.Location = new System.Drawing.Point(252, 26);
            this.cmbSpeed.Margin = new System.Windows.Forms.Padding(0, 8, 0, 3);
            this.cmbSpeed.Name = "cmbSpeed";
            this.cmbSpeed.PromptText = "1x";
            this.cmbSpeed.Size = new System.Drawing.Size(50, 23);
            this.cmbSpeed.TabIndex = 1;
            // 
            // picVolume
            // 
            this.picVolume.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picVolume.Image = global::Rensato.Caldavio.Ui.Controls.Properties.Resources.Speaker;
            this.picVolume.Location = new System.Drawing.Point(322, 18);
            this.picVolume.Margin = new System.Windows.Forms.Padding(0);
            this.picVolume.Name = "picVolume";
            this.picVolume.Size = new System.Drawing.Size(35, 40);
            this.picVolume.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picVolume.TabIndex = 2;
            this.picVolume.TabStop = false;
            // 
            // trackBarVolume
            // 
            this.trackBarVolume.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.trackBarVolume.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.trackBarVolume.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.trackBarVolume.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.trackBarVolume.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.trackBarVolume.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarVolume.Location = new System.Drawing.Point(360, 21);
            this.trackBarVolume.Name = "trackBarVolume";
            this.trackBarVolume.Size = new System.Drawing.Size(94, 34);
            this.trackBarVolume.TabIndex = 3;
            this.trackBarVolume.Text = "metroTrackBar1";
            this.trackBarVolume.TrackColor = System.Drawing.Color.Gainsboro;
            // 
            // PlaybackController
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tblPnlBase);
            this.Name = "PlaybackController";
            this.Size = new System.Drawing.Size(509, 76);
            this.tblPnlBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picVolume)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tblPnlBase;
        private MetroButton btnBackFiveSeconds;
        private MetroButton btnBackTenSeconds;
        private MetroButton btnRewind;
        private MetroButton btnPlay;
        private MetroButton btnFastForward;
        private MetroComboBox cmbSpeed;
        private System.Windows.Forms.PictureBox picVolume;
        private MetroTrackBar trackBarVolume;
    }
}
