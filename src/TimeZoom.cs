namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// Span shown by a timeline; the value is the number of visible hours, in ascending order.
    /// </summary>
    public enum TimeZoom
    {
        OneHour = 1,
        ThreeHours = 3,
        SixHours = 6,
        TwelveHours = 12,
        TwentyFourHours = 24
    }
}
