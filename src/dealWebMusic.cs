/*
 * Dialog offering four choices for a music address: three buttons pass their index to
 * MainForm.dealMP3, and the last only closes. Each button's index is stored in its Tag, and one
 * handler serves them all.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace aIE
{
    /// <summary>
    /// Asked when a .mp3 or .wma address is typed or opened: add it to the playlist, play it now,
    /// download it (MainForm.dealMP3 with 0, 1 or 2), or cancel.
    /// </summary>
    public class dealWebMusic : Form
    {
        public MainForm C_mainF;
        public string url;

        public dealWebMusic(MainForm _MainForm, string _url)
        {
            C_mainF = _MainForm;
            url = _url;

            this.Text = "音乐";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(340, 90);

            Label _Label = new Label();
            _Label.Left = 10;
            _Label.Top = 10;
            _Label.Width = 320;
            _Label.Height = 36;
            _Label.AutoEllipsis = true;
            // The line break puts the URL on the second line, and AutoEllipsis cuts it short if it
            // is too long.
            _Label.Text = "这是一个音乐地址，您要：\n" + url;
            this.Controls.Add(_Label);

            string[] _texts = { "添加到列表", "直接播放", "下载", "取消" };
            for (int i = 0; i < _texts.Length; i++)
            {
                Button _Button = new Button();
                _Button.Text = _texts[i];
                _Button.Tag = i;
                _Button.Width = 75;
                // Buttons are 80 pixels apart; the fourth starts at 250 and ends at 325, inside
                // the 340-wide client area.
                _Button.Left = 10 + i * 80;
                _Button.Top = 55;
                _Button.Click += new EventHandler(_Button_Click);
                this.Controls.Add(_Button);
                if (i == 3)
                {
                    // Esc clicks the cancel button, which takes the same handler with index 3.
                    this.CancelButton = _Button;
                }
            }
        }

        void _Button_Click(object sender, EventArgs e)
        {
            // The Tag holds a boxed int, so the cast unboxes it to the index 0 to 3.
            int S = (int)((Button)sender).Tag;
            // The dialog closes before dealMP3 runs, so it is gone during any playback or download
            // that follows.
            this.Close();
            // 3 is 取消.
            if (S < 3)
            {
                C_mainF.dealMP3(url, S);
            }
        }
    }
}
