/*
 * Window listing LAN computers from MyQ's user table, name beside IP, where double-clicking a row
 * opens that computer's shares in a new browser tab. The list is filled once in the constructor
 * from a copy of the table.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace aIE
{
    /// <summary>
    /// 网上邻居：局域网内的计算机列表，双击打开它的共享
    /// </summary>
    public class NetUserList : Form
    {
        private MyQ C_MyQ;
        private ListView _ListView = new ListView();

        public NetUserList(MyQ _MyQ)
        {
            C_MyQ = _MyQ;
            this.Text = "网上邻居";
            this.Icon = Properties.Resources.default_ico;
            this.ClientSize = new Size(300, 260);
            this.StartPosition = FormStartPosition.CenterScreen;

            _ListView.View = View.Details;
            _ListView.FullRowSelect = true;
            _ListView.Dock = DockStyle.Fill;
            _ListView.Columns.Add("计算机", 150);
            _ListView.Columns.Add("IP", 130);
            this.Controls.Add(_ListView);
            _ListView.DoubleClick += new EventHandler(_ListView_DoubleClick);

            // The loop runs over a copy taken at construction, so the list shows the table as it
            // was when the window opened and later changes don't appear.
            Hashtable Users = (Hashtable) C_MyQ.Users_table.Clone();
            foreach (DictionaryEntry de in Users)
            {
                // Table values are display names with "[男]" or "[女]" tags, removed here; the key,
                // the IP, goes in the second column.
                ListViewItem _Item = new ListViewItem(de.Value.ToString().Replace("[男]", "").Replace("[女]", ""));
                _Item.SubItems.Add(de.Key.ToString());
                _ListView.Items.Add(_Item);
            }
        }

        private void _ListView_DoubleClick(object sender, EventArgs e)
        {
            if (_ListView.SelectedItems.Count > 0)
            {
                string ip = _ListView.SelectedItems[0].SubItems[1].Text;
                C_MyQ.C_MainForm.CC_WebBrowser.createWebBrowser("\\\\" + ip, true, C_MyQ.C_MainForm.newAndLast);
            }
        }
    }
}
