/*
 * One measurement channel; as a struct it is copied on assignment and compared field by field when
 * used as a dictionary key.
 */
using VelleRex.Xml;

namespace VelleRex.Model
{
    /// <summary>
    /// channel description with index and name
    /// </summary>
    public struct ChannelData
    {
        public int          Index;
        public string       Name;
        public int          Id;
        public UnitType     Unit;
        public float        Precision;
        public AvgType      Average;

    }
}
