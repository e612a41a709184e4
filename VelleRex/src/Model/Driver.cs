/*
 * Wraps one lazily created instrument behind four request/response operations. Each operation
 * pre-fills a result with version, manufacturer and, where the request carries one, its
 * transmission id. Three operations reject a request whose version is not Item100 before touching
 * the device. Every operation then connects through CheckInitialized, reads instrument information
 * and performs its own step, reporting progress at 10, 20 and 30. Any exception, including use
 * after disposal, is logged and returned as STATE_ERROR with the exception message instead of
 * propagating.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Obbera.Base;
using ElnoRex;
using VelleRex.Xml;

namespace VelleRex.Model
{
  /// <summary>
  /// Main helper class for accessing the instrument.
  /// </summary>
  public class Driver : IDisposable
  {
    /// <summary>
    /// Create new instance.
    /// </summary>
    /// <param name="configuration">
    /// Configuration data
    /// </param>
    public Driver(IConfiguration configuration)
    {
      // Only stored here; it is not validated until the first operation reaches CheckInitialized.
      this.configuration = configuration;
      // The default factory can be replaced through the protected InstrumentFactory property, but
      // only before the first successful CheckInitialized, which is the only place it is
      // consulted.
      this.instrumentFactory = new InstrumentFactory();
    }

    #region IDisposable implementation

    /// <summary>
    /// Dispose instance.
    /// </summary>
    public void Dispose()
    {
      // The instrument is released here instead of waiting for garbage collection.
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose derived instance.
    /// </summary>
    /// <param name="disposing">
    /// true if called through <see cref="Dispose()"/>, false if called through
    /// the Finalizer/Destructor.
    /// </param>
    protected virtual void Dispose(bool disposing)
    {
      // A second Dispose call returns here, so the instrument is never disposed twice.
      if (disposed)
        return;
      // With disposing false nothing is released and the disposed flag stays unset.
      if (disposing)
      {
        if (this.instrument != null)
        {
          this.instrument.Dispose();
          // Clearing the field keeps CheckInitialized from handing out a disposed instrument.
          this.instrument = null;
        }
        // Once set, every later operation fails in CheckInitialized with ObjectDisposedException.
        disposed = true;
      }
    }

    #endregion

    /// <summary>
    /// Instrument factory.
    /// </summary>
    protected InstrumentFactory InstrumentFactory
    {
      // Read on every call of CheckInitialized that still has no instrument.
      get { return instrumentFactory; }
      // A replacement has no effect on an instrument that is already cached.
      set { instrumentFactory = value; }
    }

    /// <summary>
    /// Check initialization and initialize if neccessary.
    /// </summary>
    /// <exception cref="ObjectDisposedException">Instance already destroyed.</exception>
    /// <exception cref="InvalidOperationException">Initialization failed.</exception>
    private void CheckInitialized()
    {
      // Checked before the cache test, so a disposed driver fails even though the instrument field
      // was cleared.
      if (disposed)
        throw new ObjectDisposedException(this.GetType().Name);
      // Once created, the instrument is reused by all later operations; the configuration is not
      // checked again.
      if (this.instrument != null)
        return;

      // Validation runs before the factory is asked. If either step throws, the field stays null
      // and the next operation tries again.
      this.configuration.CheckInitialized();
      this.instrument = this.InstrumentFactory.GetInstrument(this.configuration);
    }

    #region Driver methods

    /// <summary>
    /// Read device information.
    /// </summary>
    /// <returns>Instrument info structure.</returns>
    public InstrumentInfoType GetInstrumentInformation()
    {
      // Filled before the try block, so even a failed connection returns a result with version and
      // manufacturer set.
      InstrumentInfoType result = new InstrumentInfoType();
      // Unlike the other operations, Version here is an array holding the single supported
      // version.
      result.Version = new VersionType[] { VersionType.Item100 };
      result.Instrument = new InstrumentType();
      result.Instrument.Manufacturer = NonTranslatableResources.InstrumentManufacturer;

      try
      {
        App.UpdateProgress(10, Localize.GetText(App.GetResourceManager(), "Progress.Connecting"));
        App.Logger.Info(Localize.GetText(App.GetResourceManager(), "Logger.Instr.Connect"));
        // Failures here, including ObjectDisposedException, are caught below and turned into an
        // error result.
        this.CheckInitialized();

        App.UpdateProgress(20, Localize.GetText(App.GetResourceManager(), "Progress.ReadingInformation"));
        // Replaces the placeholder instrument that carries only the manufacturer.
        result.Instrument = this.instrument.GetInformation();

        App.Logger.Info(Localize.GetText(App.GetResourceManager(), "Logger.CloseResponse"));
        // No transmission state is set in this method on success; the state is left to the
        // instrument's UpdateErrorState.
        this.instrument.UpdateErrorState(result);
      }
      catch (Exception x)
      {
        // The whole exception is logged, while only its message goes back to the caller.
        App.Logger.Error(x);
        result.TransmissionState = TransmissionStateType.STATE_ERROR;
        result.ErrorText = x.Message;
      }

      return result;
    }

    /// <summary>
    /// Send locations to device.
    /// </summary>
    /// <param name="pcToInstrument">Locations to send.</param>
    /// <returns>Call result.</returns>
    public TransmissionResultType SendLocationsToInstrument(PcToInstrumentType pcToInstrument)
    {
      TransmissionResultType result = new TransmissionResultType();
      result.Version = VersionType.Item100;
      result.Instrument = new InstrumentType();
      result.Instrument.Manufacturer = NonTranslatableResources.InstrumentManufacturer;      
      // Copied before the version check, so a rejected request still gets its id back.
      result.TransmissionId = pcToInstrument.TransmissionId;

      App.Logger.Info(Obbera.Base.Localize.GetText(App.GetResourceManager(), "Logger.CheckVersion"));
      // A mismatch returns at once, without connecting or reporting progress.
      if (VersionType.Item100 != pcToInstrument.Version)
      {
        result.TransmissionState = TransmissionStateType.STATE_ERROR;
        // The localized text receives the request's version and the supported version, in that
        // order.
        result.ErrorText = string.Format(
          CultureInfo.CurrentCulture,
          Obbera.Base.Localize.GetText(App.GetResourceManager(), "Driver.BadVersion"),
          pcToInstrument.Version, VersionType.Item100);
        return result;
      }
      try
      {
        App.UpdateProgress(10, Localize.GetText(App.GetResourceManager(), "Progress.Connecting"));
        App.Logger.Info(Localize.GetText(App.GetResourceManager(), "Logger.Instr.Connect"));
        this.CheckInitialized();

        App.UpdateProgress(20, Localize.GetText(App.GetResourceManager(), "Progress.ReadingInformation"));
        result.Instrument = this.instrument.GetInformation();

        // With no customer data the call still reaches STATE_OK after only reading instrument
        // information.
        if (pcToInstrument.Customer != null)
        {
          App.UpdateProgress(30, Localize.GetText(App.GetResourceManager(), "Progress.LoadingLocations"));
          // Converting the customer data and writing it to the device is done by the instrument;
          // this method only forwards it.
          instrument.LoadLocations(pcToInstrument.Customer);
        }

        App.Logger.Info(Obbera.Base.Localize.GetText(App.GetResourceManager(), "Logger.CloseResponse"));
        result.TransmissionState = TransmissionStateType.STATE_OK;
        // An empty string, not null, marks success.
        result.ErrorText = string.Empty;
      }
      catch (Exception x)
      {
        // This path logs only the message, at Info level, unlike the other operations.
        App.Logger.Info(x.Message);
        result.TransmissionState = TransmissionStateType.STATE_ERROR;
        result.ErrorText = x.Message;
      }

      return result;
    }

    /// <summary>
    /// Get measurement data from device.
    /// </summary>
    /// <param name="transmissionInfo">Call data.</param>
    /// <returns>Call result.</returns>
    public InstrumentToPcType ReceiveMeasurementsFromInstrument(TransmissionInfoType transmissionInfo)
    {
      InstrumentToPcType result = new InstrumentToPcType();
      result.Version = VersionType.Item100;
      result.Instrument = new InstrumentType();
      result.Instrument.Manufacturer = NonTranslatableResources.InstrumentManufacturer;      
      // Copied before the version check so the error result can still be matched to its request.
      result.TransmissionId = transmissionInfo.TransmissionId;
      // Same check as in SendLocationsToInstrument; the device is never opened for a wrong
      // version.
      if (VersionType.Item100 != transmissionInfo.Version)
      {
        result.TransmissionState = TransmissionStateType.STATE_ERROR;
        result.ErrorText = string.Format(
          CultureInfo.CurrentCulture,
          Obbera.Base.Localize.GetText(App.GetResourceManager(), "Driver.BadVersion"),
          transmissionInfo.Version, VersionType.Item100);
        return result;
      }

      try
      {
        App.UpdateProgress(10, Localize.GetText(App.GetResourceManager(), "Progress.Connecting"));
        App.Logger.Info(Localize.GetText(App.GetResourceManager(), "Logger.Instr.Connect"));
        // Connects on the first call and reuses the cached instrument afterwards.
        this.CheckInitialized();

        App.UpdateProgress(20, Localize.GetText(App.GetResourceManager(), "Progress.ReadingInformation"));
        result.Instrument = this.instrument.GetInformation();
        App.UpdateProgress(30, Localize.GetText(App.GetResourceManager(), "Progress.ReadingMeasurements"));
        // The instrument returns the measurements already converted to customer records.
        List<CustomerType> customers = this.instrument.ReadMeasurements();
        // The array form is what the result type exposes. A null list would throw here and be
        // reported as an error.
        result.Customer = customers.ToArray();

        result.TransmissionState = TransmissionStateType.STATE_OK;
        result.ErrorText = string.Empty;
      }
      catch (Exception x)
      {
        // Logs the whole exception, then reduces it to its message for the caller.
        App.Logger.Error(x);
        result.TransmissionState = TransmissionStateType.STATE_ERROR;
        result.ErrorText = x.Message;
      }

      return result;
    }

    /// <summary>
    /// Read online values from device.
    /// </summary>
    /// <param name="singleStart">Call data.</param>
    /// <returns>Online values.</returns>
    public SingleResultType ReadOnlineValues(SingleStartType singleStart)
    {
      SingleResultType result = new SingleResultType();
      result.Version = VersionType.Item100;
      result.Instrument = new InstrumentType();
      result.Instrument.Manufacturer = NonTranslatableResources.InstrumentManufacturer;      
      // Copied before the version check so even a rejected request echoes its id.
      result.TransmissionId = singleStart.TransmissionId;
      if (VersionType.Item100 != singleStart.Version)
      {
        result.TransmissionState = TransmissionStateType.STATE_ERROR;
        result.ErrorText = string.Format(
          CultureInfo.CurrentCulture,
          Obbera.Base.Localize.GetText(App.GetResourceManager(), "Driver.BadVersion"),
          singleStart.Version, VersionType.Item100);
        return result;
      }

      try
      {
        App.UpdateProgress(10, Localize.GetText(App.GetResourceManager(), "Progress.Connecting"));
        App.Logger.Info(Localize.GetText(App.GetResourceManager(), "Logger.Instr.Connect"));
        // Same lazy connection as the other operations, so online values can be the first call on
        // a new driver.
        this.CheckInitialized();

        App.UpdateProgress(20, Localize.GetText(App.GetResourceManager(), "Progress.ReadingInformation"));
        result.Instrument = this.instrument.GetInformation();
        App.UpdateProgress(30, Localize.GetText(App.GetResourceManager(), "Progress.ReadingOnlineValues"));
        // The online readings are returned as a single fireplace record taken from the instrument.
        result.Fireplace = this.instrument.ReadOnlineValues();

        result.TransmissionState = TransmissionStateType.STATE_OK;
        result.ErrorText = string.Empty;
      }
      catch (Exception x)
      {
        App.Logger.Error(x);
        result.TransmissionState = TransmissionStateType.STATE_ERROR;
        // Any failure, from connecting to reading, ends here with the progress left at the last
        // reported step.
        result.ErrorText = x.Message;
      }

      return result;
    }

    #endregion

    /// <summary>
    /// Configuration data.
    /// </summary>
    private IConfiguration configuration;

    /// <summary>
    /// Instrument factory.
    /// </summary>
    private InstrumentFactory instrumentFactory;

    /// <summary>
    /// Instrument instance.
    /// </summary>
    private Instrument instrument;

    /// <summary>
    /// Instance destroyed?
    /// </summary>
    private bool disposed;
  }

  /// <summary>
  /// Configuration is wrong.
  /// </summary>
  [Serializable]
  public class InvalidConfiguration : Exception
  {
    /// <summary>Standard constructor.</summary>
    public InvalidConfiguration()
      : base()
    {
    }

    /// <summary>Constructor for message subclasses.</summary>
    /// <param name="message">A message for the exception.</param>
    public InvalidConfiguration(string message)
      : base(message)
    {
    }

    /// <summary>Constructor for inner exceptions.</summary>
    /// <param name="message">A message for the exception.</param>
    /// <param name="inner">The inner exception.</param>
    public InvalidConfiguration(string message, Exception inner)
      : base(message, inner)
    {
    }

    /// <summary>Constructor for serialization.</summary>
    /// <param name="info">The streaming information.</param>
    /// <param name="context">The streaming context.</param>
    protected InvalidConfiguration(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }
  }
}
