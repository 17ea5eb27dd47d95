/*
 * Thread-marshalling helpers for Windows Forms controls, so that code on a background thread can
 * read or change a control without touching it off its UI thread. Every helper follows one
 * pattern: when the target's InvokeRequired is true, it calls itself again through a matching
 * delegate with Control.Invoke, and on the UI thread that inner call takes the direct branch.
 * Invoke blocks the caller until the UI thread has run the work. The two getters return the value
 * produced on the UI thread, and the other helpers return nothing. The class holds no fields, so
 * one instance can serve any number of controls and threads.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cysafen.Knight.Main4.KnightUserControls.DataManager;

namespace Cysafen.Knight.Main4
{
    public class OperControl
    {
        #region 公共控件调用
        /// <summary>
        /// Private delegate with the same signature as the method below, so Control.Invoke can call
        /// that method again on the UI thread; each helper below is built from such a
        /// delegate-and-method pair.
        /// </summary>
        private delegate int GetComboBoxSelectIndexHandler(ComboBox combobox);
        /// <summary>
        /// 获取下拉框选中索引
        /// </summary>
        public int GetComboBoxSelectIndexFun(ComboBox combobox)
        {
            // InvokeRequired is false before the combo box's handle exists, and in that case the
            // index is read on the calling thread.
            if (combobox.InvokeRequired)
            {
                // Invoke returns the int boxed as object, so it is turned into text and parsed
                // back; no selection comes back as -1 on both paths.
                return int.Parse(combobox.Invoke(new GetComboBoxSelectIndexHandler(GetComboBoxSelectIndexFun), combobox).ToString());
            }
            else
            {
                return combobox.SelectedIndex;
            }
        }
        private delegate void SetControlEnabledHandler(Control con, bool b);
        /// <summary>
        /// 设置控件状态
        /// </summary>
        public void SetControlEnabledFun(Control con, bool b)
        {
            if (con.InvokeRequired)
            {
                // The caller waits until the UI thread has applied the new Enabled value, so code
                // after this call sees the change.
                con.Invoke(new SetControlEnabledHandler(SetControlEnabledFun), con, b);
            }
            else
            {
                con.Enabled = b;
            }
        }
        private delegate void SetControlVisibleHandler(Control con, bool b);
        /// <summary>
        /// 设置控件状态
        /// </summary>
        public void SetControlVisibleFun(Control con, bool b)
        {
            if (con.InvokeRequired)
            {
                con.Invoke(new SetControlVisibleHandler(SetControlVisibleFun), con, b);
            }
            else
            {
                con.Visible = b;
            }
        }

        private delegate void ClearControlHandler(Control con);
        /// <summary>
        /// 清空子留言
        /// </summary>
        public void ClearControlFun(Control con)
        {
            if (con.InvokeRequired)
            {
                con.Invoke(new ClearControlHandler(ClearControlFun), con);
            }
            else
            {
                // Controls.Clear removes the children from the parent but does not dispose them.
                con.Controls.Clear();
            }
        }
        private delegate void SetControlTextHandler(Control con, string text);
        /// <summary>
        /// 设置文本
        /// </summary>
        public void SetControlTextFun(Control con, string text)
        {
            if (con.InvokeRequired)
            {
                con.Invoke(new SetControlTextHandler(SetControlTextFun), con, text);
            }
            else
            {
                con.Text = text;
            }
        }

        private delegate void AddControlHandler(Control con, Control con1);
        /// <summary>
        /// 添加子留言
        /// </summary>
        public void AddControlFun(Control con, Control con1)
        {
            // Only the parent's thread is checked; con1 is added to con's Controls collection as a
            // child.
            if (con.InvokeRequired)
            {
                con.Invoke(new AddControlHandler(AddControlFun), con, con1);
            }
            else
            {
                con.Controls.Add(con1);
            }
        }
        private delegate void AddNodeHandler(TreeView view, TreeNode node);
        //添加父节点
        /// <summary>
        /// 添加父留言
        /// </summary>
        public void AddNodeFun(TreeView view, TreeNode node)
        {
            if (view.InvokeRequired)
            {
                // Passing an explicit object array is the same as passing view and node as
                // separate params arguments.
                view.Invoke(new AddNodeHandler(AddNodeFun), new object[] { view, node });
            }
            else
            {
                view.Nodes.Add(node);
            }
        }
        private delegate void TreeviewClear(TreeView view);
        public void TreeClear(TreeView view)
        {
            if (view.InvokeRequired)
            {
                view.Invoke(new TreeviewClear(TreeClear), new object[] { view });
            }
            else
            {
                view.Nodes.Clear();
            }
        }
        //添加子节点
        private delegate void AddNodesHandler(TreeView view, TreeNode node, TreeNode node2);
        /// <summary>
        /// Public delegate with the same signature as CloseWindowFun, used to marshal the form
        /// close.
        /// </summary>
        public delegate void CloswWindowDel(Form form);
        public void AddNodesFun(TreeView view, TreeNode node, TreeNode node2)
        {
            // The TreeView decides the thread because TreeNode has no Invoke; node2 is appended
            // under node, not as a root of view.
            if (view.InvokeRequired)
            {
                view.Invoke(new AddNodesHandler(AddNodesFun),
                    new object[] { view, node, node2 });
            }
            else
            {
                node.Nodes.Add(node2);
            }
        }

        //初始化时展开节点图片   
        private delegate void AddNodesImgIndex(TreeView view, TreeNode node);
        public void AddNodesImg(TreeView view, TreeNode node)
        {
            if (view.InvokeRequired)
            {
                view.Invoke(new AddNodesImgIndex(AddNodesImg), view, node);
            }
            else
            {
                // Index 1 into the TreeView's ImageList becomes the node's unselected image.
                node.ImageIndex = 1;
            }
        }
        //初始化时节点图片加载完全后   
        private delegate void AddNodesSelectImgIndex(TreeView view, TreeNode node);
        public void AddNodesSelectImg(TreeView view, TreeNode node)
        {
            if (view.InvokeRequired)
            {
                view.Invoke(new AddNodesSelectImgIndex(AddNodesSelectImg), view, node);
            }
            else
            {
                node.SelectedImageIndex = -1;
            }
        }
        //点击节点状态
        private delegate void NodesImgIndex(TreeView view, TreeNode node);
        public void NodesImg(TreeView view, TreeNode node)
        {
            if (view.InvokeRequired)
            {
                view.Invoke(new NodesImgIndex(NodesImg), view, node);
            }
            else
            {
                // Setting both indexes to 3 makes the node show the same image whether or not it
                // is selected.
                node.ImageIndex = 3;
                node.SelectedImageIndex = 3;
            }
        }
        #endregion
        #region 机构设置界面
        private delegate void SelectSite(Control lab, string str);
        public void SelectSiteManger(Control lab, string str)
        {
            if (lab.InvokeRequired)
            {
                lab.Invoke(new SelectSite(SelectSiteManger), lab, str);
            }
            else
            {
                // Sets the Text of any control, not only a label, on that control's UI thread.
                lab.Text = str;
            }
        }
        #endregion
        #region 洞口设置界面
        private delegate void GroupClear(GroupBox grp);
        public void clearGroup(Control grp)
        {
            if (grp.InvokeRequired)
            {
                grp.Invoke(new GroupClear(clearGroup), grp);
            }
            else
            {
                grp.Controls.Clear();
            }
        }
        private delegate void fillGroupBox(GroupBox group, string[] gArr, string str);
        public void fillGroup(GroupBox group, string[] gArr, string str)
        {
            if (group.InvokeRequired)
            {
                group.Invoke(new fillGroupBox(fillGroup), group, gArr, str);
            }
            else
            {
                // Clearing first makes a repeat call replace the labels instead of adding new ones
                // beside the old.
                group.Controls.Clear();
                // The labels come from str only, split on single spaces with empty entries
                // dropped: "A  B C" gives A, B and C.
                gArr = str.Split(new string[] { " " },
                    System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < gArr.Length; i++)
                {
                    Label lab = new Label();
                    // Rows sit 22 pixels apart starting at y = 20, so three words land at y 20, 42
                    // and 64, named lab1, lab2 and lab3.
                    lab.Location = new Point(10, 20 + (i * 22));
                    lab.Name = string.Format("lab{0}", i + 1);
                    lab.Text = gArr[i];
                    group.Controls.Add(lab);
                }
            }
        }
        private delegate void stringToArrayEditorSite(ListBox lab, string str, string[] arr);
        public void siteStringToArrayEditorSite(ListBox lab, string str, string[] arr)
        {
            if (lab.InvokeRequired)
            {
                lab.Invoke(new stringToArrayEditorSite(siteStringToArrayEditorSite), lab, str, arr);
            }
            else
            {
                // The items are the words of str, split the same way as in fillGroup; "x y" yields
                // two items once the old ones are cleared.
                arr = str.Split(new string[] { " " },
                    System.StringSplitOptions.RemoveEmptyEntries);
                lab.Items.Clear();
                lab.Items.AddRange(arr);
            }
        }
        #endregion

        #region  Knight2 Winform 控件跨线程调用
        private delegate void TreeviewEnabled(Control tv, bool bl);
        public void Enable(Control tv, bool bl)
        {

            if (tv.InvokeRequired)
            {
                tv.Invoke(new TreeviewEnabled(Enable), tv, bl);
            }
            else
            {
                // Same effect as SetControlEnabledFun: Enabled is set on tv's UI thread.
                tv.Enabled = bl;
            }
        }
        private delegate void ClearEvery(Label lab);
        public void ClearFroms(Label lab)
        {

            if (lab.InvokeRequired)
            {
                lab.Invoke(new ClearEvery(ClearFroms), lab);
            }
            else
            {
                // Empties the label's Text on its UI thread.
                lab.Text = "";
            }
        }
        private delegate void ClearListBox(ListBox lib);
        public void ClearList(ListBox lib)
        {

            if (lib.InvokeRequired)
            {
                lib.Invoke(new ClearListBox(ClearList), lib);
            }
            else
            {
                // Removes all items from the ListBox on its UI thread.
                lib.Items.Clear();
            }
        }
        private delegate void ShowFrom(Form from);
        public void showFrom(Form from)
        {
            if (from.InvokeRequired)
            {
                from.Invoke(new ShowFrom(showFrom), from);
            }
            else
            {
                // Show is modeless, so on the UI thread it returns at once; a worker thread waits
                // only until Show has run, not until the form closes.
                from.Show();
            }
        }
        #endregion
        #region DataManager
        delegate void ClearTreeviewHandler(TreeView treeview);
        public void ClearTreeviewFun(TreeView treeview)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new ClearTreeviewHandler(ClearTreeviewFun), treeview);
            }
            else
            {
                // Removes every root node of the TreeView, and the child nodes go with them.
                treeview.Nodes.Clear();
            }
        }

        delegate void ExplandTreeviewHandler(TreeView treeview);
        public void ExplandTreeviewFun(TreeView treeview)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new ExplandTreeviewHandler(ExplandTreeviewFun), treeview);
            }
            else
            {
                // ExpandAll opens nodes at every depth, so it only affects nodes that have already
                // been added.
                treeview.ExpandAll();
            }
        }

        delegate void AddTreeviewHandler(TreeView treeview, DataRow dr);
        public void AddTreeviewFun(TreeView treeview, DataRow dr)
        {
            if (treeview.InvokeRequired)
            {
                treeview.Invoke(new AddTreeviewHandler(AddTreeviewFun), treeview, dr);
            }
            else
            {
                // Only column 0 of the row is used, converted with ToString, as the text of a new
                // root node; other columns are ignored.
                treeview.Nodes.Add(dr[0].ToString());
            }
        }

        delegate void SetCheckBoxCheckedHandler(System.Windows.Forms.CheckBox con, bool b);
        public void SetCheckBoxCheckedFun(System.Windows.Forms.CheckBox con, bool b)
        {
            if (con.InvokeRequired)
            {
                con.Invoke(new SetCheckBoxCheckedHandler(SetCheckBoxCheckedFun), con, b);
            }
            else
            {
                // Assigning Checked raises CheckedChanged on the UI thread when the value actually
                // changes.
                con.Checked = b;
            }
        }

        delegate void AddListViewItemHandler(ListView view, ListViewItem item);
        public void AddListViewItemFun(ListView view, ListViewItem item)
        {
            if (view.InvokeRequired)
            {
                view.Invoke(new AddListViewItemHandler(AddListViewItemFun), new object[] { view, item });
            }
            else
            {
                // Inserting at index 0 puts each new item at the top, so the newest entry is
                // listed first.
                view.Items.Insert(0, item);
            }
        }

        delegate void SetControlFocusHandler(Control con);
        public void SetControlFocusFun(Control con)
        {
            if (con.InvokeRequired)
            {
                con.Invoke(new SetControlFocusHandler(SetControlFocusFun), con);
            }
            else
            {
                con.Focus();
            }
        }

        delegate void ClearListViewHandler(ListBox con);
        public void ClearListViewFun(ListBox con)
        {
            if (con.InvokeRequired)
            {
                con.Invoke(new ClearListViewHandler(ClearListViewFun), con);
            }
            else
            {
                // Clears the ListBox's items on its UI thread.
                con.Items.Clear();
            }
        }


        delegate void AddComboBoxHandler(ComboBox cbo, string[] itemArr);
        public void AddComboBoxFun(ComboBox cbo, string[] itemArr)
        {
            if (cbo.InvokeRequired)
            {
                cbo.Invoke(new AddComboBoxHandler(AddComboBoxFun), cbo, itemArr);
            }
            else
            {
                // The list is rebuilt from itemArr in order, duplicates included; an empty itemArr
                // leaves the combo box empty with nothing selected, otherwise the first item is
                // selected.
                cbo.Items.Clear();
                foreach (string str in itemArr)
                {
                    cbo.Items.Add(str);
                }
                if (cbo.Items.Count > 0)
                {
                    cbo.SelectedIndex = 0;
                }
            }
        }


        delegate string GetComboBoxHandler(ComboBox cbo);
        public string GetComboBoxFun(ComboBox cbo)
        {
            if (cbo.InvokeRequired)
            {
                // Invoke returns object; the as cast keeps a null result when nothing is selected,
                // so both paths return null in that case.
                string str = cbo.Invoke(new GetComboBoxHandler(GetComboBoxFun), cbo) as string;
                return str;
            }
            else
            {
                // A non-string item is returned as its ToString text.
                return cbo.SelectedItem != null ? cbo.SelectedItem.ToString() : null;
            }
        }

        public delegate void SetButtonDialogResultDel(Button btn,DialogResult dia);//call a function in a form
        public void SetButtonDialogResultFun(Button btn,DialogResult dia)
        {
            if (btn.InvokeRequired)
            {
                btn.Invoke(new SetButtonDialogResultDel(SetButtonDialogResultFun), btn, dia);
            }
            else
            {
                // On a form shown with ShowDialog, clicking a button whose DialogResult is not
                // None sets the form's result and closes the form.
                btn.DialogResult = dia;
            }
        }

        public void CloseWindowFun(Form form)//call a function in a form
        {
            if (form.InvokeRequired)
            {
                // Marshals through the public CloswWindowDel; on the UI thread, Close raises the
                // form's closing events before the form closes.
                form.Invoke(new CloswWindowDel(CloseWindowFun), form);
            }
            else
            {
                form.Close();
            }
        }
        #endregion
    }
}
