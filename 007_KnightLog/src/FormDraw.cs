/*
 * Plots daily visit counts for eight search engines as line curves on one ZedGraph chart. The
 * constructor sets the titles, the date-based X axis and one empty curve per engine. The caller
 * must assign the eight public DataSet fields before the form is shown, because the Load handler
 * reads them to fill the point lists. Load then rescales the axes and redraws the chart.
 */
using System;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZedGraph;

namespace KnightLog
{
    [ComVisible(false)]
    public partial class FormDraw : Form
    {
        /// <summary>
        /// These are inputs set from outside the form. Load reads only Tables[0] of each one, so a
        /// field left null throws when the form loads.
        /// </summary>
        public DataSet dsBaidu1;
        public DataSet dsGoogle1;
        public DataSet dsYahu1;
        public DataSet dsXinlang1;
        public DataSet dsSougou1;
        public DataSet dsWangyi1;
        public DataSet dsMSN1;
        public DataSet dsSoso1;

        /// <summary>
        /// There is one point list per engine. Each list is passed to its curve in the constructor
        /// and filled only in Load.
        /// </summary>
        PointPairList listBaidu = new PointPairList();
        PointPairList listGoogle = new PointPairList();
        PointPairList listYahu = new PointPairList();
        PointPairList listXinlang = new PointPairList();
        PointPairList listSougou = new PointPairList();
        PointPairList listWangyi = new PointPairList();
        PointPairList listMSN = new PointPairList();
        PointPairList listSoso = new PointPairList();

        public FormDraw()
        {
            InitializeComponent();
            zedGraphControl1.GraphPane.Title.Text = "Log日志分析";
            zedGraphControl1.GraphPane.XAxis.Title.Text = "时间";
            zedGraphControl1.GraphPane.YAxis.Title.Text = "访问量";
            // DateAsOrdinal spaces the points evenly by index and labels the axis with dates.
            // Uneven gaps between log dates are therefore not drawn to scale.
            zedGraphControl1.GraphPane.XAxis.Type = AxisType.DateAsOrdinal;
            // Each curve gets its own colour and SymbolType.None, so only lines are drawn with no
            // point markers.
            zedGraphControl1.GraphPane.AddCurve("百度", listBaidu, Color.Blue, SymbolType.None);
            zedGraphControl1.GraphPane.AddCurve("谷歌", listGoogle, Color.Black, SymbolType.None);
            zedGraphControl1.GraphPane.AddCurve("雅虎", listYahu, Color.Red, SymbolType.None);
            zedGraphControl1.GraphPane.AddCurve("新浪", listXinlang, Color.Brown, SymbolType.None);
            zedGraphControl1.GraphPane.AddCurve("搜狗", listSougou, Color.Green, SymbolType.None);
            zedGraphControl1.GraphPane.AddCurve("网易", listWangyi, Color.Purple, SymbolType.None);
            zedGraphControl1.GraphPane.AddCurve("MSN", listMSN, Color.Gray, SymbolType.None);
            zedGraphControl1.GraphPane.AddCurve("搜搜", listSoso, Color.Orange, SymbolType.None);
        }

        private void FormDraw_Load(object sender, EventArgs e)
        {
            // Column 1 must hold a DateTime, or the cast throws. Column 0 must hold a count whose
            // text parses as a number. XDate turns the date into the double that ZedGraph uses for
            // X. For example, a row whose column 0 is 120 becomes a point with Y = 120 at that
            // date's position. The same steps repeat for every engine below.
            for (int i = 0; i < dsBaidu1.Tables[0].Rows.Count; i++)
            {
                double x = new XDate((DateTime)dsBaidu1.Tables[0].Rows[i][1]);
                double y = double.Parse(dsBaidu1.Tables[0].Rows[i][0].ToString());
                listBaidu.Add(x, y);
            }
            for (int i = 0; i < dsGoogle1.Tables[0].Rows.Count; i++)
            {
                double x = new XDate((DateTime)dsGoogle1.Tables[0].Rows[i][1]);
                double y = double.Parse(dsGoogle1.Tables[0].Rows[i][0].ToString());
                listGoogle.Add(x, y);
            }
            for (int i = 0; i < dsYahu1.Tables[0].Rows.Count; i++)
            {
                double x = new XDate((DateTime)dsYahu1.Tables[0].Rows[i][1]);
                double y = double.Parse(dsYahu1.Tables[0].Rows[i][0].ToString());
                listYahu.Add(x, y);
            }
            for (int i = 0; i < dsXinlang1.Tables[0].Rows.Count; i++)
            {
                double x = new XDate((DateTime)dsXinlang1.Tables[0].Rows[i][1]);
                double y = double.Parse(dsXinlang1.Tables[0].Rows[i][0].ToString());
                listXinlang.Add(x, y);
            }
            for (int i = 0; i < dsSougou1.Tables[0].Rows.Count; i++)
            {
                double x = new XDate((DateTime)dsSougou1.Tables[0].Rows[i][1]);
                double y = double.Parse(dsSougou1.Tables[0].Rows[i][0].ToString());
                listSougou.Add(x, y);
            }
            for (int i = 0; i < dsWangyi1.Tables[0].Rows.Count; i++)
            {
                double x = new XDate((DateTime)dsWangyi1.Tables[0].Rows[i][1]);
                double y = double.Parse(dsWangyi1.Tables[0].Rows[i][0].ToString());
                listWangyi.Add(x, y);
            }
            for (int i = 0; i < dsMSN1.Tables[0].Rows.Count; i++)
            {
                double x = new XDate((DateTime)dsMSN1.Tables[0].Rows[i][1]);
                double y = double.Parse(dsMSN1.Tables[0].Rows[i][0].ToString());
                listMSN.Add(x, y);
            }
            for (int i = 0; i < dsSoso1.Tables[0].Rows.Count; i++)
            {
                double x = new XDate((DateTime)dsSoso1.Tables[0].Rows[i][1]);
                double y = double.Parse(dsSoso1.Tables[0].Rows[i][0].ToString());
                listSoso.Add(x, y);
            }
            // AxisChange recomputes the scale ranges from the points just added. Without it, the
            // axes would keep ranges computed while the lists were still empty. Refresh then
            // repaints the control.
            zedGraphControl1.AxisChange();
            this.zedGraphControl1.Refresh();
        }
    }
}
