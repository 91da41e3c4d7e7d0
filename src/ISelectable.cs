/*
 * An item carrying a Tag object and a settable selected flag.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    public interface ISelectable
    {
        object Tag { get; set; }

        bool IsSelected { get; set; }
    }
}
