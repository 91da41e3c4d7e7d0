namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// Playback speeds in the order of PlaybackController's speed list: the value is the list
    /// index plus one.
    /// </summary>
    public enum PlaySpeed
    {
        Forward = 1,
        Forward2,
        Forward4,
        Forward8,
        Forward16,
        Forward32,
        Forward64,
        Backward,
        Backward2,
        Backward4,
        Backward8,
        Backward16,
        Backward32,
        Backward64
    }
}
