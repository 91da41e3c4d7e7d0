/*
 * Three graph kinds, bar, line and pie; Bar is zero and the default.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    public enum GraphType
    {
        Bar,
        Line,
        Pie
    }
}
