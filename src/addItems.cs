/*
 * Dialog that adds a new custom tool or edits or deletes an existing one, then rebuilds the tools
 * panel. One constructor opens it empty; the other stores the tool's old values, fills the fields
 * and shows its picture. Clicking a built-in picture or choosing a file goes through setPic, which
 * records picLink. Confirming validates the name and link, writes tools.xml through xml, calls
 * reTools and closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace aIE
{
    /// <summary>
    /// 添加、修改、删除自定义工具的窗口。工具保存在userSet\tools.xml，每项有名称、链接、图片、简介。
    /// 图片是12个自带图片之一(self_pic1..self_pic12)或者一个图片文件的路径。
    /// </summary>
    public class addItems : Form
    {
        private string xml_Filepath = Application.StartupPath + @"\userSet\tools.xml";
        private tools _tools;
        /// <summary>
        /// Chosen before creat runs, because creat uses it to label the confirm button and to add
        /// the delete button.
        /// </summary>
        private bool isChange = false;//是否修改已有的工具
        /// <summary>
        /// The old values identify the existing record in tools.xml when it is changed or deleted.
        /// </summary>
        private string _name = string.Empty;//修改前的名称
        private string _link = string.Empty;//修改前的链接
        private string _picLink = string.Empty;//修改前的图片
        private string _jianji = string.Empty;//修改前的简介
        /// <summary>
        /// Stays empty if no picture is chosen, and is saved that way.
        /// </summary>
        private string picLink = string.Empty;//选定的图片
        private TextBox nameTxt;
        private TextBox linkTxt;
        private TextBox jianjiTxt;
        private PictureBox pic_show;
        private Label infoLab;

        //添加工具
        public addItems(tools _Tools)
        {
            _tools = _Tools;
            creat();
            this.Text = "添加工具";
        }
        //修改或删除工具
        public addItems(string name, string link, string picLink, string jianji, tools _Tools)
        {
            _tools = _Tools;
            // Has to be set before creat(), or an edit dialog would get the add layout without a
            // delete button.
            isChange = true;
            _name = name;
            _link = link;
            _picLink = picLink;
            _jianji = jianji;
            creat();
            this.Text = "修改工具";
            // The fields are filled only after creat() has created the text boxes.
            nameTxt.Text = name;
            linkTxt.Text = link;
            jianjiTxt.Text = jianji;
            setPic(picLink);
        }
        //创建窗口的控件
        private void creat()
        {
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(330, 300);

            Label _Label = new Label();
            _Label.Text = "名称：";
            _Label.AutoSize = true;
            _Label.Top = 18; _Label.Left = 15;
            this.Controls.Add(_Label);
            nameTxt = new TextBox();
            nameTxt.Top = 15; nameTxt.Left = 60; nameTxt.Width = 250;
            this.Controls.Add(nameTxt);

            _Label = new Label();
            _Label.Text = "链接：";
            _Label.AutoSize = true;
            _Label.Top = 48; _Label.Left = 15;
            this.Controls.Add(_Label);
            linkTxt = new TextBox();
            linkTxt.Top = 45; linkTxt.Left = 60; linkTxt.Width = 250;
            this.Controls.Add(linkTxt);

            _Label = new Label();
            _Label.Text = "图片：";
            _Label.AutoSize = true;
            _Label.Top = 78; _Label.Left = 15;
            this.Controls.Add(_Label);
            // 12个自带图片，两行，每行6个
            for (int i = 1; i <= 12; i++)
            {
                PictureBox _PictureBox = new PictureBox();
                _PictureBox.Width = 32; _PictureBox.Height = 32;
                // Index i fills two rows of six, 36 pixels apart: i=8 lands at Left 96, Top 111.
                _PictureBox.Left = 60 + ((i - 1) % 6) * 36;
                _PictureBox.Top = 75 + ((i - 1) / 6) * 36;
                _PictureBox.Image = _tools.getsefImage("self_pic" + i);
                // The tag carries the built-in picture's name, so the click handler can pass it to
                // setPic.
                _PictureBox.Tag = "self_pic" + i;
                _PictureBox.Cursor = Cursors.Hand;
                _PictureBox.Click += new EventHandler(selfPic_Click);
                this.Controls.Add(_PictureBox);
            }
            Button btn_file = new Button();
            btn_file.Text = "图片文件…";
            btn_file.Top = 150; btn_file.Left = 60; btn_file.Width = 90;
            btn_file.Click += new EventHandler(btn_file_Click);
            this.Controls.Add(btn_file);
            pic_show = new PictureBox();
            pic_show.Width = 32; pic_show.Height = 32;
            pic_show.Top = 147; pic_show.Left = 160;
            pic_show.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(pic_show);

            _Label = new Label();
            _Label.Text = "简介：";
            _Label.AutoSize = true;
            _Label.Top = 193; _Label.Left = 15;
            this.Controls.Add(_Label);
            jianjiTxt = new TextBox();
            jianjiTxt.Top = 190; jianjiTxt.Left = 60; jianjiTxt.Width = 250;
            this.Controls.Add(jianjiTxt);

            infoLab = new Label();
            infoLab.ForeColor = Color.Red;
            infoLab.Top = 220; infoLab.Left = 15; infoLab.Width = 300;
            this.Controls.Add(infoLab);

            Button btn_sure = new Button();
            btn_sure.Text = isChange ? "修改" : "确定";
            btn_sure.Top = 255; btn_sure.Left = 60;
            btn_sure.Click += new EventHandler(btn_sure_Click);
            this.Controls.Add(btn_sure);
            if (isChange)
            {
                Button btn_del = new Button();
                btn_del.Text = "删除";
                btn_del.Top = 255; btn_del.Left = 145;
                btn_del.Click += new EventHandler(btn_del_Click);
                this.Controls.Add(btn_del);
            }
            Button btn_cancel = new Button();
            btn_cancel.Text = "取消";
            btn_cancel.Top = 255; btn_cancel.Left = 230;
            btn_cancel.Click += new EventHandler(btn_cancel_Click);
            this.Controls.Add(btn_cancel);
            // Enter triggers confirm and Esc triggers cancel.
            AcceptButton = btn_sure; CancelButton = btn_cancel;
        }
        /// <summary>
        /// 选定图片：self_pic开头的是自带图片，其他的是图片文件的路径，缩成32×32显示。
        /// </summary>
        private void setPic(string pic)
        {
            picLink = pic;
            // An empty string clears picLink and leaves the preview as it was.
            if (pic.StartsWith("self_pic"))
                pic_show.Image = _tools.getsefImage(pic);
            else if (!string.IsNullOrEmpty(pic))
                pic_show.Image = Image.FromFile(pic).GetThumbnailImage(32, 32, new Image.GetThumbnailImageAbort(_tools.ThumbnailCallback), IntPtr.Zero);
        }
        private void selfPic_Click(object sender, EventArgs e)
        {
            setPic(((PictureBox)sender).Tag.ToString());
        }
        private void btn_file_Click(object sender, EventArgs e)
        {
            OpenFileDialog _OpenFileDialog = new OpenFileDialog();
            _OpenFileDialog.Filter = "图片文件|*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.ico|所有文件|*.*";
            if (_OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    setPic(_OpenFileDialog.FileName);
                }
                catch
                {
                    infoLab.Text = "你选择的图片不正确，请重新选择！";
                }
            }
        }
        private void btn_sure_Click(object sender, EventArgs e)
        {
            string link = linkTxt.Text.Trim();
            // Checks run in order and stop at the first failure, which puts its message in infoLab
            // and focuses the field.
            if (String.IsNullOrEmpty(nameTxt.Text.Trim()))
            {
                infoLab.Text = "你输入的名称不正确，请重新输入！";
                nameTxt.Select();
                nameTxt.Focus();
            }
            else if (!link.ToLower().StartsWith("http://") && !link.ToLower().StartsWith("https://"))
            {
                // tools.JugeWebURL throws on an address WebRequest can't take.
                infoLab.Text = "你输入的网址不正确，请重新输入！";
                linkTxt.Select();
                linkTxt.Focus();
            }
            else
            {
                // An edit replaces the record found by its old values; a new tool is inserted into
                // the file if it exists, otherwise the folder and file are created.
                if (isChange)
                    xml.changeXML(xml_Filepath, _name, nameTxt.Text.Trim(), _link, link, _jianji, jianjiTxt.Text.Trim(), _picLink, picLink);
                else if (File.Exists(xml_Filepath))
                    xml.insertXML(xml_Filepath, nameTxt.Text.Trim(), link, picLink, jianjiTxt.Text.Trim());
                else
                {
                    Directory.CreateDirectory(Application.StartupPath + @"\userSet");
                    xml.writeXML(xml_Filepath, nameTxt.Text.Trim(), link, picLink, jianjiTxt.Text.Trim());
                }
                reTools();
                this.Close();
            }
        }
        private void btn_del_Click(object sender, EventArgs e)
        {
            // The record is matched by its old name, link and description; edits made in the
            // fields are ignored.
            xml.delItems(xml_Filepath, _name, _link, _jianji);
            reTools();
            this.Close();
        }
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 重新读取自定义工具：旧的pane丢掉，btn_diy_Click通过DiyPanel新建一个并显示。
        /// </summary>
        private void reTools()
        {
            // The old panel is disposed and the field cleared before btn_diy_Click, so it builds
            // the panel again from the saved file.
            _tools._diyPanel.Dispose();
            _tools._diyPanel = null;
            _tools.btn_diy_Click(null, null);
        }
    }
}
