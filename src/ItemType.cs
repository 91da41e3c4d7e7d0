namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// Device tile kind; the value is the tile height in pixels.
    /// </summary>
    public enum ItemType
    {
        Normal = 182
    }
}
