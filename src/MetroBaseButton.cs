using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    ///     Represents the base fluent button.
    /// </summary>
    [DefaultEvent("Click")]
    [ToolboxBitmap(typeof (Button))]
    public class MetroBaseButton : MetroBaseControl
    {
        private bool showFocusEffect;
        private ContentAlignment textAlignment = ContentAlignment.MiddleCenter;
        private Padding textPadding = new Padding(0);

        /// <summary>
        /// Buttons always track background colours; the default size is 100 by 20.
        /// </summary>
        protected MetroBaseButton() : base(true)
        {
            Size = new Size(100, 20);
        }

        /// <summary>
        ///     Sets or gets a value that indicates the content alignment of the text.
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        public ContentAlignment TextAlignment
        {
            get { return textAlignment; }
            set
            {
                if (textAlignment != value)
                {
                    textAlignment = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        ///     Sets or gets a value that indicates the padding of the text.
        /// </summary>
        [DefaultValue(typeof(Padding), "0,0,0,0")]
        [Browsable(true)]
        [Category("Additional Appearance")]
        public Padding TextPadding
        {
            get { return textPadding; }
            set
            {
                if (textPadding != value)
                {
                    textPadding = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        ///     Sets or gets a value that indicates whether to show the visual focus effect or not.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        [Category("Additional Appearance")]
        public bool ShowFocusEffect
        {
            get { return showFocusEffect; }
            set
            {
                if (showFocusEffect != value)
                {
                    showFocusEffect = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Passes plain EventArgs, so the right-button filter in OnClick never blocks it.
        /// </summary>
        public void PerformClick()
        {
            OnClick(new System.EventArgs());
        }

        protected override void OnClick(System.EventArgs e)
        {
            // Right-button clicks are dropped, so Click fires only for other buttons and for
            // PerformClick.
            if (e is MouseEventArgs && (e as MouseEventArgs).Button == MouseButtons.Right) return;

            base.OnClick(e);
        }

        /// <summary>
        /// Repaints when focus changes so the focus effect can be redrawn.
        /// </summary>
        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}
