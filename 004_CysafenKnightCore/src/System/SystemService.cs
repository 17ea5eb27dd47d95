/*
 * Exposes Windows service queries and control as static calls. Every member except GetServiceList
 * forwards to ServiceHelper unchanged. GetServiceList enumerates the installed services with
 * ServiceController and copies name, display name and status into ServiceInfo objects.
 */
using System.Collections;
using System.ServiceProcess;
using Cysafen.Knight.Core.Common;

namespace Cysafen.Knight.Core.System
{
    /// <summary>
    /// 系统服务，工作由 Common.ServiceHelper 完成
    /// </summary>
    public static class SystemService
    {
        public static bool ExistService(string serviceName)
        {
            return ServiceHelper.ExistService(serviceName);
        }

        /// <summary>
        /// 0：停止 1：运行 2：暂停 -1：其它或出错
        /// </summary>
        public static int GetServiceState(string serviceName)
        {
            return ServiceHelper.GetServiceState(serviceName);
        }

        public static bool StartService(string serviceName)
        {
            return ServiceHelper.StartService(serviceName);
        }

        public static bool StopService(string serviceName)
        {
            return ServiceHelper.StopService(serviceName);
        }

        public static bool CanStartService(string serviceName)
        {
            return ServiceHelper.CanStartService(serviceName);
        }

        /// <summary>
        /// 服务列表
        /// </summary>
        /// <returns>ServiceInfo 列表</returns>
        public static ArrayList GetServiceList()
        {
            ArrayList list = new ArrayList();
            foreach (ServiceController sc in ServiceController.GetServices())
            {
                ServiceInfo info = new ServiceInfo();
                info.ServiceName = sc.ServiceName;
                info.DisplayName = sc.DisplayName;
                // Status becomes the enum name, such as StopPending, as read at the moment of
                // enumeration.
                info.Status = sc.Status.ToString();
                list.Add(info);
                // Close releases the controller once its values are copied, because the info
                // object keeps only strings.
                sc.Close();
            }
            return list;
        }
    }
}
