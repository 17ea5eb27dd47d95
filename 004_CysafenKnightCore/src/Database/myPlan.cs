/*
 * Decides whether a backup plan, given as a Hashtable of string settings, is due right now.
 * isRunTime checks the plan's date range, then the day rule named by "cycsort", and only if that
 * day matches, the time rule named by "d_cycsort". It returns true only when the day and the time
 * both match, so a single-time plan is caught only by a call made during that exact second.
 * RunMyplan has an empty body.
 */
using System;
using System.Collections;

namespace Cysafen.Knight.Core.Database
{
    public class myPlan
    {
        public static void RunMyplan()
        {

        }

        /// <summary>
        /// 判断备份计划是否执行备份任务
        /// </summary>
        /// <param name="planinfo"></param>
        /// <returns></returns>
        public static bool isRunTime(Hashtable planinfo)
        {
            // Both bounds are parsed before the try block, so a missing or unparsable "dateend" or
            // "datestart" throws here.
            DateTime planEnd = Convert.ToDateTime(planinfo["dateend"]);
            DateTime planStart = Convert.ToDateTime(planinfo["datestart"]);
            bool IsDayExc = false;
            bool IsTimeExc = false;
            try
            {
                // Formatting and reparsing cuts both dates to midnight, so span counts whole
                // calendar days between the plan start and today; Duration keeps it non-negative.
                TimeSpan planSpan = new TimeSpan(Convert.ToDateTime(planStart.ToString("yyyy-MM-dd")).Ticks);
                TimeSpan nowDate = new TimeSpan(Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")).Ticks);
                TimeSpan span = nowDate.Subtract(planSpan).Duration();
                string cyc, cycm, cycd = "";
                if (DateTime.Now >= planStart && DateTime.Now <= planEnd)
                {
                    cyc = planinfo["cycsort"].ToString();
                    if (cyc == "day")
                    {
                        cycm = planinfo["cycle"].ToString();
                        // Day cycle: with a start on the 1st, a cycle of 3 and today the 7th, span
                        // is 6 days and 6 % 3 == 0, so the day matches; a cycle of 0 throws.
                        if (span.Days % Convert.ToInt32(cycm) == 0)
                        {
                            //1.判断天数是否符合
                            IsDayExc = true;
                        }
                    }
                    else if (cyc == "week")
                    {
                        cycm = planinfo["cycle"].ToString();
                        cycd = planinfo["detail"].ToString();
                        // Week cycle counts whole weeks since the start. It then needs today's
                        // English day name, such as "Monday", to appear anywhere in "detail".
                        if (span.Days / 7 % Convert.ToInt32(cycm) == 0)
                        {
                            if (cycd.IndexOf(DateTime.Now.DayOfWeek.ToString()) > -1)
                            {
                                IsDayExc = true;
                            }
                        }
                    }
                    else if (cyc == "month")
                    {
                        // The trailing comma lets the last list entry match too: month 3 is found
                        // in "1,3,5," as "3,".
                        cycm = planinfo["listmonth"].ToString() + ",";
                        cycd = planinfo["detail"].ToString() + ",";
                        if (cycm.IndexOf(DateTime.Now.Month.ToString() + ",") > -1)
                        {
                            if (cycd.IndexOf(DateTime.Now.Day.ToString() + ",") > -1)
                            {
                                IsDayExc = true;
                            }
                        }
                    }
                }
                if (IsDayExc)
                {
                    cyc = planinfo["d_cycsort"].ToString();
                    if (cyc == "one")
                    {
                        //判断是否在单时间执行
                        if (DateTime.Now.ToString("HH:mm:ss") == planinfo["d_detail"].ToString())
                        {
                            IsTimeExc = true;
                        }
                    }
                    else if (cyc == "more")
                    {
                        //判断是否在多时间执行
                        DateTime time = Convert.ToDateTime(DateTime.Now.ToString("HH:mm:ss"));
                        // Time window rule: with d_starttime 08:00, d_detail 2 and now 10:00:00,
                        // elapsed is 2h 0m 0s and 2 % 2 == 0, so it fires; 10:00:01 does not.
                        if (time >= Convert.ToDateTime(planinfo["d_starttime"]) && time <= Convert.ToDateTime(planinfo["d_endtime"]))
                        {
                            TimeSpan timenow = new TimeSpan(time.Ticks);
                            TimeSpan timest = new TimeSpan(Convert.ToDateTime(planinfo["d_starttime"]).Ticks);
                            TimeSpan timesp = timenow.Subtract(timest);
                            if (timesp.Hours % Convert.ToInt32(planinfo["d_detail"]) == 0 && timesp.Minutes == 0 && timesp.Seconds == 0)
                            {
                                IsTimeExc = true;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return IsTimeExc;
        }
    }
}
