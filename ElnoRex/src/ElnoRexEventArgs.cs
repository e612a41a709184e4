using System;

namespace ElnoRex
{
	public delegate void TransceiveEventHandler(object sender, TransceiveEventArgs e);
	
	/// <summary>
	/// Data of a transmission to or from the instrument.
	/// </summary>
	public class TransceiveEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Progress of the current operation.
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
	}

	/// <summary>
	/// A protocol that was read from the instrument.
	/// </summary>
	public class ProtocolEventArgs : EventArgs
	{
	}
}
