namespace ElnoRex
{
	/// <summary>
	/// Enumeration of status codes for the visual inspection of the O2 Sensor.
	/// </summary>
	public enum VisualInspection 
	{ 
		/// <summary>  
		/// The visual inspection is not found in this protocol.
		/// </summary>
		NotFoundInThisProtocol = -1,

		/// <summary>  
		/// The visual inspection is not tested.
		/// </summary>
		NotTested = 0,	

		/// <summary>  
		/// The visual inspection is OK.
		/// </summary>
		OK = 1, 

		/// <summary>  
		/// The visual inspection isn't OK.
		/// </summary>
		NotOK = 2
	};

}
