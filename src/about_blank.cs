/*
 * Builds a start page with a search box, a floating address editor and a three-by-three grid of
 * nine link tiles. Each tile's name, URL and thumbnail file name are read from an XML list in the
 * Web folder beside the executable, and the list is written back whenever a tile changes. Each
 * tile is a Panel named U0 to U8 that keeps its state in its accessibility properties, and the
 * save routine rebuilds the XML from those properties. Confirming a new URL starts getU, which
 * loads the page in an off-screen WebBrowser while a timer animates a progress bar in the tile.
 * Once the document completes, a five-second timer takes a snapshot, saves a 214 by 133 JPEG named
 * after the page domain, refreshes the tile and rewrites the XML. A half-second timer fetches
 * search suggestions, and resizing recentres the tiles and the search strip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Text.RegularExpressions;
using SnapLibrary;
using System.IO;
using System.Drawing.Imaging;

namespace aIE
{
    /// <summary>
    /// Panel hosted by MainForm whose constructor builds every child control once; later handlers
    /// find a tile's children by their Name ("P_edit", "P_close", "P_pic", "Title") rather than
    /// through stored references.
    /// </summary>
    public class C_about_blank : Panel
    {
        /// <summary>
        /// Owning form, used for the shared tooltip, the connection check, the main browser that
        /// opens URLs, the progress-bar helper getImage and qingkongZiyuan after each snapshot.
        /// </summary>
        public MainForm C_MainForm;
        /// <summary>
        /// Floating address editor named "Edit"; hidden until a tile's edit icon or an empty tile
        /// is clicked, then moved over that tile.
        /// </summary>
        private Panel E_Panel;
        private Label E_Label;
        private TextBox E_TextBox;
        /// <summary>
        /// Search strip named "Search"; the names "Edit" and "Search" are how the save and resize
        /// loops skip these two panels among the tiles.
        /// </summary>
        private Panel S_panel;
        /// <summary>
        /// Tile whose editor was last opened; _Button_Click and genxinXML act on it, so
        /// _PictureBox0_MouseClick must have set it first.
        /// </summary>
        private Panel Now_Panel;
        /// <summary>
        /// The three radio buttons pick among the three URL prefixes in S_Button_Click, in the same
        /// order; the first starts checked.
        /// </summary>
        private RadioButton _RadioButton1;
        private RadioButton _RadioButton2;
        private RadioButton _RadioButton3;
        /// <summary>
        /// Search box whose autocomplete list is refilled by _T_Tick2.
        /// </summary>
        private TextBox _TextBox;
        /// <summary>
        /// Folder holding the XML list and, in its Pic subfolder, the thumbnail JPEGs.
        /// </summary>
        public string UrlFolder = Application.StartupPath.ToString() + "\\Web\\";
        public string UrlList = Application.StartupPath.ToString() + "\\Web\\AboutBlank.xml";
        /// <summary>
        /// Filled from the XML at construction and read here only while building the tiles.
        /// </summary>
        public ArrayList _ArrayList = new ArrayList();
        /// <summary>
        /// Suggestion strings split from the last suggestion response.
        /// </summary>
        string[] tishi = null;
        /// <summary>
        /// Search text the suggestions were last fetched for; the timer skips the request while the
        /// text is unchanged.
        /// </summary>
        string oldT = "";
        /// <summary>
        /// 构造函数
        /// </summary>
        public C_about_blank(MainForm _MainForm)
        {
            // Subscribed first so later size changes re-run the layout; the positions set below
            // use Width as it is at construction time.
            this.SizeChanged += new EventHandler(C_about_blank_SizeChanged);
            C_MainForm = _MainForm;
            //---------------------
            E_Panel = new Panel();
            E_Panel.Name = "Edit";
            E_Panel.BorderStyle = BorderStyle.FixedSingle;
            E_Panel.Width = 290;
            E_Panel.Height = 30;
            E_Label = new Label();
            E_Label.Width = 40;
            E_Label.Height = 20;
            E_Label.Top = 8;
            E_Label.Left = 4;
            E_Label.Text = "地址:";
            E_TextBox = new TextBox();
            E_TextBox.BorderStyle = BorderStyle.FixedSingle;
            E_TextBox.Font = new Font(new FontFamily("宋体"), 11.0F);
            E_TextBox.Width = 190;
            // Editor controls are laid out left to right from the previous control's Left plus
            // Width: the box at 4 + 40 = 44 and the confirm image at 44 + 190 + 5 = 239.
            E_TextBox.Left = E_Label.Left + E_Label.Width;
            E_TextBox.Top = 5;
            E_TextBox.KeyDown += new KeyEventHandler(E_TextBox_KeyDown);
            PictureBox E_PictureBox = new PictureBox();
            E_PictureBox.Text = "确定";
            E_PictureBox.Left = E_TextBox.Left + E_TextBox.Width + 5;
            E_PictureBox.Top = 5;
            E_PictureBox.Height = 24;
            E_PictureBox.Width = 40;
            E_PictureBox.BackgroundImage = Properties.Resources.blank_qd2;
            E_PictureBox.MouseEnter += new EventHandler(_Button_MouseEnter);
            E_PictureBox.MouseLeave += new EventHandler(_Button_MouseLeave);
            // Clicking the confirm image applies the typed URL to Now_Panel; Enter in E_TextBox
            // does the same through E_TextBox_KeyDown.
            E_PictureBox.Click += new EventHandler(_Button_Click);
            //
            E_Panel.Controls.Add(E_Label);
            E_Panel.Controls.Add(E_TextBox);
            E_Panel.Controls.Add(E_PictureBox);
            E_Panel.Visible = false;
            this.Controls.Add(E_Panel);
            //---------------------
            S_panel = new Panel();
            S_panel.Name = "Search";
            S_panel.Width = 400;
            S_panel.Height = 55;
            S_panel.Top = 16;
            // Centred horizontally: with a host width of 1000, Left = 500 - 200 = 300;
            // C_about_blank_SizeChanged repeats this.
            S_panel.Left = Width / 2 - S_panel.Width / 2;
            //---------------
            _TextBox = new TextBox();
            // Suggest mode with a custom source, so the drop-down shows whatever _T_Tick2 last
            // placed in AutoCompleteCustomSource.
            _TextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            _TextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            _TextBox.BorderStyle = BorderStyle.FixedSingle;
            _TextBox.Width = 240;
            _TextBox.Top = 0;
            _TextBox.Left = 40;
            _TextBox.Font = new Font(new FontFamily("宋体"), 11.0F);
            _TextBox.ForeColor = Color.Gray;
            _TextBox.KeyDown += new KeyEventHandler(_TextBox_KeyDown);
            S_panel.Controls.Add(_TextBox);
            // Polls every 500 ms rather than reacting to each keystroke, so each tick makes at
            // most one suggestion request.
            Timer _T2 = new Timer();
            _T2.Interval = 500;
            _T2.Tick += new EventHandler(_T_Tick2);
            _T2.Start();
            //--------------
            PictureBox _PictureBox1 = new PictureBox();
            _PictureBox1.Text = "搜索";
            _PictureBox1.Height = 24;
            _PictureBox1.Width = 40;
            _PictureBox1.Top = 0;
            _PictureBox1.Image = Properties.Resources.blank_search;
            // The search image sits 8 pixels right of the box: 40 + 240 + 8 = 288.
            _PictureBox1.Left = _TextBox.Width + _TextBox.Left + 8;
            _PictureBox1.Click += new EventHandler(S_Button_Click);
            _PictureBox1.MouseEnter += new EventHandler(S_Button_MouseEnter);
            _PictureBox1.MouseLeave += new EventHandler(S_Button_MouseLeave);
            S_panel.Controls.Add(_PictureBox1);
            //--------------
            _RadioButton1 = new RadioButton();
            _RadioButton1.Name = "_RadioButton1";
            _RadioButton1.Checked = true;
            _RadioButton1.Text = "百度";
            // All three radio buttons share one row 10 pixels below the search box; being in the
            // same container they are mutually exclusive.
            _RadioButton1.Top = _TextBox.Top + _TextBox.Height + 10;
            _RadioButton1.Left = 60;
            _RadioButton1.Width = 50;
            _RadioButton2 = new RadioButton();
            _RadioButton2.Name = "_RadioButton2";
            _RadioButton2.Text = "谷歌";
            _RadioButton2.Top = _TextBox.Top + _TextBox.Height + 10;
            // Each button starts 10 pixels after the previous one, giving Left values of 60, 120
            // and 180.
            _RadioButton2.Left = _RadioButton1.Left + _RadioButton1.Width + 10;
            _RadioButton2.Width = 50;
            _RadioButton3 = new RadioButton();
            _RadioButton3.Name = "_RadioButton3";
            _RadioButton3.Text = "狗狗";
            _RadioButton3.Top = _TextBox.Top + _TextBox.Height + 10;
            _RadioButton3.Left = _RadioButton2.Left + _RadioButton2.Width + 10;
            _RadioButton3.Width = 50;
            S_panel.Controls.Add(_RadioButton1);
            S_panel.Controls.Add(_RadioButton2);
            S_panel.Controls.Add(_RadioButton3);
            this.Controls.Add(S_panel);
            //数据库创建
            if (!Directory.Exists(UrlFolder))
            {
                Directory.CreateDirectory(UrlFolder);
            }
            if (!File.Exists(UrlList))
            {
                XmlTextWriter xtw = new XmlTextWriter(UrlList, Encoding.UTF8);
                xtw.Formatting = Formatting.Indented;
                xtw.WriteStartDocument();
                xtw.WriteStartElement("Lists");
                xtw.WriteEndElement();
                xtw.WriteEndDocument();
                xtw.Flush();
                xtw.Close();
            }
            //加载数据
            XmlTextReader xtr = new XmlTextReader(UrlList);
            // Resolver turned off so no external resources are fetched while the list is read.
            xtr.XmlResolver = null;
            while (xtr.Read())
            {
                // Each list element carries num, name, url and picpath attributes; num is the tile
                // index from 0 to 8.
                if (xtr.NodeType == XmlNodeType.Element && xtr.LocalName == "list")
                {
                    string num = xtr.GetAttribute("num").Trim();
                    string name = xtr.GetAttribute("name").Trim();
                    string url = xtr.GetAttribute("url").Trim();
                    string picpath = xtr.GetAttribute("picpath").Trim();
                    // An entry whose num does not parse as an integer is skipped silently.
                    try
                    {
                        aboitblankList _aboitblankList = new aboitblankList(int.Parse(num), name, url, picpath);
                        _ArrayList.Add(_aboitblankList);
                    }
                    catch { }
                }
            }
            xtr.Close();
            //-------------
            int nn = 80;
            // Always builds nine tiles, filled or empty, whatever the XML holds.
            for (int i = 0; i < 9; i++)
            {
                string name = "";
                string url = "";
                string picpath = "";
                // Linear search for the first entry whose num equals i; later duplicates are
                // ignored, and a tile with no entry stays empty.
                for (int j = 0; j < _ArrayList.Count; j++)
                {
                    aboitblankList _aboitblankList = (aboitblankList)_ArrayList[j];
                    if (i == _aboitblankList.num)
                    {
                        name = _aboitblankList.name;
                        url = _aboitblankList.url;
                        picpath = _aboitblankList.picpath;
                        break;
                    }
                }
                Panel _Panel1 = new Panel();
                // The name U plus the index is how genxinXML2 recovers num and how the resize
                // handler recovers the column.
                _Panel1.Name = "U" + i.ToString();
                // Tile state lives in these accessibility properties: AccessibleName is the title,
                // AccessibleDescription the URL and AccessibleDefaultActionDescription the picture
                // file name.
                _Panel1.AccessibleName = name;
                _Panel1.AccessibleDescription = url;
                _Panel1.AccessibleDefaultActionDescription = picpath;
                _Panel1.Width = 220;
                _Panel1.Height = 165;
                // Column is i mod 3, and Left = column * 250 + Width / 2 - 360; with a width of
                // 1000 the columns sit at 140, 390 and 640, a 720-pixel block (3 * 220 + 2 * 30)
                // centred on the panel.
                int ii = i % 3;
                _Panel1.Left = ii * (_Panel1.Width + 30) + Width / 2 - 360;
                _Panel1.Top = nn;
                // After the third column the next row starts 165 + 20 = 185 pixels lower, giving
                // row tops of 80, 265 and 450.
                if (ii == 2)
                {
                    nn = nn + _Panel1.Height + 20;
                }
                _Panel1.BackColor = Color.Transparent;
                //artworkBox (Edit)
                PictureBox _PictureBox0 = new PictureBox();
                _PictureBox0.Name = "P_edit";
                _PictureBox0.Width = 10;
                _PictureBox0.Height = 10;
                _PictureBox0.Top = 2;
                _PictureBox0.BackColor = Color.Transparent;
                _PictureBox0.BackgroundImage = Properties.Resources.kj_edit;
                // Edit icon at 220 - 20 - 6 = 194, just left of the close icon at 220 - 9 - 2 =
                // 209.
                _PictureBox0.Left = 220 - 10 * 2 - 6;
                _PictureBox0.MouseClick += new MouseEventHandler(_PictureBox0_MouseClick);
                //artworkBox (close)
                PictureBox _PictureBox = new PictureBox();
                _PictureBox.Name = "P_close";
                _PictureBox.Width = 9;
                _PictureBox.Height = 8;
                _PictureBox.Top = 4;
                _PictureBox.BackgroundImage = Properties.Resources.kj_close;
                _PictureBox.Left = 220 - 9 - 2;
                _PictureBox.MouseClick += new MouseEventHandler(_PictureBox_MouseClick);
                //
                PictureBox _PictureBox2 = new PictureBox();
                _PictureBox2.Name = "P_pic";
                _PictureBox2.Width = 214;
                _PictureBox2.Height = 133;
                _PictureBox2.Top = 15;
                _PictureBox2.Left = 3;
                // Clicking the picture opens the tile's URL, or opens the editor when the tile is
                // empty; hovering swaps overlay images.
                _PictureBox2.MouseClick += new MouseEventHandler(_PictureBox2_MouseClick);
                _PictureBox2.MouseEnter += new EventHandler(_PictureBox2_MouseEnter);
                _PictureBox2.MouseLeave += new EventHandler(_PictureBox2_MouseLeave);
                _PictureBox2.BackColor = Color.Transparent;
                _PictureBox2.BackgroundImageLayout = ImageLayout.Center;
                //
                Label _Label = new Label();
                _Label.Name = "Title";
                _Label.AutoSize = false;
                _Label.AutoEllipsis = true;
                _Label.Width = _PictureBox2.Width;
                _Label.Top = _PictureBox2.Height + _PictureBox2.Top + 2;
                // The label is as wide as the picture, so this centres it at (220 - 214) / 2 = 3.
                _Label.Left = Convert.ToInt32((_Panel1.Width - _Label.Width) / 2.0);
                _Label.Text = name;
                // A tile counts as filled only when both name and url are non-empty; otherwise it
                // gets the empty background and no close icon.
                if (name != "" && url != "")
                {
                    _Panel1.BackgroundImage = Properties.Resources.kj_bj1;
                    try
                    {
                        // Loads the saved thumbnail from Web\Pic and scales it to the 214 by 133
                        // box; the overlay Image set next is what the hover handlers test for
                        // null.
                        Bitmap picture = new Bitmap(Image.FromFile(Path.Combine(Application.StartupPath, "Web", "Pic", picpath)), _PictureBox2.Width, _PictureBox2.Height);
                        _PictureBox2.BackgroundImage = picture;
                        _PictureBox2.Image = Properties.Resources.kj_t;
                    }
                    catch
                    {
                        // A missing or unreadable picture leaves Image null, so hovering treats
                        // the tile like an empty one even though it keeps its URL.
                        _PictureBox2.Image = null;
                    }
                }
                else
                {
                    _Panel1.BackgroundImage = Properties.Resources.kj_bj2;
                    _PictureBox.Visible = false;
                }
                _Panel1.Controls.Add(_PictureBox0);
                _Panel1.Controls.Add(_PictureBox);
                _Panel1.Controls.Add(_PictureBox2);
                _Panel1.Controls.Add(_Label);
                // Tooltips come from the form's shared ToolTip.
                C_MainForm._ToolTip.SetToolTip(_PictureBox0, "编辑");
                C_MainForm._ToolTip.SetToolTip(_PictureBox, "删除");
                this.Controls.Add(_Panel1);
            }
        }
        //Tishi
        private void _TextBox_TextChanged(object sender, EventArgs e)
        {
        }
        //键盘事件
        private void _TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same search as clicking the search image.
            if (e.KeyCode == Keys.Enter)
            {
                S_Button_Click(sender, new EventArgs());
            }
        }
        //提示
        private void _T_Tick2(object sender, EventArgs e)
        {
            // Fetches only when the text differs from the last fetched text and is not empty; oldT
            // is updated only after a fetch, so while offline the check repeats on every tick.
            if (oldT != _TextBox.Text.ToString())
            {
                if (_TextBox.Text.ToString() != "")
                {
                    if (!C_MainForm.IsConnected())
                        return;
                    string ss = StartPageDate.getGoogleC(_TextBox.Text.ToString());
                    // Removes the leading wrapper that echoes the query and every "]," pair, then
                    // splits the rest on " , " into suggestion strings.
                    ss = ss.Replace("window.google.ac.h([\"" + _TextBox.Text.ToString() + "\",[", "").Replace("],", "");
                    tishi = Regex.Split(ss, " , ");
                    // Replaces the autocomplete list instead of appending to it.
                    _TextBox.AutoCompleteCustomSource.Clear();
                    _TextBox.AutoCompleteCustomSource.AddRange(tishi);
                    oldT = _TextBox.Text.ToString();
                }
            }
        }
        //放开搜索
        private void S_Button_MouseLeave(object sender, EventArgs e)
        {
            // Restores the normal search image when the pointer leaves; S_Button_MouseEnter sets
            // the highlighted one.
            PictureBox _PictureBox = (PictureBox)sender;
            _PictureBox.Image = Properties.Resources.blank_search;
        }
        //移动搜索
        private void S_Button_MouseEnter(object sender, EventArgs e)
        {
            PictureBox _PictureBox = (PictureBox)sender;
            _PictureBox.Image = Properties.Resources.blank_search2;
        }
        //放开确定
        private void _Button_MouseLeave(object sender, EventArgs e)
        {
            // The confirm image uses the same swap pair: blank_qd2 when normal, blank_qd when
            // highlighted.
            PictureBox _PictureBox = (PictureBox)sender;
            _PictureBox.Image = Properties.Resources.blank_qd2;
        }
        //移动确定
        private void _Button_MouseEnter(object sender, EventArgs e)
        {
            PictureBox _PictureBox = (PictureBox)sender;
            _PictureBox.Image = Properties.Resources.blank_qd;
        }
        //搜索按钮
        private void S_Button_Click(object sender, EventArgs e)
        {
            // Prefix list built on each click; index order matches the radio button order.
            ArrayList _ArrayList = new ArrayList();
            _ArrayList.Add("http://www.baidu.com/s?wd=");
            _ArrayList.Add("http://www.google.com.hk/search?hl=zh-CN&source=hp&btnG=Google+%E6%90%9C%E7%B4%A2&meta=&aq=f&aqi=&aql=&oq=&gs_rfai=&q=");
            _ArrayList.Add("http://www.gougou.com/search?id=1&search=");
            // The second and third prefixes take the text converted by GBToUTF8; the first takes
            // the UTF8ToGB2312 result with each # replaced by %23, so it is not read as the start
            // of a URL fragment.
            string SSTag = Int_10_to_16_And_16_0.GBToUTF8(_TextBox.Text.ToString().Trim());
            string url = "";
            if (_RadioButton1.Checked)
            {
                url =
                    _ArrayList[0].ToString() + Int_10_to_16_And_16_0.UTF8ToGB2312(_TextBox.Text.ToString().Trim()).Replace("#", "%23");
            }
            // Only one radio button can be checked at a time, so one of the three branches
            // supplies url.
            if (_RadioButton2.Checked)
            {
                url = _ArrayList[1].ToString() + SSTag;
            }
            if (_RadioButton3.Checked)
            {
                url = _ArrayList[2].ToString() + SSTag;
            }
            // Opens the built search URL in the main browser; the query is always trimmed first.
            C_MainForm.CC_WebBrowser.now_webbrowser_load(url);
        }
        //确定编辑地址
        private void _Button_Click(object sender, EventArgs e)
        {
            // Hides the editor on every confirm; when the text is empty or unchanged nothing else
            // happens.
            E_Panel.Visible = false;
            //更新模块URL
            string _url = E_TextBox.Text.ToString().Trim();
            if (!string.IsNullOrEmpty(_url))
            {
                if (_url != Now_Panel.AccessibleDescription)
                {
                    //加载数据(在Panel1-Panel9基础上)
                    for (int i = 0; i < Now_Panel.Controls.Count; i++)
                    {
                        try
                        {
                            Label _Label = (Label)Now_Panel.Controls[i];
                            if (_Label.Name == "Title")
                            {
                                _Label.Text = _url;
                            }
                        }
                        catch { }
                    }
                    // Marks the tile filled at once, with name and URL both set to the typed text.
                    Now_Panel.BackgroundImage = Properties.Resources.kj_bj1;
                    Now_Panel.AccessibleName = _url;
                    Now_Panel.AccessibleDescription = _url;
                    // Clears the picture and hides the close and edit icons so they cannot be used
                    // while the thumbnail is made; _Timer_Tick shows them again.
                    for (int i = 0; i < Now_Panel.Controls.Count; i++)
                    {
                        try
                        {
                            PictureBox _PictureBox = (PictureBox)Now_Panel.Controls[i];
                            if (_PictureBox.Name == "P_pic")
                            {
                                _PictureBox.Image = null;
                                _PictureBox.BackgroundImage = null;
                                _PictureBox.BackColor = Color.Transparent;
                            }
                        }
                        catch { }
                        try
                        {
                            PictureBox _PictureBox = (PictureBox)Now_Panel.Controls[i];
                            if (_PictureBox.Name == "P_close")
                            {
                                _PictureBox.Visible = false;
                            }
                            if (_PictureBox.Name == "P_edit")
                            {
                                _PictureBox.Visible = false;
                            }
                        }
                        catch { }
                    }
                    // Starts the off-screen load and snapshot for Now_Panel; the XML is rewritten
                    // later, in _Timer_Tick, once the snapshot step runs.
                    genxinXML();
                }
            }
        }
        //删除URL
        private void _PictureBox_MouseClick(object sender, MouseEventArgs e)
        {
            // A left click on the close icon empties the tile's stored state and visuals; the edit
            // icon stays visible so the tile can be filled again.
            if (e.Button == MouseButtons.Left)
            {
                // The icon's Parent is the tile panel.
                Panel _Panel1 = (Panel)((PictureBox)sender).Parent;
                _Panel1.BackgroundImage = Properties.Resources.kj_bj2;
                _Panel1.AccessibleDefaultActionDescription = "";
                _Panel1.AccessibleDescription = "";
                _Panel1.AccessibleName = "";
                for (int i = 0; i < _Panel1.Controls.Count; i++)
                {
                    try
                    {
                        Label _Label = (Label)_Panel1.Controls[i];
                        if (_Label.Name == "Title")
                        {
                            _Label.Text = "";
                        }
                    }
                    catch { }
                    try
                    {
                        PictureBox _PictureBox = (PictureBox)_Panel1.Controls[i];
                        if (_PictureBox.Name == "P_close")
                        {
                            _PictureBox.Visible = false;
                        }
                    }
                    catch { }
                    try
                    {
                        PictureBox _PictureBox = (PictureBox)_Panel1.Controls[i];
                        if (_PictureBox.Name == "P_pic")
                        {
                            _PictureBox.Image = null;
                            _PictureBox.BackColor = Color.Transparent;
                            _PictureBox.BackgroundImage = null;
                        }
                    }
                    catch { }
                }
                // genxinXML2 saves all nine tiles, so the cleared tile is written back with empty
                // attributes rather than removed.
                genxinXML2();
            }
        }
        //打开URL
        private void _PictureBox2_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Panel _Panel1 = (Panel)((PictureBox)sender).Parent;
                // A tile with a URL opens it in the main browser; an empty tile opens the editor
                // instead, with the picture box as sender, whose Parent is also the tile.
                if (!string.IsNullOrEmpty(_Panel1.AccessibleDescription))
                {
                    C_MainForm.CC_WebBrowser.now_webbrowser_load(_Panel1.AccessibleDescription);
                }
                else
                {
                    _PictureBox0_MouseClick(sender, e);
                }
            }
        }
        //显示URL下面的标题
        private void _PictureBox2_MouseEnter(object sender, EventArgs e)
        {
            // A null Image marks a tile with no thumbnail overlay; such tiles get a hover
            // background, while the others swap the overlay to kj_t2.
            if (((PictureBox)sender).Image == null)
            {
                ((PictureBox)sender).BackgroundImage = Properties.Resources.kj_bbj;
            }
            else
            {
                ((PictureBox)sender).Image = Properties.Resources.kj_t2;
            }
        }
        //消失URL下面的标题
        private void _PictureBox2_MouseLeave(object sender, EventArgs e)
        {
            // Undoes the hover change from _PictureBox2_MouseEnter, using the same null test.
            if (((PictureBox)sender).Image == null)
            {
                ((PictureBox)sender).BackgroundImage = null;
            }
            else
            {
                ((PictureBox)sender).Image = Properties.Resources.kj_t;
            }
        }
        //键盘
        private void E_TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms the edit; _Button_Click does not use its sender, so any object works.
            if (e.KeyCode == Keys.Enter)
            {
                _Button_Click(new object(), new EventArgs());
            }
        }
        //打开编辑框
        private void _PictureBox0_MouseClick(object sender, MouseEventArgs e)
        {
            // Places the editor at the tile's top edge, 10 pixels in from its left.
            E_Panel.Top = ((PictureBox)sender).Parent.Top;
            E_Panel.Left = ((PictureBox)sender).Parent.Left + 10;
            E_Panel.Visible = true;
            //defalt URL
            E_TextBox.Focus();
            E_TextBox.Text = "";
            // Now_Panel is set before the text is filled, and the box is prefilled with the tile's
            // current URL and selected, so typing replaces it.
            Now_Panel = (Panel)((PictureBox)sender).Parent;
            E_TextBox.Text = Now_Panel.AccessibleDescription.ToString().Trim();
            E_TextBox.Focus();
            E_TextBox.SelectAll();
            //
            Now_Panel = (Panel)((PictureBox)sender).Parent;
        }
        /// <summary>
        /// 更新配置文件
        /// </summary>
        public void genxinXML()
        {
            // Acts on Now_Panel rather than a parameter, so it relies on the editor having been
            // opened on a tile; only a tile with a URL starts a thumbnail job.
            Panel _Panel1 = Now_Panel;
            if (_Panel1.AccessibleDescription != "")
            {
                getU(_Panel1.AccessibleDescription, _Panel1);
            }
        }
        /// <summary>
        /// 更新配置文件
        /// </summary>
        public void genxinXML2()
        {
            // Rewrites the list from the live tiles instead of patching it: loads the file,
            // empties the Lists root, then appends one list element per tile.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(UrlList);
            XmlNode root = xmlDoc.SelectSingleNode("Lists");
            //清空配置文件节点
            root.RemoveAll();
            // The Edit and Search panels are skipped by name, leaving the nine tiles.
            for (int i = 0; i < this.Controls.Count; i++)
            {
                try
                {
                    Panel _Panel1 = (Panel)Controls[i];
                    if (_Panel1.Name != "Edit" && _Panel1.Name != "Search")
                    {
                        XmlElement list = xmlDoc.CreateElement("list");
                        // num comes from the control name, so tile U4 is saved as num 4, which is
                        // how the constructor places entries on reload.
                        list.SetAttribute("num", _Panel1.Name.Replace("U", ""));
                        list.SetAttribute("name", _Panel1.AccessibleName);
                        list.SetAttribute("url", _Panel1.AccessibleDescription);
                        list.SetAttribute("picpath", _Panel1.AccessibleDefaultActionDescription);
                        root.AppendChild(list);
                    }
                }
                catch
                {

                }
            }
            // Saving overwrites the whole file.
            xmlDoc.Save(UrlList);
        }
        /// <summary>
        /// 更新缩略图
        /// </summary>
        /// <param name="_url"></param>
        /// <param name="_Panel1"></param>
        private void getU(string _url, Panel _Panel1)
        {
            // One progress timer per job, ticking every 200 ms; its Tag holds the next bar offset
            // as a string at index 0 and the tile's picture box at index 1.
            Timer _Timer = new Timer();
            _Timer.Interval = 200;
            _Timer.Tick += new EventHandler(_T_Tick);
            ArrayList _ArrayList = new ArrayList();
            _ArrayList.Add("0");
            // Finds the P_pic box, which _T_Tick reads from index 1 of the Tag list.
            for (int i = 0; i < _Panel1.Controls.Count; i++)
            {
                try
                {
                    PictureBox _PictureBox = (PictureBox)_Panel1.Controls[i];
                    if (_PictureBox.Name == "P_pic")
                    {
                        _ArrayList.Add(_PictureBox);
                    }
                }
                catch
                {

                }
            }
            _Timer.Tag = _ArrayList;
            _Timer.Start();
            WebBrowser _WebBrowser = new WebBrowser();
            _WebBrowser.NewWindow += new System.ComponentModel.CancelEventHandler(_WebBrowser_NewWindow);
            // Links the objects so later handlers can find one another: the tile's Tag holds the
            // progress timer and the browser's Tag holds the tile.
            _Panel1.Tag = _Timer;
            _WebBrowser.Tag = _Panel1;
            //
            _WebBrowser.ScriptErrorsSuppressed = true;
            // The off-screen browser starts at 1000 by 600; _Timer_Tick widens it to the page
            // width before the snapshot.
            _WebBrowser.Width = 1000;
            _WebBrowser.Height = 600;
            _WebBrowser.Navigate(_url);
            // Completion starts the snapshot delay in _WebBrowser_DocumentCompleted.
            _WebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(_WebBrowser_DocumentCompleted);
        }
        /// <summary>
        /// 定时器Progress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _T_Tick(object sender, EventArgs e)
        {
            // Draws one bar frame by passing the offset i, with the fixed values 0, 127 and 16, to
            // MainForm.getImage.
            Timer _Timer = (Timer)sender;
            ArrayList _ArrayList = (ArrayList)_Timer.Tag;
            int i = int.Parse(_ArrayList[0].ToString());
            PictureBox _PictureBox = (PictureBox)_ArrayList[1];
            // Background cleared so only the bar frame shows.
            _PictureBox.BackgroundImage = null;
            _PictureBox.Image = C_MainForm.getImage(Properties.Resources.blank_bar, 0, i, 127, 16);
            // Offset steps by 16 and wraps after 112: 0, 16, 32, up to 112, then back to 0, giving
            // eight frames.
            if (i < 112)
            {
                i = i + 16;
            }
            else
            {
                i = 0;
            }
            // A fresh list replaces Tag, keeping the picture box at index 1 for the next tick.
            ArrayList _ArrayList2 = new ArrayList();
            _ArrayList2.Add(i.ToString());
            _ArrayList2.Add(_PictureBox);
            _Timer.Tag = _ArrayList2;
        }
        /// <summary>
        /// 屏蔽弹出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _WebBrowser_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancels every new-window request, so pop-ups from the page being captured never
            // open.
            e.Cancel = true;
        }
        /// <summary>
        /// 缩略图生成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            WebBrowser _WebBrowser = (WebBrowser)sender;
            // Only a completion seen while the whole browser is Complete starts a snapshot, and
            // the snapshot waits five seconds so the page can finish rendering.
            if (_WebBrowser.ReadyState == WebBrowserReadyState.Complete)
            {
                //Timer_1 To Pic
                Timer _Timer1 = new Timer();
                _Timer1.Interval = 5000;
                _Timer1.Tag = _WebBrowser;
                _Timer1.Tick += new EventHandler(_Timer_Tick);
                _Timer1.Start();
            }
        }
        /// <summary>
        /// 缩略图生成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _Timer_Tick(object sender, EventArgs e)
        {
            // Follows the Tag chain from timer to browser, browser to tile and tile to progress
            // timer, which is stopped first so the bar stops whether the capture works or not.
            Timer _Timer1 = (Timer)sender;
            WebBrowser _WebBrowser = (WebBrowser)_Timer1.Tag;
            Panel _Panel1 = (Panel)_WebBrowser.Tag;
            Timer _Timer = (Timer)_Panel1.Tag;
            _Timer.Stop();
            string picpath = "";
            try
            {
                // The thumbnail file is named after the page's lowercase domain plus .jpg, so two
                // tiles on the same domain share one file.
                picpath = _WebBrowser.Document.Domain.ToString().Trim().ToLower() + ".jpg";
            }
            catch
            {
                // If the document or its domain cannot be read, the tile is reset to empty, with
                // the edit icon shown and the close icon hidden, and the XML is not rewritten.
                _Panel1.AccessibleName = "";
                _Panel1.AccessibleDescription = "";
                _Panel1.AccessibleDefaultActionDescription = "";
                _Panel1.BackgroundImage = Properties.Resources.kj_bj2;
                for (int i = 0; i < _Panel1.Controls.Count; i++)
                {
                    try
                    {
                        PictureBox _PictureBox = (PictureBox)_Panel1.Controls[i];
                        if (_PictureBox.Name == "P_pic")
                        {
                            _PictureBox.BackgroundImage = null;
                            _PictureBox.Image = null;
                        }
                    }
                    catch { }
                    try
                    {
                        Label _Label = (Label)_Panel1.Controls[i];
                        if (_Label.Name == "Title")
                        {
                            _Label.Text = "";
                        }
                    }
                    catch { }
                    try
                    {
                        PictureBox _PictureBox = (PictureBox)_Panel1.Controls[i];
                        if (_PictureBox.Name == "P_close")
                        {
                            _PictureBox.Visible = false;
                        }
                        if (_PictureBox.Name == "P_edit")
                        {
                            _PictureBox.Visible = true;
                        }
                    }
                    catch { }
                }
                // The snapshot timer is stopped and disposed so it fires only once.
                _Timer1.Stop();
                _Timer1.Dispose();
                C_MainForm.qingkongZiyuan();
                return;
            }
            // Original size kept so it can be restored after the capture.
            int width = _WebBrowser.Width;
            int height = _WebBrowser.Height;

            // Width follows the page's full scroll width while height stays at 600, so the capture
            // covers the whole page width and its top 600 pixels.
            Rectangle rect = _WebBrowser.Document.Body.ScrollRectangle;
            int width2 = rect.Width;
            int height2 = 600;
            _WebBrowser.Width = width2;
            _WebBrowser.Height = height2;
            Snapshot ss = new Snapshot();
            // Under Mono there is no ActiveX object: the snapshot gets none and comes back blank.
            object _ActiveX = null;
            // Reading ActiveXInstance may throw; _ActiveX then stays null and the snapshot is
            // taken without it.
            try
            {
                _ActiveX = _WebBrowser.ActiveXInstance;
            }
            catch { }
            // The source bitmap is disposed once the thumbnail has been saved.
            using (Bitmap src = ss.TakeSnapshot(_ActiveX, new Rectangle(0, 0, width2, height2)))
            {
                if (!Directory.Exists(UrlFolder + "Pic\\"))
                {
                    Directory.CreateDirectory(UrlFolder + "Pic\\");
                }
                try
                {
                    Image.GetThumbnailImageAbort myCallBack = new Image.GetThumbnailImageAbort(ThumbnailCallback);
                    // Scaled to 214 by 133, the size of the P_pic box, and saved as JPEG in
                    // Web\Pic.
                    using (Image myThumbnail = src.GetThumbnailImage(214, 133, myCallBack, System.IntPtr.Zero))
                        myThumbnail.Save(Path.Combine(Application.StartupPath, "Web", "Pic", picpath), System.Drawing.Imaging.ImageFormat.Jpeg);
                    // Title, URL and picture name are overwritten only when non-empty; the URL
                    // comes from the browser, so after a redirect the tile keeps the final
                    // address.
                    if (!string.IsNullOrEmpty(_WebBrowser.DocumentTitle))
                    {
                        _Panel1.AccessibleName = _WebBrowser.DocumentTitle;
                    }
                    if (!string.IsNullOrEmpty(_WebBrowser.Url.AbsoluteUri))
                    {
                        _Panel1.AccessibleDescription = _WebBrowser.Url.AbsoluteUri.ToString().Trim();
                    }
                    if (!string.IsNullOrEmpty(picpath))
                    {
                        _Panel1.AccessibleDefaultActionDescription = picpath;
                    }
                    // Reloads the saved JPEG into P_pic, copies the title into the label and shows
                    // both icons again.
                    for (int i = 0; i < _Panel1.Controls.Count; i++)
                    {
                        try
                        {
                            PictureBox _PictureBox = (PictureBox)_Panel1.Controls[i];
                            if (_PictureBox.Name == "P_pic")
                            {
                                Bitmap picture = new Bitmap(Image.FromFile(Path.Combine(Application.StartupPath, "Web", "Pic", picpath)), _PictureBox.Width, _PictureBox.Height);
                                _PictureBox.BackgroundImage = picture;
                                _PictureBox.Image = Properties.Resources.kj_t;
                            }
                        }
                        catch { }
                        try
                        {
                            Label _Label = (Label)_Panel1.Controls[i];
                            if (_Label.Name == "Title")
                            {
                                _Label.Text = _Panel1.AccessibleName;
                            }
                        }
                        catch { }
                        try
                        {
                            PictureBox _PictureBox = (PictureBox)_Panel1.Controls[i];
                            if (_PictureBox.Name == "P_close")
                            {
                                _PictureBox.Visible = true;
                            }
                            if (_PictureBox.Name == "P_edit")
                            {
                                _PictureBox.Visible = true;
                            }
                        }
                        catch { }
                    }
                    // Size is restored only when the save succeeds; on failure the tile keeps the
                    // placeholder state set by _Button_Click.
                    _WebBrowser.Width = width;
                    _WebBrowser.Height = height;
                }
                catch
                {

                }
                // Writes the XML even when the thumbnail step failed, so the typed URL set by
                // _Button_Click is still kept.
                genxinXML2();
            }
            // Runs on the success path, as the failure path does earlier: the snapshot timer is
            // stopped and disposed, then MainForm.qingkongZiyuan is called.
            _Timer1.Stop();
            _Timer1.Dispose();
            C_MainForm.qingkongZiyuan();
        }
        /// <summary>
        /// 缩略图
        /// </summary>
        /// <returns></returns>
        public bool ThumbnailCallback()
        {
            // Never asks to abort thumbnail creation.
            return false;
        }
        /// <summary>
        /// 大小改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void C_about_blank_SizeChanged(object sender, EventArgs e)
        {
            // Recomputes each tile's column from its name (index mod 3) with the same formula as
            // the constructor; Top is not changed, so rows keep their positions.
            for (int i = 0; i < this.Controls.Count; i++)
            {
                try
                {
                    Panel _Panel1 = (Panel)Controls[i];
                    if (_Panel1.Name != "Edit" && _Panel1.Name != "Search")
                    {
                        int ii = int.Parse(_Panel1.Name.Replace("U", "")) % 3;
                        _Panel1.Left = ii * (_Panel1.Width + 30) + this.Width / 2 - 360;
                    }
                }
                catch
                {

                }
            }
            // Search strip recentred the same way as in the constructor.
            S_panel.Left = Width / 2 - S_panel.Width / 2;
        }
    }
    /// <summary>
    /// Plain holder for one XML list entry; num is the index of the tile it fills.
    /// </summary>
    public class aboitblankList
    {
        public int num;
        public string name;
        public string url;
        public string picpath;
        public aboitblankList(int _num, string _name, string _url, string _picpath)
        {
            this.num = _num;
            this.name = _name;
            this.url = _url;
            this.picpath = _picpath;
        }
    }
}
