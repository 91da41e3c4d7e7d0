/*
 * Wraps an EnhancedTreeView whose own scrolling is off, and adds two MetroScrollBars that appear
 * only when the tree's DisplayArea exceeds the client area. Scrolling works by moving the tree
 * view to a negative Location and enlarging it to reach the control's far edges, not by scrolling
 * inside the tree. ChangeScrollStatus sets the bars' ranges and visibility; it runs on resize,
 * after CalculateDisplayArea and when the tree raises RequestUpdateScrollBar. The colour and node
 * properties return objects owned by the inner controls, so edits through them act on those
 * controls directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// A TreeView Control with its own scrollbars.
    /// </summary>
    public class MetroTreeView : UserControl, IStylistable
    {
        #region To accomplish Designer
        [Category("Additional Appearance"), Browsable(true)]
        public virtual ColorSet BackgroundColorSet
        {
            // Get-only: colours are changed by editing the returned set, which belongs to the
            // inner tree view.
            get { return this.treeView.BackgroundColorSet; }
        }

        [Category("Additional Appearance"), Browsable(true)]
        public virtual ColorSet ContentsColorSet
        {
            get { return this.treeView.ContentsColorSet; }
        }
        #endregion

        #region To accomplish Interface
        /// <summary>
        /// Gets vertical scrollbar
        /// </summary>
        [Browsable(false)]
        public MetroScrollBar VerticalScrollBar
        {
            get { return this.verticalScrollBar; }
        }

        /// <summary>
        /// Gets horizontal scrollbar
        /// </summary>
        [Browsable(false)]
        public MetroScrollBar HorizontalScrollBar
        {
            get { return this.horizontalScrollBar; }
        }

        /// <summary>
        /// Gets or sets the back color of scroll bars
        /// </summary>
        [Browsable(false)]
        public System.Drawing.Color ScrollBarBackColor
        {
            // The getter reads only the vertical bar, so the two bars stay matched only when the
            // colour is changed through this setter.
            get { return this.verticalScrollBar.BackColor; }
            set
            {
                this.verticalScrollBar.BackColor = value;
                this.horizontalScrollBar.BackColor = value;
            }
        }

        [Browsable(false)]
        public ColorSet VScrollBarContentsColorSet
        {
            get { return verticalScrollBar.ContentsColorSet; }
        }

        [Browsable(false)]
        public ColorSet HScrollBarContentsColorSet
        {
            get { return horizontalScrollBar.ContentsColorSet; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeView TreeView
        {
            get { return this.treeView; }
        }
        #endregion

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]        
        public TreeNodeCollection Nodes
        {
            get { return this.treeView.Nodes; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MetroTreeView()
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }

        #region Methods
        /// <summary>
        /// Resets styles to be default
        /// </summary>
        public virtual void LoadDefaultStyle()
        {
            Stylist.SetDefaultStyles(this);
        }

        public void UpdateColors()
        {                        
        }

        /// <summary>
        /// Calculates Display area and Change scrollbar status;
        /// </summary>
        public void CalculateDisplayArea()
        {
            // The display area is recalculated first so that ChangeScrollStatus sizes the bars
            // from current values.
            treeView.CalculateDisplayArea();
            ChangeScrollStatus();
        }

        /// <summary>
        /// Provides setting Scroll status and apply changing to TreeView
        /// </summary>
        private void ChangeScrollStatus()
        {            
            // Always check Width before Height
            if (this.treeView.DisplayArea.Width > this.ClientRectangle.Width)
            {
                // The range spans the full content width: DisplayArea width 500 in a 200-wide
                // client gives Maximum 500 and LargeChange 184.
                horizontalScrollBar.Minimum = 0;
                horizontalScrollBar.Maximum = this.treeView.DisplayArea.Width;
                horizontalScrollBar.SmallChange = 5;
                horizontalScrollBar.LargeChange = this.ClientRectangle.Width - 16;
                horizontalScrollBar.Visible = true;
            }
            else
            {
                horizontalScrollBar.Visible = false;
                // With no horizontal bar, any horizontal offset is undone: the tree returns to x 0
                // and fills the control's width and the height below its current Y.
                treeView.Location = new Point(0, this.treeView.Location.Y);
                treeView.Size = new Size(this.Width, this.Height - this.treeView.Location.Y);
            }
            
            // The vertical check runs after the horizontal one, so its else branch can override
            // the size that branch set.
            if (this.treeView.DisplayArea.Height > this.ClientRectangle.Height)
            {
                verticalScrollBar.Minimum = 0;
                verticalScrollBar.Maximum = this.treeView.DisplayArea.Height;
                verticalScrollBar.SmallChange = 5;
                verticalScrollBar.LargeChange = this.ClientRectangle.Height - 16;
                verticalScrollBar.Visible = true;
            }
            else
            {
                verticalScrollBar.Visible = false;
                treeView.Location = new Point(this.treeView.Location.X, 0);
                treeView.Size = new Size(this.Width - this.treeView.Location.X, this.Height);
            }
        }

        /// <summary>
        /// Changes size of Tree View and Focus on the TreeView
        /// </summary>
        private void ChangeTreeViewSize()
        {
            // The size is measured from the current, possibly negative, Location: at x -50 in a
            // 200-wide control the tree becomes 250 wide, so its right edge stays at the control's
            // right edge. Focus returns to the tree after the scroll bar is used.
            treeView.Size = new Size(this.Width - this.treeView.Location.X, this.Height - this.treeView.Location.Y);
            treeView.Focus();
        }
        #endregion

        #region Event
        protected override void OnSizeChanged(EventArgs e)
        {            
            // The tree is resized before ChangeScrollStatus, which may then reset its position and
            // size if a bar is no longer needed.
            treeView.Size = new Size(this.Width - this.treeView.Location.X, this.Height - this.treeView.Location.Y);
            treeView.Invalidate();
            ChangeScrollStatus();
            
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Shows focus when first displayed.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
                        
            // After the base creation, the tree gets focus and its display area is recalculated.
            treeView.Focus();
            treeView.CalculateDisplayArea();
        }
        #endregion

        #region Events to be associated to TreeView
        private void OnTreeViewRequestUpdateScrollBar(object sender, EventArgs e)
        {
            ChangeScrollStatus();
        }
        #endregion
        #region Events to be associated to scroll bars
        private void OnHorizontalScrollBarScroll(object sender, ScrollEventArgs e)
        {            
            // A value equal to Maximum is ignored and leaves the tree where it is.
            if (e.NewValue != horizontalScrollBar.Maximum)
            {
                // Because Maximum was set to DisplayArea.Width, this reduces to -NewValue while
                // the width is unchanged: NewValue 120 moves the tree to x -120.
                int x = this.horizontalScrollBar.Maximum - (this.treeView.DisplayArea.Width + e.NewValue);

                this.treeView.Location = new Point(x, this.treeView.Location.Y);
                ChangeTreeViewSize();
            }
        }

        private void OnVerticalScrollBarScroll(object sender, ScrollEventArgs e)
        {
            if (e.NewValue != verticalScrollBar.Maximum)
            {
                // Same offset rule as the horizontal case: Maximum equals DisplayArea.Height, so y
                // becomes -NewValue.
                int y = verticalScrollBar.Maximum - (this.treeView.DisplayArea.Height + e.NewValue);

                this.treeView.Location = new Point(this.treeView.Location.X, y);
                ChangeTreeViewSize();
            }
        }
        #endregion

        #region Designer.cs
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
            this.horizontalScrollBar = new Rensato.Caldavio.Ui.Controls.MetroScrollBar();
            this.verticalScrollBar = new Rensato.Caldavio.Ui.Controls.MetroScrollBar();
            this.treeView = new Rensato.Caldavio.Ui.Controls.EnhancedTreeView();
            this.SuspendLayout();
            // 
            // horizontalScrollBar
            // 
            this.horizontalScrollBar.BackColor = System.Drawing.SystemColors.Control;
            this.horizontalScrollBar.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.horizontalScrollBar.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.horizontalScrollBar.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.horizontalScrollBar.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.horizontalScrollBar.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.horizontalScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.horizontalScrollBar.Location = new System.Drawing.Point(0, 283);
            this.horizontalScrollBar.Name = "horizontalScrollBar";
            this.horizontalScrollBar.Orientation = System.Windows.Forms.ScrollOrientation.HorizontalScroll;
            this.horizontalScrollBar.ScrollbarSize = 17;
            this.horizontalScrollBar.Size = new System.Drawing.Size(183, 17);
            this.horizontalScrollBar.TabIndex = 0;
            this.horizontalScrollBar.Text = "metroScrollBar1";
            this.horizontalScrollBar.Visible = false;
            this.horizontalScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnHorizontalScrollBarScroll);
            // 
            // verticalScrollBar
            // 
            this.verticalScrollBar.BackColor = System.Drawing.SystemColors.Control;
            this.verticalScrollBar.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.verticalScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.verticalScrollBar.Location = new System.Drawing.Point(183, 0);
            this.verticalScrollBar.Name = "verticalScrollBar";
            this.verticalScrollBar.ScrollbarSize = 17;
            this.verticalScrollBar.Size = new System.Drawing.Size(17, 300);
            this.verticalScrollBar.TabIndex = 0;
            this.verticalScrollBar.Visible = false;
            this.verticalScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnVerticalScrollBarScroll);
            // 
            // treeView
            // 
            this.treeView.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Window;
            this.treeView.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Window;
            this.treeView.BackgroundColorSet.Normal = System.Drawing.SystemColors.Window;
            this.treeView.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Window;
            this.treeView.BackgroundColorSet.Selected = System.Drawing.SystemColors.Window;
            this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.treeView.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.treeView.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.treeView.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.treeView.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.treeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeView.FullRowSelect = true;
            this.treeView.ItemHeight = 19;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.Scrollable = false;
            this.treeView.ShowLines = false;
            this.treeView.ShowPlusMinus = false;
            this.treeView.ShowRootLines = false;
            this.treeView.Size = new System.Drawing.Size(200, 300);
            this.treeView.TabIndex = 1;
            this.treeView.RequestUpdateScrollBar += new System.EventHandler(this.OnTreeViewRequestUpdateScrollBar);
            // 
            // MetroTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.horizontalScrollBar);
            this.Controls.Add(this.verticalScrollBar);
            this.Controls.Add(this.treeView);
            this.Name = "MetroTreeView";
            this.Size = new System.Drawing.Size(200, 300);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Disposed only when not null, in Dispose(true).
        /// </summary>
        private IContainer components;
        private MetroScrollBar verticalScrollBar;
        private MetroScrollBar horizontalScrollBar;
        /// <summary>
        /// The hosted tree view; its Location and Size are driven by the scroll handlers and
        /// ChangeScrollStatus.
        /// </summary>
        private EnhancedTreeView treeView;
    }
}
