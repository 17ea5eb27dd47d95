/*
 * Builds a timestamp string from the local clock, joining year, month, day, hour, minute and
 * second with underscores.
 */
using System;


namespace Cysafen.Knight.Main4.KnightUserControls.DataManager
{
    public class Common
    {
        public static string GetTodayDateStr()
        {
            string str = "";
            // DateTime.Now is read once, so every part comes from the same instant; no part is
            // zero-padded, so 9:07:03 ends in "_9_7_3" and the length varies.
            DateTime dtNow = DateTime.Now;
            string strTemp = dtNow.Year.ToString();
            str = strTemp + "_";
            strTemp = dtNow.Month.ToString();
            str = str + strTemp + "_";
            strTemp = dtNow.Day.ToString();
            str = str + strTemp + "_";
            strTemp = dtNow.Hour.ToString();
            str = str + strTemp + "_";
            strTemp = dtNow.Minute.ToString();
            str = str + strTemp + "_";
            strTemp = dtNow.Second.ToString();
            str = str + strTemp;
            return str;
        }
    }
}
