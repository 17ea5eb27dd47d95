/*
 * Runs one shared static timer that, once started, fires every 60 seconds and passes each tick to
 * Backup.time_Elapsed.
 */
using System;
using System.Timers;

namespace Cysafen.Knight.Core.Database
{
    public class KnightTimer
    {
        private static readonly global::System.Timers.Timer time = new global::System.Timers.Timer();

        public static void Start()
        {
            // A running timer returns early, so repeated Start calls do not attach the handler a
            // second time.
            if (time.Enabled)
            {
                return;
            }
            // 每分钟检查一次定时备份和双机备份任务
            time.Interval = 60000;
            time.Elapsed += new global::System.Timers.ElapsedEventHandler(Backup.time_Elapsed);
            time.Start();
        }

        public static void time_Elapsed(object sender, global::System.Timers.ElapsedEventArgs e)
        {
            global::System.Console.WriteLine("dsadawwww客流将哦上的");
        }
    }
}
