using System;
using Obbera.Base;

namespace ElnoRex
{
    #region delegates & events

    
    /// <summary>
    /// Event handler for progress events of a current operation.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="progressEventArgs">Event data.</param>
    public delegate void ProgressEventHandler(Object sender, ProgressEventArgs progressEventArgs);

    /// <summary>
    /// Event handler for protocol events.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="protocolEventArgs">Event data.</param>
    public delegate void ProtocolEventHandler(Object sender, ProtocolEventArgs protocolEventArgs);
    #endregion
}
