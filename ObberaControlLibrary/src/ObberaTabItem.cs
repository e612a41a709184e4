/*
 * Tab page of the maker's tabbed windows.
 */
namespace ObberaControlLibrary
{
	using System.Windows.Controls;

	/// <summary>
	/// A tab page; it keeps the theme's TabItem look.
	/// </summary>
	public class ObberaTabItem : TabItem
	{
	}
}
