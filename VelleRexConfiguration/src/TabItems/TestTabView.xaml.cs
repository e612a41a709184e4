/*
 * Code-behind for the test tab: it applies the shared tab style, sizes the help content, and on
 * load copies the command labels and selected index from a TestTabModel into the radio group. Each
 * UI handler forwards to the matching model method only when the DataContext is a TestTabModel, so
 * the model holds the state and logic.
 */
using System.Windows;
using ObberaControlLibrary;
using VelleRexConfiguration.UserControls;

namespace VelleRexConfiguration.TabItems
{
    /// <summary>
    /// Interaction logic for the TestTabView.xaml.
    /// </summary>
    /// <seealso cref="ObberaControlLibrary.ObberaTabItem" />
    public partial class TestTabView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TestTabView"/> class.
        /// </summary>
        public TestTabView()
        {
            this.InitializeComponent();
            this.Style = (Style)this.TryFindResource(typeof(ObberaTabItem));
            object helpContent = this.helpControl.FindName("helpContent");
            // The width expression evaluates to 180; the step is skipped when the help control has
            // no element named helpContent.
            if (helpContent is FrameworkElement)
            {
                (helpContent as FrameworkElement).Width = 98.0 * 2.0 - 16.0;
            }
        }

        /// <summary>
        /// Handles the Loaded event of the TestTab control.
        /// </summary>
        private void TestTab_Loaded(object sender, RoutedEventArgs e)
        {
            // Without a TestTabModel as DataContext, the radio group keeps its own labels and
            // index.
            if (this.DataContext is TestTabModel)
            {
                TestTabModel model = this.DataContext as TestTabModel;
                this.CommandsRadioGroup.RadioButtonLabels = model.RadioButtonLabels;
                this.CommandsRadioGroup.CheckedIndex = model.SelectedCommandIndex;
            }
        }

        /// <summary>
        /// Forwarding the new index keeps the model's selection, input enablement and execute
        /// enablement in step with the radio group.
        /// </summary>
        private void CommandsRadioGroup_CheckedIndexChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            if (this.DataContext is TestTabModel)
            {
                (this.DataContext as TestTabModel).CommandIndex_Changed(sender, e);
            }
        }

        private void InputFileSearch_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is TestTabModel)
            {
                (this.DataContext as TestTabModel).InputFileSearch_Clicked(sender, e);
            }
        }

        private void OutputFileSearch_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is TestTabModel)
            {
                (this.DataContext as TestTabModel).OutputFileSearch_Clicked(sender, e);
            }
        }

        /// <summary>
        /// The model builds the argument string and starts the executable named in the registry.
        /// </summary>
        private void TestExecute_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is TestTabModel)
            {
                (this.DataContext as TestTabModel).TestExecute_Clicked(sender, e);
            }
        }
    }
}
