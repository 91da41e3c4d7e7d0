/*
 * Central, process-wide store of the default look: one font, one highlight color, two pens and
 * many ColorSet instances. Each is created once in a static field and read through a static
 * property. Every caller gets the same shared instance, so a change made to a returned Pen or set
 * object is seen everywhere. Six people-count properties also have setters that replace the stored
 * instance for later readers; the rest are read-only. Many sets reuse the accent blue (0, 122,
 * 204) and the lighter (28, 151, 234).
 */
using System.Drawing;
namespace Rensato.Caldavio.Ui.Controls
{
    public class DefaultTheme
    {
        #region private variables 

        /// <summary>
        /// This font is created once and shared by every reader of Font, so callers must not
        /// dispose it; nothing would create a replacement.
        /// </summary>
        private static Font baseFont = new Font("Segoe UI", 9f);
        /// <summary>
        /// This is the same accent blue that EnhancedRenderer uses as its default selection color,
        /// and it fills the last slot of many sets below.
        /// </summary>
        private static Color baseHighlightLineColor = Color.FromArgb(0, 122, 204);
        /// <summary>
        /// Three-color sets like this one pass their colors to a ColorSet constructor, and ColorSet
        /// decides what each slot means, so the order of arguments matters.
        /// </summary>
        private static ColorSet formButtonBackgroundColorSet = new ColorSet(Color.FromArgb(239, 239, 239), Color.FromArgb(255, 255, 255), Color.FromArgb(0, 122, 204));
        private static ColorSet formButtonContentColorSet = new ColorSet(Color.FromArgb(30, 30, 30), Color.FromArgb(0, 122, 204), Color.FromArgb(253, 253, 253));
        private static ColorSet trackBarThumbColorSet = new ColorSet(Color.FromArgb(30, 30, 30), Color.FromArgb(28, 151, 234), Color.FromArgb(0, 122, 204));
        /// <summary>
        /// Five-color set: the first slot is the light background, the fourth is a light gray (220,
        /// 220, 220), and the others are the two blues.
        /// </summary>
        private static ColorSet tabButtonBackgroundColorSet = new ColorSet(Color.FromArgb(239, 239, 239), Color.FromArgb(28, 151, 234), Color.FromArgb(0, 122, 204), Color.FromArgb(220, 220, 220), Color.FromArgb(0, 122, 204));
        private static ColorSet tabButtonContentColorSet = new ColorSet(Color.FromArgb(30, 30, 30), Color.White, Color.White, Color.FromArgb(240, 240, 240), Color.White);
        /// <summary>
        /// Holds the same five ARGB values as comboBoxBackgroundColorSet but is its own instance.
        /// </summary>
        private static ColorSet normalButtonBackgroundColorSet = new ColorSet(Color.FromArgb(255, 255, 255), Color.FromArgb(28, 151, 234), Color.FromArgb(0, 122, 204), Color.FromArgb(220, 220, 220), Color.FromArgb(0, 122, 204));
        /// <summary>
        /// Same values as tabButtonContentColorSet and comboBoxContentColorSet: near-black text
        /// first, then whites, with a light gray in the fourth slot.
        /// </summary>
        private static ColorSet normalButtonContentColorSet = new ColorSet(Color.FromArgb(30, 30, 30), Color.White, Color.White, Color.FromArgb(240, 240, 240), Color.White);
        private static ColorSet colorButtonBackgroundColorSet = new ColorSet(Color.FromArgb(0, 122, 204), Color.FromArgb(28, 151, 234), Color.FromArgb(0, 122, 204), Color.FromArgb(220, 220, 220), Color.FromArgb(28, 151, 234));
        /// <summary>
        /// Built from a single color, white, through the one-argument ColorSet constructor.
        /// </summary>
        private static ColorSet colorButtonContentColorSet = new ColorSet(Color.White);
        /// <summary>
        /// Its values match the time-line contents sets below, and it differs from
        /// normalButtonBackgroundColorSet only in its dark-gray first slot (30, 30, 30).
        /// </summary>
        private static ColorSet imageButtonContentColorSet = new ColorSet(Color.FromArgb(30, 30, 30), Color.FromArgb(28, 151, 234), Color.FromArgb(0, 122, 204), Color.FromArgb(220, 220, 220), Color.FromArgb(0, 122, 204));
        /// <summary>
        /// Three-color set whose first slot is already blue, unlike the dark-gray first slot of
        /// most content sets.
        /// </summary>
        private static ColorSet helpButtonContentColorSet = new ColorSet(Color.FromArgb(0, 122, 204), Color.FromArgb(28, 151, 234), Color.FromArgb(0, 122, 204));
        /// <summary>
        /// Unlike the other button background sets, its last slot is a gray (200, 200, 200) rather
        /// than a blue.
        /// </summary>
        private static ColorSet menuButtonBackgroundColorSet = new ColorSet(Color.FromArgb(0, 122, 204), Color.FromArgb(28, 151, 234), Color.FromArgb(0, 122, 204), Color.FromArgb(220, 220, 220), Color.FromArgb(200, 200, 200));
        private static ColorSet menuButtonContentColorSet = new ColorSet(Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255), Color.FromArgb(239, 239, 239), Color.FromArgb(220, 220, 220), Color.FromArgb(30, 30, 30));
        /// <summary>
        /// Uses grays only, from light (239, 239, 239) to dark (106, 106, 106), with no accent
        /// color.
        /// </summary>
        private static ColorSet scrollBarThumbColorSet = new ColorSet(Color.FromArgb(208, 208, 208), Color.FromArgb(136, 136, 136), Color.FromArgb(106, 106, 106), Color.FromArgb(239, 239, 239), Color.FromArgb(106, 106, 106));
        private static ColorSet comboBoxBackgroundColorSet = new ColorSet(Color.FromArgb(255, 255, 255), Color.FromArgb(28, 151, 234), Color.FromArgb(0, 122, 204), Color.FromArgb(220, 220, 220), Color.FromArgb(0, 122, 204));
        private static ColorSet comboBoxContentColorSet = new ColorSet(Color.FromArgb(30, 30, 30), Color.White, Color.White, Color.FromArgb(240, 240, 240), Color.White);
        /// <summary>
        /// The first three slots are all white, so those slots look the same; only the last two
        /// differ.
        /// </summary>
        private static ColorSet timeLineControlBackgroundColorSet = new ColorSet(Color.White, Color.White, Color.White, Color.FromArgb(220, 220, 220), Color.FromArgb(0, 122, 204));
        private static ColorSet timeLineControlContentsColorSet = new ColorSet(Color.FromArgb(30, 30, 30), Color.FromArgb(28, 151, 234), Color.FromArgb(0, 122, 204), Color.FromArgb(220, 220, 220), Color.FromArgb(0, 122, 204));
        private static ColorSet timeLineCalandarButtonBackgroundColorSet = new ColorSet(Color.White);
        private static ColorSet timeLineCalandarButtonContentsColorSet = new ColorSet(Color.FromArgb(30, 30, 30), Color.FromArgb(28, 151, 234), Color.FromArgb(0, 122, 204), Color.FromArgb(220, 220, 220), Color.FromArgb(0, 122, 204));
        /// <summary>
        /// Tree view sets use the lighter blue (28, 151, 234) in every blue slot, where most other
        /// sets end with the darker (0, 122, 204).
        /// </summary>
        private static ColorSet treeViewBackgroundColorSet = new ColorSet(Color.FromArgb(255, 255, 255), Color.FromArgb(28, 151, 234), Color.FromArgb(28, 151, 234), Color.FromArgb(220, 220, 220), Color.FromArgb(28, 151, 234));
        private static ColorSet treeViewContentColorSet = new ColorSet(Color.FromArgb(30, 30, 30), Color.White, Color.White, Color.FromArgb(220, 220, 220), Color.White);
        private static ColorSet radioButtonContentColorSet = new ColorSet(Color.FromArgb(0, 122, 204), Color.FromArgb(28, 151, 234), Color.FromArgb(0, 122, 204));
        /// <summary>
        /// Slots one and four are white and the rest are blue. The matching content set below uses
        /// black in exactly those two slots and white elsewhere, so the text stays readable on each
        /// background.
        /// </summary>
        private static ColorSet peopleCountMenuButtonBackgroundColorSet = new ColorSet(Color.FromArgb(255, 255, 255), Color.FromArgb(0, 122, 204), Color.FromArgb(0, 122, 204), Color.FromArgb(255, 255, 255), Color.FromArgb(0, 122, 204));
        private static ColorSet peopleCountMenuButtonContentColorSet = new ColorSet(Color.FromArgb(0, 0, 0), Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255), Color.FromArgb(0, 0, 0), Color.FromArgb(255, 255, 255));
        /// <summary>
        /// All five slots hold the same dark gray (60, 60, 60), so this background never changes
        /// between slots; only the content set varies.
        /// </summary>
        private static ColorSet peopleCountSetupMenuButtonBackgroundColorSet = new ColorSet(Color.FromArgb(60, 60, 60), Color.FromArgb(60, 60, 60), Color.FromArgb(60, 60, 60), Color.FromArgb(60, 60, 60), Color.FromArgb(60, 60, 60));
        private static ColorSet peopleCountSetupMenuButtonContentColorSet = new ColorSet(Color.FromArgb(255, 255, 255), Color.FromArgb(0, 122, 204), Color.FromArgb(0, 122, 204), Color.FromArgb(0, 0, 0), Color.FromArgb(0, 122, 204));
        /// <summary>
        /// An all-white background paired with an all-black content set, so these calendar buttons
        /// look the same in every slot.
        /// </summary>
        private static ColorSet peopleCountCalendarButtonBackgroundColorSet = new ColorSet(Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255));
        private static ColorSet peopleCountCalendarButtonContentColorSet = new ColorSet(Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0));
        /// <summary>
        /// Both layout pens use the same gray (105, 105, 105) and differ only in width, 6 units
        /// versus 2.
        /// </summary>
        private static Pen peopleCountingLayoutBoldPen = new Pen(Color.FromArgb(105, 105, 105), 6);
        private static Pen peopleCountingLayoutNormalPen = new Pen(Color.FromArgb(105, 105, 105), 2);

        #endregion

        #region public static prop

        /// <summary>
        /// Assigning stores the new set in the static field for all later readers; objects already
        /// handed out are not updated.
        /// </summary>
        public static ColorSet PeopleCountSetupMenuButtonBackgroundColorSet
        {
            get { return DefaultTheme.peopleCountSetupMenuButtonBackgroundColorSet; }
            set { DefaultTheme.peopleCountSetupMenuButtonBackgroundColorSet = value; }
        }

        public static ColorSet PeopleCountSetupMenuButtonContentColorSet
        {
            get { return DefaultTheme.peopleCountSetupMenuButtonContentColorSet; }
            set { DefaultTheme.peopleCountSetupMenuButtonContentColorSet = value; }
        }

        /// <summary>
        /// The setter only swaps the reference and does not dispose the old Pen. Because the same
        /// Pen goes to every caller, none of them should dispose it.
        /// </summary>
        public static Pen PeopleCountingLayoutNormalPen
        {
            get { return DefaultTheme.peopleCountingLayoutNormalPen; }
            set { DefaultTheme.peopleCountingLayoutNormalPen = value; }
        }

        public static Pen PeopleCountingLayoutBoldPen
        {
            get { return DefaultTheme.peopleCountingLayoutBoldPen; }
            set { DefaultTheme.peopleCountingLayoutBoldPen = value; }
        }

        public static ColorSet PeopleCountCalendarButtonBackgroundColorSet
        {
            get { return DefaultTheme.peopleCountCalendarButtonBackgroundColorSet; }
            set { DefaultTheme.peopleCountCalendarButtonBackgroundColorSet = value; }
        }
        public static ColorSet PeopleCountCalendarButtonContentColorSet
        {
            get { return DefaultTheme.peopleCountCalendarButtonContentColorSet; }
            set { DefaultTheme.peopleCountCalendarButtonContentColorSet = value; }
        }

        /// <summary>
        /// Read-only, unlike the setup and calendar people-count sets above.
        /// </summary>
        public static ColorSet PeopleCountMenuButtonBackgroundColorSet
        {
            get { return DefaultTheme.peopleCountMenuButtonBackgroundColorSet; }
        }
        public static ColorSet PeopleCountMenuButtonContentColorSet
        {
            get { return DefaultTheme.peopleCountMenuButtonContentColorSet; }
        }


        /// <summary>
        /// Every call returns the same Font object, created when the type is initialized.
        /// </summary>
        public static Font Font
        {
            get { return baseFont; }
        }
        public static Color BaseHighlightLineColor
        {
            get { return baseHighlightLineColor; }
        }
        public static ColorSet FormButtonBackgroundColorSet
        {
            get { return formButtonBackgroundColorSet; }
        }
        public static ColorSet FormButtonContentsColorSet
        {
            get { return formButtonContentColorSet; }
        }
        public static ColorSet MenuButtonBackgroundColorSet
        {
            get { return menuButtonBackgroundColorSet; }
        }

        public static ColorSet MenuButtonContentColorSet
        {
            get { return menuButtonContentColorSet; }
        }

        public static ColorSet TrackBarThumbColorSet
        {
            get { return trackBarThumbColorSet; }
        }

        public static ColorSet TabButtonBackgroundColorSet
        {
            get { return tabButtonBackgroundColorSet; }
        }

        public static ColorSet TabButtonContentColorSet
        {
            get { return tabButtonContentColorSet; }
        }

        public static ColorSet ImageButtonContentColorSet
        {
            get { return imageButtonContentColorSet; }
        }

        public static ColorSet HelpButtonContentColorSet
        {
            get { return helpButtonContentColorSet; }
        }

        public static ColorSet ScrollBarThumbColorSet
        {
            get { return scrollBarThumbColorSet; }
        }

        public static ColorSet NormalButtonBackgroundColorSet
        {
            get { return normalButtonBackgroundColorSet; }
        }

        public static ColorSet NormalButtonContentColorSet
        {
            get { return normalButtonContentColorSet; }
        }
        public static ColorSet ColorButtonBackgroundColorSet
        {
            get { return colorButtonBackgroundColorSet; }
        }
        public static ColorSet ColorButtonContentColorSet
        {
            get { return colorButtonContentColorSet; }
        }

        public static ColorSet ComboBoxBackgroundColorSet
        {
            get { return comboBoxBackgroundColorSet; }
        }

        public static ColorSet ComboBoxContentColorSet
        {
            get { return comboBoxContentColorSet; }
        }

        public static ColorSet TimeLineControlContentsColorSet
        {
            get { return timeLineControlContentsColorSet; }
        }

        public static ColorSet TimeLineControlBackgroundColorSet
        {
            get { return timeLineControlBackgroundColorSet; }
        }

        public static ColorSet TimeLineCalandarButtonBackgroundColorSet
        {
            get { return timeLineCalandarButtonBackgroundColorSet; }
        }

        public static ColorSet TimeLineCalandarButtonContentsColorSet
        {
            get { return timeLineCalandarButtonContentsColorSet; }
        }

        public static ColorSet TreeViewBackgroundColorSet
        {
            get { return treeViewBackgroundColorSet; }
        }

        public static ColorSet TreeViewContentColorSet
        {
            get { return treeViewContentColorSet; }
        }
        public static ColorSet RadioButtonContentColorSet
        {
            get { return radioButtonContentColorSet; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Creates a new set on each call, with the caller's color in the first slot and the other
        /// four values copied from comboBoxBackgroundColorSet. For example, a base color of (255,
        /// 255, 255) yields the same ARGB values as ComboBoxBackgroundColorSet, but as a separate
        /// instance.
        /// </summary>
        public static ColorSet GetComboBoxBackgroundColorSet(Color baseColor)
        {
            return new ColorSet(baseColor,
                Color.FromArgb(28, 151, 234),
                Color.FromArgb(0, 122, 204),
                Color.FromArgb(220, 220, 220),
                Color.FromArgb(0, 122, 204));
        }
        #endregion
    }
}
