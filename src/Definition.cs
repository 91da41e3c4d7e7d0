/*
 * Two public string constants that give category names.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    public class Definition
    {
        public const string DefaultCategory = "Additional Appearance";

        public const string EventCategory = "Custom";
    }
}
