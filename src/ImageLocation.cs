namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// Where a MetroButton places its image relative to its text.
    /// </summary>
    public enum ImageLocation
    {
        Top,
        Bottom,
        Left,
        Right
    }
}
