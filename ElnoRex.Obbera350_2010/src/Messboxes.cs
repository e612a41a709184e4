/*
 * Keeps a device's measuring boxes in a list sorted and keyed by CAN ID; the device passed in must
 * not be null.
 */
using System.Collections.Generic;

namespace ElnoRex.Obbera350_2010 {
    public class Messboxes : SortedList<int, Messbox> {
        private Device m_obbera350_2010;

        public Messboxes(Device obbera350) {
            NValidate.Framework.Demand.That(obbera350, "obbera350").IsNotNull();
            m_obbera350_2010 = obbera350;
        }

        /// <summary>
        /// Creates a box with codepage 437 and inserts it under its CAN ID; a duplicate ID makes
        /// SortedList.Add throw, and the new box is dropped.
        /// </summary>
        public Messbox Add(int iCanID, DeviceType deviceType, string strSerialNumber, string strDeviceName) {
            Messbox mb = new Messbox();
            mb.CanID = iCanID;
            mb.DeviceType = deviceType;
            mb.SerialNumber = strSerialNumber;
            mb.DeviceName = strDeviceName;
            mb.Codepage = 437;
            base.Add(iCanID, mb);
            return mb;
        }
    }
}
