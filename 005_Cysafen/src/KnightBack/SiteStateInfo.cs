/*
 * Plain data holder for a site's name, status, path and server, each a string property over a
 * private field, with no checks.
 */
namespace KnightBack
{
    public class SiteStateInfo
    {
        private string _SiteName;

        public string SiteName
        {
            get { return _SiteName; }
            set { _SiteName = value; }
        }
        private string _SiteStatus;

        /// <summary>
        /// Any string is accepted; nothing here limits the status values.
        /// </summary>
        public string SiteStatus
        {
            get { return _SiteStatus; }
            set { _SiteStatus = value; }
        }
        private string _SitePath;

        public string SitePath
        {
            get { return _SitePath; }
            set { _SitePath = value; }
        }
        private string _SiteServer;

        public string SiteServer
        {
            get { return _SiteServer; }
            set { _SiteServer = value; }
        }

    }
}
