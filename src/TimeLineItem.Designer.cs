using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    partial class TimeLineItem
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblName;
        private TimeLine timeLine;
        private TableLayoutPanel tblPnlBase;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.lblName = new System.Windows.Forms.Label();
            this.tblPnlBase = new System.Windows.Forms.TableLayoutPanel();
            this.timeLine = new Rensato.Caldavio.Ui.Controls.TimeLine();
            this.tblPnlBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName.Location = new System.Drawing.Point(3, 0);
            this.lblName.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblName.Name = "lblName";
            this.lblName.Padding = new System.Windows.Forms.Padding(5, 0, 1, 0);
            this.lblName.Size = new System.Drawing.Size(97, 15);
            this.lblName.TabIndex = 0;
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName.Click += new System.EventHandler(this.OnContentsClick);
            this.lblName.Paint += new System.Windows.Forms.PaintEventHandler(this.OnNamePaint);
            this.lblName.DoubleClick += new System.EventHandler(this.OnContentsDoubleClick);
            //             
            // tblPnlBase
            // 
            this.tblPnlBase.ColumnCount = 2;
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tblPnlBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPnlBase.Controls.Add(this.lblName, 0, 0);
            this.tblPnlBase.Controls.Add(this.timeLine, 1, 0);
            this.tblPnlBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPnlBase.Location = new System.Drawing.Point(1, 1);
            this.tblPnlBase.Name = "tblPnlBase";
            this.tblPnlBase.RowCount = 1;
            this.tblPnlBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPnlBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblPnlBase.Size = new System.Drawing.Size(998, 15);
            this.tblPnlBase.TabIndex = 2;
            this.tblPnlBase.Click += new System.EventHandler(this.OnBasePanelClick);
            this.tblPnlBase.Paint += new System.Windows.Forms.PaintEventHandler(this.OnBasePanelPaint);
            // 
            // timeLine
            // 
            this.timeLine.BackupEndTime = new System.DateTime(((long)(0)));
            this.timeLine.BackupMode = false;
            this.timeLine.BackupStartTime = new System.DateTime(((long)(0)));
            this.timeLine.CurrentTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            this.timeLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timeLine.IsPlaying = false;
            this.timeLine.IsSelected = false;
            this.timeLine.Location = new System.Drawing.Point(100, 0);
            this.timeLine.Margin = new System.Windows.Forms.Padding(0);
            this.timeLine.Name = "timeLine";
            this.timeLine.NowBackup = false;
            this.timeLine.ProgressValue = 0;
            this.timeLine.Size = new System.Drawing.Size(898, 15);
            this.timeLine.TabIndex = 1;
            this.timeLine.Click += new System.EventHandler(this.OnContentsClick);
            this.timeLine.DoubleClick += new System.EventHandler(this.OnContentsDoubleClick);
            // 
            // TimeLineItem
            // 
            this.Controls.Add(this.tblPnlBase);
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(1000, 17);
            this.tblPnlBase.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
