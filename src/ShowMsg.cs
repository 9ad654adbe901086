/*
 * Borderless, always-on-top new-mail notice placed at the bottom right of the primary screen's
 * work area. The constructor splits the message into sender and subject, builds four labels, and
 * makes a click anywhere close it. Paint draws the thin border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace aIE
{
    /// <summary>
    /// 新邮件提示：屏幕右下角的小窗，msg 为 "发件人|主题"，点一下或点 × 关闭
    /// </summary>
    public class ShowMsg : Form
    {
        public ShowMsg(string msg)
        {
            string from = msg;
            string subject = "";
            // The split is at the first '|': "张三|hi|x" gives sender "张三" and subject "hi|x"; with
            // no '|' everything is the sender and the subject is empty.
            if (msg.IndexOf('|') >= 0)
            {
                from = msg.Substring(0, msg.IndexOf('|'));
                subject = msg.Substring(msg.IndexOf('|') + 1);
            }

            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Text = "新邮件";
            this.BackColor = ColorTranslator.FromHtml("#FAFDF3");
            this.Size = new Size(260, 100);
            this.StartPosition = FormStartPosition.Manual;
            Rectangle _screen = Screen.PrimaryScreen.WorkingArea;
            // The work area excludes the taskbar; on a 1920×1040 area the window sits at (1658,
            // 938), 2 pixels in from the edges.
            this.Location = new Point(_screen.Right - this.Width - 2, _screen.Bottom - this.Height - 2);
            this.Click += new EventHandler(_Close_Click);
            this.Paint += new PaintEventHandler(ShowMsg_Paint);

            Label _Label_title = new Label();
            _Label_title.Text = "新邮件";
            _Label_title.Font = new Font(this.Font, FontStyle.Bold);
            _Label_title.ForeColor = ColorTranslator.FromHtml("#454545");
            _Label_title.AutoSize = false;
            _Label_title.Width = 200;
            _Label_title.Height = 18;
            _Label_title.Top = 8;
            _Label_title.Left = 10;
            this.Controls.Add(_Label_title);

            Label _Label_close = new Label();
            _Label_close.Text = "×";
            _Label_close.AutoSize = false;
            _Label_close.Width = 18;
            _Label_close.Height = 18;
            _Label_close.Top = 4;
            // The × label starts 22 pixels from the right edge, at 238 for the 260-wide form.
            _Label_close.Left = this.Width - 22;
            _Label_close.Cursor = Cursors.Hand;
            this.Controls.Add(_Label_close);

            Label _Label_from = new Label();
            _Label_from.Text = "发件人：" + from;
            _Label_from.ForeColor = ColorTranslator.FromHtml("#7F7F7F");
            _Label_from.AutoSize = false;
            _Label_from.AutoEllipsis = true;
            _Label_from.Width = 240;
            _Label_from.Height = 18;
            _Label_from.Top = 38;
            _Label_from.Left = 10;
            this.Controls.Add(_Label_from);

            Label _Label_subject = new Label();
            _Label_subject.Text = "主题：" + subject;
            _Label_subject.ForeColor = ColorTranslator.FromHtml("#454545");
            _Label_subject.AutoSize = false;
            _Label_subject.AutoEllipsis = true;
            _Label_subject.Width = 240;
            _Label_subject.Height = 18;
            _Label_subject.Top = 62;
            _Label_subject.Left = 10;
            this.Controls.Add(_Label_subject);

            // Runs after all four labels are added, so each one, the × included, closes the window
            // on click, as the form itself does.
            foreach (Control _Control in this.Controls)
                _Control.Click += new EventHandler(_Close_Click);
        }

        private void _Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ShowMsg_Paint(object sender, PaintEventArgs e)
        {
            // Width-1 and Height-1 keep the right and bottom edges inside the form, since
            // DrawRectangle covers one pixel past its width and height.
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, this.Width - 1, this.Height - 1);
        }
    }
}
