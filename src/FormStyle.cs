namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// Header buttons and resizing of a MetroForm.
    /// </summary>
    public enum FormStyle
    {
        Sizable = 0,
        FixedSingle,
        Dockable
    }
}
