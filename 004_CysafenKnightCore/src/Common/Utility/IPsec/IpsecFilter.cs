/*
 * Holds one IPsec filter rule as plain strings: the owning filter list, source and destination
 * address, mask and port, protocol, description and a mirrored flag. Two filters count as equal
 * when their source and destination addresses and ports match, whatever their other values.
 */
using System;

namespace Cysafen.Knight.Core.Common.Utility.IPsec
{
    public class IpsecFilter
    {
        private string _OwnerFilterList;
        private string _srcAddr;
        private string _dstaddr;
        private string _filterDescription;
        private string _mirrored="no";//no 表示此过滤器只适用于源地址，yes镜像，表示此过滤器两头都适用
        private string _srcmask;
        private string _protocol;
        private string _dstmask;
        private string _srcport;
        private string _dstport;

        public string DstAddr
        {
            get { return _dstaddr; }
            set { _dstaddr = value; }
        }

        public string OwnerFilterList
        {
            get { return _OwnerFilterList; }
            set { _OwnerFilterList = value; }
        }


        public string SrcAddr
        {
            get { return _srcAddr; }
            set { _srcAddr = value; }
        }

        public string FilterDescription
        {
            get { return _filterDescription; }
            set { _filterDescription = value; }
        }

        public string Protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }

        /// <summary>
        /// Starts as "no". The setter accepts any string and does not check for yes or no.
        /// </summary>
        public string Mirrored
        {
            get { return _mirrored; }
            set { _mirrored = value; }
        }

        public string Srcmask
        {
            get { return _srcmask; }
            set { _srcmask = value; }
        }

        public string DstMask
        {
            get { return _dstmask; }
            set { _dstmask = value; }
        }

        public string Srcport
        {
            get { return _srcport; }
            set { _srcport = value; }
        }

        public string Dstport
        {
            get { return _dstport; }
            set { _dstport = value; }
        }

        /// <summary>
        /// The text begins with the type name from object.ToString, followed directly by
        /// OwnerFilterList with no separator. The masks are not included.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + OwnerFilterList + " srcaddr=" + SrcAddr + " dstaddr=" + DstAddr + " description=" + FilterDescription + " mirrored=" + Mirrored + " srcport=" + Srcport + " dstport=" + Dstport + " protocol=" + Protocol + " mirrored=" + Mirrored;
        }

        /// <summary>
        /// A null argument, or an object that is not an IpsecFilter, gives false before any
        /// property is compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            IpsecFilter filter = obj as IpsecFilter;
            if (filter == null && this != null)
            {
                return false;
            }

            return EqualsHelper(filter);
        }

        /// <summary>
        /// Masks, protocol, mirrored flag, description and owning list are ignored. For example,
        /// filters that differ only in Protocol "TCP" versus "UDP" still compare equal.
        /// </summary>
        private bool EqualsHelper(IpsecFilter filter)
        {
            bool result = false;
            // The non-short-circuit & evaluates every comparison; a null one of these four
            // properties matches only another null.
            if (string.Equals(filter.SrcAddr, this.SrcAddr) & string.Equals(filter.Srcport, this.Srcport) & string.Equals(filter.DstAddr, this.DstAddr) & string.Equals(filter.Dstport, this.Dstport))
            {
                result = true;
            }
            return result;

        }
    }
}
