using System;
using System.Diagnostics;
using Obbera.Base.Log;

namespace ElnoRex
{
    /// <summary>
    /// Base of all instrument drivers: one session with one analyser.
    /// </summary>
    public abstract class Device : IDisposable
    {
        /// <summary>Communication and debug messages are written when this is set (the drivers' log flag).</summary>
        protected bool LogCommunication;

        /// <summary>Opens the session with the analyser; DeviceException(NoConnection) when none answers.</summary>
        public abstract void Connect();

        /// <summary>Closes the session; nothing happens when it is not open.</summary>
        public abstract void Disconnect();

        public void Dispose()
        {
            Disconnect();
        }

        public abstract DeviceType DeviceType { get; }

        public abstract string SerialNumber { get; }

        /// <summary>The analyser's clock.</summary>
        public abstract DateTime DateTime { get; }

        public abstract int MaxAllowedLocations { get; }

        /// <summary>Every location stored on the analyser.</summary>
        public abstract LocationDescr[] GetAllLocations();

        /// <summary>Writes new locations; a full memory throws DeviceException.</summary>
        public abstract void LoadLocations(LocationDescr[] locations);

        /// <summary>Replaces the stored location with the same folder and location name.</summary>
        public abstract void ChangeLocation(LocationDescr location);

        /// <summary>The protocols stored on the analyser.</summary>
        public abstract Protocols Protocols { get; }

        /// <summary>One stored protocol as PRT XML.</summary>
        public abstract string ReadProtocol(Protocol protocol);

        /// <summary>Current errors and warnings; null or empty when there are none.</summary>
        public abstract ErrorState[] GetErrorState();

        public void OnLogMessage(LogType type, int number, string text)
        {
            if (LogCommunication)
            {
                Trace.WriteLine(GetType().Name + " " + type + " " + number + ": " + text);
            }
        }
    }
}
