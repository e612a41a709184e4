/*
 * Ordered list of TGraphItem objects bound to one TGraph. Add builds an item and fills its legend,
 * curve, color, scale and optional fixed range from the graph's preferred settings for the
 * position the item will occupy, then appends it. The indexer casts entries back to TGraphItem.
 */
using System;
using System.Collections;

namespace ZenlaLix.Graph
{
	/// <summary>
	/// Aufzählung von graph items
	/// </summary>
	public class TGraphItems : ArrayList
	{
		#region Attributes
		// Link auf den Graph
		private TGraph m_graph;

		#endregion

		#region Constructors
		/// <summary>
		/// Initialisiert den Graph link
		/// </summary>
		/// <param name="graph">Zugehöriger Graph</param>
		public TGraphItems(TGraph graph) : base()
		{
			m_graph = graph;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Fügt ein Element hinzu
		/// </summary>
		/// <returns>Elemnt</returns>
		public TGraphItem Add()
		{
			return this.Add(null, string.Empty);
		}

		/// <summary>
		/// Fügt ein Element hinzu
		/// </summary>
		/// <param name="dGraph">Messwerte</param>
		/// <param name="strUnit">Einheit</param>
		/// <returns>Element</returns>
		public TGraphItem Add(
			ArrayList dGraph,
			string strUnit)
		{
			TGraphItem item = new TGraphItem();
			item.Graph = dGraph;
			item.Unit = strUnit;
			// Count + 1 is the 1-based position the new item will take, so the third item asks for
			// preference 3. The preferred legend is used only when the unit equals the preferred
			// unit.
			if (strUnit == m_graph.GetPreferedUnit(Count + 1))
			{
				item.Legend = m_graph.GetPreferedLegend(Count + 1);
			}
			else
			{
				item.Legend = string.Empty;
			}
			item.Curve = m_graph.GetPreferedCurve(Count + 1);
			item.Color = m_graph.GetPreferedColor(Count + 1);
			item.UseScale = m_graph.GetPreferedScale(Count + 1);
			double dMin = m_graph.GetPreferedMin(Count + 1);
			double dMax = m_graph.GetPreferedMax(Count + 1);
			// When the preferred min lies below the max, autoscaling is switched off first so
			// SetYScale stores the bounds unrounded; the precision is one hundredth of the span,
			// so 0 to 50 gives 0.5.
			if (dMin != double.NaN && dMax != double.NaN && dMin < dMax)
			{
				item.Autoscale = false;
				item.SetYScale(dMin, dMax,(dMax - dMin) / 100.0);
			}

			base.Add(item);

			return item;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gettert für das indizierte Element
		/// </summary>
		/// <param name="nIndex">Index</param>
		/// <returns>Element</returns>
		public new TGraphItem this[int nIndex]
		{
			get
			{
				// Throws InvalidCastException if an object of another type was added through the
				// inherited ArrayList methods.
				return (TGraphItem)(base[nIndex]);
			}
		}
		#endregion
	}
}
