/*
 * Four view modes; Wizard is zero and thus the default value.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    public enum ViewMode
    {
        Wizard = 0,
        Registration,
        Setup,
        View
    }
}
