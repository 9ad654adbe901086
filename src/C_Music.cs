using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace aIE
{
    /// <summary>
    /// The music player the main form slides in under its title bar: previous, play, pause, stop
    /// and next buttons, the volume bar, the play-mode button and the playlist button. The
    /// playlist (M_List, on the main form below the player) lists Music\List.xml: root Lists, its
    /// des element, then one List element (url, name, singer) per track; every change is saved.
    /// </summary>
    public class C_Music : Panel
    {
        public MainForm C_mainF;
        public AxWMPLib.AxWindowsMediaPlayer M_AxWMP;
        public Panel M_List;
        public Panel M_P;
        public Panel M_musicSoundProgress;
        public Panel M_musicSoundProgress_b;
        public PictureBox M_musicSoundBar;
        // True while the mouse is on the title bar's track name: its scrolling pauses.
        public bool MMS = false;
        // 列表循环, 顺序播放, 单曲循环 or 随即播放, set by the main form's play-mode menu.
        public string shunxu = "列表循环";

        private XmlDocument M_xml = new XmlDocument();
        private ArrayList M_Lists = new ArrayList();
        private Label nowLabel = null;
        private Random _Random = new Random();

        public C_Music(MainForm _MainForm)
        {
            C_mainF = _MainForm;
            this.Width = 222;
            this.Height = 30;

            M_AxWMP = new AxWMPLib.AxWindowsMediaPlayer();
            M_AxWMP.Visible = false;
            M_AxWMP.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(M_AxWMP_PlayStateChange);
            this.Controls.Add(M_AxWMP);

            // Buttons: previous, play, pause, stop, next, 20x20 each from the music_pic sprite.
            string[] _names = { "上一首", "播放", "暂停", "停止", "下一首" };
            EventHandler[] _clicks = { M_prev_Click, M_play_Click, M_pause_Click, M_stop_Click, M_next_Click };
            for (int i = 0; i < _names.Length; i++)
            {
                PictureBox _PictureBox = new PictureBox();
                _PictureBox.Width = 20;
                _PictureBox.Height = 20;
                _PictureBox.Left = 4 + i * 22;
                _PictureBox.Top = 5;
                _PictureBox.BackColor = Color.Transparent;
                _PictureBox.Image = C_mainF.getImage(Properties.Resources.music_pic, i * 22, 0, 20, 20);
                _PictureBox.AccessibleName = _names[i];
                _PictureBox.Cursor = Cursors.Hand;
                _PictureBox.Click += _clicks[i];
                this.Controls.Add(_PictureBox);
            }

            // Volume: the fill's share of the track is the volume in percent.
            M_musicSoundProgress_b = new Panel();
            M_musicSoundProgress_b.Width = 60;
            M_musicSoundProgress_b.Height = 5;
            M_musicSoundProgress_b.Left = 118;
            M_musicSoundProgress_b.Top = 13;
            M_musicSoundProgress_b.BackgroundImage = C_mainF.getImage(Properties.Resources.music_pic, 0, 44, 60, 5);
            M_musicSoundProgress_b.MouseDown += new MouseEventHandler(M_musicSound_MouseDown);

            M_musicSoundProgress = new Panel();
            M_musicSoundProgress.Height = 5;
            M_musicSoundProgress.Left = M_musicSoundProgress_b.Left;
            M_musicSoundProgress.Top = M_musicSoundProgress_b.Top;
            M_musicSoundProgress.BackgroundImage = C_mainF.getImage(Properties.Resources.music_pic, 0, 50, 60, 5);
            M_musicSoundProgress.MouseDown += new MouseEventHandler(M_musicSound_MouseDown);

            M_musicSoundBar = new PictureBox();
            M_musicSoundBar.Width = 10;
            M_musicSoundBar.Height = 11;
            M_musicSoundBar.Top = 10;
            M_musicSoundBar.BackColor = Color.Transparent;
            M_musicSoundBar.Image = C_mainF.getImage(Properties.Resources.music_pic, 110, 44, 10, 11);

            this.Controls.Add(M_musicSoundBar);
            this.Controls.Add(M_musicSoundProgress);
            this.Controls.Add(M_musicSoundProgress_b);
            M_musicSoundProgress_b.SendToBack();
            setSoundWidth(M_musicSoundProgress_b.Width * M_AxWMP.settings.volume / 100);

            // The play-mode button opens the main form's play-mode menu under it.
            PictureBox _Mode = new PictureBox();
            _Mode.Width = 14;
            _Mode.Height = 20;
            _Mode.Left = 184;
            _Mode.Top = 5;
            _Mode.BackColor = Color.Transparent;
            _Mode.SizeMode = PictureBoxSizeMode.CenterImage;
            _Mode.Image = C_mainF.getImage(Properties.Resources.music_pic, 205, 66, 7, 7);
            _Mode.AccessibleName = "播放模式";
            _Mode.Cursor = Cursors.Hand;
            _Mode.MouseEnter += new EventHandler(_Mode_MouseEnter);
            _Mode.MouseLeave += new EventHandler(_Mode_MouseLeave);
            _Mode.Click += new EventHandler(_Mode_Click);
            this.Controls.Add(_Mode);

            PictureBox _ListButton = new PictureBox();
            _ListButton.Width = 18;
            _ListButton.Height = 20;
            _ListButton.Left = 200;
            _ListButton.Top = 5;
            _ListButton.BackColor = Color.Transparent;
            _ListButton.Image = C_mainF.getImage(Properties.Resources.music_pic, 132, 0, 18, 20);
            _ListButton.AccessibleName = "播放列表";
            _ListButton.Cursor = Cursors.Hand;
            _ListButton.Click += new EventHandler(_ListButton_Click);
            this.Controls.Add(_ListButton);

            // The playlist sits on the main form, so its Left and Top are in the form's
            // coordinates as MainForm_MouseWheel reads them.
            M_List = new Panel();
            M_List.Width = 222;
            M_List.Height = 200;
            M_List.Visible = false;
            M_List.BorderStyle = BorderStyle.FixedSingle;
            M_List.BackColor = Color.White;
            M_List.Anchor = AnchorStyles.Top | AnchorStyles.Right;

            M_P = new Panel();
            M_P.Dock = DockStyle.Fill;
            M_P.AutoScroll = true;
            M_List.Controls.Add(M_P);
            C_mainF.Controls.Add(M_List);

            C_mainF.Music_text.MouseEnter += new EventHandler(Music_text_MouseEnter);
            C_mainF.Music_text.MouseLeave += new EventHandler(Music_text_MouseLeave);

            try
            {
                M_xml.Load(C_mainF.MusicList);
                foreach (XmlNode _XmlNode in M_xml.DocumentElement.ChildNodes)
                {
                    if (_XmlNode is XmlElement && _XmlNode.Name != "des")
                    {
                        addLabel((XmlElement)_XmlNode);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds an entry label for a List element: the entry (_L_bj) holds a name label that
        /// carries the main form's playlist menu; a double click on either plays it.
        /// </summary>
        private void addLabel(XmlElement _XmlElement)
        {
            Label _L_bj = new Label();
            _L_bj.Tag = _XmlElement;
            _L_bj.Width = M_P.ClientSize.Width - 18;
            _L_bj.Height = 20;
            _L_bj.Left = 0;
            _L_bj.Top = M_Lists.Count * 20 + M_P.AutoScrollPosition.Y;
            _L_bj.BackColor = Color.Transparent;
            _L_bj.MouseDoubleClick += new MouseEventHandler(_L_bj_MouseDoubleClick);

            Label _L_name = new Label();
            _L_name.Dock = DockStyle.Fill;
            _L_name.AutoEllipsis = true;
            _L_name.TextAlign = ContentAlignment.MiddleLeft;
            _L_name.BackColor = Color.Transparent;
            _L_name.Text = getTitle(_XmlElement);
            _L_name.ContextMenuStrip = C_mainF.music_Menu;
            _L_name.MouseDoubleClick += new MouseEventHandler(_L_name_MouseDoubleClick);
            _L_bj.Controls.Add(_L_name);

            M_Lists.Add(_L_bj);
            M_P.Controls.Add(_L_bj);
        }

        private string getTitle(XmlElement _XmlElement)
        {
            string _singer = _XmlElement.GetAttribute("singer");
            if (_singer == "")
            {
                return _XmlElement.GetAttribute("name");
            }
            return _XmlElement.GetAttribute("name") + " - " + _singer;
        }

        /// <summary>
        /// Lays the entries out again from the top after one is removed.
        /// </summary>
        private void reList()
        {
            for (int i = 0; i < M_Lists.Count; i++)
            {
                ((Label)M_Lists[i]).Top = i * 20 + M_P.AutoScrollPosition.Y;
            }
        }

        private void saveList()
        {
            try
            {
                M_xml.Save(C_mainF.MusicList);
            }
            catch { }
        }

        public void addMusicFromWebBrowser(string url, string name, string singer)
        {
            XmlElement _XmlElement = M_xml.CreateElement("List");
            _XmlElement.SetAttribute("url", url);
            _XmlElement.SetAttribute("name", name);
            _XmlElement.SetAttribute("singer", singer);
            M_xml.DocumentElement.AppendChild(_XmlElement);
            saveList();
            addLabel(_XmlElement);
        }

        /// <summary>
        /// Plays the newest entry, the one just added.
        /// </summary>
        public void listenMusic()
        {
            if (M_Lists.Count > 0)
            {
                playMusic((Label)M_Lists[M_Lists.Count - 1]);
            }
        }

        private void playMusic(Label _L_bj)
        {
            if (nowLabel != null)
            {
                nowLabel.BackColor = Color.Transparent;
            }
            nowLabel = _L_bj;
            nowLabel.BackColor = Color.LightSteelBlue;
            XmlElement _XmlElement = (XmlElement)_L_bj.Tag;
            C_mainF.Music_text.Text = getTitle(_XmlElement);
            M_AxWMP.URL = _XmlElement.GetAttribute("url");
            M_AxWMP.Ctlcontrols.play();
        }

        public void _L_bj_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            playMusic((Label)sender);
        }

        void _L_name_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            _L_bj_MouseDoubleClick(((Label)sender).Parent, e);
        }

        public void deleteListBy_Label(ArrayList _ArrayList)
        {
            foreach (Label _L_bj in _ArrayList)
            {
                XmlElement _XmlElement = (XmlElement)_L_bj.Tag;
                _XmlElement.ParentNode.RemoveChild(_XmlElement);
                if (_L_bj == nowLabel)
                {
                    nowLabel = null;
                }
                M_Lists.Remove(_L_bj);
                M_P.Controls.Remove(_L_bj);
                _L_bj.Dispose();
            }
            saveList();
            reList();
        }

        public void downloadBy_Label(Label _L_bj)
        {
            C_mainF.downFile(((XmlElement)_L_bj.Tag).GetAttribute("url"));
        }

        /// <summary>
        /// Asks for a new name; an empty one is refused and the old name stays.
        /// </summary>
        public void reNameBy_Label(Label _L_bj)
        {
            XmlElement _XmlElement = (XmlElement)_L_bj.Tag;

            Form _Form = new Form();
            _Form.Text = "重命名";
            _Form.FormBorderStyle = FormBorderStyle.FixedDialog;
            _Form.MaximizeBox = false;
            _Form.MinimizeBox = false;
            _Form.ShowInTaskbar = false;
            _Form.StartPosition = FormStartPosition.CenterParent;
            _Form.ClientSize = new Size(260, 70);

            TextBox _TextBox = new TextBox();
            _TextBox.Left = 10;
            _TextBox.Top = 10;
            _TextBox.Width = 240;
            _TextBox.Text = _XmlElement.GetAttribute("name");
            _Form.Controls.Add(_TextBox);

            Button _OK = new Button();
            _OK.Text = "确定";
            _OK.Left = 94;
            _OK.Top = 40;
            _OK.DialogResult = DialogResult.OK;
            _Form.Controls.Add(_OK);
            _Form.AcceptButton = _OK;

            Button _Cancel = new Button();
            _Cancel.Text = "取消";
            _Cancel.Left = 175;
            _Cancel.Top = 40;
            _Cancel.DialogResult = DialogResult.Cancel;
            _Form.Controls.Add(_Cancel);
            _Form.CancelButton = _Cancel;

            if (_Form.ShowDialog(C_mainF) == DialogResult.OK)
            {
                string _name = _TextBox.Text.Trim();
                if (_name == "")
                {
                    MessageBox.Show("名称不能为空！", "重命名");
                }
                else
                {
                    _XmlElement.SetAttribute("name", _name);
                    saveList();
                    _L_bj.Controls[0].Text = getTitle(_XmlElement);
                    if (_L_bj == nowLabel)
                    {
                        C_mainF.Music_text.Text = getTitle(_XmlElement);
                    }
                }
            }
            _Form.Dispose();
        }

        /// <summary>
        /// 清空列表: every entry goes, the des element stays.
        /// </summary>
        public void reMoveLists(Label _L_bj)
        {
            deleteListBy_Label(new ArrayList(M_Lists));
        }

        /// <summary>
        /// The entry after the one at now when a track ends: 列表循环 wraps to the first, 顺序播放
        /// stops after the last (-1), 单曲循环 repeats it, 随即播放 takes any.
        /// </summary>
        public int getNextNum(int now, int count)
        {
            if (count == 0)
            {
                return -1;
            }
            switch (shunxu)
            {
                case "顺序播放":
                    return now + 1 < count ? now + 1 : -1;
                case "单曲循环":
                    return now < 0 ? 0 : now;
                case "随即播放":
                    return _Random.Next(count);
                default:
                    return (now + 1) % count;
            }
        }

        void M_AxWMP_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
        {
            // 8: the track has ended. The next one starts once this event has returned.
            if (e.newState == 8)
            {
                this.BeginInvoke(new MethodInvoker(playNext));
            }
        }

        void playNext()
        {
            int _num = getNextNum(M_Lists.IndexOf(nowLabel), M_Lists.Count);
            if (_num >= 0)
            {
                playMusic((Label)M_Lists[_num]);
            }
        }

        void M_prev_Click(object sender, EventArgs e)
        {
            if (M_Lists.Count > 0)
            {
                int _num = M_Lists.IndexOf(nowLabel) - 1;
                playMusic((Label)M_Lists[_num < 0 ? M_Lists.Count - 1 : _num]);
            }
        }

        void M_next_Click(object sender, EventArgs e)
        {
            if (M_Lists.Count > 0)
            {
                playMusic((Label)M_Lists[(M_Lists.IndexOf(nowLabel) + 1) % M_Lists.Count]);
            }
        }

        void M_play_Click(object sender, EventArgs e)
        {
            if (nowLabel != null)
            {
                M_AxWMP.Ctlcontrols.play();
            }
            else if (M_Lists.Count > 0)
            {
                playMusic((Label)M_Lists[0]);
            }
        }

        void M_pause_Click(object sender, EventArgs e)
        {
            M_AxWMP.Ctlcontrols.pause();
        }

        void M_stop_Click(object sender, EventArgs e)
        {
            M_AxWMP.Ctlcontrols.stop();
        }

        /// <summary>
        /// A click on the volume track sets the fill to the click, as the mouse wheel does.
        /// </summary>
        void M_musicSound_MouseDown(object sender, MouseEventArgs e)
        {
            setSoundWidth(e.X);
        }

        private void setSoundWidth(int _width)
        {
            M_musicSoundProgress.Width = _width;
            M_AxWMP.settings.volume = _width * 100 / M_musicSoundProgress_b.Width;
            M_musicSoundBar.Left = M_musicSoundProgress.Width + M_musicSoundProgress.Left - 5;
        }

        void _Mode_Click(object sender, EventArgs e)
        {
            PictureBox _PictureBox = (PictureBox)sender;
            C_mainF.music_ModeMenu.Show(_PictureBox, 0, _PictureBox.Height);
        }

        void _Mode_MouseEnter(object sender, EventArgs e)
        {
            ((PictureBox)sender).Image = C_mainF.getImage(Properties.Resources.music_pic, 215, 66, 7, 7);
        }

        void _Mode_MouseLeave(object sender, EventArgs e)
        {
            ((PictureBox)sender).Image = C_mainF.getImage(Properties.Resources.music_pic, 205, 66, 7, 7);
        }

        void _ListButton_Click(object sender, EventArgs e)
        {
            M_List.Left = this.Left + this.Width - M_List.Width;
            M_List.Top = this.Top + this.Height;
            M_List.Visible = !M_List.Visible;
            M_List.BringToFront();
        }

        void Music_text_MouseEnter(object sender, EventArgs e)
        {
            MMS = true;
        }

        void Music_text_MouseLeave(object sender, EventArgs e)
        {
            MMS = false;
        }
    }
}
