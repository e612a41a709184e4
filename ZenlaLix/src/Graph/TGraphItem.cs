/*
 * Holds one plotted curve's values and display settings, together with two vertical ranges: the
 * current one in m_dMin/m_dMax and a saved unzoomed copy. SetYScale sets both ranges, and
 * SetYScaleAuto calls it after scanning the odd entries of Graph; when autoscaling is on, both
 * pass the bounds through Base.Autoscale. SetZoomInScale changes only the current range, and
 * SetNoZoom copies the saved one back. SetYScale must therefore run before any zooming, or
 * SetNoZoom restores the unset saved fields, which are 0. The remaining members are plain stored
 * values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;

namespace ZenlaLix.Graph
{
	/// <summary>
	/// Beschreibt ein zu zeichnendes Bündel von Kurvenpunkten
	/// </summary>
	public class TGraphItem
	{

		#region Attributes

		// Genauigkeit (Anzeigegenauigkeit)
		private double m_dPrecision;

		// Minimaler Wert, wenn nicht Autoskaliert werden soll
		private double m_dMin;

		// Maximaler Wert, wenn nicht Autoskaliert werden soll
		private double m_dMax;
		/// <summary>
		/// Range from the last SetYScale call, which SetNoZoom copies back; the constructor does
		/// not set these, so they stay 0 until SetYScale runs.
		/// </summary>
		private double m_dMinNoZoom;
		private double m_dMaxNoZoom;

		/// <summary>
		/// Start at opposite extremes and change only through their setters; no method here updates
		/// them.
		/// </summary>
		private double m_dMinValue;
		private double m_dMaxValue;

		// Einheit
		private string m_strUnit;

		// Bezeichnung
		private string m_strLegend;

		// Kurvenpunkte
		private ArrayList m_dGraph;

		// Nutzt Kurve nummer ....
		private int m_iCurve;

		// Farbe der Kurve
		private Color m_color;

		// Autoskalierung der Kurve
		private bool m_bAutoscale;

		// Auswahl der Scala, -1 alle, 0,1 ode 2 ...
		private int m_iUseScale;

		/// <summary>
		/// Changed only through their properties and read by no method in this class; by default
		/// they cover the full double range with a resolution of 1.0.
		/// </summary>
		private double m_dMinAutoscale;
		private double m_dMaxAutoscale;
		private double m_dPrecisionAutoscale;

		private int m_iThickness;

		private DashStyle m_dashStyle;

		private MarkerType m_markerType;

		private double m_dLowerLimit;

		private double m_dUpperLimit;

		private bool m_bShowLimits;
		#endregion

		#region Constructors
		/// <summary>
		/// Konstruktor der Klasse
		/// </summary>
		public TGraphItem()
		{
			// Initialisiert den Attribute
			m_dPrecision = 0.01;
			// Min starts at double.MaxValue and Max at double.MinValue, an inverted range until
			// SetYScale runs.
			m_dMin = double.MaxValue;
			m_dMax = double.MinValue;
			m_dMinValue = double.MaxValue;
			m_dMaxValue = double.MinValue;
			m_strUnit = string.Empty;
			m_strLegend = string.Empty;
			// Stays null until a list is assigned; SetYScaleAuto reads Graph.Count, so Graph must
			// be set first.
			m_dGraph = null;
			m_iCurve = 0;
			m_color = Color.Black;
			m_bAutoscale = true;
			m_iUseScale = -1;
			m_dMinAutoscale = double.MinValue;
			m_dMaxAutoscale = double.MaxValue;
			m_dPrecisionAutoscale = 1.0;
			m_dashStyle = DashStyle.Solid;
			m_iThickness = 0;
			m_markerType = MarkerType.None;
			// By default the limits span the whole double range and are hidden.
			m_dLowerLimit = double.MinValue;
			m_dUpperLimit = double.MaxValue;
			m_bShowLimits = false;
		}

		/// <summary>
		/// Setzt die Minimum und Maximaware, wenn nciht autoskaliert werden soll
		/// 
		/// </summary>
		/// <param name="dMin">Minimalwert/param>
		/// <param name="dMax">Maximalwert</param>
		/// <param name="dPrecision">Auflösung</param>
		public void SetYScale(
			double dMin,
			double dMax,
			double dPrecision)
		{
			// With autoscaling on, the bounds are passed to Base.Autoscale with the given
			// precision and its Min/Max are taken; otherwise they are stored exactly as given.
			if (m_bAutoscale)
			{
				Base.Autoscale autoscale = new Base.Autoscale(
					dMin,
					dMax,
					dPrecision);
				m_dMin = autoscale.Min;
				m_dMax = autoscale.Max;
			}
			else
			{
				m_dMin = dMin;
				m_dMax = dMax;
			}

			// Every call replaces the saved unzoomed range, including a call made while zoomed in.
			m_dMinNoZoom = m_dMin;
			m_dMaxNoZoom = m_dMax;
			// Precision is stored as given, even when autoscaling; SetZoomInScale later scales it
			// down.
			m_dPrecision = dPrecision;
		}

		/// <summary>
		/// Setzt die Skala neu beim Zoomin
		/// </summary>
		/// <param name="dMinNew"></param>
		/// <param name="dMaxNew"></param>
		public void SetZoomInScale(
			double dMinNew,
			double dMaxNew)
		{
			// Zooming uses a tenth of the stored precision (0.1 becomes 0.01) and always rounds
			// through Base.Autoscale, whatever the Autoscale flag says; the saved unzoomed range
			// is left alone.
			Base.Autoscale autoscale = new Base.Autoscale(dMinNew, dMaxNew, (0.1 * m_dPrecision));

			m_dMin = autoscale.Min;
			m_dMax = autoscale.Max;
		}

		/// <summary>
		/// Initialisiert die normale Skala mit der ohne Zoom missen
		/// </summary>
		public void SetNoZoom()
		{
			// Undoes any SetZoomInScale calls by restoring the range saved by the last SetYScale.
			m_dMin = m_dMinNoZoom;
			m_dMax = m_dMaxNoZoom;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Sagt ob die Achse Autoskaliert verwenden soll oder nicht
		/// </summary>
		public bool Autoscale
		{
			get
			{
				return m_bAutoscale;
			}
			set
			{
				m_bAutoscale = value;
				// Switching on reruns SetYScale on the saved range and precision, so it is rounded
				// now that the flag is true; switching off keeps the current range unchanged.
				if (value)
				{
					// Hier muss man was machen wenn autoscaliert werden soll
					SetYScale(m_dMinNoZoom, m_dMaxNoZoom, m_dPrecision);
				}
			}
		}

		/// <summary>
		/// Getter und Setter für Precision genauigkeit der Anzeige in der Proberty
		/// </summary>
		public double Precision
		{
			get
			{
				return m_dPrecision;
			}
			set
			{
				m_dPrecision = value;
			}
		}

		/// <summary>
		/// Gettert und Setter für Miniinum der Werte
		/// </summary>
		public double Min
		{
			get
			{
				return m_dMin;
			}
			set
			{
				m_dMin = value;
			}
		}

		/// <summary>
		/// Getter und Setter für Max der Werte
		/// </summary>
		public double Max
		{
			get
			{
				return m_dMax;
			}
			set
			{
				m_dMax = value;
			}
		}

		/// <summary>
		/// Getter und Setter für Minimum der Values
		/// </summary>
		public double MinValue
		{
			get
			{
				return m_dMinValue;
			}
			set
			{
				m_dMinValue = value;
			}
		}

		/// <summary>
		/// Getter und Setter für Maximum der Werte
		/// </summary>
		public double MaxValue
		{
			get
			{
				return m_dMaxValue;
			}
			set
			{
				m_dMaxValue = value;
			}
		}

		/// <summary>
		/// Getter und Setter für merken des minimum wenn autoskaliert wird
		/// </summary>
		public double MinAutoscale
		{
			get
			{
				return m_dMinAutoscale;
			}
			set
			{
				m_dMinAutoscale = value;
			}
		}

		/// <summary>
		/// Getter und Setter für das merken des Maximum wenn autoskaliert wird
		/// </summary>
		public double MaxAutoscale
		{
			get
			{
				return m_dMaxAutoscale;
			}
			set
			{
				m_dMaxAutoscale = value;
			}
		}

		/// <summary>
		/// Getter und Setter für merken der Auflösung wenn autoskaliert wird
		/// </summary>
		public double PrecisionAutoscale
		{
			get
			{
				return m_dPrecisionAutoscale;
			}
			set
			{
				m_dPrecisionAutoscale = value;
			}
		}

		/// <summary>
		/// Ermittelt aus den Werten der Kurve die scala durch autoskalierung
		/// </summary>
		public void SetYScaleAuto()
		{
			double dMin = double.MaxValue;
			double dMax = double.MinValue;
			double dPrecision = 1.0;

			// Graph is read as pairs: only the odd indexes 1, 3, 5… are taken as y values. An
			// entry that is not a boxed double throws on the cast and is skipped.
			for (int i = 1; i < Graph.Count; i += 2)
			{
				try
				{
					double dValue = (double)Graph[i];
					if (dValue < dMin)
					{
						dMin = dValue;
					}

					if (dValue > dMax)
					{
						dMax = dValue;
					}
				}
				catch (Exception)
				{
				}
			}

			// If no value could be read, for example from an empty list, the scale is left
			// unchanged.
			if (dMin == double.MaxValue)
			{
				return;
			}
			if (dMax == double.MinValue)
			{
				return;
			}

			// The resolution follows the span: a span of 25 keeps 1.0, a span of 4 gives 0.1, and
			// a span of 0.5 passes both checks and ends at 0.01.
			if ((dMax - dMin) < 10.0)
			{
				dPrecision = 0.1;
			}

			if ((dMax - dMin) < 1.0)
			{
				dPrecision = 0.01;
			}

			// Rounding happens only if Autoscale is true, and the saved unzoomed range is
			// replaced.
			SetYScale(dMin, dMax, dPrecision);
		}


		/// <summary>
		/// Getter und Setter für die Einheit
		/// </summary>
		public string Unit
		{
			get
			{
				return m_strUnit;
			}
			set
			{
				m_strUnit = value;
			}
		}

		/// <summary>
		/// Getter und Setter für die Farbe
		/// </summary>
		public Color Color
		{
			get
			{
				return m_color;
			}
			set
			{
				m_color = value;
			}
		}

		/// <summary>
		/// Getter und Setter für die Skala
		/// </summary>
		public int UseScale
		{
			get
			{
				return m_iUseScale;
			}
			set
			{
				m_iUseScale = value;
			}
		}

		/// <summary>
		/// Getter und Setter für die Legende
		/// </summary>
		public string Legend
		{
			get
			{
				return m_strLegend;
			}
			set
			{
				m_strLegend = value;
			}
		}

		/// <summary>
		/// Getter und Setter für die Messwerte
		/// </summary>
		public ArrayList Graph
		{
			get
			{
				return m_dGraph;
			}
			set
			{
				m_dGraph = value;
			}
		}

		/// <summary>
		/// Getter und Setter für die Kurve
		/// </summary>
		public int Curve
		{
			get
			{
				return m_iCurve;
			}
			set
			{
				m_iCurve = value;
			}
		}

		/// <summary>
		/// DashStyle für den Graphen
		/// </summary>
		public DashStyle DashStyle
		{
			get
			{
				return m_dashStyle;
			}
			set
			{
				m_dashStyle = value;
			}
		}

		/// <summary>
		/// Dicke des Graphen
		/// </summary>
		public int Thickness
		{
			get
			{
				return m_iThickness;
			}
			set
			{
				m_iThickness = value;
			}
		}

		/// <summary>
		/// Marker an die Punkt zeichnen
		/// </summary>
		public MarkerType MarkerType
		{
			get
			{
				return m_markerType;
			}
			set
			{
				m_markerType = value;
			}
		}

		/// <summary>
		/// Untergrenze des Graphen
		/// </summary>
		public double LowerLimit
		{
			get
			{
				return m_dLowerLimit;
			}
			set
			{
				m_dLowerLimit = value;
			}
		}

		/// <summary>
		/// Obergrenze des Graphen
		/// </summary>
		public double UpperLimit
		{
			get
			{
				return m_dUpperLimit;
			}
			set
			{
				m_dUpperLimit = value;
			}
		}

		/// <summary>
		/// Grenzwertmarkierung des Graphen
		/// </summary>
		public bool ShowLimits
		{
			get
			{
				return m_bShowLimits;
			}
			set
			{
				m_bShowLimits = value;
			}
		}
		#endregion
	}
}
