/*
 * Holds the identity and display settings of one measuring box addressed by a CAN ID: its channel
 * count, device type, serial number, name, codepage, and program and Unicode flags. Every value is
 * set through a plain property setter with no validation, so the object is a mutable record filled
 * in by its creator, such as Messboxes.Add.
 */
namespace ElnoRex.Obbera350_2010 {
    public class Messbox {
        private int m_iCanID;
        private int m_iNumOnlineChannels;
        private DeviceType m_deviceType;
        private string m_strSerialNumber;
        private string m_strDeviceName;
        private int m_iCodepage;
        private bool m_bHasMultiplePrograms;
        private bool m_bIsUnicode;
        private string m_strFuel;

        /// <summary>
        /// Starts with -1 for CAN ID and channel count and codepage 437; the strings start empty
        /// rather than null, so the string getters return non-null values until a caller assigns
        /// null.
        /// </summary>
        public Messbox() {
            m_iCanID = -1;
            m_iNumOnlineChannels = -1;
            m_deviceType = default(DeviceType);
            m_strSerialNumber = string.Empty;
            m_strDeviceName = string.Empty;
            m_iCodepage = 437;
            m_bHasMultiplePrograms = false;
            m_bIsUnicode = false;
            m_strFuel = string.Empty;
        }

        public int CanID {
            get {
                return m_iCanID;
            }
            set {
                m_iCanID = value;
            }
        }

        public int NumOnlineChannels {
            get {
                return m_iNumOnlineChannels;
            }
            set {
                m_iNumOnlineChannels = value;
            }
        }

        public DeviceType DeviceType {
            get {
                return m_deviceType;
            }
            set {
                m_deviceType = value;
            }
        }

        public string SerialNumber {
            get {
                return m_strSerialNumber;
            }
            set {
                m_strSerialNumber = value;
            }
        }

        public string DeviceName {
            get {
                return m_strDeviceName;
            }
            set {
                m_strDeviceName = value;
            }
        }

        /// <summary>
        /// Accepts any integer; nothing here checks that it names a real codepage.
        /// </summary>
        public int Codepage {
            get {
                return m_iCodepage;
            }
            set {
                m_iCodepage = value;
            }
        }

        public bool HasMultiplePrograms {
            get {
                return m_bHasMultiplePrograms;
            }
            set {
                m_bHasMultiplePrograms = value;
            }
        }

        public bool IsUnicode {
            get {
                return m_bIsUnicode;
            }
            set {
                m_bIsUnicode = value;
            }
        }

    }
}
