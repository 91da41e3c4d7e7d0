/*
 * A user control that shows the pages of an inner WizardTabControl through a row of ClosableButton
 * items in a scrolling menu panel, while the inner control's own tab strip is set to a 1-pixel
 * item height with flat buttons. Every page added to the inner control passes through
 * OnTabControlAdded, whether it comes from AddTab, the TabPages property or a floating form docked
 * back. That handler gives the page an integer id in its Tag, appends the id to itemList and
 * builds a button tagged with the same id. itemList stays in page order, so a page index maps
 * straight to an id, while buttonList holds the buttons in display order. Selection flows from a
 * button click, SelectNextMenu or SelectPreviousTab through SelectedItemId into the inner control
 * and back to the buttons' selected state. Dragging a closable button out of the strip moves the
 * page's content into a floating MetroForm, and that form's back-to-main button turns it into a
 * page again.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Hosts two docked children: the inner control fills the area and the menu panel docks to the
    /// top or bottom edge. A page keeps its id for as long as it stays inside the control; tearing
    /// it off and docking it back creates a new page with a new id.
    /// </summary>
    [Designer(typeof(Rensato.Caldavio.Ui.Controls.Designer.ITabControlDesigner))]
    public class EnhancedTabControl : UserControl, IStylistable, ITabControl
    {
        #region Fields

        /// <summary>
        /// Background colors for the menu buttons; UpdateColors also uses its Selected color for
        /// the separator line painted along the menu panel.
        /// </summary>
        private readonly ColorSet backgroundColorSet;

        /// <summary>
        /// Foreground colors for the menu buttons; its Normal color also becomes the arrow buttons'
        /// normal contents color.
        /// </summary>
        private readonly ColorSet contentsColorSet;

        /// <summary>
        /// Applied to each floating form through Stylist.SetFormStyle when the form is created, and
        /// again whenever either form set raises AllColorChanged.
        /// </summary>
        private readonly ColorSet formBackgroundColorSet;

        private readonly ColorSet formContentsColorSet;

        /// <summary>
        /// Page ids in the same order as tabControlBase.TabPages, so itemList[i] is the id of page
        /// i. Each page removal must remove the matching id, or SelectedItemId and the close paths
        /// resolve the wrong page.
        /// </summary>
        private readonly List<Int32> itemList = new List<Int32>();

        /// <summary>
        /// Menu buttons in display order, each tagged with the boxed id of its page; this order can
        /// differ from itemList once buttons are reordered by dragging.
        /// </summary>
        private readonly List<ClosableButton> buttonList = new List<ClosableButton>();

        /// <summary>
        /// Floating forms that are currently torn off; an entry leaves the list when its form
        /// closes or is docked back.
        /// </summary>
        private readonly List<Form> flyOutFormList = new List<Form>();

        private TabAlignment alignment;

        /// <summary>
        /// Fixed cell size of one menu button. The width drives every scroll step and column width;
        /// the height plus 2 gives the 30-pixel menu panel, leaving 2 pixels for the separator.
        /// </summary>
        private Size itemSize = new Size(126, 28);

        private Color separatorColor;

        /// <summary>
        /// Id that was selected before the last SelectedItemId assignment or drag start; it stays
        /// -1 until then, and SelectPreviousTab answers -1 by selecting the first page.
        /// </summary>
        private int previousItemId = -1;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// InitializeComponent must run first: the background sets copy this.BackColor, and the
        /// floating form size copies the designer size of 582 by 332 pixels. Subscribing to
        /// AllColorChanged lets a bulk color change restyle the buttons or the open floating forms
        /// in one step.
        /// </summary>
        public EnhancedTabControl()
        {
            this.InitializeComponent();

            this.separatorColor = Color.Black;
            this.contentsColorSet = new ColorSet(Color.Black);
            this.backgroundColorSet = new ColorSet(this.BackColor);
            this.formContentsColorSet = new ColorSet(Color.Black);
            this.formBackgroundColorSet = new ColorSet(this.BackColor);
            this.contentsColorSet.AllColorChanged += this.OnTabButtonColorSetAllColorChanged;
            this.backgroundColorSet.AllColorChanged += this.OnTabButtonColorSetAllColorChanged;
            this.formContentsColorSet.AllColorChanged += this.OnFormButtonColorSetAllColorChanged;
            this.formBackgroundColorSet.AllColorChanged += this.OnFormButtonColorSetAllColorChanged;
            this.flyOutFormSize = new Size(this.Size.Width, this.Size.Height);
        }

        #endregion Constructors

        #region Delegates and Events (1)

        // Events (1) 

        public event EventHandler SelectedIndexChanged;

        #endregion Delegates and Events

        #region Properties

        [Category("Additional Appearance")]
        [Browsable(true)]
        public Color MenuColor
        {
            // Passes straight through to the menu panel's back color; the button strip keeps its
            // own back color.
            get { return this.pnlMenu.BackColor; }
            set { this.pnlMenu.BackColor = value; }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        public Size FlyOutFormSize
        {
            // Size given to each new floating form in FlyoutTab; changing it does not resize forms
            // that are already open.
            get { return this.flyOutFormSize; }
            set { this.flyOutFormSize = value; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Additional Appearance")]
        public TabControl.TabPageCollection TabPages
        {
            // Exposes the inner control's collection so the designer serializes pages into it.
            // Each Add there reaches OnTabControlAdded, which tags the page and builds its button.
            get { return this.tabControlBase.TabPages; }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        public TabAlignment Alignment
        {
            // Only Top and Bottom get their own layout; any other value is laid out like Top. The
            // field starts at Top, so assigning Top first changes nothing and the designer's top
            // docking stays.
            get
            {
                return this.alignment;
            }
            set
            {
                if (this.alignment != value)
                {
                    switch (value)
                    {
                        case TabAlignment.Top:
                            this.pnlMenu.Dock = DockStyle.Top;
                            // 28 + 2 = 30 pixels: the button row plus the 2-pixel separator that
                            // OnMenuPanelPaint draws along the bottom in this alignment.
                            this.pnlMenu.Height = this.itemSize.Height + 2;
                            this.tblPnlTop.Top = 0;
                            this.tblPnlTop.Left = 0;
                            this.ChangeMenuMoveArrow();
                            break;
                        case TabAlignment.Bottom:
                            this.pnlMenu.Dock = DockStyle.Bottom;
                            this.pnlMenu.Height = this.itemSize.Height + 2;
                            // Moving the strip down by 2 leaves the top rows free for the
                            // separator, which is painted at the top in this alignment.
                            this.tblPnlTop.Top = 2;
                            this.tblPnlTop.Left = 0;
                            this.ChangeMenuMoveArrow();
                            break;
                        default:
                            this.pnlMenu.Dock = DockStyle.Top;
                            this.pnlMenu.Height = this.itemSize.Height + 2;
                            this.tblPnlTop.Top = 0;
                            this.tblPnlTop.Left = 0;
                            this.ChangeMenuMoveArrow();
                            break;
                    }

                    this.alignment = value;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32 SelectedItemId
        {
            // Returns the id stored at the inner control's selected index, or -1 before the handle
            // exists or when nothing is selected.
            get
            {
                if (this.IsHandleCreated && this.tabControlBase.SelectedIndex >= 0)
                {
                    return this.itemList[this.tabControlBase.SelectedIndex];

                }

                return -1;
            }
            // With a handle, the change is queued through BeginInvoke, so a read right after the
            // assignment still returns the old id; without a handle it applies at once. An unknown
            // id changes only previousItemId.
            set
            {
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new Action(() =>
                                                    {
                                                        // Read inside the queued action, so it captures the
                                                        // selection at the moment the change runs, not when
                                                        // it was requested.
                                                        this.previousItemId = this.SelectedItemId;
                                                        if (this.itemList.Contains(value))
                                                        {
                                                            // IndexOf works because itemList mirrors page order.
                                                            // SelectButton marks the button directly, so the
                                                            // strip is updated even when the index did not
                                                            // change and no SelectedIndexChanged is raised.
                                                            this.tabControlBase.SelectedIndex = this.itemList.IndexOf(value);
                                                            this.SelectButton(value);
                                                        }

                                                        Invalidate();
                                                    }));
                }
                else
                {
                    // The getter returns -1 while no handle exists, so previousItemId is -1 after
                    // this branch.
                    this.previousItemId = this.SelectedItemId;
                    if (this.itemList.Contains(value))
                    {
                        this.tabControlBase.SelectedIndex = this.itemList.IndexOf(value);
                        this.SelectButton(value);
                    }
                }
            }
        }

        [Browsable(false)]
        public Int32 SelectedIndex
        {
            get
            {
                return this.tabControlBase.SelectedIndex;
            }
            // Out-of-range values are ignored. The page Tag must already hold its boxed Int32 id
            // from OnTabControlAdded for the cast to succeed; the selection then goes through
            // SelectedItemId, including its deferred path.
            set
            {
                if (value < this.tabControlBase.TabCount && value >= 0)
                {
                    var id = (Int32)this.tabControlBase.TabPages[value].Tag;
                    this.SelectedItemId = id;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<Form> FlyOutForms
        {
            // Returns the live list, not a copy; adding to it or removing from it changes what
            // CloseAllFlyOutForms and the form color handler visit.
            get
            {
                return this.flyOutFormList;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TabControl TabControl
        {
            // Gives direct access to the inner control; pages added or removed through it still
            // run the same ControlAdded and ControlRemoved handlers.
            get { return this.tabControlBase; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TabPage SelectedTab
        {
            get { return this.tabControlBase.SelectedTab; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContextMenuStrip TabItemContextMenuStrip
        {
            // Shown by OnMenuButtonClick for any non-left click on a menu button; Dispose disposes
            // it and sets the field to null.
            get
            {
                return this.tabItemContextMenuStrip;
            }
            set
            {
                this.tabItemContextMenuStrip = value;
            }
        }

        [Category("Additional Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [ColorSetStyle(ColorSetType.TabButton, false)]
        public virtual ColorSet BackgroundColorSet
        {
            // The set object stays the same for the control's whole life; the designer serializes
            // its contents, and bulk changes reach UpdateColors through AllColorChanged.
            get
            {
                return this.backgroundColorSet;
            }
        }

        [ColorSetStyle(ColorSetType.TabButton, true)]
        [Category("Additional Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public virtual ColorSet ContentsColorSet
        {
            get
            {
                return this.contentsColorSet;
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ColorSetStyle(ColorSetType.Form, false)]
        [Category("Additional Appearance")]
        public virtual ColorSet FormBackgroundColorSet
        {
            get
            {
                return this.formBackgroundColorSet;
            }
        }

        [Browsable(true)]
        [ColorSetStyle(ColorSetType.Form, true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Additional Appearance")]
        public virtual ColorSet FormContentsColorSet
        {
            get
            {
                return this.formContentsColorSet;
            }
        }

        #endregion Properties

        #region Methods

        // Public Methods

        public virtual void LoadDefaultStyle()
        {
            // Runs from OnLoad, so style defaults are applied once the control has loaded.
            Stylist.SetDefaultStyles(this);
        }

        /// <summary>
        /// Restyles every ClosableButton in the strip with the two tab sets, then sets the
        /// separator color and rebuilds the arrow buttons' styles. The arrows take their Normal
        /// contents color from the tab contents set and their hot, pressed, disabled and selected
        /// colors from the tab background set, over a flat background matching the strip.
        /// </summary>
        public virtual void UpdateColors()
        {
            if (this.contentsColorSet != null && this.tblPnlTop.Controls.Count > 0)
            {
                foreach (Control control in this.tblPnlTop.Controls)
                {
                    var button = control as ClosableButton;
                    if (button != null)
                    {
                        Stylist.SetStyle<IStylistable>(button, this.backgroundColorSet, this.contentsColorSet);
                    }
                }
            }

            if (this.backgroundColorSet != null)
            {
                this.separatorColor = this.backgroundColorSet.Selected;
                // Invalidating the menu panel repaints the separator line with the new color.
                this.pnlMenu.Invalidate();
                var arrowContentsColorSet = new ColorSet(
                                                this.contentsColorSet.Normal,
                                                this.backgroundColorSet.HotTracked,
                                                this.backgroundColorSet.Pressed,
                                                this.backgroundColorSet.Disabled,
                                                this.backgroundColorSet.Selected);
                Stylist.SetStyle<IStylistable>(this.btnGoMenuLeft, new ColorSet(this.tblPnlTop.BackColor), arrowContentsColorSet);
                Stylist.SetStyle<IStylistable>(this.btnGoMenuRight, new ColorSet(this.tblPnlTop.BackColor), arrowContentsColorSet);
            }
        }

        /// <summary>
        /// index counts buttons in display order, which can differ from page order after
        /// reordering. Indexes at or past the end are ignored, while a negative index throws from
        /// the list indexer.
        /// </summary>
        public void ChangeButtonStyle(Int32 index, bool isClosable)
        {
            if (this.buttonList.Count > index)
            {
                this.buttonList[index].IsClosable = isClosable;
            }
        }

        /// <summary>
        /// A non-null Tag on a new page is the signal that OnTabControlAdded reads as not closable;
        /// that handler then replaces the Tag with the page id. The optional control fills the
        /// page, and adding the page also selects it through the same handler.
        /// </summary>
        public void AddTab(String text, bool isClosable, Control control = null)
        {
            var tabPage = new TabPage(text);
            if (!isClosable)
            {
                tabPage.Tag = new Object();
            }

            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                tabPage.Controls.Add(control);
            }

            this.tabControlBase.TabPages.Add(tabPage);
        }

        /// <summary>
        /// Removes every page whose button is closable, then its button, and then reselects.
        /// OnTabControlRemoved is detached during the loop because it would also remove buttons
        /// from buttonList while this method is enumerating that list. For the same reason the
        /// buttons are collected here and removed only after the loop.
        /// </summary>
        public void CloseAllClosableTab()
        {
            if (this.buttonList.Count > 0)
            {
                var list = new List<ClosableButton>();
                this.tabControlBase.ControlRemoved -= this.OnTabControlRemoved;
                foreach (var button in this.buttonList)
                {
                    Int32 id;

                    if (button.Tag != null && button.IsClosable && Int32.TryParse(button.Tag.ToString(), out id))
                    {
                        var idx = this.itemList.IndexOf(id);
                        if (idx >= 0)
                        {
                            // Child controls are copied into an ArrayList first because disposing
                            // a control takes it out of the Controls collection being walked.
                            foreach (Control control in new ArrayList(this.tabControlBase.TabPages[idx].Controls))
                            {
                                control.Dispose();
                            }

                            var tabPage = this.tabControlBase.TabPages[idx];
                            tabPage.Controls.Clear();
                            // The page and its id are removed together so itemList keeps matching
                            // page order; removing only one of them would shift every later index.
                            this.tabControlBase.TabPages.RemoveAt(idx);
                            tabPage.Dispose();
                            this.itemList.Remove(id);
                            list.Add(button);
                        }
                    }
                }

                if (list.Count > 0)
                {
                    foreach (var button in list)
                    {
                        if (button.Tag != null && button.IsClosable)
                        {
                            this.buttonList.Remove(button);
                            this.tblPnlTop.Controls.Remove(button);
                            button.Dispose();
                        }
                    }
                }

                list.Clear();
                this.tabControlBase.ControlRemoved += this.OnTabControlRemoved;
                // Assigning the current id back makes the button highlight follow whichever page
                // the inner control selected after the removals.
                this.SelectedItemId = this.SelectedItemId;

                this.ArrangeMenus();
                GC.Collect();
            }
        }

        /// <summary>
        /// Moves one step in itemList order. Forward with no selection picks the first page, and
        /// forward on the last page does nothing. Backward on the first page reselects index 0, and
        /// backward with no selection does nothing.
        /// </summary>
        public void SelectNextMenu(bool isForward)
        {
            if (this.itemList.Count > 0)
            {
                if (isForward)
                {
                    var idx = this.itemList.IndexOf(this.SelectedItemId);
                    if (idx < 0)
                    {
                        this.SelectedItemId = this.itemList[0];
                    }
                    else if ((++idx) < this.itemList.Count)
                    {
                        this.SelectedItemId = this.itemList[idx];
                        // 메뉴가 가려지는 경우
                        if (pnlArrows.Visible)
                        {
                            // Left edge of the newly selected button inside the strip; for
                            // example, index 4 gives 4 × 126 = 504.
                            Int32 pos = idx * itemSize.Width;

                            // True when the button's right edge passes the area left of the
                            // arrows. With a 582-pixel menu, 37-pixel arrows and the strip at 0,
                            // 582 − 37 − 126 − 504 = −85, so the strip shifts by one button.
                            if (this.pnlMenu.Width - this.pnlArrows.Width - itemSize.Width - (pos + this.tblPnlTop.Left) < 0)
                            {
                                this.OnMenuArrowButtonClick(this.btnGoMenuRight, new EventArgs());
                            }

                        }
                    }
                }
                else
                {
                    var idx = this.itemList.IndexOf(this.SelectedItemId);
                    if (idx == 0)
                    {
                        this.SelectedIndex = 0;
                    }
                    else if (idx > 0)
                    {
                        if (idx < this.itemList.Count)
                        {
                            this.SelectedItemId = this.itemList[--idx];
                        }

                        // 메뉴가 가려지는 경우
                        if (pnlArrows.Visible)
                        {
                            // idx already points at the new selection here. With the strip at
                            // −252, index 1 gives 126 − 252 = −126, so the strip moves one button
                            // back.
                            Int32 position = idx * itemSize.Width;

                            if (position + this.tblPnlTop.Left < 0)
                            {
                                this.OnMenuArrowButtonClick(this.btnGoMenuLeft, new EventArgs());
                            }

                        }
                    }
                }
            }
        }

        public void SelectPreviousTab()
        {
            // Returns to previousItemId when it still names a page. If that id is already the
            // current selection, or no page has it, the first page is selected instead.
            if (this.previousItemId == 0 || this.itemList.Contains(this.previousItemId))
            {
                if (this.SelectedItemId.Equals(this.previousItemId))
                {
                    this.SelectedIndex = 0;
                }
                else
                {
                    this.SelectedItemId = this.previousItemId;
                }
            }
            else
            {
                this.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Closes the selected page only when a closable button carries its id. OnTabControlRemoved
        /// stays attached on this path, so removing the page hands it the rest of the cleanup:
        /// dropping the id, disposing page children and the button, and rearranging the strip.
        /// </summary>
        public void CloseCurrentTab()
        {
            var itemId = -1;
            bool isClosable = false;
            // 현재 탭의 버튼의 IsClosable 이 true 인지 확인한다.
            if (this.SelectedTab != null && this.SelectedTab.Tag != null &&
                Int32.TryParse(this.SelectedTab.Tag.ToString(), out itemId))
            {
                Int32 btnId;

                foreach (var button in this.buttonList)
                {
                    if (button.Tag != null && button.IsClosable &&
                        Int32.TryParse(button.Tag.ToString(), out btnId) && itemId.Equals(btnId))
                    {
                        isClosable = true;
                    }
                }
            }

            if (isClosable)
            {
                this.tabControlBase.TabPages.Remove(this.SelectedTab);
            }
        }


        public void PerformClickAddButton()
        {
        }

        /// <summary>
        /// Events are detached before each Close so OnDockableFormClosing does not remove the form
        /// from flyOutFormList while the foreach walks it; the list is then emptied in one step.
        /// </summary>
        public void CloseAllFlyOutForms()
        {
            if (flyOutFormList.Count > 0)
            {
                foreach (Form form in flyOutFormList)
                {
                    if (form is MetroForm)
                    {
                        this.DetachFlyOutFormEvents(form as MetroForm);
                        form.Close();
                        form.Dispose();
                    }
                }
            }

            this.flyOutFormList.Clear();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.LoadDefaultStyle();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Resizing can expose or hide buttons, so the arrow panel and its enabled states are
            // recomputed.
            this.ChangeMenuMoveArrow();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The filter is registered for the whole application once the control is created, and
            // it is removed again in Dispose.
            this.messageFilter = new TabControlMessageFilter(this);
            Application.AddMessageFilter(this.messageFilter);
        }

        /// <summary>
        /// Builds the strip button for a new page, tags it with the page id and appends it as a new
        /// absolute column of itemSize.Width. The first button reuses the single percent column
        /// left by InitializeComponent or ArrangeMenus and turns it into an absolute column.
        /// </summary>
        private void AddMenuButton(TabPage tabPage, bool isClosable, Int32 menuId)
        {
            var button = new ClosableButton();
            button.IsClosable = isClosable;
            button.AutoSize = false;
            button.Width = itemSize.Width;
            button.Text = tabPage.Text;
            button.Name = button.Text + menuId.ToString();
            button.Tag = menuId;
            button.Dock = DockStyle.Left;
            button.Margin = new Padding(0);
            // Each button gets a 10-point font in the control's font family, independent of the
            // control's own font size.
            button.Font = new Font(this.Font.FontFamily, 10f);
            button.AllowDrop = true;
            this.AttachMenuButtonEvents(button);
            Stylist.SetStyle<IStylistable>(button, this.backgroundColorSet, this.contentsColorSet);
            this.tblPnlTop.SuspendLayout();
            this.tblPnlTop.ColumnCount = this.buttonList.Count + 1;
            if (this.buttonList.Count == 0)
            {
                this.tblPnlTop.ColumnStyles[0].SizeType = SizeType.Absolute;
                this.tblPnlTop.ColumnStyles[0].Width = button.Width;
            }
            else
            {
                this.tblPnlTop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, button.Width));
            }

            this.tblPnlTop.ResumeLayout(false);
            this.tblPnlTop.Controls.Add(button);
            this.tblPnlTop.SetRow(button, 0);
            this.tblPnlTop.SetColumn(button, this.buttonList.Count);
            // Strip width follows the column count; for example, 5 columns × 126 = 630 pixels,
            // which ChangeMenuMoveArrow compares with the menu width.
            tblPnlTop.Width = tblPnlTop.ColumnCount * itemSize.Width;

            this.buttonList.Add(button);
            this.ChangeMenuMoveArrow();

            // When the strip overflows, one right step brings the new last button closer into
            // view; the step moves the strip only while content still extends under the arrows.
            if (pnlArrows.Visible)
            {
                this.OnMenuArrowButtonClick(this.btnGoMenuRight, new EventArgs());
            }
        }

        /// <summary>
        /// Returns the lowest non-negative id missing from itemList, given unique non-negative ids.
        /// With start at 0 the mask test holds for every id, so count is the number of ids and max
        /// is the largest. If ids 0..max are all present, count equals max + 1 and max + 1 is
        /// returned; otherwise the loop returns the first gap. For example, {0, 1, 3} gives max 3,
        /// count 3, total 4 and returns 2; {0, 1, 2} returns 3; an empty list returns 0.
        /// </summary>
        private Int32 GenerateMenuId()
        {
            Int32 start = 0;
            Int32 end = start;
            Int32 count = 0;
            Int32 max = end;

            if (this.itemList.Count > 0)
            {
                foreach (Int32 itemId in this.itemList)
                {
                    if ((start & itemId) == start)
                    {
                        if (itemId > max)
                        {
                            max = itemId;
                        }

                        count++;
                    }
                 }
            }

            if (count == 0)
            {
                return end;
            }

            Int32 total = max - end + 1;

            if (total != count)
            {
                for (Int32 index = end; index < max; index++)
                {
                    if (!this.itemList.Contains(index))
                    {
                        end = index;
                        break;
                    }
                }

                return end;
            }

            return max + 1;
        }

        /// <summary>
        /// Shows the arrow panel when the buttons are wider than the menu, for example 5 × 126 =
        /// 630 &gt; 582. Otherwise it hides the panel and snaps the strip back to its origin, so no
        /// button stays scrolled out of view.
        /// </summary>
        private void ChangeMenuMoveArrow()
        {
            var totalWidth = this.buttonList.Count * itemSize.Width;

            if (this.pnlMenu.Width < totalWidth)
            {
                this.pnlArrows.Visible = true;
            }
            else
            {
                this.pnlArrows.Visible = false;
                this.tblPnlTop.Left = 0;
            }
            this.ChangeArrowEnable();
        }

        /// <summary>
        /// The left arrow is enabled only while the strip is shifted. The right arrow is disabled
        /// once the strip's end plus the arrow panel fits inside the menu: 630 pixels of buttons,
        /// 37 of arrows and the strip at −126 give 541 &lt; 582, so nothing is left to reveal.
        /// </summary>
        private void ChangeArrowEnable()
        {
            var totalWidth = this.buttonList.Count * itemSize.Width;

            if (this.tblPnlTop.Left == 0)
            {
                this.btnGoMenuLeft.Enabled = false;
            }
            else
            {
                this.btnGoMenuLeft.Enabled = true;
            }

            if (this.pnlMenu.Width > totalWidth + this.pnlArrows.Width + this.tblPnlTop.Left)
            {
                this.btnGoMenuRight.Enabled = false;
            }
            else
            {
                this.btnGoMenuRight.Enabled = true;
            }
        }

        /// <summary>
        /// Compares each button's boxed Int32 Tag with the id by value, so the buttons with that id
        /// are marked selected and every other button is cleared.
        /// </summary>
        private void SelectButton(Int32 menuId)
        {
            this.SuspendLayout();
            foreach (var selectable in this.buttonList)
            {
                if (selectable.Tag.Equals(menuId))
                {
                    selectable.IsSelected = true;

                }
                else
                {
                    selectable.IsSelected = false;
                }
            }
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Rebuilds the table in buttonList order after any removal or reorder, with one absolute
        /// column per button and each button assigned to its column. With no buttons, a single
        /// 100-percent column is restored, which is the shape AddMenuButton expects for its first
        /// button.
        /// </summary>
        private void ArrangeMenus()
        {
            this.tblPnlTop.ColumnCount = this.buttonList.Count;
            this.tblPnlTop.ColumnStyles.Clear();
            tblPnlTop.Width = this.buttonList.Count * itemSize.Width;

            if (this.buttonList.Count > 0)
            {
                var count = 0;
                foreach (var button in this.buttonList)
                {
                    this.tblPnlTop.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, button.Width));
                    this.tblPnlTop.SetRow(button, 0);
                    this.tblPnlTop.SetColumn(button, count++);
                }
            }
            else
            {
                this.tblPnlTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            }

            this.ChangeMenuMoveArrow();
        }

        /// <summary>
        /// Tears a page off into a new dockable MetroForm placed under the cursor. Only the page's
        /// first child control moves into the form body. The page, its id and its button are then
        /// removed, and the selection goes back to previousItemId, which was recorded when the drag
        /// began. A Tag that does not parse still shows a form with an empty body.
        /// </summary>
        private void FlyoutTab(ClosableButton button, Point mouseLocation)
        {
            if (button != null && button.Tag != null)
            {
                var dockableForm = new MetroForm();
                dockableForm.FormStyle = FormStyle.Dockable;
                dockableForm.StartPosition = FormStartPosition.Manual;
                dockableForm.UseAnimation = false;
                dockableForm.HeaderHighlightColor = Color.FromArgb(80, 80, 80);
                dockableForm.ForeColor = Color.FromArgb(30, 30, 30);
                if (this.ParentForm != null && this.ParentForm.Icon != null)
                {
                    dockableForm.Icon = this.ParentForm.Icon;
                }

                Stylist.SetFormStyle(dockableForm, this.formBackgroundColorSet, this.formContentsColorSet);
                Int32 itemId;

                if (Int32.TryParse(button.Tag.ToString(), out itemId))
                {
                    var idx = this.itemList.IndexOf(itemId);
                    if (idx >= 0)
                    {
                        dockableForm.Text = this.tabControlBase.TabPages[idx].Text;
                        dockableForm.Tag = itemId;
                        dockableForm.Size = this.flyOutFormSize;
                        foreach (Control control in this.tabControlBase.TabPages[idx].Controls)
                        {
                            // Adding the control to the form body takes it out of the page, which
                            // changes the collection being enumerated; the break stops right after
                            // that first move.
                            dockableForm.Body.Controls.Add(control);
                            break;
                        }

                        // Clearing before the removal leaves OnTabControlRemoved, which runs on
                        // RemoveAt, with no child controls to dispose.
                        this.tabControlBase.TabPages[idx].Controls.Clear();
                        this.tabControlBase.TabPages.RemoveAt(idx);
                        this.itemList.Remove(itemId);
                    }

                    this.buttonList.Remove(button);
                    this.tblPnlTop.Controls.Remove(button);
                    SelectedItemId = previousItemId;
                    this.DisposeMenuButton(button);
                    this.ArrangeMenus();
                }

                // Centers the form horizontally on the cursor with the cursor halfway down its
                // header; for example, a 582-pixel form at cursor x 900 starts at 900 − 291 = 609.
                dockableForm.Location = new Point(
                                            mouseLocation.X - (dockableForm.Width / 2),
                                            mouseLocation.Y - (dockableForm.HeaderHeight / 2));
                dockableForm.BackToMainButtonClick += this.OnDockableFormBackToMainButtonClick;
                dockableForm.FormClosing += this.OnDockableFormClosing;
                dockableForm.FormClosed += this.OnDockableFormClosed;
                Cursor.Current = Cursors.Default;
                dockableForm.Show();
                // TopMost is on only around Show and DoReleaseCapture and is switched off again
                // afterwards.
                dockableForm.TopMost = true;
                this.flyOutFormList.Add(dockableForm);
                dockableForm.DoReleaseCapture(mouseLocation.X, mouseLocation.Y, 0);
                dockableForm.TopMost = false;
            }
        }

        private void DisposeMenuButton(ClosableButton button)
        {
            if (button != null)
            {
                this.DetachMenuButtonEvents(button);
                button.Dispose();
            }
        }

        #endregion Methods

        #region Attach Detach events

        /// <summary>
        /// Every button added to the strip gets these six handlers; DetachMenuButtonEvents removes
        /// the same six, so the two lists must stay in step.
        /// </summary>
        private void AttachMenuButtonEvents(ClosableButton button)
        {
            if (button != null)
            {
                button.ButtonClosed += this.OnMenuButtonClosed;
                button.MouseClick += this.OnMenuButtonClick;
                button.MouseMove += OnMenuButtonMouseMove;
                button.MouseLeave += OnMenuButtonMouseLeave;
                button.MouseEnter += OnMenuButtonMouseEnter;
                button.MouseUp += OnMenuButtonMouseUp;
            }
        }

        private void DetachMenuButtonEvents(ClosableButton button)
        {
            if (button != null)
            {
                button.ButtonClosed -= this.OnMenuButtonClosed;
                button.MouseClick -= this.OnMenuButtonClick;
                button.MouseMove -= OnMenuButtonMouseMove;
                button.MouseLeave -= OnMenuButtonMouseLeave;
                button.MouseEnter -= OnMenuButtonMouseEnter;
                button.MouseUp -= OnMenuButtonMouseUp;
            }
        }

        /// <summary>
        /// Called before this control closes a form itself, so the form's closing handlers do not
        /// act on flyOutFormList.
        /// </summary>
        private void DetachFlyOutFormEvents(MetroForm form)
        {
            if (form != null)
            {
                form.BackToMainButtonClick -= this.OnDockableFormBackToMainButtonClick;
                form.FormClosing -= this.OnDockableFormClosing;
                form.FormClosed -= this.OnDockableFormClosed;
            }
        }

        /// <summary>
        /// Decides whether a drag has left the strip, using the cursor position converted into this
        /// control's client coordinates. Outside this control, or over any child other than the
        /// menu panel, the page flies out. Over the menu panel it flies out only in the panel's
        /// last 2 pixel rows; for example, offset 28 of a 30-pixel panel passes 28 &gt; 27.
        /// Clearing draggedButton after each fly-out stops a second leave event from tearing off
        /// again.
        /// </summary>
        private void GetChildControlAndFlyOut()
        {
            if (this.draggedButton != null)
            {
                var cursorPosition = Cursor.Position;
                var tabLocation = this.PointToScreen(Point.Empty);
                var child = this.GetChildAtPoint(new Point(cursorPosition.X - tabLocation.X, cursorPosition.Y - tabLocation.Y));
                if (child != null)
                {
                    if (child.Equals(pnlMenu))
                    {
                        if ((cursorPosition.Y - tabLocation.Y - pnlMenu.Top) > (pnlMenu.Height - 3))
                        {
                            this.FlyoutTab(draggedButton, Cursor.Position);
                            this.draggedButton = null;
                        }
                    }
                    else
                    {
                        this.FlyoutTab(draggedButton, Cursor.Position);
                        this.draggedButton = null;
                    }
                }
                else
                {
                    this.FlyoutTab(draggedButton, Cursor.Position);
                    this.draggedButton = null;
                }
            }
        }

        /// <summary>
        /// Entry point for every page, however it was added. A non-null Tag beforehand means not
        /// closable; the Tag is then overwritten with a fresh id, so each page Tag added this way
        /// holds its boxed Int32 id. The id is appended to itemList next to the page's position,
        /// the button is built and the new page is selected. OnControlAdded is then raised on this
        /// control for any control added to the inner one.
        /// </summary>
        private void OnTabControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is TabPage)
            {
                var tabPage = e.Control as TabPage;
                var isClosable = true;
                if (tabPage.Tag != null)
                {
                    isClosable = false;
                }

                var menuId = this.GenerateMenuId();
                tabPage.Tag = menuId;
                this.itemList.Add(menuId);
                this.AddMenuButton(tabPage, isClosable, menuId);
                tabPage.TextChanged += this.OnTabPageTextChanged;
                SelectedItemId = menuId;
                this.Invalidate();
            }

            this.OnControlAdded(e);
        }

        /// <summary>
        /// Cleanup for pages removed from the inner control while this handler is attached; the
        /// close paths in this class detach it and do the same work themselves. tabPage.Tag must be
        /// non-null here. The loop over buttonList breaks right after removing the match because
        /// the list has just changed.
        /// </summary>
        private void OnTabControlRemoved(object sender, ControlEventArgs e)
        {
            if (e.Control is TabPage)
            {

                var tabPage = e.Control as TabPage;
                tabPage.TextChanged -= this.OnTabPageTextChanged;
                Int32 itemId;
                if (Int32.TryParse(tabPage.Tag.ToString(), out itemId) && this.itemList.Contains(itemId))
                {
                    this.itemList.Remove(itemId);
                    if (tabPage.Controls.Count > 0)
                    {
                        foreach (Control control in new ArrayList(tabPage.Controls))
                        {
                            control.Dispose();
                        }
                    }

                    Int32 id;
                    if (this.buttonList.Count > 0)
                    {
                        foreach (var button in this.buttonList)
                        {
                            if (Int32.TryParse(button.Tag.ToString(), out id) && id.Equals(itemId))
                            {
                                this.buttonList.Remove(button);
                                button.Dispose();
                                GC.Collect();
                                this.ArrangeMenus();
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises the public event before the buttons are updated, so subscribers run while the old
        /// button may still look selected.
        /// </summary>
        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }

            Int32 itemId;
            if (this.tabControlBase.TabCount > 0 && Int32.TryParse(this.tabControlBase.TabPages[this.tabControlBase.SelectedIndex].Tag.ToString(), out itemId))
            {
                this.SelectButton(itemId);
            }
        }

        /// <summary>
        /// Keeps each button caption in step with its page text by matching the boxed id held in
        /// both Tags.
        /// </summary>
        private void OnTabPageTextChanged(object sender, EventArgs e)
        {
            var tabPage = sender as TabPage;
            if (tabPage != null)
            {
                if (this.buttonList.Count > 0)
                {
                    foreach (var button in this.buttonList)
                    {
                        if (button.Tag.Equals(tabPage.Tag))
                        {
                            button.Text = tabPage.Text;
                        }
                    }
                }
            }
        }

        private void OnColorSetChanged(object sender, EventArgs e)
        {
            this.UpdateColors(); // button style

            this.Invalidate();
        }

        private void OnMenuButtonClick(object sender, MouseEventArgs e)
        {
            // A left click selects the button's page through its Tag id; any other mouse button
            // goes to the context menu branch.
            if (e.Button == MouseButtons.Left)
            {
                var selectable = sender as ISelectable;
                Int32 itemId;
                if (selectable != null && selectable.Tag != null
                    && Int32.TryParse(selectable.Tag.ToString(), out itemId))
                {
                    this.SelectedItemId = itemId;

                }
            }
            else
            {
                var button = sender as Control;
                if (button != null && this.tabItemContextMenuStrip != null)
                {
                    // The click point is relative to the button, so the button turns it into the
                    // screen position passed to Show.
                    var screenLocation = button.PointToScreen(e.Location);
                    this.tabItemContextMenuStrip.Show(screenLocation);
                }
            }
        }

        /// <summary>
        /// Runs when a button's close action fires. OnTabControlRemoved is detached for the
        /// duration so removing the page does not also remove and dispose the button this method is
        /// handling. It is reattached at the end even when the sender is not a button.
        /// </summary>
        private void OnMenuButtonClosed(object sender, EventArgs e)
        {
            this.tabControlBase.ControlRemoved -= this.OnTabControlRemoved;
            var button = sender as ClosableButton;
            if (button != null && button.Tag != null)
            {
                Int32 id;
                if (Int32.TryParse(button.Tag.ToString(), out id))
                {
                    var idx = this.itemList.IndexOf(id);
                    if (idx >= 0)
                    {
                        foreach (Control control in new ArrayList(this.tabControlBase.TabPages[idx].Controls))
                        {
                            control.Dispose();
                        }

                        var tabPage = this.tabControlBase.TabPages[idx];
                        tabPage.Controls.Clear();
                        this.tabControlBase.TabPages.RemoveAt(idx);
                        tabPage.Dispose();
                        this.itemList.Remove(id);
                    }
                }

                // The button leaves the list and the strip even when no page with its id was
                // found.
                this.buttonList.Remove(button);
                this.tblPnlTop.Controls.Remove(button);

                this.SelectedItemId = this.SelectedItemId;

                button.Dispose();
                this.ArrangeMenus();
                GC.Collect();
            }

            this.tabControlBase.ControlRemoved += this.OnTabControlRemoved;
        }

        /// <summary>
        /// Each click shifts the strip by one button width. Left adds 126 but clamps at 0, so −126
        /// becomes 0 and −252 becomes −126. Right subtracts 126 only while the buttons plus the
        /// arrow panel still extend past the menu: 630 + 0 + 37 = 667 &gt; 582 moves the strip to
        /// −126, after which 541 stops further steps.
        /// </summary>
        private void OnMenuArrowButtonClick(object sender, EventArgs e)
        {
            var currentButton = sender as MetroButton;
            var totalWidth = this.buttonList.Count * itemSize.Width;
            if (currentButton != null)
            {
                if (currentButton.Equals(btnGoMenuLeft))
                {
                    tblPnlTop.Left = (tblPnlTop.Left + itemSize.Width) < 0 ? (tblPnlTop.Left + itemSize.Width) : 0;
                }
                else if (currentButton.Equals(this.btnGoMenuRight))
                {
                    if (totalWidth + tblPnlTop.Left + pnlArrows.Width > pnlMenu.Width)
                    {
                        tblPnlTop.Left -= itemSize.Width;
                    }
                }
            }

            this.ChangeArrowEnable();
        }

        #endregion Attach Detach events

        #region Attach Detach dragged ClosableButton Events

        /// <summary>
        /// A drag starts only on a closable button that is held down. The current selection is
        /// saved so FlyoutTab can return to it, and capture is released so MouseLeave and
        /// MouseEnter reach the controls under the cursor as it moves.
        /// </summary>
        private void OnMenuButtonMouseMove(object sender, MouseEventArgs e)
        {
            var button = sender as ClosableButton;
            if (button != null && button.IsClosable && button.IsMouseDown)
            {
                previousItemId = this.SelectedItemId;
                if (this.draggedButton == null)
                {
                    this.draggedButton = button;
                }
                this.draggedButton.Capture = false;
            }
        }

        private void OnMenuButtonMouseEnter(object sender, EventArgs e)
        {
            // Reordering happens only when enableChangeButtonsOrder is set. The dragged button is
            // moved in front of the button being entered, and ArrangeMenus reassigns the columns.
            // Only buttonList changes, so tab order and itemList stay as they were.
            if (this.draggedButton != null && !this.draggedButton.Equals(sender) && this.enableChangeButtonsOrder)
            {
                var btn = sender as ClosableButton;
                if (btn != null && this.buttonList.Contains(btn))
                {
                    if (this.buttonList.Contains(draggedButton))
                    {
                        this.buttonList.Remove(draggedButton);
                        this.buttonList.Insert(this.buttonList.IndexOf(btn), draggedButton);
                        this.ArrangeMenus();
                    }
                }
            }
        }

        private void OnMenuButtonMouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the mouse ends the drag without tearing off the page.
            this.draggedButton = null;
        }

        private void OnMenuButtonMouseLeave(object sender, EventArgs e)
        {
            // Only leaving the dragged button itself triggers the tear-off check; the console line
            // records both captions.
            if (this.draggedButton != null && sender.Equals(this.draggedButton))
            {
                Console.WriteLine(string.Format("Leave : {0} - Dragged : {1}", (sender as Control).Text, this.draggedButton.Text));
                this.GetChildControlAndFlyOut();
            }
        }

        private void OnMenuPanelMouseLeave(object sender, EventArgs e)
        {
            // Leaving the menu panel also runs the check; GetChildControlAndFlyOut does nothing
            // when no drag is in progress.
            this.GetChildControlAndFlyOut();
        }

        #endregion Attach Detach dragged ClosableButton Events

        #region EventHandler Flyout Form Events (3)

        /// <summary>
        /// Turns a floating form back into a page. The form is removed from the list and its
        /// handlers are detached first, so closing it below does not run OnDockableFormClosing or
        /// OnDockableFormClosed. Adding a page by title runs OnTabControlAdded, which gives it the
        /// lowest free id, a closable button and the selection; the body controls then move into
        /// that last page.
        /// </summary>
        private void OnDockableFormBackToMainButtonClick(object sender, EventArgs e)
        {
            var dockableForm = sender as MetroForm;
            if (dockableForm != null)
            {
                this.flyOutFormList.Remove(dockableForm);
                this.DetachFlyOutFormEvents(dockableForm);
                this.tabControlBase.TabPages.Add(dockableForm.Text);
                if (dockableForm.Body.Controls.Count > 0)
                {
                    foreach (Control control in dockableForm.Body.Controls)
                    {
                        this.tabControlBase.TabPages[this.tabControlBase.TabCount - 1].Controls.Add(control);
                    }
                }
                dockableForm.Body.Controls.Clear();
                dockableForm.Close();
                dockableForm.Dispose();
                dockableForm = null;
            }
        }

        private void OnDockableFormClosing(object sender, FormClosingEventArgs e)
        {
            var dockableForm = sender as MetroForm;
            if (dockableForm != null)
            {
                // Runs for closes not started by this control's own paths, which detach the
                // handler first; OnDockableFormClosed then detaches the handlers and disposes the
                // form.
                this.flyOutFormList.Remove(dockableForm);
            }
        }

        private void OnDockableFormClosed(object sender, FormClosedEventArgs e)
        {
            var dockableForm = sender as MetroForm;
            if (dockableForm != null)
            {
                this.DetachFlyOutFormEvents(dockableForm);
                dockableForm.Dispose();
                dockableForm = null;
            }
        }

        #endregion EventHandler Flyout Form Events

        #region Event Handlers

        /// <summary>
        /// Draws the 2-pixel separator in separatorColor along the edge facing the pages: the
        /// bottom rows for Top, for example y 28 to 29 on a 30-pixel panel, and the top rows for
        /// Bottom.
        /// </summary>
        private void OnMenuPanelPaint(object sender, PaintEventArgs e)
        {
            using (var brush = new SolidBrush(this.separatorColor))
            {
                switch (this.alignment)
                {
                    case TabAlignment.Top:
                        e.Graphics.FillRectangle(brush, new Rectangle(0, this.pnlMenu.Height - 2, this.pnlMenu.Width, 2));
                        break;
                    case TabAlignment.Bottom:
                        e.Graphics.FillRectangle(brush, new Rectangle(0, 0, this.pnlMenu.Width, 2));
                        break;
                    default:
                        e.Graphics.FillRectangle(brush, new Rectangle(0, this.pnlMenu.Height - 2, this.pnlMenu.Width, 2));
                        break;
                }
            }
        }

        private void OnTabButtonColorSetAllColorChanged(object sender, EventArgs e)
        {
            this.UpdateColors();
        }

        private void OnFormButtonColorSetAllColorChanged(object sender, EventArgs e)
        {
            // Both form sets share this handler, so a change to either one restyles every listed
            // form with both sets.
            var colorSet = sender as ColorSet;
            // Floating forms are restyled even when every tab has been torn off.
            if (this.flyOutFormList.Count > 0 && colorSet != null)
            {
                foreach (Form form in this.flyOutFormList)
                {
                    Stylist.SetFormStyle(form, this.formBackgroundColorSet, this.formContentsColorSet);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the application message filter and disposes the context menu before the
            // pages are cleared and the base control is disposed.
            Application.RemoveMessageFilter(messageFilter);

            if (this.tabItemContextMenuStrip != null)
            {
                this.tabItemContextMenuStrip.Dispose();
                this.tabItemContextMenuStrip = null;
            }

            this.TabPages.Clear();

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMenu = new System.Windows.Forms.Panel();
            this.pnlArrows = new System.Windows.Forms.Panel();
            this.tblPnlTop = new System.Windows.Forms.TableLayoutPanel();
            this.tabControlBase = new Rensato.Caldavio.Ui.Controls.WizardTabControl();
            this.btnGoMenuRight = new Rensato.Caldavio.Ui.Controls.MetroButton();
            this.btnGoMenuLeft = new Rensato.Caldavio.Ui.Controls.MetroButton();
            this.pnlMenu.SuspendLayout();
            this.pnlArrows.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMenu
            // 
            this.pnlMenu.AllowDrop = true;
            this.pnlMenu.Controls.Add(this.pnlArrows);
            this.pnlMenu.Controls.Add(this.tblPnlTop);
            this.pnlMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMenu.Location = new System.Drawing.Point(0, 0);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new System.Drawing.Size(582, 30);
            this.pnlMenu.TabIndex = 0;
            this.pnlMenu.Paint += new System.Windows.Forms.PaintEventHandler(this.OnMenuPanelPaint);
            this.pnlMenu.MouseLeave += new System.EventHandler(this.OnMenuPanelMouseLeave);
            // 
            // pnlArrows
            // 
            this.pnlArrows.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlArrows.BackColor = System.Drawing.SystemColors.Control;
            this.pnlArrows.Controls.Add(this.btnGoMenuRight);
            this.pnlArrows.Controls.Add(this.btnGoMenuLeft);
            this.pnlArrows.Location = new System.Drawing.Point(545, 0);
            this.pnlArrows.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.pnlArrows.Name = "pnlArrows";
            this.pnlArrows.Padding = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.pnlArrows.Size = new System.Drawing.Size(37, 28);
            this.pnlArrows.TabIndex = 4;
            this.pnlArrows.Visible = false;
            // 
            // tblPnlTop
            // 
            this.tblPnlTop.AllowDrop = true;
            this.tblPnlTop.BackColor = System.Drawing.SystemColors.Control;
            this.tblPnlTop.ColumnCount = 1;
            this.tblPnlTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPnlTop.Location = new System.Drawing.Point(0, 0);
            this.tblPnlTop.Margin = new System.Windows.Forms.Padding(0);
            this.tblPnlTop.Name = "tblPnlTop";
            this.tblPnlTop.RowCount = 1;
            this.tblPnlTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPnlTop.Size = new System.Drawing.Size(546, 28);
            this.tblPnlTop.TabIndex = 3;
            // 
            // tabControlBase
            // 
            this.tabControlBase.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControlBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlBase.ItemSize = new System.Drawing.Size(0, 1);
            this.tabControlBase.Location = new System.Drawing.Point(0, 30);
            this.tabControlBase.Name = "tabControlBase";
            this.tabControlBase.SelectedIndex = 0;
            this.tabControlBase.Size = new System.Drawing.Size(582, 302);
            this.tabControlBase.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControlBase.TabIndex = 1;
            this.tabControlBase.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            this.tabControlBase.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.OnTabControlAdded);
            this.tabControlBase.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.OnTabControlRemoved);
            // 
            // btnGoMenuRight
            // 
            this.btnGoMenuRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnGoMenuRight.BackgroundColorSet.Disabled = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnGoMenuRight.BackgroundColorSet.HotTracked = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(151)))), ((int)(((byte)(234)))));
            this.btnGoMenuRight.BackgroundColorSet.Normal = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnGoMenuRight.BackgroundColorSet.Pressed = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(122)))), ((int)(((byte)(204)))));
            this.btnGoMenuRight.BackgroundColorSet.Selected = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(122)))), ((int)(((byte)(204)))));
            this.btnGoMenuRight.ContentsColorSet.Disabled = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btnGoMenuRight.ContentsColorSet.HotTracked = System.Drawing.Color.White;
            this.btnGoMenuRight.ContentsColorSet.Normal = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.btnGoMenuRight.ContentsColorSet.Pressed = System.Drawing.Color.White;
            this.btnGoMenuRight.ContentsColorSet.Selected = System.Drawing.Color.White;
            this.btnGoMenuRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnGoMenuRight.Location = new System.Drawing.Point(20, 2);
            this.btnGoMenuRight.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnGoMenuRight.MonoImage = global::Rensato.Caldavio.Ui.Controls.Properties.Resources.MenuRight;
            this.btnGoMenuRight.Name = "btnGoMenuRight";
            this.btnGoMenuRight.Size = new System.Drawing.Size(16, 24);
            this.btnGoMenuRight.Style = Rensato.Caldavio.Ui.Controls.ButtonStyle.MonoImage;
            this.btnGoMenuRight.TabIndex = 1;
            this.btnGoMenuRight.Click += new System.EventHandler(this.OnMenuArrowButtonClick);
            // 
            // btnGoMenuLeft
            // 
            this.btnGoMenuLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnGoMenuLeft.BackgroundColorSet.Disabled = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.btnGoMenuLeft.BackgroundColorSet.HotTracked = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(151)))), ((int)(((byte)(234)))));
            this.btnGoMenuLeft.BackgroundColorSet.Normal = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnGoMenuLeft.BackgroundColorSet.Pressed = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(122)))), ((int)(((byte)(204)))));
            this.btnGoMenuLeft.BackgroundColorSet.Selected = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(122)))), ((int)(((byte)(204)))));
            this.btnGoMenuLeft.ContentsColorSet.Disabled = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btnGoMenuLeft.ContentsColorSet.HotTracked = System.Drawing.Color.White;
            this.btnGoMenuLeft.ContentsColorSet.Normal = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.btnGoMenuLeft.ContentsColorSet.Pressed = System.Drawing.Color.White;
            this.btnGoMenuLeft.ContentsColorSet.Selected = System.Drawing.Color.White;
            this.btnGoMenuLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnGoMenuLeft.Location = new System.Drawing.Point(1, 2);
            this.btnGoMenuLeft.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnGoMenuLeft.MonoImage = global::Rensato.Caldavio.Ui.Controls.Properties.Resources.MenuLeft;
            this.btnGoMenuLeft.Name = "btnGoMenuLeft";
            this.btnGoMenuLeft.Size = new System.Drawing.Size(16, 24);
            this.btnGoMenuLeft.Style = Rensato.Caldavio.Ui.Controls.ButtonStyle.MonoImage;
            this.btnGoMenuLeft.TabIndex = 0;
            this.btnGoMenuLeft.Click += new System.EventHandler(this.OnMenuArrowButtonClick);
            // 
            // EnhancedTabControl
            // 
            this.Controls.Add(this.tabControlBase);
            this.Controls.Add(this.pnlMenu);
            this.Name = "EnhancedTabControl";
            this.Size = new System.Drawing.Size(582, 332);
            this.pnlMenu.ResumeLayout(false);
            this.pnlArrows.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private IContainer components;

        private Panel pnlMenu;

        private TableLayoutPanel tblPnlTop;

        private Panel pnlArrows;

        private MetroButton btnGoMenuLeft;

        private MetroButton btnGoMenuRight;

        private WizardTabControl tabControlBase;

        /// <summary>
        /// Installed in OnCreateControl and removed in Dispose.
        /// </summary>
        private TabControlMessageFilter messageFilter;

        private ContextMenuStrip tabItemContextMenuStrip;

        private Size flyOutFormSize;

        /// <summary>
        /// Button being dragged, set on the first mouse move with the button held and cleared on
        /// mouse up or after a fly-out; a non-null value means a drag is in progress.
        /// </summary>
        private ClosableButton draggedButton;

        private bool enableChangeButtonsOrder;

        #endregion Event Handlers
    }
}
