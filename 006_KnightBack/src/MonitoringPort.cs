/*
 * A Windows Forms dialog that keeps a list of ports as one space-separated line in test.txt in the
 * working directory. It sends the credentials and that line to the server's ServerMonitor.aspx and
 * lists the returned connection entries whose APort is 3389. It then fills a fifth column with
 * lookup text fetched for each entry's BIP. _Ip, _Port, _UserName and _Password must be set before
 * the Add button or the refresh link is used. _Doc and _Ty keep the last reply and request
 * parameter. Adding a port and refreshing both clear the list and then call PortMonitoring, which
 * calls GetIp last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using System.IO;
using System.Net;
using System.Web;


namespace KnightBack
{
    public class MonitoringPort : Form
    {
        public MonitoringPort()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Connection settings that PortMonitoring reads in place of its own arguments.
        /// </summary>
        public string _Ip;
        public string _Port;
        public string _UserName;
        public string _Password;

        /// <summary>
        /// Result slot written by selectPort and read right after the call in button1_Click.
        /// </summary>
        bool isPort = false;
        /// <summary>
        /// Acts only when the port text is all digits and test.txt already exists; without the file
        /// a click does nothing until PortMonitoring creates it. A new port is appended with a
        /// leading space and no newline, so the file stays one line that ReadLine returns whole.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txt_Port.Text))
            {
                Regex regex = new Regex("^[0-9]+$");
                if (!regex.IsMatch(txt_Port.Text))
                {
                    MessageBox.Show("端口格式不正确！");
                    return;
                }
                if (File.Exists("test.txt"))
                {
                    StreamReader reader = new StreamReader("test.txt", false);
                    string str = reader.ReadLine() ?? string.Empty;
                    reader.Close();
                    selectPort(str, txt_Port.Text);
                    if (!isPort)
                    {
                        File.AppendAllText("test.txt", " " + txt_Port.Text);

                    }
                    else
                    {
                        MessageBox.Show("该端口已监控");
                    }
                    // Cleared first because PortMonitoring only adds rows and never removes them.
                    listV_Port.Items.Clear();
                    PortMonitoring(_UserName, _Ip, _Port, _Password);
                }
            }
        }

        #region 判断是否存在该端口
        /// <summary>
        /// Example: str " 80 443" trims to "80 443" and splits into "80" and "443", so port "443"
        /// sets isPort true. An empty str splits into one empty entry, which matches no digits-only
        /// port.
        /// </summary>
        public void selectPort(string str, string port)
        {
            isPort = false;
            string strPort = str;
            strPort = strPort.Trim();
            string[] arrListStr = strPort.Split(' ');
            for (int i = 0; i < arrListStr.Length; i++)
            {
                if (arrListStr[i].ToString() == port)
                {
                    isPort = true;
                }
            }
        }
        #endregion

        public XmlDocument _Doc = null;//端口监控XML
        public string _Ty = null;//验证加密字符串
        public string _Status = "/ServerMonitor/Status";
        #region 端口监控

        /// <summary>
        /// The four arguments are overwritten by the fields at once, so the values passed in are
        /// ignored. On first use it creates an empty test.txt and sends nothing, and it also skips
        /// an empty file. GetIp still runs over whatever rows the list holds.
        /// </summary>
        public void PortMonitoring(string userName, string ip, string port, string password)
        {
            userName = _UserName;
            password = _Password;
            ip = _Ip;
            port = _Port;
            if (!File.Exists("test.txt"))
                File.Create("test.txt").Close();
            else
                if (new FileInfo("test.txt").Length > 0)
                {
                    StreamReader reader = new StreamReader("test.txt", false);
                string str = reader.ReadLine() ?? string.Empty;
                reader.Close();
                // Example: user u, password p and line "80 443" give "u:p:80 443" for
                // jiami.RsaEncryt. Its result is UTF-8 encoded, Base64 encoded and then URL
                // encoded, so any +, / or = survives the form body.
                string ty = HttpUtility.UrlEncode(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(jiami.RsaEncryt(userName + ":" + password + ":" + str))));
                ty = "ty=" + ty;
                _Ty = ty;

                string url = string.Format("http://{0}:{1}/ClientBackup/ServerMonitor.aspx", ip, port);
                string result = Web.PostWebRequest(url, ty);
                if (!string.IsNullOrEmpty(result))
                {
                    _Doc = new XmlDocument();
                    _Doc.LoadXml(result);
                    // Rows are added only when the Status node's text is exactly "true"; the
                    // comparison is case-sensitive.
                    if (_Doc.SelectSingleNode(_Status).InnerText == "true")
                    {
                        // Keeps only MonitorList entries whose APort text equals 3389, regardless
                        // of which ports test.txt lists.
                        XmlNodeList nodes = _Doc.SelectNodes("/ServerMonitor/SocketList/SocketInfo/MonitorList[APort = '3389']");
                        foreach (XmlNode item in nodes)
                        {
                            string AIp = item.SelectSingleNode("AIP").InnerText.Trim();
                            string APort = item.SelectSingleNode("APort").InnerText.Trim();
                            string BIp = item.SelectSingleNode("BIP").InnerText.Trim();
                            string BPort = item.SelectSingleNode("BPort").InnerText.Trim();
                            // The fifth cell starts empty and is filled later by GetIp.
                            listview(new ListViewItem(new string[] { AIp, APort, BIp, BPort, "" }));

                        }
                    }
                }
            }
            GetIp();
        }
        #endregion

        #region 获取conn端口的ip
        /// <summary>
        /// Makes one blocking request per row on the calling thread and writes the response text,
        /// or null on failure, into column 4.
        /// </summary>
        public void GetIp()
        {
            for (int i = 0; i < listV_Port.Items.Count; i++)
            {
                // Column 2 holds BIP, the address sent for lookup.
                string ip = SendWebRequest("http://whois.pconline.com.cn/ip.jsp?ip=" + listV_Port.Items[i].SubItems[2].Text);
                listV_Port.Items[i].SubItems[4].Text = ip;
            }

        }

        #endregion

        #region 添加item线程调用
        public delegate void listviewhelper(ListViewItem item);

        /// <summary>
        /// When called off the UI thread, it queues the add with BeginInvoke, so such a caller
        /// returns before the row appears.
        /// </summary>
        public void listview(ListViewItem item)
        {
            if (this.InvokeRequired)//如果当前调用的InvokeRequired是true，说明在非UI线程上运行，当前调用的函数需要BeginInovke
            {
                listviewhelper h = new listviewhelper(listview);
                this.BeginInvoke(h, new object[] { item });
            }
            else
                this.listV_Port.Items.Add(item);
        }

        #endregion

        #region 获取其他端口的ip
        /// <summary>
        /// Same as Web.SendWebRequest except that the body is decoded as gb2312 instead of the
        /// default UTF-8; returns null on any error.
        /// </summary>
        public static string SendWebRequest(string url)
        {
            try
            {
                WebRequest webrequest = WebRequest.Create(url);
                WebResponse webresponse = webrequest.GetResponse();
                StreamReader sr = new StreamReader(webresponse.GetResponseStream(), Encoding.GetEncoding("gb2312"));
                string picUrl = sr.ReadToEnd();
                sr.Close();
                return picUrl;
            }
            catch
            {
                return null;
            }
        }

        #endregion


        /// <summary>
        /// Refresh runs the same clear-and-reload as a successful add, without changing test.txt.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            listV_Port.Items.Clear();
            PortMonitoring(_UserName, _Ip, _Port, _Password);
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns are created in the order AIP, APort, BIP, BPort, lookup, which matches the array
        /// built in PortMonitoring and the indexes 2 and 4 used by GetIp.
        /// </summary>
        private void InitializeComponent()
        {
            this.listV_Port = new System.Windows.Forms.ListView();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.txt_Port = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // listV_Port
            // 
            this.listV_Port.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader1});
            this.listV_Port.FullRowSelect = true;
            this.listV_Port.GridLines = true;
            this.listV_Port.Location = new System.Drawing.Point(2, 35);
            this.listV_Port.MultiSelect = false;
            this.listV_Port.Name = "listV_Port";
            this.listV_Port.Size = new System.Drawing.Size(404, 84);
            this.listV_Port.TabIndex = 4;
            this.listV_Port.UseCompatibleStateImageBehavior = false;
            this.listV_Port.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "本地IP";
            this.columnHeader8.Width = 80;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "本地端口";
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "目标IP";
            this.columnHeader10.Width = 80;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "目标端口";
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "目标IP归属地";
            this.columnHeader1.Width = 120;
            // 
            // btn_Ok
            // 
            this.btn_Ok.Location = new System.Drawing.Point(240, 10);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(37, 19);
            this.btn_Ok.TabIndex = 5;
            this.btn_Ok.Text = "添加";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.button1_Click);
            // 
            // txt_Port
            // 
            this.txt_Port.Location = new System.Drawing.Point(123, 7);
            this.txt_Port.Name = "txt_Port";
            this.txt_Port.Size = new System.Drawing.Size(100, 21);
            this.txt_Port.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "添加监控端口:";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(306, 13);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(29, 12);
            this.linkLabel1.TabIndex = 10;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "刷新";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // MonitoringPort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 211);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_Port);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.listV_Port);
            this.Name = "MonitoringPort";
            this.Text = "端口监控";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView listV_Port;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button btn_Ok;
        private System.Windows.Forms.TextBox txt_Port;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel linkLabel1;
    }
}
