/// <summary>
///
/// 用于保存IIS日志的实体
/// </summary>
namespace KnightLog
{
    /// <summary>
    /// Every property is a plain string with no validation or conversion, so an unset field stays
    /// null and numeric values such as status codes, byte counts and time taken keep their text
    /// form; callers must parse them before comparing, sorting or summing.
    /// </summary>
    public class LogInfo
    {
        /// <summary>
        /// Date and Time are held apart as text, so building a single timestamp means joining both
        /// and parsing the result.
        /// </summary>
        private string _date;

        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }
        private string _time;

        public string Time
        {
            get { return _time; }
            set { _time = value; }
        }
        private string _sSitename;

        public string SSitename
        {
            get { return _sSitename; }
            set { _sSitename = value; }
        }
        private string _sComputername;

        public string SComputername
        {
            get { return _sComputername; }
            set { _sComputername = value; }
        }
        /// <summary>
        /// SIp holds the server's address and CIp the client's; the s and c prefixes follow the
        /// same split used throughout the class.
        /// </summary>
        private string _sIp;

        public string SIp
        {
            get { return _sIp; }
            set { _sIp = value; }
        }
        private string _csMethod;

        public string CsMethod
        {
            get { return _csMethod; }
            set { _csMethod = value; }
        }
        /// <summary>
        /// The path and the query string sit in separate fields, so rebuilding the full request URL
        /// means joining CsUriStem and CsUriQuery.
        /// </summary>
        private string _csUriStem;

        public string CsUriStem
        {
            get { return _csUriStem; }
            set { _csUriStem = value; }
        }
        private string _csUriQuery;

        public string CsUriQuery
        {
            get { return _csUriQuery; }
            set { _csUriQuery = value; }
        }
        private string _sPort;

        public string SPort
        {
            get { return _sPort; }
            set { _sPort = value; }
        }
        private string _csUsername;

        public string CsUsername
        {
            get { return _csUsername; }
            set { _csUsername = value; }
        }
        private string _cIp;

        public string CIp
        {
            get { return _cIp; }
            set { _cIp = value; }
        }
        private string _csVersion;

        public string CsVersion
        {
            get { return _csVersion; }
            set { _csVersion = value; }
        }
        private string _csUserAgent;

        public string CsUserAgent
        {
            get { return _csUserAgent; }
            set { _csUserAgent = value; }
        }
        private string _csCookie;

        public string CsCookie
        {
            get { return _csCookie; }
            set { _csCookie = value; }
        }
        private string _csReferer;

        public string CsReferer
        {
            get { return _csReferer; }
            set { _csReferer = value; }
        }
        private string _csHost;

        public string CsHost
        {
            get { return _csHost; }
            set { _csHost = value; }
        }
        /// <summary>
        /// Status, substatus and Win32 status are three independent strings; a caller wanting a
        /// combined code must read all three.
        /// </summary>
        private string _scStatus;

        public string ScStatus
        {
            get { return _scStatus; }
            set { _scStatus = value; }
        }
        private string _scSubstatus;

        public string ScSubstatus
        {
            get { return _scSubstatus; }
            set { _scSubstatus = value; }
        }
        private string _scWin32Status;

        public string ScWin32Status
        {
            get { return _scWin32Status; }
            set { _scWin32Status = value; }
        }
        /// <summary>
        /// Following the W3C prefix convention, sc marks server-to-client values and cs
        /// client-to-server ones, so ScBytes and CsBytes count opposite directions of the same
        /// request.
        /// </summary>
        private string _scBytes; 

        public string ScBytes
        {
            get { return _scBytes; }
            set { _scBytes = value; }
        }
        private string _csBytes;

        public string CsBytes
        {
            get { return _csBytes; }
            set { _csBytes = value; }
        }
        /// <summary>
        /// TimeTaken is text like the rest, so an empty or null value must be handled before
        /// converting it to a number for averages or totals.
        /// </summary>
        private string _timeTaken;

        public string TimeTaken
        {
            get { return _timeTaken; }
            set { _timeTaken = value; }
        }
    }
}
