/*
 * Main window whose whole layout comes from its markup; the constructor only loads that markup.
 */
namespace VelleRexConfiguration
{
	using System.Resources;
	using System.Windows;

	using log4net;

	using ObberaControlLibrary;

	using Obbera;
	using Obbera.Base;

	using VelleRexCommon.ExceptionDialog;

	
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow
	{
		public MainWindow()
		{
			this.InitializeComponent();
		}
	}
}
