namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// What a MetroButton draws: text, rotated text, a recoloured image, or a caption glyph.
    /// </summary>
    public enum ButtonStyle
    {
        Text,
        RotateText,
        MonoImage,
        MonoImageAndText,
        Close,
        Maximize,
        Minimize,
        Restore,
        Add,
        Dock
    }
}
