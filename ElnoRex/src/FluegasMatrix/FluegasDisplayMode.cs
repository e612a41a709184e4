namespace ElnoRex.FluegasMatrix
{
	/// <summary>
	/// Selects the display unit for the concentration of flue gas components.
	/// </summary>
	internal enum FluegasDisplayMode
	{
		/// <summary>
		/// Displays CO concentrations based on volume percent O2.
		/// </summary>
		O2_CO,

		/// <summary>
		/// Displays CO concentrations based on volume percent CO2.
		/// </summary>
		CO2_CO
	};
}
