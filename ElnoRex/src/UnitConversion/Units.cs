/*
 * Lists the display units for measured values, grouped by quantity; no member sets a value, so
 * each takes its declaration position counting from zero, and reordering members changes those
 * numbers.
 */
namespace ElnoRex.UnitConversion
{


	/// <summary>
	/// Enumeration of the display units for measured values.
	/// </summary>
	public enum Units { 
		/// <summary>
		/// GradC is 0 and mgPerM3 is 36.
		/// </summary>
		GradC, 
		GradF, 
		Meter, 
		Inch, 
		Foot, 
		SquareMeter, 
		SquareMilliMeter, 
		SquareCentiMeter, 
		SquareInch, 
		SquareFoot, 
		bar, 
		Pa, 
		hPa, 
		kPa, 
		MPa, 
		mbar, 
		inHg, 
		mmHg, 
		inW, 
		mmW, 
		psi, 
		Torr, 
		MeterPerSecond, 
		FootPerMinute, 
		Kg, 
		Lb, 
		Ounce, 
		Gramm, 
		Liter, 
		M3, 
		Gallon, 
		CubicFeet, 
		USFluidOunce,
		KgPerM3,
		PoundsPerFoot3,
		gPerM3,
		mgPerM3
	};




}
