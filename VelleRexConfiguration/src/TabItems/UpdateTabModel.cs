using System.Windows;

namespace VelleRexConfiguration.TabItems
{
    /// <summary>
    /// The model class for the UpdateTabView.
    /// </summary>
    internal class UpdateTabModel : ModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTabModel"/> class.
        /// </summary>
        public UpdateTabModel()
            : base(App.GetResourceManager())
        {
        }

        /// <summary>
        /// Checks for a program update when the update button is clicked.
        /// </summary>
        public void UpdateExecute_Clicked(object sender, RoutedEventArgs e)
        {
            var programUpdate = new ProgramUpdate();
            programUpdate.Check();
        }
    }
}
