using System;
using System.Reflection;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// Copies colour sets onto styled controls and forms, and gives each control kind the
    /// DefaultTheme sets that are named for it.
    /// </summary>
    public static class Stylist
    {
        /// <summary>
        /// Sets marked with ColorSetStyle take the theme set of their type and side; the other
        /// sets of the known control kinds take the theme sets named for that kind. UpdateColors
        /// runs last.
        /// </summary>
        public static void SetDefaultStyles(IStylistable control)
        {
            foreach (PropertyInfo property in control.GetType().GetProperties())
            {
                var style = (ColorSetStyle)Attribute.GetCustomAttribute(property, typeof(ColorSetStyle));
                if (style != null)
                {
                    SetStyle((ColorSet)property.GetValue(control, null), GetThemeColorSet(style.Type, style.IsContent));
                }
            }

            if (control is TimeLineList)
            {
                var list = (TimeLineList)control;
                SetStyle(list.BackgroundColorSet, DefaultTheme.TimeLineControlBackgroundColorSet);
                SetStyle(list.ContentsColorSet, DefaultTheme.TimeLineControlContentsColorSet);
                SetStyle(list.CalendarButtonBackgroundColorSet, DefaultTheme.TimeLineCalandarButtonBackgroundColorSet);
                SetStyle(list.CalendarButtonContentsColorSet, DefaultTheme.TimeLineCalandarButtonContentsColorSet);
                SetStyle(list.ZoomButtonBackgroundColorSet, DefaultTheme.TimeLineCalandarButtonBackgroundColorSet);
                SetStyle(list.ZoomButtonContentsColorSet, DefaultTheme.TimeLineCalandarButtonContentsColorSet);
                SetStyle(list.TrackBarContentsColorSet, DefaultTheme.TrackBarThumbColorSet);
                SetStyle(list.ScrollBarContentsColorSet, DefaultTheme.ScrollBarThumbColorSet);
            }
            else if (control is TimeLineItem)
            {
                SetStyle(control.BackgroundColorSet, DefaultTheme.TimeLineControlBackgroundColorSet);
                SetStyle(control.ContentsColorSet, DefaultTheme.TimeLineControlContentsColorSet);
            }
            else if (control is EnhancedTreeView || control is MetroTreeView)
            {
                SetStyle(control.BackgroundColorSet, DefaultTheme.TreeViewBackgroundColorSet);
                SetStyle(control.ContentsColorSet, DefaultTheme.TreeViewContentColorSet);
                var treeView = control as MetroTreeView;
                if (treeView != null)
                {
                    SetStyle(treeView.VScrollBarContentsColorSet, DefaultTheme.ScrollBarThumbColorSet);
                    SetStyle(treeView.HScrollBarContentsColorSet, DefaultTheme.ScrollBarThumbColorSet);
                }
            }
            else if (control is DeviceListView)
            {
                // The list's contents set is its scroll bar's thumb set.
                SetStyle(control.ContentsColorSet, DefaultTheme.ScrollBarThumbColorSet);
            }
            else if (control is MetroCheckbox || control is MetroRadioButton)
            {
                SetStyle(control.ContentsColorSet, DefaultTheme.RadioButtonContentColorSet);
            }
            else if (control is PlaybackController)
            {
                var controller = (PlaybackController)control;
                SetStyle(controller.BackgroundColorSet, DefaultTheme.NormalButtonBackgroundColorSet);
                SetStyle(controller.ContentsColorSet, DefaultTheme.NormalButtonContentColorSet);
                SetStyle(controller.PlaySpeedBackgroundColorSet, DefaultTheme.ComboBoxBackgroundColorSet);
                SetStyle(controller.PlaySpeedContentsColorSet, DefaultTheme.ComboBoxContentColorSet);
            }

            control.UpdateColors();
        }

        /// <summary>
        /// Copies each given set into the control's set of the same side; a null set on either
        /// side is skipped. UpdateColors runs afterwards.
        /// </summary>
        public static void SetStyle<T>(T control, ColorSet background, ColorSet contents) where T : IStylistable
        {
            SetStyle(control.BackgroundColorSet, background);
            SetStyle(control.ContentsColorSet, contents);
            control.UpdateColors();
        }

        /// <summary>
        /// Copies the five colours and raises the target's AllColorChanged, so its owner pushes the
        /// whole set on.
        /// </summary>
        public static void SetStyle(ColorSet target, ColorSet source)
        {
            if (target == null || source == null)
            {
                return;
            }

            target.Normal = source.Normal;
            target.HotTracked = source.HotTracked;
            target.Pressed = source.Pressed;
            target.Disabled = source.Disabled;
            target.Selected = source.Selected;
            target.FireUpdateColor();
        }

        /// <summary>
        /// Colours a MetroForm's header buttons. HeaderColor is not touched, because its setter
        /// calls this method.
        /// </summary>
        public static void SetFormStyle(Form form, ColorSet background, ColorSet contents)
        {
            var metroForm = form as MetroForm;
            if (metroForm != null)
            {
                metroForm.SetButtonBackColor(background.Normal, background.HotTracked, background.Pressed);
                metroForm.SetButtonContentsColor(contents.Normal, contents.HotTracked, contents.Pressed);
            }
        }

        private static ColorSet GetThemeColorSet(ColorSetType type, bool isContent)
        {
            if (type == ColorSetType.Form)
            {
                return isContent ? DefaultTheme.FormButtonContentsColorSet : DefaultTheme.FormButtonBackgroundColorSet;
            }

            return isContent ? DefaultTheme.TabButtonContentColorSet : DefaultTheme.TabButtonBackgroundColorSet;
        }
    }
}
