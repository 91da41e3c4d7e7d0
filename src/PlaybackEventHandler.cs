/*
 * Signature of handlers for events that carry a PlaybackEventArgs payload.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    public delegate void PlaybackEventHandler(object sender, PlaybackEventArgs e);
}
