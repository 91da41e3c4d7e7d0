/*
 * Holds one camera's device name, IP address, port and MAC address plus a registration flag as
 * plain mutable values. There is no validation and no change notification, and every property
 * simply reads or writes its backing field.
 */
namespace Rensato.Caldavio.Ui.Controls
{
    public class CameraData
    {
        private string deviceName = string.Empty;
        private string ip = string.Empty;
        private int port;
        private string macAddress = string.Empty;

        /// <summary>
        /// registered defaults to false, so callers that omit it create an unregistered entry; the
        /// other arguments are stored as given.
        /// </summary>
        public CameraData(string deviceName, string ip, int port, string macAddress, bool registered = false)
        {
            this.deviceName = deviceName;
            this.ip = ip;
            this.port = port;
            this.macAddress = macAddress;
            IsRegistered = registered;
        }

        #region Properties

        public string DeviceName
        {
            get { return deviceName; }
            set { deviceName = value; }
        }

        public string Ip
        {
            get { return ip; }
            set { ip = value; }
        }

        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        public string MacAddress
        {
            get { return macAddress; }
            set { macAddress = value; }
        }

        public bool IsRegistered { get; set; }

        #endregion
    }
}
