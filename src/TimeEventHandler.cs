/*
 * Signature of handlers for events that carry a TimeEventArgs payload.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    public delegate void TimeEventHandler(object sender, TimeEventArgs e);
}
