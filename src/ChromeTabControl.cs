/*
 * Shows a browser-style tab strip: a panel of draggable, closable buttons sits above or below an
 * inner TabControl whose own headers are shrunk to one pixel. Each page is tied to its button by
 * an integer menu id stored in both Tags. Adding a page to the inner control raises ControlAdded,
 * where an id is issued and recorded in itemList at the page's index, and a button is appended and
 * selected. Removal paths either run through ControlRemoved or unhook it and clean up themselves.
 * Dragging a button reorders buttonList; dragging it off the strip with UseFlyOut moves the page's
 * first child into a floating MetroForm, and dragging that form back over the strip re-adds it as
 * a new page.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using Designer;

    /// <summary>
    /// Two parallel lists hold the shared state: itemList follows the inner TabPages order, and
    /// buttonList follows the left-to-right order on screen. The two orders can differ after a
    /// drag, so page lookups always go through a button's Tag id and itemList.IndexOf rather than
    /// through a button's position.
    /// </summary>
    [Designer(typeof(ITabControlDesigner))]
    public class ChromeTabControl : UserControl, IStylistable, ITabControl
    {
        /// <summary>
        /// Upper bound on each tab button's width in ArrangeMenuButtons; buttons shrink below it
        /// only when the control is too narrow to give every button this much.
        /// </summary>
        private readonly int maximumItemWidth = 200;
        /// <summary>
        /// Width of the add button, and the space ArrangeMenuButtons keeps free at the right of the
        /// strip before sharing the rest among the tab buttons.
        /// </summary>
        private readonly int addButtonWidth = 30;
        /// <summary>
        /// Floor applied by the TabButtonHeight setter; any smaller request is raised to this
        /// value.
        /// </summary>
        private readonly int minimumItemHeight = 20;
        /// <summary>
        /// Menu ids in the same order as tabControlBase.TabPages, so IndexOf(id) is the page index.
        /// Each path that removes a page must also remove its id here, or later lookups will hit
        /// the wrong page.
        /// </summary>
        private readonly List<int> itemList = new List<int>();
        /// <summary>
        /// Tab buttons in display order. Each button's Tag holds its boxed menu id, and the drag
        /// code moves entries here to change where the buttons sit.
        /// </summary>
        private readonly List<ClosableButton> buttonList = new List<ClosableButton>();
        /// <summary>
        /// Open fly-out forms. An entry leaves this list when its form is closing, when it is
        /// docked back, or when CloseAllFlyOutForms runs.
        /// </summary>
        private readonly List<Form> flyOutFormList = new List<Form>();
        /// <summary>
        /// Colour sets for the tab buttons on the strip. A change in either one reruns
        /// UpdateColors, and the background set's Selected colour also paints the separator line.
        /// </summary>
        private readonly ColorSet backgroundColorSet;
        private readonly ColorSet contentsColorSet;
        /// <summary>
        /// Colour sets handed to Stylist.SetFormStyle for each fly-out form, both when it is
        /// created and whenever either set changes.
        /// </summary>
        private readonly ColorSet formBackgroundColorSet;
        private readonly ColorSet formContentsColorSet;

        /// <summary>
        /// The enum default is TabAlignment.Top, which matches the DefaultValue attribute, so a new
        /// control starts with the strip at the top.
        /// </summary>
        private TabAlignment alignment;
        /// <summary>
        /// ArrangeMenuButtons rewrites the width on every layout pass, and TabButtonHeight sets the
        /// height. The drag and animation code read the width as the slot size: slot n starts at n
        /// times this width.
        /// </summary>
        private Size itemSize = new Size(200, 28);
        private Color separatorColor;
        /// <summary>
        /// Id selected before the latest selection change; -1 means none. FlyoutTab and
        /// SelectPreviousTab read it.
        /// </summary>
        private int previousItemId = -1;
        private bool disposeChildControls = true;
        private bool useFlyOut = true;
        private bool showAddButton = true;

        /// <summary>
        /// Created in OnCreateControl and registered for the whole application; Dispose removes it
        /// again.
        /// </summary>
        private TabControlMessageFilter messageFilter;
        private ContextMenuStrip tabItemContextMenuStrip;
        private Size flyOutFormSize;
        /// <summary>
        /// Button being dragged. It is set on the first mouse move with the button held down, and
        /// cleared on mouse up or once the fly-out check has run.
        /// </summary>
        private ClosableButton draggedButton;
        /// <summary>
        /// Button of a page just docked back by dragging its form. The next MouseEnter on a tab
        /// button with the left mouse button held turns it into a drag.
        /// </summary>
        private ClosableButton addedButton;
        private MetroButton addButton;

        public ChromeTabControl()
        {
            // Must run first: it creates pnlMenu and tabControlBase, and MakeAddButton then adds
            // its button into pnlMenu.
            InitializeComponent();

            this.MakeAddButton();

            this.separatorColor = Color.Black;
            this.contentsColorSet = new ColorSet(Color.Black);
            // The background sets start from BackColor as it stands at this point, after
            // InitializeComponent.
            this.backgroundColorSet = new ColorSet(BackColor);
            this.formContentsColorSet = new ColorSet(Color.Black);
            this.formBackgroundColorSet = new ColorSet(BackColor);

            // Strip sets rerun UpdateColors, while form sets only restyle the fly-out forms that
            // are already open.
            this.contentsColorSet.AllColorChanged += OnTabButtonColorSetAllColorChanged;
            this.backgroundColorSet.AllColorChanged += OnTabButtonColorSetAllColorChanged;
            this.formContentsColorSet.AllColorChanged += OnFormButtonColorSetAllColorChanged;
            this.formBackgroundColorSet.AllColorChanged += OnFormButtonColorSetAllColorChanged;

            // Taken from the size InitializeComponent set, 582 by 332, unless FlyOutFormSize is
            // changed later.
            this.flyOutFormSize = new Size(Size.Width, Size.Height);
        }

        /// <summary>
        /// Raised from the inner control's SelectedIndexChanged before the matching tab button is
        /// highlighted.
        /// </summary>
        [Browsable(true)]
        [Category("Custom")]
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Raised when the add button is clicked, and by PerformClickAddButton only while
        /// ShowAddButton is true.
        /// </summary>
        [Browsable(true)]
        [Category("Custom")]
        public event EventHandler AddButtonClick;

        /// <summary>
        /// Raised only when a tab is closed from its button, while the page still holds its child
        /// controls. CloseCurrentTab and CloseAllClosableTab do not raise it.
        /// </summary>
        [Browsable(true)]
        [Category("Custom")]
        public event ControlEventHandler BeforeTabPageRemoved;

        #region public properties
        [Browsable(true)]
        [Category("Additional Appearance")]
        public Color MenuColor
        {
            // The strip panel's background, which shows around and behind the tab buttons.
            get { return this.pnlMenu.BackColor; }
            set { this.pnlMenu.BackColor = value; }
        }

        /// <summary>
        /// Gets or sets the size of the fly out form.
        /// </summary>
        /// <value>The size of the fly out form.</value>
        [Browsable(true)]
        [Category("Additional Appearance")]
        public Size FlyOutFormSize
        {
            get { return this.flyOutFormSize; }
            set { this.flyOutFormSize = value; }
        }

        /// <summary>
        /// Gets or sets the flag indicating whether [dispose child controls].
        /// </summary>
        /// <value><c>true</c> if [dispose child controls]; otherwise, <c>false</c>.</value>
        [Browsable(true)]
        [DefaultValue(true)]
        [Category("Additional Appearance")]
        public bool DisposeChildControls
        {
            get { return this.disposeChildControls; }
            set { this.disposeChildControls = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use fly out window].
        /// </summary>
        /// <value><c>true</c> if [use fly out window]; otherwise, <c>false</c>.</value>
        [Browsable(true)]
        [DefaultValue(true)]
        [Category("Additional Appearance")]
        public bool UseFlyOut
        {
            get { return this.useFlyOut; }
            set { this.useFlyOut = value; }
        }

        [Browsable(true)]
        [DefaultValue(true)]
        [Category("Additional Appearance")]
        public bool ShowAddButton
        {
            get { return this.showAddButton; }
            set
            {
                this.showAddButton = value;
                // Drags hide the add button for a while; each drag end shows it again from this
                // field, so the setting survives a drag.
                this.addButton.Visible = value;
            }
        }
        
        [Browsable(true)]
        [Category("Additional Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TabControl.TabPageCollection TabPages
        {
            // Adding a page through this collection raises the inner control's ControlAdded, which
            // gives the page its id and button.
            get { return this.tabControlBase.TabPages; }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(TabAlignment.Top)]
        public TabAlignment Alignment
        {
            get { return this.alignment; }
            set
            {
                // Nothing happens unless the value changes. Any alignment other than Bottom is
                // laid out as Top. The panel is the item height plus 2, and those 2 pixels hold
                // the separator. For example, with height 28 and Bottom, the panel is 30 high, the
                // separator fills rows 0 to 1 and the buttons start at row 2.
                if (this.alignment != value)
                {
                    switch (value)
                    {
                        case TabAlignment.Top:
                            this.pnlMenu.Dock = DockStyle.Top;
                            this.pnlMenu.Height = this.itemSize.Height + 2;
                            this.ChangeButtonsTop(0);
                            break;
                        case TabAlignment.Bottom:
                            this.pnlMenu.Dock = DockStyle.Bottom;
                            this.pnlMenu.Height = this.itemSize.Height + 2;
                            this.ChangeButtonsTop(2);
                            break;
                        default:
                            this.pnlMenu.Dock = DockStyle.Top;
                            this.pnlMenu.Height = this.itemSize.Height + 2;
                            this.ChangeButtonsTop(0);
                            break;
                    }

                    this.alignment = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Sets the vertical offset of every tab button and the add button inside the strip: 0 when
        /// the separator is below them, 2 when it is above.
        /// </summary>
        private void ChangeButtonsTop(int top)
        {
            if (this.buttonList != null && this.buttonList.Count > 0)
            {
                foreach (var button in this.buttonList)
                {
                    button.Top = top;
                }
            }

            if (this.addButton != null)
            {
                this.addButton.Top = top;
            }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        public int TabButtonHeight
        {
            // Read back from the panel, which always carries the 2-pixel separator band on top of
            // the button height.
            get { return this.pnlMenu.Height - 2; }
            set
            {
                // Clamps to the minimum. For example, a request for 12 gives buttons 20 high in a
                // 22-pixel panel, while 30 gives a 32-pixel panel.
                if (value < this.minimumItemHeight)
                {
                    this.pnlMenu.Height = this.minimumItemHeight + 2;
                    this.itemSize = new Size(this.itemSize.Width, this.minimumItemHeight);
                }
                else
                {
                    this.pnlMenu.Height = value + 2;
                    this.itemSize = new Size(this.itemSize.Width, value);
                }

                if (this.buttonList != null && this.buttonList.Count > 0)
                {
                    foreach (var button in this.buttonList)
                    {
                        button.Height = this.itemSize.Height;
                    }
                }

                if (this.addButton != null)
                {
                    this.addButton.Height = this.itemSize.Height;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedItemId
        {
            get
            {
                // Gives -1 before the window handle exists or while nothing is selected; otherwise
                // maps the selected page index to its id through itemList.
                return this.IsHandleCreated && this.tabControlBase.SelectedIndex >= 0
                    ? this.itemList[this.tabControlBase.SelectedIndex] : -1;
            }

            set
            {
                // Once the handle exists, the change is queued with BeginInvoke and takes effect
                // after the current message finishes. Reading SelectedItemId right after setting
                // it can still return the old id. Code such as SelectedItemId = SelectedItemId
                // relies on this delay to re-sync the buttons after a removal.
                if (IsHandleCreated)
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        // previousItemId is overwritten even when the requested id is unknown and
                        // the selection stays as it is.
                        this.previousItemId = this.SelectedItemId;
                        if (this.itemList.Contains(value))
                        {
                            this.tabControlBase.SelectedIndex = this.itemList.IndexOf(value);
                            this.SelectButton(value);
                        }

                        Invalidate();
                    }));
                }
                else
                {
                    // Before the handle exists the getter gives -1, so previousItemId becomes -1
                    // on this path.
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
        public int SelectedIndex
        {
            get { return this.tabControlBase.SelectedIndex; }
            set
            {
                // Indexes outside 0 to TabCount minus 1 are ignored. Valid ones are turned into
                // the page's id and go through SelectedItemId, so they are also delayed once the
                // handle exists.
                if (value < this.tabControlBase.TabCount && value >= 0)
                {
                    // The unboxing cast relies on OnTabControlAdded having stored an int in every
                    // page's Tag.
                    var menuId = (int)this.tabControlBase.TabPages[value].Tag;
                    this.SelectedItemId = menuId;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
         public List<Form> FlyOutForms
        {
            get { return this.flyOutFormList; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TabControl TabControl
        {
            get { return this.tabControlBase; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TabPage SelectedTab
        {
            get { return this.tabControlBase.SelectedTab; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContextMenuStrip TabItemContextMenuStrip
        {
            get { return this.tabItemContextMenuStrip; }
            set { this.tabItemContextMenuStrip = value; }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ColorSetStyle(ColorSetType.TabButton, false)]
        public virtual ColorSet BackgroundColorSet
        {
            get { return this.backgroundColorSet; }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ColorSetStyle(ColorSetType.TabButton, true)]
        public virtual ColorSet ContentsColorSet
        {
            get { return this.contentsColorSet; }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ColorSetStyle(ColorSetType.Form, false)]
        public virtual ColorSet FormBackgroundColorSet
        {
            get { return this.formBackgroundColorSet; }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ColorSetStyle(ColorSetType.Form, true)]
        public virtual ColorSet FormContentsColorSet
        {
            get { return this.formContentsColorSet; }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }

            set
            {
                base.Font = value;
                // New buttons copy the font family and size at the moment they are made, so
                // existing buttons must be updated here by hand.
                if (this.buttonList != null && this.buttonList.Count > 0)
                {
                    foreach (var button in this.buttonList)
                    {
                        button.Font = value;
                    }
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TabPage> OrderedTabPages
        {
            get
            {
                // Walks the buttons in display order and maps each closable one back to its page
                // through the Tag id and itemList. For example, buttons showing ids 2 then 0, with
                // pages stored as [id 0, id 2], give the pages in the order id 2, id 0. Buttons
                // that are not closable are left out.
                var temporaryTabPages = new List<TabPage>();
                if (this.buttonList != null && this.buttonList.Count > 0)
                {
                    int menuId;
                    foreach (var button in this.buttonList)
                    {
                        if (button.Tag != null && button.IsClosable &&
                            int.TryParse(button.Tag.ToString(), out menuId))
                        {
                            var indexOfTab = this.itemList.IndexOf(menuId);
                            if (indexOfTab >= 0)
                            {
                                temporaryTabPages.Add(this.tabControlBase.TabPages[indexOfTab]);
                            }
                        }
                    }
                }

                return temporaryTabPages;
            }
        }
        #endregion public properties
        
        #region public functions
        public virtual void LoadDefaultStyle()
        {
            Stylist.SetDefaultStyles(this);
        }

        public virtual void UpdateColors()
        {
            // Restyles every control in the strip that is a MetroBaseButton with the current strip
            // colour sets, then takes the separator colour from the background set's Selected
            // colour.
            if (this.contentsColorSet != null && this.pnlMenu.Controls.Count > 0)
            {
                foreach (Control control in this.pnlMenu.Controls)
                {
                    var button = control as MetroBaseButton;
                    if (button != null)
                    {
                        Stylist.SetStyle(button, this.backgroundColorSet, this.contentsColorSet);
                    }
                }
            }

            if (this.backgroundColorSet != null)
            {
                this.separatorColor = this.backgroundColorSet.Selected;
                this.pnlMenu.Invalidate();
            }
        }

        public void ChangeButtonStyle(int index, bool isClosable)
        {
            // index is a display position in buttonList, not a page index; values at or past the
            // end are ignored.
            if (this.buttonList.Count > index)
            {
                this.buttonList[index].IsClosable = isClosable;
            }
        }

        public void AddTab(string text, Control control = null)
        {
            // The control fills the new page. Adding the page fires OnTabControlAdded, which gives
            // it an id and a selected button.
            var temporaryTabPage = new TabPage(text);
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                temporaryTabPage.Controls.Add(control);
            }

            this.tabControlBase.TabPages.Add(temporaryTabPage);
        }

        public void CloseAllClosableTab()
        {
            if (this.buttonList.Count > 0)
            {
                var removedButtonList = new List<ClosableButton>();
                // ControlRemoved is unhooked so that OnTabControlRemoved does not repeat the
                // cleanup done here. Child controls are disposed here whatever
                // DisposeChildControls says, and BeforeTabPageRemoved is not raised.
                this.tabControlBase.ControlRemoved -= this.OnTabControlRemoved;
                int menuId;
                // buttonList is only read inside this loop; matching buttons are gathered and
                // removed afterwards, because changing a List while a foreach walks it throws.
                foreach (var button in this.buttonList)
                {
                    if (button.Tag != null && button.IsClosable && int.TryParse(button.Tag.ToString(), out menuId))
                    {
                        var indexOfTab = this.itemList.IndexOf(menuId);
                        if (indexOfTab >= 0)
                        {
                            // The collection is copied first because disposing a child removes it
                            // from its parent's Controls, which would change the collection in the
                            // middle of the loop.
                            foreach (Control control in new ArrayList(this.tabControlBase.TabPages[indexOfTab].Controls))
                            {
                                control.Dispose();
                            }

                            this.tabControlBase.TabPages[indexOfTab].Controls.Clear();
                            // The page and its id are removed together, so later IndexOf calls in
                            // this loop still match the remaining pages.
                            this.tabControlBase.TabPages.RemoveAt(indexOfTab);
                            this.itemList.Remove(menuId);
                            removedButtonList.Add(button);
                        }
                    }
                }

                if (removedButtonList.Count > 0)
                {
                    foreach (var button in removedButtonList)
                    {
                        if (button.Tag != null && button.IsClosable)
                        {
                            this.buttonList.Remove(button);
                            this.pnlMenu.Controls.Remove(button);
                            button.Dispose();
                        }
                    }
                }

                removedButtonList.Clear();

                this.tabControlBase.ControlRemoved += this.OnTabControlRemoved;

                // Re-assigning the current id re-syncs the button highlights with whatever page
                // the inner control selected after the removals.
                this.SelectedItemId = this.SelectedItemId;
                this.ArrangeMenuButtons();
                GC.Collect();
            }
        }

        public void SelectNextMenu(bool isForward)
        {
            if (this.buttonList.Count > 0)
            {
                // Finds the selected button's display position. If no button is selected, index
                // ends at Count, so a forward move fails and a backward move picks the last
                // button. For example, with 3 buttons and none selected, index is 3, 3 + 1 < 3 is
                // false, and backward selects index 2.
                var index = 0;
                foreach (var button in this.buttonList)
                {
                    if (button.IsSelected)
                    {
                        break;
                    }

                    index++;
                }

                int menuId;
                if (isForward)
                {
                    if (index + 1 < this.buttonList.Count && int.TryParse(this.buttonList[index + 1].Tag.ToString(), out menuId))
                    {
                        this.SelectedItemId = menuId;
                    }
                }
                else
                {
                    if (index - 1 >= 0 && int.TryParse(this.buttonList[index - 1].Tag.ToString(), out menuId))
                    {
                        this.SelectedItemId = menuId;
                    }
                }
            }
        }

        public void SelectPreviousTab()
        {
            // Toggles between the current tab and the one selected before it. Because each
            // selection stores the old id, two calls from tab 3 with previous tab 1 go to 1 and
            // then back to 3. If the current tab is already the previous one, or the previous id
            // is gone, the first page is selected.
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

        public void CloseCurrentTab()
        {
            var isClosable = false;
            var menuId = -1;

            // The tab closes only when the selected page's id belongs to a closable button.
            // Removal goes through OnTabControlRemoved, which disposes children according to
            // DisposeChildControls and drops the button. BeforeTabPageRemoved is not raised.
            if (this.SelectedTab != null && this.SelectedTab.Tag != null &&
                int.TryParse(this.SelectedTab.Tag.ToString(), out menuId))
            {
                int tagMenuId;
                foreach (var button in this.buttonList)
                {
                    if (button.Tag != null && button.IsClosable &&
                        int.TryParse(button.Tag.ToString(), out tagMenuId) &&
                        menuId.Equals(tagMenuId))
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
            if (this.showAddButton && this.AddButtonClick != null)
            {
                this.AddButtonClick(this, new EventArgs());
            }
        }

        public void CloseAllFlyOutForms()
        {
            if (this.flyOutFormList.Count > 0)
            {
                // Events are detached before Close so that OnDockableFormClosing does not remove
                // the form from the list while this foreach walks it. Entries that are not a
                // MetroForm are simply dropped by the Clear below.
                foreach (var form in this.flyOutFormList)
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
        #endregion public functions

        #region override functions
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Default styles are applied on load, so style values set before load can be replaced
            // here.
            this.LoadDefaultStyle();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Button widths depend on the control's width, so each resize recomputes them.
            this.ArrangeMenuButtons();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The filter is registered for the whole application, not just this control, and stays
            // in place until Dispose.
            this.messageFilter = new TabControlMessageFilter(this);
            Application.AddMessageFilter(this.messageFilter);
        }
        #endregion override functions

        #region private functions
        private void MakeAddButton()
        {
            this.addButton = new MetroButton();
            this.addButton.AutoSize = false;
            // This width is replaced by the Size set below, so the add button ends up
            // addButtonWidth by the item height, 30 by 28 by default.
            this.addButton.Width = this.itemSize.Width;
            this.addButton.Style = ButtonStyle.Add;
            this.addButton.Name = "addButton";
            this.addButton.Margin = new Padding(0);
            this.addButton.Font = new Font(this.Font.FontFamily, 10f);
            this.addButton.Top = 0;
            this.addButton.BorderColor = Color.FromArgb(60, 60, 60);
            this.addButton.Size = new Size(this.addButtonWidth, this.itemSize.Height);
            this.addButton.Click += this.OnAddButtonClick;
            this.addButton.Visible = this.showAddButton;
            this.pnlMenu.Controls.Add(this.addButton);
        }

        /// <summary>
        /// Adds the menu button.
        /// </summary>
        /// <param name="tabPage">The tab page.</param>
        /// <param name="menuId">The menu id.</param>
        private void AddMenuButton(TabPage tabPage, int menuId)
        {
            // The Tag holds the menu id that every lookup uses, and Name joins the text and the
            // id. The button starts closable, at the full item width, styled with the strip colour
            // sets.
            var menuButton = new ClosableButton();
            menuButton.IsClosable = true;
            menuButton.AutoSize = false;
            menuButton.Width = this.itemSize.Width;
            menuButton.Text = tabPage.Text;
            menuButton.Name = menuButton.Text + menuId;
            menuButton.Tag = menuId;
            menuButton.Margin = new Padding(0);
            menuButton.Font = new Font(this.Font.FontFamily, this.Font.Size);
            menuButton.AllowDrop = true;
            menuButton.Top = 0;
            
            menuButton.BorderColor = Color.FromArgb(60, 60, 60);
            menuButton.Height = this.itemSize.Height;
            
            this.AttachMenuButtonEvents(menuButton);

            Stylist.SetStyle(menuButton, this.backgroundColorSet, this.contentsColorSet);
            
            this.pnlMenu.Controls.Add(menuButton);
            // Left is computed before the button is added to buttonList, so Count is still the new
            // button's own index. ArrangeMenuButtons then sets the final position.
            menuButton.Left = this.buttonList.Count * this.itemSize.Width;

            this.buttonList.Add(menuButton);
        }

        /// <summary>
        /// Returns the smallest non-negative id not in itemList. With initialValue 0 the mask test
        /// is always true, so every id is counted. For example, ids {0,1,3} give span 4 against
        /// count 3, so the gap 2 is returned. Ids {0,1,2} have no gap, so 3 is returned. An empty
        /// list gives 0.
        /// </summary>
        private int GenerateMenuId()
        {
            var initialValue = 0;
            var newMenuId = initialValue;
            var idCount = 0;
            var maximumId = newMenuId;
            if (this.itemList.Count > 0)
            {
                foreach (var menuId in this.itemList)
                {
                    if ((initialValue & menuId) == initialValue)
                    {
                        if (menuId > maximumId)
                        {
                            maximumId = menuId;
                        }

                        idCount++;
                    }
                }
            }

            if (idCount == 0)
            {
                return newMenuId;
            }

            var idSpan = maximumId - newMenuId + 1;
            // idSpan differs from the count only when some id between 0 and the maximum is
            // missing. The loop then finds the lowest missing one.
            if (idSpan != idCount)
            {
                // The loop stops before maximumId, because maximumId itself is always present in
                // the list.
                for (var i = newMenuId; i < maximumId; i++)
                {
                    if (!this.itemList.Contains(i))
                    {
                        newMenuId = i;
                        break;
                    }
                }

                return newMenuId;
            }
            
            // No gaps were found, so the next id follows the largest one. For example, ids {0,1,2}
            // give 3.
            return maximumId + 1;
        }
        
        private void SelectButton(int menuId)
        {
            // Tag is a boxed int and menuId is boxed to match, so Equals compares the values.
            // Layout is suspended while every flag changes, and ResumeLayout(false) does not force
            // a layout pass afterwards.
            this.SuspendLayout();
            foreach (ISelectable button in this.buttonList)
            {
                if (button.Tag.Equals(menuId))
                {
                    button.IsSelected = true;
                }
                else
                {
                    button.IsSelected = false;
                }
            }

            this.ResumeLayout(false);
        }

        private void ArrangeMenuButtons()
        {
            this.pnlMenu.SuspendLayout();
            var left = 0;
            if (this.Width > 0 && this.buttonList.Count > 0)
            {
                // Shares the width left after the add button among the buttons, capped at
                // maximumItemWidth, using integer division. For example, a width of 582 with 3
                // buttons gives (582 - 30) / 3 = 184; with 2 buttons it gives 276, which is capped
                // to 200.
                var width = (this.Width - this.addButtonWidth) / this.buttonList.Count > this.maximumItemWidth
                    ? this.maximumItemWidth
                    : (this.Width - this.addButtonWidth) / this.buttonList.Count;

                // The shared width is stored because the drag and animation code compute slot
                // positions from itemSize.Width.
                this.itemSize.Width = width;

                foreach (var button in this.buttonList)
                {
                    button.Left = left;
                    button.Width = this.itemSize.Width;
                    
                    left += button.Width;
                }
            }

            if (this.addButton != null)
            {
                // The add button sits right after the last tab button, or at 0 when there are
                // none.
                this.addButton.Left = left;
            }

            this.pnlMenu.ResumeLayout(false);
            this.pnlMenu.Invalidate();
        }

        private void FlyoutTab(ClosableButton button, Point mouseLocation)
        {
            if (button != null && button.Tag != null)
            {
                // Builds a floating MetroForm for the dragged tab, styled with the form colour
                // sets and given the parent form's icon when there is one.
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

                int menuId;
                if (int.TryParse(button.Tag.ToString(), out menuId))
                {
                    var indexOfTab = this.itemList.IndexOf(menuId);
                    if (indexOfTab >= 0)
                    {
                        dockableForm.Text = this.tabControlBase.TabPages[indexOfTab].Text;
                        dockableForm.Tag = menuId;
                        dockableForm.Size = this.flyOutFormSize;
                        // Only the first child control moves to the form body, because the loop
                        // breaks after one; Clear then detaches any others from the page.
                        foreach (Control control in this.tabControlBase.TabPages[indexOfTab].Controls)
                        {
                            dockableForm.Body.Controls.Add(control);
                            break;
                        }

                        this.tabControlBase.TabPages[indexOfTab].Controls.Clear();
                        // ControlRemoved is still hooked here, so OnTabControlRemoved also drops
                        // the id and disposes and removes the dragged button. The Remove on
                        // itemList below then finds nothing left to remove.
                        this.tabControlBase.TabPages.Remove(this.tabControlBase.TabPages[indexOfTab]);
                        this.itemList.Remove(menuId);
                    }

                    // The selection goes to the id stored in previousItemId by the mouse-move
                    // handler.
                    this.SelectedItemId = this.previousItemId;
                }

                // Centres the form on the cursor horizontally and puts the header's middle at the
                // cursor. For example, a cursor at (500, 300), a width of 400 and a header 30 high
                // give (300, 285).
                dockableForm.Location = new Point(
                                mouseLocation.X - (dockableForm.Width / 2),
                                mouseLocation.Y - (dockableForm.HeaderHeight / 2));

                this.AttachFlyOutFormEvents(dockableForm);
                Cursor.Current = Cursors.Default;
                dockableForm.Show();
                // TopMost is switched on only around Show and DoReleaseCapture, then switched off,
                // and the form is added to flyOutFormList in between.
                dockableForm.TopMost = true;
                this.flyOutFormList.Add(dockableForm);

                dockableForm.DoReleaseCapture(mouseLocation.X, mouseLocation.Y, 0);
                dockableForm.TopMost = false;
            }
        }

        /// <summary>
        /// Unhooks this control's handlers from the button before disposing it.
        /// </summary>
        private void DisposeMenuButton(ClosableButton button)
        {
            if (button != null)
            {
                this.DetachMenuButtonEvents(button);
                button.Dispose();
            }
        }

        /// <summary>
        /// These handlers drive selection, the context menu, closing and dragging.
        /// DetachMenuButtonEvents must remove exactly the same set.
        /// </summary>
        private void AttachMenuButtonEvents(ClosableButton button)
        {
            if (button != null)
            {
                button.ButtonClosed += this.OnMenuButtonClosed;
                button.MouseClick += this.OnMenuButtonClick;
                button.MouseMove += this.OnMenuButtonMouseMove;
                button.MouseEnter += this.OnMenuButtonMouseEnter;
                button.MouseLeave += this.OnMenuButtonMouseLeave;
                button.MouseUp += this.OnMenuButtonMouseUp;
                button.MouseDown += this.OnMenuButtonMouseDown;
            }
        }

        private void DetachMenuButtonEvents(ClosableButton button)
        {
            if (button != null)
            {
                button.ButtonClosed -= this.OnMenuButtonClosed;
                button.MouseClick -= this.OnMenuButtonClick;
                button.MouseMove -= this.OnMenuButtonMouseMove;
                button.MouseEnter -= this.OnMenuButtonMouseEnter;
                button.MouseLeave -= this.OnMenuButtonMouseLeave;
                button.MouseUp -= this.OnMenuButtonMouseUp;
                button.MouseDown -= this.OnMenuButtonMouseDown;
            }
        }

        /// <summary>
        /// Hooks docking back, closing and moving. DetachFlyOutFormEvents removes the same four
        /// handlers.
        /// </summary>
        private void AttachFlyOutFormEvents(MetroForm form)
        {
            if (form != null)
            {
                form.BackToMainButtonClick += this.OnDockableFormBackToMainButtonClick;
                form.FormClosing += this.OnDockableFormClosing;
                form.FormClosed += this.OnDockableFormClosed;
                form.Move += this.OnDockableFormMoved;
            }
        }

        private void DetachFlyOutFormEvents(MetroForm form)
        {
            if (form != null)
            {
                form.BackToMainButtonClick -= this.OnDockableFormBackToMainButtonClick;
                form.FormClosing -= this.OnDockableFormClosing;
                form.FormClosed -= this.OnDockableFormClosed;
                form.Move -= this.OnDockableFormMoved;
            }
        }

        private void GetChildControlAndFlyOut()
        {
            // A fly-out needs at least two pages, so the last tab never leaves the control. With
            // exactly one page, the drag is cancelled and the buttons snap back instead.
            if (this.draggedButton != null && this.itemList.Count > 1)
            {
                var mouseLocation = Cursor.Position;
                var formLocation = this.PointToScreen(Point.Empty);
                // The cursor is turned into this control's client coordinates to find which child
                // lies under it.
                var controlMenu = this.GetChildAtPoint(new Point(mouseLocation.X - formLocation.X, mouseLocation.Y - formLocation.Y));
                if (controlMenu != null)
                {
                    if (controlMenu.Equals(this.pnlMenu))
                    {
                        // Over the strip, the tab flies out only when the cursor is in its bottom
                        // two rows or below them. For example, with a 30-pixel strip at top 0, a y
                        // of 28 or more qualifies. Over the page area, or outside every child, the
                        // tab always flies out.
                        if (mouseLocation.Y - formLocation.Y - this.pnlMenu.Top > this.pnlMenu.Height - 3)
                        {
                            this.FlyoutTab(
                            this.draggedButton, Cursor.Position);
                        }
                    }
                    else
                    {
                        this.FlyoutTab(
                            this.draggedButton, Cursor.Position);
                    }
                }
                else
                {
                    this.FlyoutTab(
                            this.draggedButton, Cursor.Position);
                }

                this.draggedButton = null;
                this.addButton.Visible = this.showAddButton;
            }
            else if (this.itemList.Count == 1)
            {
                this.draggedButton = null;
                this.addButton.Visible = this.showAddButton;
                this.ArrangeMenuButtons();
            }
        }

        private void ChangeLocationThread(object state)
        {
            int indexOfControl;

            // state is the display index passed when the work item was queued. The button now at
            // that index is the neighbour that swapped places with the dragged one.
            if (int.TryParse(state.ToString(), out indexOfControl))
            {
                bool moving = true;
                while (moving)
                {
                    // Runs on a pool thread but moves the button only inside Invoke on the UI
                    // thread, one pixel per step, until it reaches index times the item width. For
                    // example, a neighbour at 368 that should sit in slot 1 with width 184 takes
                    // 184 steps down to 184.
                    this.Invoke(new Action(() =>
                    {
                        // The list is read on the UI thread only, where tabs are closed.
                        moving = this.buttonList.Count > indexOfControl &&
                                 this.buttonList[indexOfControl].Left != indexOfControl * this.itemSize.Width;
                        if (!moving)
                        {
                            return;
                        }

                        if (this.buttonList[indexOfControl].Left > indexOfControl * this.itemSize.Width)
                        {
                            this.buttonList[indexOfControl].Left -= 1;
                        }
                        else
                        {
                            this.buttonList[indexOfControl].Left += 1;
                        }

                        Application.DoEvents();
                    }));                    
                }
            }
        }
        #endregion private functions

        #region event functions
        private void OnTabControlAdded(object sender, ControlEventArgs e)
        {
            // Pages added from any source receive a fresh id, which is stored in the page's Tag
            // and in itemList at the matching index. A button is then appended at the right end
            // and the page is selected.
            var tabPage = e.Control as TabPage;
            if (tabPage != null)
            {
                var menuId = this.GenerateMenuId();
                tabPage.Tag = menuId;
                this.itemList.Add(menuId);

                this.AddMenuButton(tabPage, menuId);
                tabPage.TextChanged += this.OnTabPageTextChanged;
                this.SelectedItemId = menuId;

                ArrangeMenuButtons();
            }

            // The page area is hidden while there are no pages, as it is at start-up.
            if (this.TabPages.Count > 0)
            {
                this.tabControlBase.Visible = true;
            }
            else
            {
                this.tabControlBase.Visible = false;
            }

            // Re-raises this control's own ControlAdded with the tab page as the added control.
            this.OnControlAdded(e);
        }

        private void OnTabControlRemoved(object sender, ControlEventArgs e)
        {
            // Runs for removals that do not unhook this handler, such as CloseCurrentTab and
            // FlyoutTab. It drops the id, disposes children when DisposeChildControls is true, and
            // removes and disposes the matching button.
            var removedTabPage = e.Control as TabPage;
            if (removedTabPage != null)
            {
                removedTabPage.TextChanged -= this.OnTabPageTextChanged;

                int menuId;
                if (int.TryParse(removedTabPage.Tag.ToString(), out menuId) && this.itemList.Contains(menuId))
                {
                    this.itemList.Remove(menuId);
                    if (removedTabPage.Controls.Count > 0 && this.disposeChildControls)
                    {
                        foreach (Control control in new ArrayList(removedTabPage.Controls))
                        {
                            control.Dispose();
                        }
                    }

                    int buttonMenuId;
                    if (this.buttonList.Count > 0)
                    {
                        // The loop breaks right after removing from buttonList, so the enumerator
                        // is never advanced on the changed list.
                        foreach (var button in this.buttonList)
                        {
                            if (int.TryParse(button.Tag.ToString(), out buttonMenuId) && buttonMenuId.Equals(menuId))
                            {
                                this.buttonList.Remove(button);
                                this.pnlMenu.Controls.Remove(button);
                                this.DisposeMenuButton(button);
                                GC.Collect();
                                this.ArrangeMenuButtons();
                                break;
                            }
                        }
                    }
                }
            }

            // Hides the page area when the only page listed is the one being removed; otherwise it
            // shows it.
            if (this.TabPages.Count == 1 && this.TabPages[0].Equals(removedTabPage))
            {
                this.tabControlBase.Visible = false;
            }
            else
            {
                this.tabControlBase.Visible = true;
            }
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Outside handlers run before the button highlight is updated, so SelectedItemId
            // already reports the new page while the old button still looks selected.
            if (this.SelectedIndexChanged != null)
            {
                this.SelectedIndexChanged(this, e);
            }

            int menuId;
            if (this.tabControlBase.TabCount > 0 &&
                    int.TryParse(this.tabControlBase.TabPages[this.tabControlBase.SelectedIndex].Tag.ToString(), out menuId))
            {
                this.SelectButton(menuId);
            }
        }

        private void OnTabPageTextChanged(object sender, EventArgs e)
        {
            var tabPage = sender as TabPage;
            if (tabPage != null && this.buttonList.Count > 0)
            {
                // Keeps the button caption in step with its page by matching the boxed Tag ids.
                foreach (var button in this.buttonList)
                {
                    if (button.Tag.Equals(tabPage.Tag))
                    {
                        button.Text = tabPage.Text;
                    }
                }
            }
        }
        
        private void OnColorSetChanged(object sender, EventArgs e)
        {
            this.UpdateColors();
            Invalidate();
        }

        private void OnAddButtonClick(object sender, EventArgs e)
        {
            if (this.AddButtonClick != null)
            {
                this.AddButtonClick(this, e);
            }
        }

        private void OnMenuButtonClick(object sender, MouseEventArgs e)
        {
            // A left click selects the button's tab through SelectedItemId, so the selection
            // change is delayed once the handle exists.
            if (e.Button == MouseButtons.Left)
            {
                var button = sender as ISelectable;
                int menuId;
                if (button != null && button.Tag != null && int.TryParse(button.Tag.ToString(), out menuId))
                {
                    this.SelectedItemId = menuId;
                }
            }
            else
            {
                // Any non-left click opens the tab context menu. The button turns the click point
                // into the screen point for Show.
                var button = sender as Control;
                if (button != null && this.tabItemContextMenuStrip != null)
                {
                    var screenLocation = button.PointToScreen(e.Location);
                    this.tabItemContextMenuStrip.Show(screenLocation);
                }
            }
        }

        private void OnMenuButtonClosed(object sender, EventArgs e)
        {
            // ControlRemoved is unhooked so that OnTabControlRemoved does not also dispose the
            // children or the button. It is hooked again at the end on every path, including a
            // null sender.
            this.tabControlBase.ControlRemoved -= this.OnTabControlRemoved;
            var button = sender as ClosableButton;
            if (button != null && button.Tag != null)
            {
                int menuId;
                if (int.TryParse(button.Tag.ToString(), out menuId))
                {
                    var indexOfTab = this.itemList.IndexOf(menuId);
                    if (indexOfTab >= 0)
                    {
                        // Subscribers get the page while it still holds its controls and is still
                        // in TabPages.
                        if (this.BeforeTabPageRemoved != null)
                        {
                            this.BeforeTabPageRemoved(this, new ControlEventArgs(this.tabControlBase.TabPages[indexOfTab]));
                        }

                        // With DisposeChildControls false, the children stay inside the removed
                        // page and are not disposed here.
                        if (this.disposeChildControls)
                        {
                            foreach (Control control in new ArrayList(this.tabControlBase.TabPages[indexOfTab].Controls))
                            {
                                control.Dispose();
                            }

                            this.tabControlBase.TabPages[indexOfTab].Controls.Clear();
                        }

                        this.tabControlBase.TabPages.Remove(this.tabControlBase.TabPages[indexOfTab]);
                        this.itemList.Remove(menuId);
                    }
                }
                
                // The button is removed even when no page matched its id.
                this.buttonList.Remove(button);
                this.pnlMenu.Controls.Remove(button);
                // Re-assigning the current id re-syncs the highlights to the page the inner
                // control selected after the removal.
                this.SelectedItemId = this.SelectedItemId;

                this.DisposeMenuButton(button);

                this.addButton.Visible = this.showAddButton;
                this.ArrangeMenuButtons();

                GC.Collect();
            }

            this.tabControlBase.ControlRemoved += this.OnTabControlRemoved;
        }

        private void OnMenuButtonMouseMove(object sender, MouseEventArgs e)
        {
            var button = sender as ClosableButton;
            // Only closable buttons held down drag. Each move stores the current selection in
            // previousItemId and then selects the dragged tab.
            if (button != null && button.IsClosable && button.IsMouseDown)
            {
                this.previousItemId = this.SelectedItemId;
                
                int menuId;
                if (button.Tag != null && int.TryParse(button.Tag.ToString(), out menuId))
                {
                    this.SelectedItemId = menuId;
                }
                
                if (this.draggedButton == null)
                {
                    this.draggedButton = button;
                }

                // The pressed button gives up mouse capture, so the MouseLeave handlers that
                // detect a fly-out can fire while the mouse button is held.
                this.draggedButton.Capture = false;
                var deltaX = e.X - button.MouseDownPoint.X;
                var indexOfControl = this.buttonList.IndexOf(button);
                var considerableDeltaX = button.Left + deltaX;

                // The button stays put when there is no horizontal movement or when the move would
                // push it past either edge of the strip.
                if (deltaX == 0 | considerableDeltaX < 0 || button.Right + deltaX > this.pnlMenu.Width)
                {
                    return;
                }

                button.Left += deltaX;

                // Within half a button width of its own slot the button just follows the mouse
                // without swapping.
                if ((button.Left - (indexOfControl * button.Width)) < (button.Width / 2) &&
                    (button.Left - (indexOfControl * button.Width)) > -(button.Width / 2))
                {
                    return;
                }

                // Past half a width to the right, the button moves one place later in buttonList,
                // and the neighbour now at the old index slides back on a pool thread. For
                // example, with width 184 at index 1, a Left of 280 is 96 from slot 184, and 96 is
                // at least 92. The strip holds the buttons plus the add button, so Count - 2 is
                // the last button index and no swap happens there.
                if (button.Left - (indexOfControl * button.Width) >= (button.Width / 2))
                {
                    if (indexOfControl != this.pnlMenu.Controls.Count - 2)
                    {
                        this.buttonList.Remove(button);
                        this.buttonList.Insert(indexOfControl + 1, button);
                        ThreadPool.QueueUserWorkItem(ChangeLocationThread, indexOfControl);
                    }
                }
                else if (button.Left - (indexOfControl * button.Width) <= -(button.Width / 2) &&
                    indexOfControl != 0)
                {
                    this.buttonList.Remove(button);
                    this.buttonList.Insert(indexOfControl - 1, button);
                    ThreadPool.QueueUserWorkItem(ChangeLocationThread, indexOfControl);
                }
            }
        }

        private void OnMenuButtonMouseUp(object sender, MouseEventArgs e)
        {
            if (this.draggedButton != null)
            {
                // Ending a drag snaps every button back into its slot.
                this.draggedButton = null;
                this.ArrangeMenuButtons();
            }

            // Mouse-down hid the add button, so every release shows it again, dragged or not.
            this.addButton.Visible = this.showAddButton;
        }

        private void OnMenuButtonMouseDown(object sender, MouseEventArgs e)
        {
            // Child index 0 brings the pressed button to the top of the z-order, so it draws over
            // its neighbours while dragged.
            this.pnlMenu.Controls.SetChildIndex(sender as Control, 0);
            this.addButton.Visible = false;
        }
        
        /// <summary>
        /// Turns a button that was just docked back into an active drag by simulating a mouse-down
        /// at the cursor's position within that button.
        /// </summary>
        private void MakeButtonMove()
        {
            if (this.addedButton != null)
            {
                var mouseLocation = Cursor.Position;
                var formLocation = this.PointToScreen(Point.Empty);
                this.addedButton.DoMouseDown(new Point(mouseLocation.X - formLocation.X - this.addedButton.Left, mouseLocation.Y - formLocation.Y - this.addedButton.Top));
                this.draggedButton = this.addedButton;
                this.addedButton = null;
            }
        }
        
        private void OnMenuButtonMouseEnter(object sender, EventArgs e)
        {
            // Same conversion as MakeButtonMove, but only while the left mouse button is held.
            // Otherwise the buttons are re-laid out. Either way the pending button is cleared.
            if (this.addedButton != null && MouseButtons == MouseButtons.Left)
            {
                var mouseLocation = Cursor.Position;
                var formLocation = this.PointToScreen(Point.Empty);
                this.addedButton.DoMouseDown(new Point(mouseLocation.X - formLocation.X - this.addedButton.Left, mouseLocation.Y - formLocation.Y - this.addedButton.Top));
                this.draggedButton = this.addedButton;
            }
            else
            {
                this.ArrangeMenuButtons();
            }

            this.addedButton = null;
        }

        private void OnMenuButtonMouseLeave(object sender, EventArgs e)
        {
            // Fly-out is checked only for the dragged button itself and only while UseFlyOut is
            // true.
            if (this.useFlyOut && this.draggedButton != null && sender.Equals(this.draggedButton))
            {
                this.GetChildControlAndFlyOut();
            }
        }

        private void OnMenuPanelMouseLeave(object sender, EventArgs e)
        {
            // Covers the cursor leaving the whole strip while a button is being dragged.
            if (this.useFlyOut && this.draggedButton != null)
            {
                this.GetChildControlAndFlyOut();
            }
        }

        private void OnDockableFormBackToMainButtonClick(object sender, DockEventArgs e)
        {
            var dockableForm = sender as MetroForm;
            if (dockableForm != null)
            {
                // The form is taken out of the list and unhooked first, so the Close below does
                // not run the closing handlers.
                this.flyOutFormList.Remove(dockableForm);
                this.DetachFlyOutFormEvents(dockableForm);
                // Adding the page fires OnTabControlAdded, so the returning tab gets a new id and
                // a selected button at the right end.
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

                // When the form was dragged back rather than docked by its button, and the left
                // mouse button is still held, the new button is placed under the cursor and kept
                // in addedButton so the next MouseEnter continues the drag.
                if (!e.DockByButton && MouseButtons == MouseButtons.Left)
                {
                    var mouseLocation = Cursor.Position;
                    var formLocation = this.PointToScreen(Point.Empty);
                    // The cursor is mapped into the strip. For example, 20 pixels below the
                    // control's top gives y 18, and anything up to 4 pixels gives y 0.
                    var menuLocation = new Point(mouseLocation.X - formLocation.X,
                                               mouseLocation.Y - formLocation.Y - 4 > 0 ? mouseLocation.Y - formLocation.Y - 2 : 0);
                    var controlMenu = this.pnlMenu.GetChildAtPoint(menuLocation);
                    if (controlMenu != null)
                    {
                        if (controlMenu.Equals(this.pnlMenu))
                        {
                            controlMenu = this.pnlMenu.GetChildAtPoint(new Point(mouseLocation.X - formLocation.X, 1));
                        }

                        // Over an existing button, the new last button is inserted at that
                        // button's display position, which pushes the others one slot right.
                        if (controlMenu is ClosableButton)
                        {
                            this.addedButton = this.buttonList[this.buttonList.Count - 1];
                            var indexOfControl = this.buttonList.IndexOf(controlMenu as ClosableButton);
                            this.buttonList.Remove(this.addedButton);
                            this.buttonList.Insert(indexOfControl, this.addedButton);
                            this.ArrangeMenuButtons();
                        }
                    }
                    else
                    {
                        this.addedButton = this.buttonList[this.buttonList.Count - 1];
                        // Over empty strip space, the new button is centred on the cursor's x.
                        this.addedButton.Left = menuLocation.X - (this.addedButton.Width / 2);
                    }
                }
                else
                {
                    this.addedButton = null;
                }
            }
        }

        private void OnDockableFormClosing(object sender, FormClosingEventArgs e)
        {
            var dockableForm = sender as MetroForm;
            if (dockableForm != null)
            {
                // Removing the entry here keeps the list to forms that are still open, however the
                // form gets closed.
                this.flyOutFormList.Remove(dockableForm);
            }
        }

        private void OnDockableFormClosed(object sender, FormClosedEventArgs e)
        {
            var dockableForm = sender as MetroForm;
            if (dockableForm != null)
            {
                // Unhooks the four handlers and disposes the closed form.
                this.DetachFlyOutFormEvents(dockableForm);
                dockableForm.Dispose();
                dockableForm = null;
            }
        }

        private void OnDockableFormMoved(object sender, EventArgs e)
        {
            var dockableForm = sender as MetroForm;
            if (dockableForm != null)
            {
                var formBase = this.FindForm();
                // Works out the strip's screen rectangle: the control's position in the form's
                // client area plus the form's location, the side border and the caption. For
                // example, a 816 by 639 form with an 800 by 600 client area gives a border of 8
                // and a caption of 639 - 600 - 16 = 23.
                var stripLocation = formBase.PointToClient(this.Parent.PointToScreen(this.Location));
                var borderWidth = (this.ParentForm.Width - this.ParentForm.ClientSize.Width) / 2;
                var borderHeight = (this.ParentForm.Height - this.ParentForm.ClientSize.Height) - (2 * borderWidth);
                stripLocation.Offset(formBase.Location);
                stripLocation.Offset(new Point(borderWidth, borderWidth));
                stripLocation.Offset(0, borderHeight);

                var rectangle = new Rectangle(
                    stripLocation, 
                    new Size(this.pnlMenu.Width, this.pnlMenu.Height));
                // The grab point on screen is the form's location plus the point where the mouse
                // went down on it. When that point lies over the strip, the form is sent back
                // through BackToMain.
                var mousePosition = new Point(
                    dockableForm.Location.X + dockableForm.MouseDownPoint.X, 
                    dockableForm.Location.Y + dockableForm.MouseDownPoint.Y);
                
                if (rectangle.Contains(mousePosition))
                {
                    dockableForm.BackToMain();
                }
            }
        }

        private void OnMenuPanelPaint(object sender, PaintEventArgs e)
        {
            using (var solidBrush = new SolidBrush(this.separatorColor))
            {
                // Paints the 2-pixel separator on the side of the strip that faces the pages, in
                // the colour UpdateColors took from the background set.
                switch (this.alignment)
                {
                    case TabAlignment.Top:
                        e.Graphics.FillRectangle(solidBrush, new Rectangle(0, this.pnlMenu.Height - 2, this.pnlMenu.Width, 2));
                        break;
                    case TabAlignment.Bottom:
                        e.Graphics.FillRectangle(solidBrush, new Rectangle(0, 0, this.pnlMenu.Width, 2));
                        break;
                    default:
                        e.Graphics.FillRectangle(solidBrush, new Rectangle(0, this.pnlMenu.Height - 2, this.pnlMenu.Width, 2));
                        break;
                }
            }
        }

        private void OnTabButtonColorSetAllColorChanged(object sender, EventArgs e)
        {
            // Any change to either strip colour set restyles the strip buttons and the separator.
            this.UpdateColors();
        }

        private void OnFormButtonColorSetAllColorChanged(object sender, EventArgs e)
        {
            var colorSet = sender as ColorSet;
            // Restyles every open fly-out form with the current form colour sets, but only while
            // at least one tab button exists.
            if (this.buttonList.Count > 0 && colorSet != null)
            {
                foreach (var form in this.flyOutFormList)
                {
                    Stylist.SetFormStyle(form, this.formBackgroundColorSet, this.formContentsColorSet);
                }
            }
        }
        #endregion event functions

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; 
        /// <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // This cleanup runs whatever the value of disposing. The context menu strip assigned
            // to TabItemContextMenuStrip is disposed here as well, so the control takes over its
            // disposal.
            this.addedButton = null;
            this.draggedButton = null;
            if (this.addButton != null)
            {
                this.addButton.Click -= this.OnAddButtonClick;
                this.addButton.Dispose();
                this.addButton = null;
            }

            // Removes the application-wide filter added in OnCreateControl.
            Application.RemoveMessageFilter(this.messageFilter);
            if (this.tabItemContextMenuStrip != null)
            {
                this.tabItemContextMenuStrip.Dispose();
                this.tabItemContextMenuStrip = null;
            }

            // TabPages is cleared before the designer components and the base control are
            // disposed.
            this.TabPages.Clear();
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMenu = new System.Windows.Forms.Panel();
            this.tabControlBase = new WizardTabControl();
            this.SuspendLayout();            

            //
            // pnlMenu
            //
            this.pnlMenu.AllowDrop = true;            
            this.pnlMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMenu.Location = new System.Drawing.Point(0, 0);
            this.pnlMenu.Margin = new Padding(0);
            this.pnlMenu.Name = "pnlMenu";            
            this.pnlMenu.Size = new System.Drawing.Size(582, 30);
            this.pnlMenu.TabIndex = 0;
            this.pnlMenu.Paint += this.OnMenuPanelPaint;
            this.pnlMenu.MouseLeave += this.OnMenuPanelMouseLeave;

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
            this.tabControlBase.Visible = false;
            this.tabControlBase.SelectedIndexChanged += this.OnSelectedIndexChanged;
            this.tabControlBase.ControlAdded += this.OnTabControlAdded;
            this.tabControlBase.ControlRemoved += this.OnTabControlRemoved;

            //
            // ChromeTabControl
            //
            this.Controls.Add(this.tabControlBase);
            this.Controls.Add(this.pnlMenu);
            this.Name = "ChromeTabControl";
            this.Size = new System.Drawing.Size(582, 332);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The strip that holds the tab buttons and the add button; its Paint draws the separator
        /// and its MouseLeave starts the fly-out check.
        /// </summary>
        private System.Windows.Forms.Panel pnlMenu;
        /// <summary>
        /// Holds the pages with flat, fixed headers only one pixel high, so the buttons in pnlMenu
        /// act as the visible tabs.
        /// </summary>
        private WizardTabControl tabControlBase;
        #endregion Component Designer generated code
    }
}
