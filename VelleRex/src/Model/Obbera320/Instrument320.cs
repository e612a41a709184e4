using ElnoRex;
using VelleRex.Model.Obbera330_2010;

namespace VelleRex.Model.Obbera320
{
  /// <summary>
  /// Instrument for family 320.
  /// </summary>
  public class Instrument320 : Instrument330_2010
  {
    /// <summary>Create and initialize instance.</summary>
    /// <param name="device">Device instance.</param>
    public Instrument320(Device device)
      : base(device)
    {
    }
  }
}
