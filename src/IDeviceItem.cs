/*
 * A device entry: name, IP address, and registered and selected flags, all settable.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    public interface IDeviceItem
    {
        string DeviceName { get; set; }

        string Ip { get; set; }

        bool IsRegistered { get; set; }

        bool IsSelected { get; set; }
    }
}
