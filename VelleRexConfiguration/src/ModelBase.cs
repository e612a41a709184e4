/*
 * Base of the tab models: localized texts through localize[key] from the model's resource manager, and
 * property change notification for the views bound to the model.
 */
namespace VelleRexConfiguration
{
	using System.ComponentModel;
	using System.Resources;

	using Obbera.Base;

	/// <summary>
	/// Base class of the view models.
	/// </summary>
	internal abstract class ModelBase : INotifyPropertyChanged
	{
		/// <summary>
		/// The localized texts of this model: localize[key].
		/// </summary>
		protected readonly Texts localize;

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelBase"/> class.
		/// </summary>
		/// <param name="resourceManager">The resources the texts come from.</param>
		protected ModelBase(ResourceManager resourceManager)
		{
			this.localize = new Texts(resourceManager);
		}

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises <see cref="PropertyChanged"/>.
		/// </summary>
		/// <param name="propertyName">Name of the changed property.</param>
		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <summary>
	/// Localized texts of a resource manager by key; without a manager, the program's own resources
	/// (App.xaml holds one for the views' markup: {Binding [key], Source={StaticResource Texts}}).
	/// </summary>
	public class Texts : LocalizedTexts
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Texts"/> class over the program's resources.
		/// </summary>
		public Texts()
			: this(App.GetResourceManager())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Texts"/> class.
		/// </summary>
		/// <param name="resourceManager">The resources the texts come from.</param>
		public Texts(ResourceManager resourceManager)
			: base(resourceManager)
		{
		}
	}
}
