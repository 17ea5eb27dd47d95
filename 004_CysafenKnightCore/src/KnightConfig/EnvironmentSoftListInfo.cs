/*
 * Plain data record for one piece of software: an integer Id plus name, download URL, version,
 * install type and install arguments. Each is a get/set property over a private field, with no
 * validation. The string fields have no initialiser, so they stay null until set, and Id starts at
 * 0.
 */
namespace Cysafen.Knight.Core.KnightConfig
{
    public class EnvironmentSoftListInfo
    {
        private int _Id;
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _SoftName;
        public string SoftName
        {
            get { return _SoftName; }
            set { _SoftName = value; }
        }

        private string _SoftUrl;
        public string SoftUrl
        {
            get { return _SoftUrl; }
            set { _SoftUrl = value; }
        }
        private string _SoftVersion;
        public string SoftVersion
        {
            get { return _SoftVersion; }
            set { _SoftVersion = value; }
        }
        private string _SoftInstallType;
        public string SoftInstallType
        {
            get { return _SoftInstallType; }
            set { _SoftInstallType = value; }
        }
        private string _SoftInstallArguments;
        public string SoftInstallArguments
        {
            get { return _SoftInstallArguments; }
            set { _SoftInstallArguments = value; }
        }

    }
}
