/*
 * Sort keys Ip, Model and Status; Ip is zero, the default.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    public enum SortType
    {
        Ip,
        Model,
        Status
    }
}
