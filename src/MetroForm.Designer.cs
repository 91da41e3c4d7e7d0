namespace Rensato.Caldavio.Ui.Controls {
    partial class MetroForm {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true値、その他の場合は false です。</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblHeaderTitle = new System.Windows.Forms.Label();
            this.buttonContainer = new System.Windows.Forms.TableLayoutPanel();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.Body = new System.Windows.Forms.Panel();
            this.btnDock = new MetroButton();
            this.btnMinimize = new MetroButton();
            this.btnMaximize = new MetroButton();
            this.btnClose = new MetroButton();
            this.pnlHeader.SuspendLayout();
            this.buttonContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHeader.BackColor = System.Drawing.SystemColors.Control;
            this.pnlHeader.Controls.Add(this.lblHeaderTitle);
            this.pnlHeader.Controls.Add(this.buttonContainer);
            this.pnlHeader.Controls.Add(this.picIcon);
            this.pnlHeader.Location = new System.Drawing.Point(1, 1);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(298, 30);
            this.pnlHeader.TabIndex = 0;
            this.pnlHeader.SizeChanged += new System.EventHandler(this.OnHeaderSizeChanged);
            this.pnlHeader.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnHeaderMouseClick);
            this.pnlHeader.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnHeaderMouseDoubleClick);
            this.pnlHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnHeaderMouseDown);
            // 
            // lblHeaderTitle
            // 
            this.lblHeaderTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblHeaderTitle.AutoEllipsis = true;
            this.lblHeaderTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblHeaderTitle.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeaderTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.lblHeaderTitle.Location = new System.Drawing.Point(32, 0);
            this.lblHeaderTitle.Name = "lblHeaderTitle";
            this.lblHeaderTitle.Size = new System.Drawing.Size(161, 30);
            this.lblHeaderTitle.TabIndex = 2;
            this.lblHeaderTitle.Text = "Title";
            this.lblHeaderTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblHeaderTitle.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnHeaderMouseClick);
            this.lblHeaderTitle.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnHeaderMouseDoubleClick);
            this.lblHeaderTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnHeaderMouseDown);
            // 
            // buttonContainer
            // 
            this.buttonContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonContainer.BackColor = System.Drawing.Color.Transparent;
            this.buttonContainer.ColumnCount = 4;
            this.buttonContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.buttonContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.buttonContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.buttonContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.buttonContainer.Controls.Add(this.btnDock, 0, 0);
            this.buttonContainer.Controls.Add(this.btnMinimize, 1, 0);
            this.buttonContainer.Controls.Add(this.btnMaximize, 2, 0);
            this.buttonContainer.Controls.Add(this.btnClose, 3, 0);
            this.buttonContainer.Location = new System.Drawing.Point(196, 0);
            this.buttonContainer.Margin = new System.Windows.Forms.Padding(0);
            this.buttonContainer.Name = "buttonContainer";
            this.buttonContainer.RowCount = 1;
            this.buttonContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.buttonContainer.Size = new System.Drawing.Size(102, 26);
            this.buttonContainer.TabIndex = 0;
            // 
            // picIcon
            // 
            this.picIcon.Location = new System.Drawing.Point(12, 5);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(20, 20);
            this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picIcon.TabIndex = 1;
            this.picIcon.TabStop = false;
            this.picIcon.Visible = false;
            this.picIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnHeaderMouseClick);
            this.picIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnHeaderMouseDoubleClick);
            this.picIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnHeaderMouseDown);
            // 
            // Body
            // 
			this.Body.Location = new System.Drawing.Point(3, 31);
			this.Body.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.Body.Name = "Body";
			this.Body.Size = new System.Drawing.Size(294, 166);
			this.Body.TabIndex = 1;
			this.Body.LocationChanged += new System.EventHandler(this.OnBodyChanged);
			this.Body.SizeChanged += new System.EventHandler(this.OnBodyChanged);
            // 
            // btnDock
            // 
            this.btnDock.BackColor = System.Drawing.SystemColors.Control;
			this.btnDock.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
			this.btnDock.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
			this.btnDock.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
			this.btnDock.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
			this.btnDock.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
			this.btnDock.ContentsColorSet.Disabled = System.Drawing.Color.Black;
			this.btnDock.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
			this.btnDock.ContentsColorSet.Normal = System.Drawing.Color.Black;
			this.btnDock.ContentsColorSet.Pressed = System.Drawing.Color.Black;
			this.btnDock.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnDock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnDock.Location = new System.Drawing.Point(0, 0);
            this.btnDock.Margin = new System.Windows.Forms.Padding(0);
            this.btnDock.Name = "btnDock";
            this.btnDock.Size = new System.Drawing.Size(1, 26);
            this.btnDock.Style = Rensato.Caldavio.Ui.Controls.ButtonStyle.Dock;
            this.btnDock.TabIndex = 1;
            this.btnDock.Visible = false;
            this.btnDock.Click += new System.EventHandler(this.OnBackToMainClick);
            // 
            // btnMinimize
            // 
            this.btnMinimize.BackColor = System.Drawing.SystemColors.Control;
			this.btnMinimize.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
			this.btnMinimize.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
			this.btnMinimize.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
			this.btnMinimize.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
			this.btnMinimize.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
			this.btnMinimize.ContentsColorSet.Disabled = System.Drawing.Color.Black;
			this.btnMinimize.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
			this.btnMinimize.ContentsColorSet.Normal = System.Drawing.Color.Black;
			this.btnMinimize.ContentsColorSet.Pressed = System.Drawing.Color.Black;
			this.btnMinimize.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnMinimize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnMinimize.Location = new System.Drawing.Point(0, 0);
            this.btnMinimize.Margin = new System.Windows.Forms.Padding(0);
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.Size = new System.Drawing.Size(34, 26);
            this.btnMinimize.Style = Rensato.Caldavio.Ui.Controls.ButtonStyle.Minimize;
            this.btnMinimize.TabIndex = 0;
            this.btnMinimize.Click += new System.EventHandler(this.OnMinimizeButtonClick);
            // 
            // btnMaximize
            // 
            this.btnMaximize.BackColor = System.Drawing.SystemColors.Control;
			this.btnMaximize.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
			this.btnMaximize.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
			this.btnMaximize.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
			this.btnMaximize.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
			this.btnMaximize.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
			this.btnMaximize.ContentsColorSet.Disabled = System.Drawing.Color.Black;
			this.btnMaximize.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
			this.btnMaximize.ContentsColorSet.Normal = System.Drawing.Color.Black;
			this.btnMaximize.ContentsColorSet.Pressed = System.Drawing.Color.Black;
			this.btnMaximize.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnMaximize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnMaximize.Location = new System.Drawing.Point(34, 0);
            this.btnMaximize.Margin = new System.Windows.Forms.Padding(0);
            this.btnMaximize.Name = "btnMaximize";
            this.btnMaximize.Size = new System.Drawing.Size(34, 26);
            this.btnMaximize.Style = Rensato.Caldavio.Ui.Controls.ButtonStyle.Restore;
            this.btnMaximize.TabIndex = 0;
            this.btnMaximize.Click += new System.EventHandler(this.OnMaximizeButtonClick);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
			this.btnClose.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
			this.btnClose.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
			this.btnClose.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
			this.btnClose.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
			this.btnClose.ContentsColorSet.Disabled = System.Drawing.Color.Black;
			this.btnClose.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
			this.btnClose.ContentsColorSet.Normal = System.Drawing.Color.Black;
			this.btnClose.ContentsColorSet.Pressed = System.Drawing.Color.Black;
			this.btnClose.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClose.Location = new System.Drawing.Point(68, 0);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(34, 26);
            this.btnClose.Style = Rensato.Caldavio.Ui.Controls.ButtonStyle.Close;
            this.btnClose.TabIndex = 0;
            this.btnClose.Click += new System.EventHandler(this.OnCloseButtonClick);
            // 
            // MetroForm
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(300, 200);
			this.ControlBox = false;
			this.Controls.Add(this.Body);
			this.Controls.Add(this.pnlHeader);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimumSize = new System.Drawing.Size(200, 100);
            this.Name = "MetroForm";
            this.pnlHeader.ResumeLayout(false);
            this.buttonContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private MetroButton btnMinimize;
        private MetroButton btnMaximize;
        private MetroButton btnClose;
        private MetroButton btnDock;
        private System.Windows.Forms.TableLayoutPanel buttonContainer;
		private System.Windows.Forms.Label lblHeaderTitle;
        private System.Windows.Forms.PictureBox picIcon;
        public System.Windows.Forms.Panel Body;
		private System.Windows.Forms.Panel pnlHeader;
    }
}
