using System.Windows;
using System.Windows.Controls;

namespace VelleRexConfiguration.UserControls
{
    /// <summary>
    /// Interaction logic for a group of two vertical radio buttons.
    /// </summary>
    /// <seealso cref="System.Windows.Controls.UserControl" />
    public partial class DoubleVRadioButtonGroup : UserControl
    {
        /// <summary>
        /// The dependency property which saves the index of the checked radio buttons.
        /// </summary>
        public static readonly DependencyProperty CheckedIndexProperty =
            DependencyProperty.Register(
                "CheckedIndex",
                typeof(int),
                typeof(DoubleVRadioButtonGroup),
                new FrameworkPropertyMetadata(
                    -1,
                    OnCheckedIndexChanged));

        /// <summary>
        /// The dependency property which saves the labels of the radio buttons.
        /// </summary>
        public static readonly DependencyProperty
            RadioButtonLabelsProperty =
                DependencyProperty.Register(
                    "RadioButtonLabels",
                    typeof(string[]),
                    typeof(DoubleVRadioButtonGroup));

        /// <summary>
        /// The event which is raised when the CheckedIndex has changed.
        /// </summary>
        public static readonly RoutedEvent CheckedIndexChangedEvent =
            EventManager.RegisterRoutedEvent(
                "CheckedIndexChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedPropertyChangedEventHandler<int>),
                typeof(DoubleVRadioButtonGroup));

        /// <summary>
        /// Initializes a new instance of the <see cref="DoubleVRadioButtonGroup"/> class.
        /// </summary>
        public DoubleVRadioButtonGroup()
        {
            this.InitializeComponent();
            this.TopRadioButton.Checked += this.RadioButton_Checked_Changed;
            this.TopRadioButton.Unchecked += this.RadioButton_Checked_Changed;
            this.BottomRadioButton.Checked += this.RadioButton_Checked_Changed;
            this.BottomRadioButton.Unchecked += this.RadioButton_Checked_Changed;
        }

        /// <summary>
        /// Occurs when the checked index changed.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<int> CheckedIndexChanged
        {
            add { this.AddHandler(CheckedIndexChangedEvent, value); }

            remove { this.RemoveHandler(CheckedIndexChangedEvent, value); }
        }

        /// <summary>
        /// Gets or sets the index of the checked radio button.
        /// </summary>
        public int CheckedIndex
        {
            get
            {
                return (int)this.GetValue(CheckedIndexProperty);
            }

            set
            {
                this.RefreshData(value);
                this.SetValue(CheckedIndexProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the radio button labels.
        /// </summary>
        public string[] RadioButtonLabels
        {
            get
            {
                return (string[])this.GetValue(RadioButtonLabelsProperty);
            }

            set
            {
                if (value.Length >= 2)
                {
                    this.TopRadioButton.Content = value[0];
                    this.BottomRadioButton.Content = value[1];
                }

                this.SetValue(RadioButtonLabelsProperty, value);
            }
        }

        /// <summary>
        /// Called when the CheckedIndex has been changed.
        /// </summary>
        protected virtual void OnCheckedIndexChanged(
            RoutedPropertyChangedEventArgs<int> args)
        {
            this.RefreshData(args.NewValue);
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Called when the CheckedIndex has been changed.
        /// </summary>
        private static void OnCheckedIndexChanged(
            DependencyObject obj,
            DependencyPropertyChangedEventArgs args)
        {
            ThrowCheckedIndexChangedEvent(obj, args);
        }

        /// <summary>
        /// Throw is called when the CheckedIndex has been changed.
        /// </summary>
        private static void ThrowCheckedIndexChangedEvent(
            DependencyObject obj,
            DependencyPropertyChangedEventArgs args)
        {
            var group = (DoubleVRadioButtonGroup)obj;
            var argsGroupCheckedChanged =
                new RoutedPropertyChangedEventArgs<int>(
                    (int)args.OldValue,
                    (int)args.NewValue,
                    CheckedIndexChangedEvent);
            group.OnCheckedIndexChanged(argsGroupCheckedChanged);
        }

        /// <summary>
        /// Called when a radio button has been checked.
        /// </summary>
        private void RadioButton_Checked_Changed(
            object sender,
            RoutedEventArgs e)
        {
            int checkedIndex = -1;
            if (this.TopRadioButton.IsChecked == true)
            {
                checkedIndex = 0;
            }
            else if (this.BottomRadioButton.IsChecked == true)
            {
                checkedIndex = 1;
            }

            this.CheckedIndex = checkedIndex;
        }

        /// <summary>
        /// Refreshes the data with given index.
        /// </summary>
        /// <param name="val">The val.</param>
        public void RefreshData(int val)
        {
            if (val == 0)
            {
                if (this.TopRadioButton.IsChecked != true)
                {
                    this.TopRadioButton.IsChecked = true;
                }
            }
            else if (val == 1)
            {
                if (this.BottomRadioButton.IsChecked != true)
                {
                    this.BottomRadioButton.IsChecked = true;
                }
            }
        }
    }
}
