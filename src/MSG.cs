using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace aIE
{
    /// <summary>
    /// 与局域网用户聊天的窗口，消息发往对方的 7991 端口，以 ##END## 结尾
    /// </summary>
    public class MSG : Form
    {
        public MainForm C_MainForm;
        public string C_IP;
        private TextBox _TextBox_msg = new TextBox();
        private TextBox _TextBox_send = new TextBox();
        private Button _Button_send = new Button();

        public MSG(MainForm _MainForm, string ip)
        {
            C_MainForm = _MainForm;
            C_IP = ip;
            this.Text = "与 " + ip + " 聊天";
            this.Icon = Properties.Resources.default_ico;
            this.ClientSize = new Size(380, 330);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;

            _TextBox_msg.Multiline = true;
            _TextBox_msg.ReadOnly = true;
            _TextBox_msg.BackColor = Color.White;
            _TextBox_msg.ScrollBars = ScrollBars.Vertical;
            _TextBox_msg.SetBounds(8, 8, 364, 210);
            this.Controls.Add(_TextBox_msg);

            _TextBox_send.Multiline = true;
            _TextBox_send.ScrollBars = ScrollBars.Vertical;
            _TextBox_send.SetBounds(8, 226, 364, 64);
            this.Controls.Add(_TextBox_send);

            _Button_send.Text = "发送";
            _Button_send.SetBounds(292, 298, 80, 26);
            this.Controls.Add(_Button_send);
            _Button_send.Click += new EventHandler(_Button_send_Click);
            this.AcceptButton = _Button_send;
        }

        /// <summary>
        /// 显示收到的消息
        /// </summary>
        public void setMsg(string msg)
        {
            addMsg(C_IP, msg);
        }

        private void addMsg(string who, string msg)
        {
            _TextBox_msg.AppendText(who + "  " + DateTime.Now.ToString("HH:mm:ss") + "\r\n  " + msg + "\r\n");
        }

        private void _Button_send_Click(object sender, EventArgs e)
        {
            string msg = _TextBox_send.Text;
            if (msg.Trim() == "")
            {
                return;
            }
            try
            {
                Socket _Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                _Socket.Connect(new IPEndPoint(IPAddress.Parse(C_IP), 7991));
                _Socket.Send(Encoding.Default.GetBytes(msg + "##END##"));
                _Socket.Close();
                addMsg("我", msg);
                _TextBox_send.Text = "";
            }
            catch
            {
                addMsg("发送失败", msg);
            }
            _TextBox_send.Focus();
        }
    }
}
