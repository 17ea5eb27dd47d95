/*
 * Wraps ServiceController calls that test for, query, start, stop and restart a Windows service by
 * name. Each method opens its own controller and releases it in a finally block. Each method
 * catches every exception and reports failure as false or -1, so callers never see timeout or
 * missing-service errors. CanStartService is built on GetServiceState, StartService and
 * StopService: it probes a service that is not running by starting it and then stopping it again.
 * Start and stop waits are capped at 30 seconds each.
 */
using System;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Cysafen.Knight.Core.Common
{
    public class ServiceHelper
    {
        /// <summary>
        /// 服务是否存在
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        public static bool ExistService(string serviceName)
        {
            bool restr;
            global::System.ServiceProcess.ServiceController service = new global::System.ServiceProcess.ServiceController(serviceName);
            try
            {
                // Reading ServiceName makes the controller look the service up, and an unknown
                // name throws. The catch-all below turns any exception other than
                // NotImplementedException into false, so no separate query is needed.
                restr = !string.IsNullOrEmpty(service.ServiceName);
            }
            catch (NotImplementedException)
            {
                // Mono has no service control manager: the service's own key under
                // SYSTEM\CurrentControlSet\Services (where the SCM keeps it) answers instead.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceName))
                {
                    restr = key != null;
                }
            }
            catch
            {
                restr = false;
            }
            finally
            {
                // Dispose is what Close does; Mono implements only Dispose.
                service.Dispose();
            }
            return restr;
        }


        /// <summary>
        /// A running service (state 1) counts as startable without being touched. Any other state,
        /// including -1 for an error, goes through a real start followed by a stop.
        /// </summary>
        public static bool CanStartService(string serviceName)
        {
            bool bolRet1 = GetServiceState(serviceName) == 1;

            bool bolRet = false;
            if (bolRet1)
            {
                bolRet = true;
            }
            else
            {
                // The result is only whether the start succeeded, because the stop's result is
                // discarded. Example: a paused service (state 2) is resumed by Continue inside
                // StartService and then stopped, so it ends up Stopped, not Paused.
                bolRet = ServiceHelper.StartService(serviceName);
                ServiceHelper.StopService(serviceName);
            }

            return bolRet;
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        /// <param name="serviceName">服务名称</param>
        /// <returns></returns>
        public static bool StartService(string serviceName)
        {
            bool bolRet = false;
            ServiceController serviceController = new ServiceController(serviceName);
            try
            {
                // A service already Running returns true at once. A Paused service is resumed with
                // Continue, and any other state gets Start.
                if (serviceController.Status == ServiceControllerStatus.Running)
                {
                    bolRet = true;
                }
                else
                {
                    if (serviceController.Status == ServiceControllerStatus.Paused)
                    {
                        serviceController.Continue();
                    }
                    else
                    {
                        serviceController.Start();
                    }
                    // WaitForStatus throws if Running is not reached within 30 seconds. The
                    // catch-all turns that, and any Start or Continue failure, into false.
                    serviceController.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 30));
                    if (serviceController.Status == ServiceControllerStatus.Running)
                    {
                        bolRet = true;
                    }
                }
            }
            catch
            {
                bolRet = false;
            }
            finally
            {
                serviceController.Close();
            }
            return bolRet;
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        /// <param name="serviceName">服务名称</param>
        /// <returns></returns>
        public static bool StopService(string serviceName)
        {
            bool bolRet = false;
            ServiceController serviceController = new ServiceController(serviceName);
            try
            {
                // A service that is already Stopped, or whose CanStop is false, is left alone and
                // reports false. So false here does not mean the service is still running.
                if (serviceController.Status != ServiceControllerStatus.Stopped && serviceController.CanStop)
                {
                    serviceController.Stop();                   
                    serviceController.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 30));
                    // The controller caches its status, so Refresh makes the check below read the
                    // current state rather than a stale one.
                    serviceController.Refresh();
                    if (serviceController.Status == ServiceControllerStatus.Stopped)
                    {
                        bolRet = true;
                    }
                }
            }
            catch
            {
                bolRet = false;
            }
            finally
            {
                serviceController.Close();
            }
            return bolRet;
        }

        /// <summary>
        /// 重启服务
        /// </summary>
        /// <param name="serviceName">服务名称</param>
        /// <returns></returns>
        public static bool RestartService(string serviceName)
        {
            bool bolRet = false;
            ServiceController serviceController = new ServiceController(serviceName);
            try
            {
                // A stopped service has CanStop false, so it is not started here and false is
                // returned. Restart only acts on a service that can currently stop.
                if (serviceController.CanStop)
                {
                    serviceController.Stop();                   
                    // Start is issued only after Stopped is reached. If the stop wait times out,
                    // the exception skips Start and the method returns false.
                    serviceController.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 30));
                    serviceController.Start();
                    serviceController.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 30));
                    if (serviceController.Status == ServiceControllerStatus.Running)
                    {
                        bolRet = true;
                    }
                }
            }
            catch
            {
                bolRet = false;
            }
            finally
            {
                serviceController.Close();
            }
            return bolRet;
        }

        /// <summary>
        /// 获取服务状态
        /// 0：服务停止状态
        /// 1：服务运行状态
        /// 2：服务暂停状态
        /// -1：获取错误由catch处理
        /// </summary>
        /// <param name="serviceName">服务名称</param>
        /// <returns></returns>
        public static int GetServiceState(string serviceName)
        {
            // -1 is the default. Pending states (StartPending, StopPending, ContinuePending,
            // PausePending) fall through the default case and keep it, as do errors such as an
            // unknown service name.
            int intRet = -1;
            ServiceController serviceController = new ServiceController(serviceName);
            try
            {
                switch (serviceController.Status)
                {
                    case ServiceControllerStatus.Stopped:
                        intRet = 0;
                        break;
                    case ServiceControllerStatus.Running:
                        intRet = 1;
                        break;
                    case ServiceControllerStatus.Paused:
                        intRet = 2;
                        break;                   
                    default:
                        break;
                }
            }
            catch
            {
                intRet = -1;
            }
            finally
            {
                // Dispose is what Close does; Mono implements only Dispose.
                serviceController.Dispose();
            }
            return intRet;
        }

        public static bool CreateService(string serviceName, string path, string displayName, string userName, string password)
        {
            return true;
        }
    }
}
