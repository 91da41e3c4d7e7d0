namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// A control that Stylist colours through its two colour sets.
    /// </summary>
    public interface IStylistable
    {
        ColorSet BackgroundColorSet { get; }

        ColorSet ContentsColorSet { get; }

        void UpdateColors();
    }
}
