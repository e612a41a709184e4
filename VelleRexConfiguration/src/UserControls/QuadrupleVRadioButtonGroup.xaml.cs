/*
 * Keeps four vertically stacked radio buttons in step with an integer CheckedIndex, which is 0 to
 * 3 for the checked button and -1 for none. A click runs RadioButton_Checked_Changed, which
 * derives the index and assigns CheckedIndex. Any change of the property runs the change callback,
 * which checks the matching button through RefreshData and raises the bubbling CheckedIndexChanged
 * event, once a change.
 */
namespace VelleRexConfiguration.UserControls
{
	using System.Windows;
	using System.Windows.Controls;

	using VelleRexCommon;

	/// <summary>
	/// Interaction logic for QuadrupleVRadioButtonGroup.xaml
	/// </summary>
	public partial class QuadrupleVRadioButtonGroup
	{
		#region Dependency Properties

		/// <summary>
		/// CheckedIndex reads -1 before any button is checked, so a first value of 0 is a change too.
		/// </summary>
		public static readonly DependencyProperty CheckedIndexProperty = DependencyProperty.Register(
			"CheckedIndex", typeof(int), typeof(QuadrupleVRadioButtonGroup), new FrameworkPropertyMetadata(-1, OnCheckedIndexChanged));

		public static readonly DependencyProperty RadioButtonLabelsProperty = DependencyProperty.Register(
			"RadioButtonLabels", typeof(string[]), typeof(QuadrupleVRadioButtonGroup));

		#endregion

		#region Routed Event CheckedIndexChanged

		public static readonly RoutedEvent CheckedIndexChangedEvent = EventManager.RegisterRoutedEvent(
			"CheckedIndexChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(QuadrupleVRadioButtonGroup));

		public event RoutedPropertyChangedEventHandler<int> CheckedIndexChanged
		{
			add
			{
				this.AddHandler(CheckedIndexChangedEvent, value);
			}
			remove
			{
				this.RemoveHandler(CheckedIndexChangedEvent, value);
			}
		}

		#endregion

		#region Properties

		public int CheckedIndex
		{
			get
			{
				return (int)this.GetValue(CheckedIndexProperty);
			}

			// RefreshData runs before SetValue, so the button is checked even when the value is
			// unchanged and no callback fires.
			set
			{
				this.RefreshData(value);
				this.SetValue(CheckedIndexProperty, value);
			}
		}

		public string[] RadioButtonLabels
		{
			get
			{
				return (string[])this.GetValue(RadioButtonLabelsProperty);
			}

			set
			{
				// Captions reach the buttons only here and only with at least four labels; any
				// extra labels are ignored.
				if (value.Length >= 4)
				{
					this.FirstRadioButton.Content = value[0];
					this.SecondRadioButton.Content = value[1];
					this.ThirdRadioButton.Content = value[2];
					this.FourthRadioButton.Content = value[3];
				}

				this.SetValue(RadioButtonLabelsProperty, value);
			}
		}

		#endregion

		public QuadrupleVRadioButtonGroup()
		{
			this.InitializeComponent();
		}

		protected virtual void OnCheckedIndexChanged(RoutedPropertyChangedEventArgs<int> args)
		{
			this.RefreshData(args.NewValue);
			this.RaiseEvent(args);
		}

		private static void OnCheckedIndexChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			QuadrupleVRadioButtonGroup.ThrowCheckedIndexChangedEvent(obj, args);
		}

		private static void ThrowCheckedIndexChangedEvent(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			QuadrupleVRadioButtonGroup ctr = (QuadrupleVRadioButtonGroup)obj;

			RoutedPropertyChangedEventArgs<int> eargs = new RoutedPropertyChangedEventArgs<int>(
										(int)args.OldValue, (int)args.NewValue, QuadrupleVRadioButtonGroup.CheckedIndexChangedEvent);
			ctr.OnCheckedIndexChanged(eargs);
		}

		/// <summary>
		/// Runs for both Checked and Unchecked of every button. The first checked button in order
		/// wins; for example, with only the third checked the index is 2.
		/// </summary>
		private void RadioButton_Checked_Changed(object sender, RoutedEventArgs e)
		{
			int iValue = -1;
			if (this.FirstRadioButton.IsChecked == true)
			{
				iValue = 0;
			}
			else if (this.SecondRadioButton.IsChecked == true)
			{
				iValue = 1;
			}
			else if (this.ThirdRadioButton.IsChecked == true)
			{
				iValue = 2;
			}
			else if (this.FourthRadioButton.IsChecked == true)
			{
				iValue = 3;
			}

			this.CheckedIndex = iValue;
		}

		/// <summary>
		/// Values outside 0 to 3, including -1, leave the buttons untouched. The lifted negation
		/// makes each test true only when IsChecked is false, so a null state is left as it is.
		/// </summary>
		public void RefreshData(int val)
		{
			if (val == 0)
			{
				if (!this.FirstRadioButton.IsChecked == true)
				{
					this.FirstRadioButton.IsChecked = true;
				}
			}
			else if (val == 1)
			{
				if (!this.SecondRadioButton.IsChecked == true)
				{
					this.SecondRadioButton.IsChecked = true;
				}
			}
			else if (val == 2)
			{
				if (!this.ThirdRadioButton.IsChecked == true)
				{
					this.ThirdRadioButton.IsChecked = true;
				}
			}
			else if (val == 3)
			{
				if (!this.FourthRadioButton.IsChecked == true)
				{
					this.FourthRadioButton.IsChecked = true;
				}
			}
		}
	}
}
