namespace Rensato.Caldavio.Ui.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Flat drop-down list that draws its box and items from its colour sets, with PromptText
	/// shown while nothing is selected.
	/// </summary>
	[ToolboxBitmap(typeof(ComboBox))]
	public class MetroComboBox : ComboBox, IStylistable
	{
		private const int WmPaint = 0x000F;

		private readonly ColorSet backgroundColorSet;
		private readonly ColorSet contentsColorSet;
		private Color borderColor = Color.Black;
		private string promptText = string.Empty;

		public MetroComboBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
			FlatStyle = FlatStyle.Flat;

			backgroundColorSet = new ColorSet(BackColor);
			contentsColorSet = new ColorSet(ForeColor);
		}

		[Category("Additional Appearance")]
		[DefaultValue(typeof(Color), "Black")]
		public Color BorderColor
		{
			get { return borderColor; }
			set
			{
				borderColor = value;
				Invalidate();
			}
		}

		[Category("Additional Appearance")]
		[DefaultValue("")]
		public string PromptText
		{
			get { return promptText; }
			set
			{
				promptText = value;
				Invalidate();
			}
		}

		[Browsable(false)]
		public ColorSet BackgroundColorSet
		{
			get { return backgroundColorSet; }
		}

		[Browsable(false)]
		public ColorSet ContentsColorSet
		{
			get { return contentsColorSet; }
		}

		public void UpdateColors()
		{
			BackColor = Enabled ? backgroundColorSet.Normal : backgroundColorSet.Disabled;
			ForeColor = Enabled ? contentsColorSet.Normal : contentsColorSet.Disabled;
			Invalidate();
		}

		/// <summary>
		/// The highlighted item takes the hot-tracked colours, the box and the other items the
		/// normal ones, and a disabled box the disabled ones. Index -1 is the empty box, which
		/// shows PromptText.
		/// </summary>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			bool isHighlighted = (e.State & DrawItemState.Selected) != 0 && (e.State & DrawItemState.ComboBoxEdit) == 0;
			Color back = !Enabled ? backgroundColorSet.Disabled : isHighlighted ? backgroundColorSet.HotTracked : backgroundColorSet.Normal;
			Color fore = !Enabled ? contentsColorSet.Disabled : isHighlighted ? contentsColorSet.HotTracked : contentsColorSet.Normal;

			using (var brush = new SolidBrush(back))
			{
				e.Graphics.FillRectangle(brush, e.Bounds);
			}

			string text = e.Index >= 0 ? GetItemText(Items[e.Index]) : promptText;
			TextRenderer.DrawText(e.Graphics, text, Font, e.Bounds, fore,
				TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			base.OnDrawItem(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			UpdateColors();
		}

		/// <summary>
		/// The flat border is drawn over the system frame after each paint.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == WmPaint)
			{
				using (Graphics graphics = CreateGraphics())
				using (var pen = new Pen(borderColor))
				{
					graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
				}
			}
		}
	}
}
