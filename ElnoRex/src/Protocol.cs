using System;
using System.Collections.Generic;

namespace ElnoRex
{
    /// <summary>
    /// One measurement protocol stored on the analyser.
    /// </summary>
    public class Protocol
    {
        public int Type;                //!< Measurement type code (3000 flue gas ...).
        public DateTime EndTime;        //!< End of the measurement.
        public LocationDescr Location;  //!< Location the measurement was taken at.
    }

    /// <summary>
    /// The protocols stored on the analyser.
    /// </summary>
    public class Protocols : List<Protocol>
    {
    }
}
