namespace ElnoRex.BluetoothWizard
{
	/// <summary>
	/// Represents the internal state of a bluetooth process.
	/// </summary>
	internal enum BTConnectionState
	{
		/// <summary>
		/// The bluetooth device is disconnected.
		/// </summary>
		Disconnected,

		/// <summary>
		/// The process of connecting to the bluetooth device is on its way.
		/// </summary>
		Starting,   

		/// <summary>
		/// The process of pairing with the bluetooth device has been made.
		/// </summary>
		Pairing,

		/// <summary>
		/// The bluetooth device is connected.
		/// </summary>
		Connected   
	}
}
