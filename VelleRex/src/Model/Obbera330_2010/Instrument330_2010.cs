using System;
using System.Globalization;
using Obbera.Base;
using ElnoRex;
using VelleRex.Xml;
using System.Threading;

namespace VelleRex.Model.Obbera330_2010
{
  /// <summary>
  /// Instrument for family 330.
  /// </summary>
  public class Instrument330_2010 : Instrument
  {
    /// <summary>Create and initialize instance.</summary>
    /// <param name="device">Device instance.</param>
    public Instrument330_2010(Device device)
      : base(device)
    {
    }

    /// <summary>
    /// Retrieve device information from actual device.
    /// </summary>
    /// <returns>
    /// Instrument information.
    /// </returns>
    /// <exception cref="DeviceException">
    /// Error occured.
    /// </exception>
    protected override InstrumentType RetrieveInfo()
    {
      if (this.information != null)
        return this.information;

      if (this.Subtype == DeviceSubtype.Invalid ||
          this.Subtype == DeviceSubtype.Obbera335 ||
          this.Subtype == DeviceSubtype.Obbera340)
      {
        Exception x = new Exception(string.Format(CultureInfo.CurrentCulture,
          Localize.GetText(App.GetResourceManager(), "Instrument.Info.UnsupportedSubtype"), this.Subtype));
        App.Logger.Error(x.Message, x);
        throw x;
      }

      this.information = new InstrumentType();
      this.information.Manufacturer = NonTranslatableResources.InstrumentManufacturer;
      this.information.Type = this.Name;
      this.information.SerialNumber = this.Device.SerialNumber;
      this.information.Properties = this.Properties;
      this.information.PropertiesSpecified = true;
      this.information.MaxNumTesters = 0.ToString(CultureInfo.InvariantCulture);
      this.information.CustomerIdLength = 20.ToString(CultureInfo.InvariantCulture);
      this.information.FireplaceIdLength = 0.ToString(CultureInfo.InvariantCulture);
      this.information.Certifications = NonTranslatableResources.Obbera330Certifications;
      this.information.TimeValid = (DateTime.Now.Subtract(this.Device.DateTime).Duration() <
          Instrument.AllowedTimeDeviance);
      this.information.TimeValidSpecified = true;

      return this.information;
    }

    /// <summary>
    /// Send locations to device.
    /// </summary>
    /// <param name="locations">Locations to send.</param>
    /// <returns>Number of locations sent.</returns>
    /// <remarks>
    /// <para>Currently, a bug in the obbera 330 API doesn't allow us to write multiple locations at once.
    ///   Therefore, we have to loop ourselves.</para>
    /// </remarks>
    protected override int SendLocationsToDevice(LocationDescr[] locations)
    {
      /* Currently, a bug in the obbera 330 API doesn't allow us to write multiple locations
       * at once. */
      CultureInfo sysInfo = Thread.CurrentThread.CurrentUICulture;
      int result = 0;
      int count = locations.Length;
      int step = (count > 0) ? 50 / count : 0;
      int progress = 30;
      try
      {
        LocationDescr[] singleLoc = new LocationDescr[1];
        foreach (LocationDescr loc in locations)
        {
          singleLoc[0] = loc;
          // pretent we are in Germany...
          Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
          this.Device.LoadLocations(singleLoc);
          Thread.CurrentThread.CurrentUICulture = sysInfo;
          result++;
          progress += step;
          App.UpdateProgress(progress, Localize.GetText(App.GetResourceManager(), "Progress.LoadingLocations"));
        }
      }
      finally
      {
        Thread.CurrentThread.CurrentUICulture = sysInfo;
      }
      return result;
    }

    #region Adapters

    /// <summary>
    /// Retrieve adapter for transforming Customer -> Location.
    /// </summary>
    protected override ICustomerToLocationAdapter CustomerToLocationAdapter
    {
      get
      {
        if (this.customerToLocationAdapter == null)
          this.customerToLocationAdapter = new CustomerToLocationAdapter330_2010(this.Device);
        return this.customerToLocationAdapter;
      }
    }

    /// <summary>
    /// Retrieve adapter for transforming Location -> Customer.
    /// </summary>
    protected override ILocationToCustomerAdapter LocationToCustomerAdapter
    {
      get
      {
        if (this.locationToCustomerAdapter == null)
          this.locationToCustomerAdapter = new LocationToCustomerAdapter330_2010();
        return this.locationToCustomerAdapter;
      }
    }

    /// <summary>
    /// Retrieve adapter for transforming device measurements.
    /// </summary>
    protected override IMeasurementsAdapter MeasurementsAdapter
    {
      get
      {
        if (this.measurementsAdapter == null)
          measurementsAdapter = new MeasurementsAdapter330_2010(this.Device);
        return measurementsAdapter;
      }
    }

    /// <summary>
    /// Retrieve adapter for transforming online values.
    /// </summary>
    protected override IOnlineValuesAdapter OnlineValuesAdapter
    {
      get
      {
        if (this.onlineValuesAdapter == null)
          this.onlineValuesAdapter = new OnlineValuesAdapter330_2010(this.Device);
        return this.onlineValuesAdapter;
      }
    }

    #endregion // Adapters

    private InstrumentType information;
    private ICustomerToLocationAdapter customerToLocationAdapter;
    private ILocationToCustomerAdapter locationToCustomerAdapter;
    private IMeasurementsAdapter measurementsAdapter;
    private IOnlineValuesAdapter onlineValuesAdapter;
  }
}
