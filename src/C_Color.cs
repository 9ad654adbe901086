using System;
using System.Drawing;
using System.Windows.Forms;

namespace aIE
{
    /// <summary>
    /// 换肤弹出窗口：颜色块设窗体颜色，13 张背景图设窗体背景（第 6 张为无背景），
    /// “屏幕取色”打开 getColorClass。离开窗口时由 MainForm 保存颜色和背景。
    /// </summary>
    public class C_Color : Form
    {
        private MainForm C_MainForm;
        private string[] _Colors = { "#87CEFA", "#1E90FF", "#4682B4", "#5F9EA0", "#3CB371", "#9ACD32", "#FFD700", "#FFA500", "#FF7F50", "#DB7093", "#BA55D3", "#A9A9A9", "#696969", "#F5F5F5" };

        public C_Color(MainForm _MainForm)
        {
            C_MainForm = _MainForm;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.BackColor = Color.White;
            this.Size = new Size(186, 174);

            Label _Label = new Label();
            _Label.Text = "颜色";
            _Label.AutoSize = true;
            _Label.Left = 6;
            _Label.Top = 6;
            this.Controls.Add(_Label);
            for (int i = 0; i < _Colors.Length; i++)
            {
                Label _Label_color = new Label();
                _Label_color.Width = 20;
                _Label_color.Height = 20;
                _Label_color.Left = 6 + (i % 7) * 25;
                _Label_color.Top = 24 + (i / 7) * 25;
                _Label_color.BackColor = ColorTranslator.FromHtml(_Colors[i]);
                _Label_color.BorderStyle = BorderStyle.FixedSingle;
                _Label_color.Cursor = Cursors.Hand;
                _Label_color.Click += new EventHandler(_Label_color_Click);
                this.Controls.Add(_Label_color);
            }

            Label _Label2 = new Label();
            _Label2.Text = "背景";
            _Label2.AutoSize = true;
            _Label2.Left = 6;
            _Label2.Top = 76;
            this.Controls.Add(_Label2);
            for (int i = 0; i < C_MainForm._Bitmap.Length; i++)
            {
                PictureBox _PictureBox = new PictureBox();
                _PictureBox.Width = 20;
                _PictureBox.Height = 20;
                _PictureBox.Left = 6 + (i % 7) * 25;
                _PictureBox.Top = 94 + (i / 7) * 25;
                _PictureBox.BackgroundImage = C_MainForm._Bitmap[i];
                _PictureBox.BackgroundImageLayout = ImageLayout.Stretch;
                _PictureBox.BorderStyle = BorderStyle.FixedSingle;
                _PictureBox.Tag = i;
                _PictureBox.Cursor = Cursors.Hand;
                _PictureBox.Click += new EventHandler(_PictureBox_Click);
                this.Controls.Add(_PictureBox);
            }

            Button _Button = new Button();
            _Button.Text = "屏幕取色";
            _Button.Left = 6;
            _Button.Top = 146;
            _Button.Width = 80;
            _Button.Height = 22;
            _Button.Click += new EventHandler(_Button_Click);
            this.Controls.Add(_Button);
        }

        void _Label_color_Click(object sender, EventArgs e)
        {
            doColor(((Label)sender).BackColor);
        }

        void _PictureBox_Click(object sender, EventArgs e)
        {
            int i = (int)((PictureBox)sender).Tag;
            //第 6 张表示无背景
            if (i == 6)
                C_MainForm.BackgroundImage = null;
            else
                C_MainForm.BackgroundImage = C_MainForm._Bitmap[i];
            C_MainForm.bitmapnum = i.ToString();
        }

        void _Button_Click(object sender, EventArgs e)
        {
            getColorClass _getColorClass = new getColorClass(this);
            _getColorClass.Show();
        }

        public void doColor(Color _Color)
        {
            C_MainForm.BackColor = _Color;
            //从屏幕取色回来时窗口已隐藏：再显示，离开时保存
            if (!this.Visible)
            {
                this.Show();
                this.Activate();
            }
        }
    }
}
