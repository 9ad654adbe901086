/*
 * A fixed 168 by 52 row panel that lays out a 40 by 48 picture box on the left and two stacked
 * 116-pixel labels beside it: the upper one with a hand cursor, the lower one gray. Left is fixed
 * at 0, and the caller sets Top and fills the controls through the public fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace aIE
{
    /// <summary>
    /// 局域网列表中的一行：头像、名字、IP
    /// </summary>
    public class sub_list : Panel
    {
        public MainForm C_MainForm;
        public PictureBox_AllowDrop _PictureBox = new PictureBox_AllowDrop();
        public Label _Label_name = new Label();
        public Label _Label_ip = new Label();

        public sub_list(MainForm _MainForm)
        {
            C_MainForm = _MainForm;
            this.Width = 168;
            this.Height = 52;
            this.Left = 0;
            this.BackColor = ColorTranslator.FromHtml("#DBF1D4");

            _PictureBox.Width = 40;
            _PictureBox.Height = 48;
            _PictureBox.Left = 4;
            _PictureBox.Top = 2;
            // The menu is read from the form passed in, so that form must be non-null and already
            // hold MyQUserMenu; every row built from it shares that one menu.
            _PictureBox.ContextMenuStrip = C_MainForm.MyQUserMenu;
            this.Controls.Add(_PictureBox);

            _Label_name.AutoSize = false;
            _Label_name.Width = 116;
            _Label_name.Height = 20;
            _Label_name.Left = 50;
            _Label_name.Top = 6;
            _Label_name.Cursor = Cursors.Hand;
            this.Controls.Add(_Label_name);

            _Label_ip.AutoSize = false;
            _Label_ip.Width = 116;
            _Label_ip.Height = 20;
            _Label_ip.Left = 50;
            _Label_ip.Top = 28;
            _Label_ip.ForeColor = Color.Gray;
            this.Controls.Add(_Label_ip);
        }
    }
}
