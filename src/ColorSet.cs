/*
 * Holds the five state colors of a control (normal, hot-tracked, pressed, disabled, selected),
 * shown in a property grid as an expandable object. Each setter raises ColorChanged only when the
 * new value differs from the stored one. AllColorChanged is raised only when a caller invokes
 * FireUpdateColor.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace Rensato.Caldavio.Ui.Controls
{
    [TypeConverter(typeof(ExpandableObjectConverter)), EditorBrowsable(EditorBrowsableState.Advanced)]
    public class ColorSet
    {
        /// <summary>
        /// The color that the parameterless constructor gives all five states.
        /// </summary>
        private Color baseColor = Color.White;
        private Color normal;
        private Color hotTracked;
        private Color pressed;
        private Color disabled;
        private Color selected;

        public ColorSet()
        {
            normal = baseColor;
            hotTracked = baseColor;
            pressed = baseColor;
            disabled = baseColor;
            selected = baseColor;
            FireColorChangedEvent();
        }

        public ColorSet(Color all)
        {
            normal = all;
            hotTracked = all;
            pressed = all;
            disabled = all;
            selected = all;
            FireColorChangedEvent();
        }

        /// <summary>
        /// Derives the other two colors: disabled is normal at alpha 60 of 255, so opaque red (255,
        /// 255, 0, 0) gives (60, 255, 0, 0), and selected reuses pressed.
        /// </summary>
        public ColorSet(Color normal, Color hotTracked, Color pressed)
        {
            this.normal = normal;
            this.hotTracked = hotTracked;
            this.pressed = pressed;
            disabled = Color.FromArgb(60, normal);
            selected = pressed;
            FireColorChangedEvent();
        }

        public ColorSet(Color normal, Color hotTracked, Color pressed, Color disabled, Color selected)
        {
            this.normal = normal;
            this.hotTracked = hotTracked;
            this.pressed = pressed;
            this.disabled = disabled;
            this.selected = selected;
            FireColorChangedEvent();
        }

        public event EventHandler ColorChanged;

        /// <summary>
        /// No setter raises this; only FireUpdateColor does.
        /// </summary>
        public event EventHandler AllColorChanged;

        public Color Normal
        {
            get { return normal; }
            set
            {
                // Color equality also compares name and known-color state, so swapping Color.Red
                // for Color.FromArgb(255, 0, 0) counts as a change and raises the event.
                if (normal != value)
                {
                    normal = value;
                    FireColorChangedEvent();
                }
            }
        }

        public Color HotTracked
        {
            get { return hotTracked; }
            set
            {
                if (hotTracked != value)
                {
                    hotTracked = value;
                    FireColorChangedEvent();
                }
            }
        }

        public Color Pressed
        {
            get { return pressed; }
            set
            {
                if (pressed != value)
                {
                    pressed = value;
                    FireColorChangedEvent();
                }
            }
        }

        public Color Disabled
        {
            get { return disabled; }
            set
            {
                if (disabled != value)
                {
                    disabled = value;
                    FireColorChangedEvent();
                }
            }
        }

        public Color Selected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    FireColorChangedEvent();
                }
            }
        }

        /// <summary>
        /// Lets a caller signal one update for the whole set, separate from the per-property
        /// ColorChanged.
        /// </summary>
        public void FireUpdateColor()
        {
            if(AllColorChanged != null)
                AllColorChanged(this, new EventArgs());
        }

        /// <summary>
        /// The null check skips raising when nothing has subscribed.
        /// </summary>
        private void FireColorChangedEvent()
        {
            if (ColorChanged != null)
                ColorChanged(this, new EventArgs());
        }
    }
}
