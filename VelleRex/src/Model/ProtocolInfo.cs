/*
 * Pairs a Protocol with its XML text and orders such pairs by the protocol's EndTime, so sorting
 * them gives ascending end times.
 */
using System;


namespace VelleRex.Model
{
    using ElnoRex;

    public class ProtocolInfo : IComparable<ProtocolInfo>
    {
        private Protocol protocol;

        public Protocol Protocol
        {
            get { return this.protocol; }
        }

        private string protocolXml;

        public string ProtocolXml
        {
            get { return this.protocolXml; }
        }
        
        public ProtocolInfo(Protocol protocol, string protocolXml)
        {
            this.protocol = protocol;

            this.protocolXml = protocolXml;
        }

        public int CompareTo(ProtocolInfo other)
        {
            // A null other throws here, and equal end times compare as 0.
            return this.protocol.EndTime.CompareTo(other.Protocol.EndTime);
        }
    }
}
