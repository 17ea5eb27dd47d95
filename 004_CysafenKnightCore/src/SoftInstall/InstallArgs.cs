/*
 * Carries the name of the software being installed and a status message for install progress
 * events; the constructor sets both, and both stay writable through their properties.
 */
using System;

namespace Cysafen.Knight.Core.SoftInstall
{
    ///<summary>
    ///   为事件类提供信息
    ///</summary>
    public class InstallArgs : EventArgs
    {
        //软件名称
        private string softName = string.Empty;
        //目前正在安装软件状态
        private string currentEvent = string.Empty;

        public InstallArgs(string softName, string msg)
        {
            this.softName = softName;
            currentEvent = msg;
        }

        public string SoftName
        {
            get { return softName; }
            set { softName = value; }
        }


        public string CurrentEvent
        {
            get { return currentEvent; }
            set { currentEvent = value; }
        }
    }
}
