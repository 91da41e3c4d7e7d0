namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// The kind of DefaultTheme set that a property marked with ColorSetStyle takes.
    /// </summary>
    public enum ColorSetType
    {
        Form,
        TabButton
    }
}
