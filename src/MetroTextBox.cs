/*
 * Wraps a borderless PromptedTextBox inside a MetroBaseControl, with the inner box 3 pixels in
 * from each edge of the wrapper. The constructor first creates the inner box, then copies the
 * wrapper's colours and font into it, and then subscribes to its events. This order matters
 * because most members use baseTextBox without a null check. Text members pass straight through to
 * the inner box, and appearance properties are set on both controls. SetTextBoxLocation lays out
 * the inner box again whenever size, font or Multiline changes, and the inner box's events are
 * raised again on the wrapper.
 */
namespace Rensato.Caldavio.Ui.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class MetroTextBox : MetroBaseControl
	{
		/// <summary>
		/// Created once in CreateBaseTextBox and never replaced; every forwarding member reads it.
		/// </summary>
		private PromptedTextBox baseTextBox;

		public MetroTextBox()
			: base(false)
		{
			// Goes through base because this class's own TabStop maps to the inner box; the
			// wrapper itself stays out of the tab order so Tab lands on the inner box.
			base.TabStop = false;
			// Uses base.BackColor because the overriding setter would write to baseTextBox, which
			// is still null at this point.
			base.BackColor = Color.White;

			CreateBaseTextBox();
			UpdateBaseTextBox();
			AddEventHandler();
		}

		/// <summary>
		/// Raised from OnBaseTextBoxAcceptsTabChanged with this control as the sender.
		/// </summary>
		public event EventHandler AcceptsTabChanged;

		[Category("Additional Appearance")]
		public string EmptyText
		{
			// Only this getter and EmptyTextColor's getter guard against a missing inner box; they
			// fall back to an empty prompt and to DimGray.
			get { return (baseTextBox == null ? string.Empty : baseTextBox.EmptyText); }
			set
			{
				if (baseTextBox != null)
				{
					baseTextBox.EmptyText = value;
					// Redraws the wrapper after the prompt changes.
					Invalidate();
				}
			}
		}

		[Category("Additional Appearance")]
		[DefaultValue(typeof(Color), "DimGray")]
		public Color EmptyTextColor
		{
			get { return (baseTextBox == null ? Color.DimGray : baseTextBox.EmptyTextColor); }
			set
			{
				if (baseTextBox != null)
				{
					baseTextBox.EmptyTextColor = value;
					Invalidate();
				}
			}
		}

		[DefaultValue(false)]
		[Category("Additional Appearance")]
		public bool Multiline
		{
			get { return baseTextBox.Multiline; }
			set
			{
				baseTextBox.Multiline = value;
				// Switching mode changes the layout: multiline fills the area inside the margins,
				// while single-line is centred vertically.
				SetTextBoxLocation();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SelectedText
		{
			get { return baseTextBox.SelectedText; }
			set { baseTextBox.SelectedText = value; }
		}

		[Category("Additional Appearance")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return baseTextBox.ReadOnly; }
			set { baseTextBox.ReadOnly = value; }
		}

		[Category("Additional Appearance")]
		[DefaultValue('\0')]
		public char PasswordChar
		{
			get { return baseTextBox.PasswordChar; }
			set { baseTextBox.PasswordChar = value; }
		}

		[Category("Additional Appearance")]
		[DefaultValue(false)]
		public bool UseSystemPasswordChar
		{
			get { return baseTextBox.UseSystemPasswordChar; }
			set { baseTextBox.UseSystemPasswordChar = value; }
		}

		[Category("Additional Appearance")]
		[DefaultValue(HorizontalAlignment.Left)]
		public HorizontalAlignment TextAlign
		{
			get { return baseTextBox.TextAlign; }
			set { baseTextBox.TextAlign = value; }
		}

		[Category("Additional Appearance")]
		[DefaultValue(true)]
		public bool TabStop
		{
			// Maps to the inner box, not to the wrapper, whose own tab stop stays false as set in
			// the constructor.
			get { return baseTextBox.TabStop; }
			set { baseTextBox.TabStop = value; }
		}

		[Category("Additional Appearance")]
		[DefaultValue(0x7FFF)]
		public int MaxLength
		{
			get { return baseTextBox.MaxLength; }
			set { baseTextBox.MaxLength = value; }
		}

		[Category("Additional Appearance")]
		[DefaultValue(ScrollBars.None)]
		public ScrollBars ScrollBars
		{
			get { return baseTextBox.ScrollBars; }
			set { baseTextBox.ScrollBars = value; }
		}

		public override ContextMenu ContextMenu
		{
			// Set on both controls, so the menu appears whether the click lands on the inner box
			// or on the 3-pixel margin; reads come from the inner box.
			get { return baseTextBox.ContextMenu; }
			set
			{
				base.ContextMenu = value;
				baseTextBox.ContextMenu = value;
			}
		}

		public override ContextMenuStrip ContextMenuStrip
		{
			get { return baseTextBox.ContextMenuStrip; }
			set
			{
				base.ContextMenuStrip = value;
				baseTextBox.ContextMenuStrip = value;
			}
		}

		public override string Text
		{
			get { return baseTextBox.Text; }
			set { baseTextBox.Text = value; }
		}

		public override Color BackColor
		{
			// The getter reads the wrapper's colour, which UpdateBaseTextBox copies into the inner
			// box.
			get { return base.BackColor; }
			set
			{
				base.BackColor = value;
				baseTextBox.BackColor = value;
			}
		}

		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set
			{
				base.ForeColor = value;
				baseTextBox.ForeColor = value;
			}
		}

		public override Font Font
		{
			get { return base.Font; }
			set
			{
				base.Font = value;
				baseTextBox.Font = value;
				// A new font can change the height of a single-line box, so the box is centred
				// again.
				SetTextBoxLocation();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ColorSet BackgroundColorSet
		{
			// Always null, and hidden from the designer and from serialization.
			get { return null; }
		}

		public override void Refresh()
		{
			base.Refresh();
			// After the base redraw, copies colours and font into the inner box again and lays it
			// out again.
			UpdateBaseTextBox();
		}

		public void Select(int start, int length)
		{
			baseTextBox.Select(start, length);
		}

		public void SelectAll()
		{
			baseTextBox.SelectAll();
		}

		public void Clear()
		{
			baseTextBox.Clear();
		}

		public void AppendText(string text)
		{
			baseTextBox.AppendText(text);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Passes focus on so that keyboard input reaches the inner box.
			baseTextBox.Focus();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			SetTextBoxLocation();
		}

		private void CreateBaseTextBox()
		{
			if (baseTextBox == null)
			{
				baseTextBox = new PromptedTextBox
				              	{
				              		BorderStyle = BorderStyle.None,
				              		Font = Font,
				              		Location = new Point(3, 3),
				              		Size = new Size(Width - 6, Height - 6),
				              		TabStop = true
				              	};
				// The wrapper is sized from the inner box's actual size plus the 6 pixels of
				// margin, since a single-line TextBox can set its own height from its font.
				Size = new Size(baseTextBox.Width + 6, baseTextBox.Height + 6);

				Controls.Add(baseTextBox);
			}
		}

		private void AddEventHandler()
		{
			baseTextBox.AcceptsTabChanged += OnBaseTextBoxAcceptsTabChanged;
			baseTextBox.CausesValidationChanged += OnBaseTextBoxCausesValidationChanged;
			baseTextBox.ChangeUICues += OnBaseTextBoxChangeUiCues;
			baseTextBox.Click += OnBaseTextBoxClick;
			baseTextBox.ClientSizeChanged += OnBaseTextBoxClientSizeChanged;
			baseTextBox.ContextMenuChanged += OnBaseTextBoxContextMenuChanged;
			baseTextBox.ContextMenuStripChanged += OnBaseTextBoxContextMenuStripChanged;
			baseTextBox.KeyDown += OnBaseTextBoxKeyDown;
			baseTextBox.KeyPress += OnBaseTextBoxKeyPress;
			baseTextBox.KeyUp += OnBaseTextBoxKeyUp;
			baseTextBox.SizeChanged += OnBaseTextBoxSizeChanged;
			baseTextBox.TextChanged += OnBaseTextBoxTextChanged;
		}

		private void UpdateBaseTextBox()
		{
			if (baseTextBox != null)
			{
				baseTextBox.BackColor = BackColor;
				baseTextBox.ForeColor = ForeColor;
				baseTextBox.Font = Font;
				SetTextBoxLocation();
			}
		}

		private void SetTextBoxLocation()
		{
			if (Multiline)
			{
				// Multiline: the inner box fills the wrapper less 3 pixels on every side.
				baseTextBox.Location = new Point(3, 3);
				baseTextBox.Size = new Size(Width - 6, Height - 6);
			}
			else
			{
				// Single-line: a wrapper height of 30 and an inner height of 20 give y = 5, and an
				// inner box taller than the wrapper is pinned at y = 0. Only the width is set,
				// because the text box keeps its own height.
				var locationY = (Height - baseTextBox.Height) / 2;
				locationY = locationY < 0 ? 0 : locationY;
				baseTextBox.Location = new Point(3, locationY);
				baseTextBox.Width = Width - 6;
			}
		}

		/// <summary>
		/// Forwards the event with the wrapper as sender; the handlers below each call the
		/// wrapper's matching On* method with the same event arguments. Subscribers to the wrapper
		/// therefore see the inner box's clicks, keys, size changes and text changes.
		/// </summary>
		private void OnBaseTextBoxAcceptsTabChanged(object sender, EventArgs e)
		{
			if (AcceptsTabChanged != null)
				AcceptsTabChanged(this, e);
		}

		private void OnBaseTextBoxSizeChanged(object sender, EventArgs e)
		{
			OnSizeChanged(e);
		}

		private void OnBaseTextBoxContextMenuStripChanged(object sender, EventArgs e)
		{
			OnContextMenuStripChanged(e);
		}

		private void OnBaseTextBoxContextMenuChanged(object sender, EventArgs e)
		{
			OnContextMenuChanged(e);
		}

		private void OnBaseTextBoxClientSizeChanged(object sender, EventArgs e)
		{
			OnClientSizeChanged(e);
		}

		private void OnBaseTextBoxClick(object sender, EventArgs e)
		{
			OnClick(e);
		}

		private void OnBaseTextBoxChangeUiCues(object sender, UICuesEventArgs e)
		{
			OnChangeUICues(e);
		}

		private void OnBaseTextBoxCausesValidationChanged(object sender, EventArgs e)
		{
			OnCausesValidationChanged(e);
		}

		private void OnBaseTextBoxKeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
		}

		private void OnBaseTextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		private void OnBaseTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		private void OnBaseTextBoxTextChanged(object sender, EventArgs e)
		{
			OnTextChanged(e);
		}
	}
}
