/*
 * Dialog that renames a LAN user: shows the IP and current name from a sub_list entry and saves a
 * new name. On confirm it appends "ip=:=name" to MyQ's name file, reloads MyQ.UserNameList from
 * the whole file and updates the entry's label. A blank name saves nothing, and the dialog still
 * closes with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace aIE
{
    /// <summary>
    /// 修改局域网列表中用户的名字，按 ip=:=名字 的行记入 QUserNameFile
    /// </summary>
    public class setUserName : Form
    {
        private sub_list S;
        private TextBox _TextBox_name = new TextBox();

        public setUserName(sub_list _sub_list)
        {
            S = _sub_list;
            this.Text = "修改名字";
            this.ClientSize = new Size(260, 110);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;

            Label _Label_ip = new Label();
            _Label_ip.Text = "IP  : " + S._Label_ip.Text;
            _Label_ip.SetBounds(12, 12, 236, 20);
            this.Controls.Add(_Label_ip);

            Label _Label_name = new Label();
            _Label_name.Text = "名字:";
            _Label_name.SetBounds(12, 42, 40, 20);
            this.Controls.Add(_Label_name);

            // Typed names are limited to 20 characters.
            _TextBox_name.MaxLength = 20;
            _TextBox_name.Text = S._Label_name.Text;
            _TextBox_name.SetBounds(56, 38, 192, 22);
            this.Controls.Add(_TextBox_name);

            Button _Button_ok = new Button();
            _Button_ok.Text = "确定";
            _Button_ok.SetBounds(88, 74, 76, 26);
            this.Controls.Add(_Button_ok);
            _Button_ok.Click += new EventHandler(_Button_ok_Click);

            Button _Button_cancel = new Button();
            _Button_cancel.Text = "取消";
            // This DialogResult closes the dialog when it is shown modally, with no handler
            // needed.
            _Button_cancel.DialogResult = DialogResult.Cancel;
            _Button_cancel.SetBounds(172, 74, 76, 26);
            this.Controls.Add(_Button_cancel);

            this.AcceptButton = _Button_ok;
            this.CancelButton = _Button_cancel;
        }

        private void _Button_ok_Click(object sender, EventArgs e)
        {
            string newname = _TextBox_name.Text.Trim();
            // 名字为空时保留原名
            if (newname != "")
            {
                MyQ _MyQ = S.C_MainForm.CC_MyQ;
                // The folder is created first, because StreamWriter creates a missing file but not
                // a missing folder.
                if (!Directory.Exists(_MyQ.QFolder))
                {
                    Directory.CreateDirectory(_MyQ.QFolder);
                }
                StreamWriter Write = new StreamWriter(_MyQ.QUserNameFile, true, Encoding.Default);
                Write.WriteLine(S._Label_ip.Text.Trim() + "=:=" + newname);
                Write.Close();
                // The whole file is read again in the same encoding, so the in-memory list matches
                // what was written.
                _MyQ.UserNameList = File.ReadAllLines(_MyQ.QUserNameFile, Encoding.Default);
                S._Label_name.Text = newname;
            }
            // OK is set even when the name was blank and nothing was saved.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
