/*
 * Configures log4net when the application starts, then runs Common.ThreadTimer once at once and
 * again about one minute after each run ends.
 */
using System;
using System.Threading;

namespace Cysafen.Knight.InnerService
{
    /// <summary>
    /// 站点启动：配置log4net，定时执行Common.ThreadTimer
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        private static readonly Common _Common = new Common();
        private static Timer _Timer;

        protected void Application_Start(object sender, EventArgs e)
        {
            log4net.Config.XmlConfigurator.Configure();
            _Timer = new Timer(TimerCallback);
            // The timer has no period. It fires once now, and TimerCallback re-arms it after each
            // run, so two runs never overlap.
            _Timer.Change(0, Timeout.Infinite);
        }

        //每分钟执行一次，上一次执行完后再计时
        private static void TimerCallback(object state)
        {
            _Common.ThreadTimer();
            _Timer.Change(60000, Timeout.Infinite);
        }
    }
}
