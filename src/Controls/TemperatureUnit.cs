/*
 * Temperature scales, with Celsius as zero and so the default value.
 */
namespace Rensato.Caldavio.Ui.Controls.Controls
{
    public enum TemperatureUnit
    {
        Celsius = 0,
        Fahrenheit
    }
}
