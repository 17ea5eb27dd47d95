/*
 * Passes status messages from worker threads to code that asks for them by thread name. SetMsg
 * always updates one process-wide latest message. When the calling thread has a name, it also
 * stores the message in HashCache under that name. GetMsg and ClearMsg look the entry up or remove
 * it by the same name, so a worker must be named before it calls SetMsg for its messages to be
 * found.
 */
using System.Threading;
using Cysafen.Knight.Core.Common;

namespace Cysafen.Knight.Core
{
    /// <summary>
    /// 全局消息：工作线程以自己的线程名为键把最新消息放进 HashCache，
    /// 服务端按线程名取出（GetMsg）或清除（ClearMsg）
    /// </summary>
    public static class GlobalEvent
    {
        /// <summary>
        /// 最近一条消息，不分线程
        /// </summary>
        private static string _CurrentEvent = string.Empty;

        /// <summary>
        /// 设置当前线程的消息
        /// </summary>
        public static void SetMsg(string msg)
        {
            // This field is shared by every thread, so whichever thread called SetMsg last decides
            // what CurrentEvent returns.
            _CurrentEvent = msg;
            // 未命名的线程没有可查的键，只记为最近消息
            string thName = Thread.CurrentThread.Name;
            if (!string.IsNullOrEmpty(thName))
            {
                HashCache.Add(thName, msg);
            }
        }

        /// <summary>
        /// 通过线程名获取消息，没有时返回null
        /// </summary>
        public static string GetMsg(string thName)
        {
            if (string.IsNullOrEmpty(thName))
            {
                return null;
            }
            // Anything that is not a string under that key also comes back as null.
            return HashCache.Get(thName) as string;
        }

        /// <summary>
        /// 清除线程名对应的消息
        /// </summary>
        public static void ClearMsg(string thName)
        {
            HashCache.Remove(thName);
        }

        /// <summary>
        /// 服务器当前操作事件（最近一条消息）
        /// </summary>
        public static string CurrentEvent()
        {
            return _CurrentEvent;
        }
    }
}
