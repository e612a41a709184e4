/*
 * Command of the views' buttons that runs an action of the model; it can always execute.
 */
namespace VelleRexConfiguration
{
	using System;
	using System.Windows.Input;

	/// <summary>
	/// An <see cref="ICommand"/> over an action.
	/// </summary>
	internal class RelayCommand : ICommand
	{
		private readonly Action<object> execute;

		/// <summary>
		/// Initializes a new instance of the <see cref="RelayCommand"/> class.
		/// </summary>
		/// <param name="execute">The action the command runs, given the command parameter.</param>
		public RelayCommand(Action<object> execute)
		{
			this.execute = execute;
		}

		/// <summary>
		/// Never raised: the command can always execute.
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			add { }
			remove { }
		}

		/// <inheritdoc />
		public bool CanExecute(object parameter)
		{
			return true;
		}

		/// <inheritdoc />
		public void Execute(object parameter)
		{
			this.execute(parameter);
		}
	}
}
