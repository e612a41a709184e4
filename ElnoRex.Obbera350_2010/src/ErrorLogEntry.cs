/*
 * Reads the analyser's error log through the 2010 driver DLL, turns its entries into ErrorState
 * values, and confirms entries back to the analyser. Both public methods hold the lock on the
 * shared device while fetching, so their reads and confirmations don't interleave with other calls
 * locked on it. Fetching copies up to 70 packed records out of a native buffer. Entries of
 * category 24 in section 46 are confirmed on the spot and never reported.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Obbera.Base.Log;

namespace ElnoRex.Obbera350_2010
{
	internal class ErrorLogEntry
    {
        private const byte MAX_LOG_ENTRIES = 70;
		private Settings m_settings;
        public const byte FILTER_FOR_WARNINGS = 0x0F;

		public ErrorLogEntry(Settings settings) {
			m_settings = settings;
		}

		public ErrorState[] GetErrorState(byte byFilter) {
			m_settings.CheckConnection();
			ErrorState[] arrErrorStates = null;
			// For the T350_565 nothing is read, and null is returned.
			if (m_settings.DeviceType != InstrumentModels.T350_565) {
				lock (m_settings.Device) {
					LOGENTRYSET[] arrSets = this.GetNewLogEntries(byFilter);
					// A single all-zero entry means the log holds nothing and is reported as null,
					// while an empty fetch still yields an empty array.
					if (arrSets.Length == 1
                        && arrSets[0].logEntry.bySection == 0
                        && arrSets[0].logEntry.byCategory == 0 
                        && arrSets[0].logEntry.byNumber == 0)
					{
						arrErrorStates = null;
					} 
                    else {
                        arrErrorStates = new ErrorState[arrSets.Length];
					    for (int j = 0; j < arrSets.Length; j++) {
						    arrErrorStates[j] = new ErrorState();
						    // Example: section 46 and category 24 give 4624.
						    arrErrorStates[j].Number = arrSets[j].logEntry.bySection *100 + arrSets[j].logEntry.byCategory;
						    // SubSystemID is set only when more than one measuring box is
						    // registered; Obbera330_2010.Connect leaves exactly one.
						    if (m_settings.Messboxes.Count > 1) {
							    arrErrorStates[j].SubSystemID = m_settings.CanID;
						    }
						    if (arrSets[j].byAddDataID == 1) {
							    arrErrorStates[j].SensorSlotNumber = arrSets[j].bySlotNr;
						    }
						    // Bits 0x18 of the category decide the level: category 7 masks to 0
						    // and is a warning, while category 8 or 24 masks to non-zero and is an
						    // error.
						    byte bCat = (byte)(arrSets[j].logEntry.byCategory & 0x18);
						    if (bCat == 0) { // just a warning
							    arrErrorStates[j].ErrorLevel = DeviceErrorLevel.Warning;
						    }
						    else { // an error
							    arrErrorStates[j].ErrorLevel = DeviceErrorLevel.Error;
						    }
                            Console.WriteLine("Category: " + arrSets[j].logEntry.byCategory + " Cat spec: " + bCat);

                            arrErrorStates[j].Text = IdToString.GetLogEntryText(m_settings.DeviceType, arrSets[j]);
                        }
					}
				}
			}
            return arrErrorStates;
        }

        private LOGENTRYSET[] GetNewLogEntries(byte byFilter) {
			byte byEntries = 0;
			// 70 records of 5 packed bytes each (three in LOGENTRY plus two) give a 350-byte
			// buffer; byEntries then tells how many were written.
			int u32EntriesBufferSize = MAX_LOG_ENTRIES*Marshal.SizeOf(typeof(LOGENTRYSET));
			IntPtr ptrEntries = Marshal.AllocHGlobal(u32EntriesBufferSize);
            List<LOGENTRYSET> arrSets = new List<LOGENTRYSET>();
            try {
			    int ret = DriverObbera350_2010.OBBERA350SPI_GetLogEntries(m_settings.DeviceID, byFilter, ref byEntries, ptrEntries, (uint)u32EntriesBufferSize);
			    Helper2010.HandleError(ret, "GetLogEntries", m_settings.Device);
			    if (byEntries > 0) {
                    for (int i = 0; i < byEntries; i++) {
                        // Each record is read at its own offset, i times the record size, from the
                        // start of the buffer.
                        IntPtr ptrEntry = new IntPtr(ptrEntries.ToInt64() + i * Marshal.SizeOf(typeof(LOGENTRYSET)));
                        LOGENTRYSET logEntry = (LOGENTRYSET)Marshal.PtrToStructure(ptrEntry, typeof(LOGENTRYSET));
                        m_settings.Device.OnLogMessage(LogType.Debug, 0, "Log entry #" + i + "= category " + logEntry.logEntry.byCategory + "(" + Convert.ToString(logEntry.logEntry.byCategory,2) + ") section " + logEntry.logEntry.bySection);
                        // These entries are confirmed at once and left out of the result.
                        if (logEntry.logEntry.byCategory == 24
                            && logEntry.logEntry.bySection == 46)
                        {
                            ConfirmOneLogEntry(logEntry.logEntry);
                        }
                        else
                        {
                            arrSets.Add(logEntry);
                        }
                    }
			    }
            }
            finally {
                // Freed even when HandleError throws, so a failed driver call leaves no native
                // memory behind.
                Marshal.FreeHGlobal(ptrEntries);
            }
            return arrSets.ToArray();
        }

        public void ConfirmLogMessages() {
            m_settings.Device.OnLogMessage(LogType.Info, 0, "starting to confirm log entries");
            lock (m_settings.Device) {
                // Only the entries that pass the warning filter 0x0F are confirmed here.
                LOGENTRYSET[] logEntries = this.GetNewLogEntries(FILTER_FOR_WARNINGS);
                foreach (LOGENTRYSET logEntry in logEntries) {
                    this.ConfirmOneLogEntry(logEntry.logEntry);
                }
            }
        }
        private void ConfirmOneLogEntry(LOGENTRY logEntry)
        {
            m_settings.Device.OnLogMessage(LogType.Debug, 0, "confirming category" + logEntry.byCategory + " section " + logEntry.bySection);
            // The ID puts the category in the high byte and the section in the low byte: category
            // 24 and section 46 give 24*256+46 = 6190.
            ushort u16LogEntryID = (ushort)((logEntry.byCategory << 8) + logEntry.bySection);
            byte byPDALanguageID = 0;
            // A failed confirmation is logged by HandleError and then dropped, so callers never
            // see it.
            try
            {
                int ret = DriverObbera350_2010.OBBERA350SPI_SetLogEntry(m_settings.DeviceID, u16LogEntryID, 2, byPDALanguageID);
                Helper2010.HandleError(ret, "SetLogEntry", m_settings.Device);
            }
            catch (DeviceException)
            {
                // catch it and just ignore it. If it doesn't work it doesn't work
            }
        }
	}
}
