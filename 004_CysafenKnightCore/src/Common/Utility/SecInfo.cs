/*
 * Holds one record of network details as plain strings: a description, an image marker, source and
 * destination addresses, masks, DNS names, ports and an agreement value, with no validation or
 * conversion.
 */
namespace Cysafen.Knight.Core.Common.Utility
{
    public class SecInfo
    {
        public string Description { get; set; }
        public string HasImage { get; set; }
        public string SourceIPAddress { get; set; }
        public string SourceMask { get; set; }
        public string SourceDNSName { get; set; }
        public string DestinationIPaddress { get; set; }
        public string TargetMask { get; set; }
        public string DNSNameOfTheTarget { get; set; }
        public string Agreement { get; set; }
        public string SourcePort { get; set; }
        public string DestinationPort { get; set; }
    }
}
