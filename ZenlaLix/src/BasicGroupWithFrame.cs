using System.Drawing;
using System.Windows.Forms;

namespace ZenlaLix
{
  /// <summary>
  /// Gruppe mit Rahmen und Descriptiontext im Stil von Visual Studio 2005
  /// </summary>
  public partial class BasicGroupWithFrame : UserControl
  {
    #region private Konstruktor
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="BasicGroupWithFrame"/> Klasse.
        /// </summary>
    private BasicGroupWithFrame()
    {
      InitializeComponent();
      BackColor = Color.Transparent;
      ForeColor = SystemColors.ControlDarkDark;
    }
    #endregion
  }
}
