/*
 * Six playback commands a caller can name, from Play to BackToTen.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    public enum CommandType
    {
        Play,
        Pause,
        Rewind,
        FastForward,
        BackToFive,
        BackToTen
    }
}
