/*
 * A graph repaints through Invalidate, which any Control already provides.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    public interface IGraph
    {
        void Invalidate();
    }
}
