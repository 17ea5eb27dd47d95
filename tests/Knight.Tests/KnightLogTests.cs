/*
 * Writes a small web-server log into a fresh temporary folder and builds the chart form from that
 * folder through Program.CreateForm. It then checks the per-day counts in each engine's data set,
 * and the curves drawn from them once the form is shown. Each test instance gets its own folder:
 * the constructor creates it, and Dispose deletes it with its contents.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using KnightLog;
using Xunit;
using ZedGraph;

namespace Knight.Tests
{
    public class KnightLogTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps test runs from sharing or overwriting each other's log
        /// folders.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "knightlog-" + Guid.NewGuid().ToString("N"));

        public KnightLogTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static string Line(string day, string agent)
        {
            // Fills the fields named by the #Fields header in order, so agent lands in the
            // cs(User-Agent) column. Agents use '+' where a space would otherwise split the
            // space-separated line.
            return day + " 01:02:03 W3SVC1 127.0.0.1 GET /index.html - 80 - 127.0.0.2 " + agent + " 200 0 0 15";
        }

        private static CurveItem Curve(FormDraw form, int index)
        {
            // The chart control is a private field, so it is read by reflection. Renaming
            // zedGraphControl1 in FormDraw makes GetField return null, and this line then throws.
            ZedGraphControl chart = (ZedGraphControl)typeof(FormDraw).GetField("zedGraphControl1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            return chart.GraphPane.CurveList[index];
        }

        [Fact]
        public void CountsEachEngineByDayAndPlotsIt()
        {
            File.WriteAllLines(Path.Combine(folder, "ex261201.log"), new[] {
                "#Software: Microsoft Internet Information Services 6.0",
                "#Fields: date time s-sitename s-ip cs-method cs-uri-stem cs-uri-query s-port cs-username c-ip cs(User-Agent) sc-status sc-substatus sc-win32-status time-taken",
                Line("2026-12-01", "Mozilla/5.0+(compatible;+Baiduspider/2.0)"),
                Line("2026-12-01", "Mozilla/5.0+(compatible;+Baiduspider/2.0)"),
                Line("2026-12-01", "Mozilla/5.0+(compatible;+Googlebot/2.1)"),
                Line("2026-12-02", "Mozilla/5.0+(compatible;+Googlebot/2.1)"),
                Line("2026-12-02", "Mozilla/5.0+(compatible;+Yahoo!+Slurp)"),
                Line("2026-12-02", "-"),
            });

            using (FormDraw form = Program.CreateForm(folder))
            {
                // Rows hold the count in column 0 and the day in column 1. Each table gets one row
                // per day in the log, so the second day still appears, with count 0, for an engine
                // seen only on the first day.
                DataTable baidu = form.dsBaidu1.Tables[0];
                Assert.Equal(2, baidu.Rows.Count);
                Assert.Equal(new DateTime(2026, 12, 1), baidu.Rows[0][1]);
                Assert.Equal(2, baidu.Rows[0][0]);
                Assert.Equal(0, baidu.Rows[1][0]);
                Assert.Equal(1, form.dsGoogle1.Tables[0].Rows[1][0]);
                Assert.Equal(1, form.dsYahu1.Tables[0].Rows[1][0]);
                Assert.Equal(0, form.dsSoso1.Tables[0].Rows[0][0]);

                form.Show();
                CurveItem curve = Curve(form, 0);
                // The first curve has one point per row. The first point's Y is the first day's
                // count of 2, and the second point's X is the second day as an XDate value.
                Assert.Equal(2, curve.Points.Count);
                Assert.Equal(2, curve.Points[0].Y);
                Assert.Equal(new XDate(new DateTime(2026, 12, 2)).XLDate, curve.Points[1].X);
            }
        }

        [Fact]
        public void FolderWithoutLogsOpensEmpty()
        {
            using (FormDraw form = Program.CreateForm(folder))
            {
                // With no log files the tables have no rows, so curve 6 is drawn with no points.
                Assert.Equal(0, form.dsMSN1.Tables[0].Rows.Count);
                form.Show();
                Assert.Equal(0, Curve(form, 6).Points.Count);
            }
        }
    }
}
