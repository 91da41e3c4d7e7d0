/*
 * Signature of handlers for events that carry a DockEventArgs payload.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    public delegate void DockEventHandler(object sender, DockEventArgs e);
}
