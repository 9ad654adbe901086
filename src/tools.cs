/*
 * Runs the borderless tools popup of a MainForm: a row of three tabs over three stacked tile
 * panels (common, professional and custom), plus a content area that shows a chosen tool's page in
 * an embedded WebBrowser. Built-in tiles come from the toolsInfo setting string and custom tiles
 * from the userSet\tools.xml list, and hovering a tile puts its intro text in a label at the top
 * of its panel. Clicking a built-in tile maps its label text to a URL through getUrl, probes that
 * URL with a blocking WebRequest, and then either navigates the embedded browser or, for two
 * names, opens a tab in the main form. The lazy panel properties must run with ComPanel before
 * DiyPanel, and both before the read methods, which test the panels' child counts so that tiles
 * are built only once. Pop-ups from the embedded page are rerouted into the main form's browser.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Net;
using System.Collections;
namespace aIE
{
    public partial class tools : Form
    {
        /// <summary>
        /// Path of the custom tool list read by readSelfTools; when the file is absent, only the
        /// add tile is built.
        /// </summary>
        private string xml_Filepath = Application.StartupPath + @"\userSet\tools.xml";
        /// <summary>
        /// The calls run in a fixed order. ComPanel must run before DiyPanel because DiyPanel's
        /// getter reads _comPanel.Width. Both must run before readSelfTools and readToolsFile,
        /// which dereference _diyPanel and _comPanel to test their child counts.
        /// </summary>
        public tools(MainForm _Man)
        {
            C_mainF = _Man;
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            // Setting TransparencyKey to the same colour as BackColor makes every pixel of that
            // colour see-through, so only the panels and the controls on them are drawn.
            this.BackColor = ColorTranslator.FromHtml("#A7ABBD");
            this.TransparencyKey = ColorTranslator.FromHtml("#A7ABBD");
            
            // The 480 by 125 arguments equal panelItems' designer size, just as the 480 by 218
            // used for panelContent below equals that panel's size.
            panelItems.BackgroundImage =setTing.getImage(Properties.Resources.tools,0,220,480,125);
            creatBTN();
            // The content area stays hidden until a tile click goes through ShowPanel.
            panelContent.Visible = false;
            panelContent.BackgroundImage = setTing.getImage(Properties.Resources.tools, 0, 0, 480, 218);
            _comPanel = ComPanel;
            _diyPanel=DiyPanel;
            readSelfTools();
            readToolsFile();

            // _diyPanel always holds diy_lb, and readSelfTools adds one tile per saved entry plus
            // the add tile while fewer than eight are saved. With no saved tools the count is 2
            // and the common tab opens; with one saved tool it is 3 and the custom tab opens.
            if (_diyPanel.Controls.Count >= 3)
            {
                _diyPanel.Visible = true;
                _comPanel.Visible = false;
                // The sprite at x 93 is the pressed look that the MouseDown handlers use, so the
                // tab whose panel starts visible is marked as pressed.
                btn_diy.BackgroundImage = setTing.getImage(Properties.Resources.tools,93,352,60,21);
            }
            else
            {
                _comPanel.Visible = true;
                _diyPanel.Visible = false;
                btn_common.BackgroundImage = setTing.getImage(Properties.Resources.tools, 93, 352, 60, 21);
            }
            // Creates the professional panel here if readToolsFile met no professional entry,
            // because the tab click handlers set properPanel.Visible without a null check.
            properPanel = ProperPanel;
        }
        public MainForm C_mainF;
        Label btn_common;//常用工具按钮
        Label btn_proper;//专业工具按钮
        Label btn_diy;//自定义工具按钮
        private Panel _comPanel;//常用工具的pane
        /// <summary>
        /// Hover label at the top of the common panel; the common tiles' enter handlers write the
        /// tile's intro into it.
        /// </summary>
        private Label lb;
        private Panel properPanel;//专业工具的pane
        /// <summary>
        /// Hover label with the same role for the professional panel.
        /// </summary>
        private Label _lb;
        public Panel _diyPanel;//自定义工具的pane
        /// <summary>
        /// Hover label for the custom panel, used by the picAdd and labAdd handlers.
        /// </summary>
        Label diy_lb;
        /// <summary>
        /// Content-area panel created by ShowPanel; web_Get and lbTxt sit inside it.
        /// </summary>
        Panel _showPanel;
        WebBrowser web_Get;
        Label lbTxt;
        #region
        //创建工具的六个按钮
        private void creatBTN()
        {
            //常用工具按钮
            btn_common = new Label();
            // The three tabs share one row at Top 92, each 60 by 21, at Left 15, 89 and 160. They
            // are Labels acting as buttons, and the x 0 sprite is their unpressed look.
            btn_common.Top = 92;
            btn_common.Left = 15;
            btn_common.Width = 60;
            btn_common.Height = 21;
            btn_common.Text = "常用工具";
            btn_common.ForeColor = Color.FromArgb(160, 160, 160);
            btn_common.TextAlign = ContentAlignment.MiddleCenter;
            // MouseDown swaps sprites so the pressed tab looks selected, while Click switches
            // which panel is visible.
            btn_common.MouseDown += new MouseEventHandler(btn_common_MouseDown);
            btn_common.BackgroundImage = setTing.getImage(Properties.Resources.tools, 0, 352, 60, 21);
            btn_common.Click += new EventHandler(btn_common_Click);
            panelItems.Controls.Add(btn_common);
            //专业工具按钮
            btn_proper = new Label();
            btn_proper.Top = 92;
            btn_proper.Left = 89;
            btn_proper.Width = 60;
            btn_proper.Height = 21;
            btn_proper.Text = "专业工具";
            btn_proper.ForeColor = Color.FromArgb(160, 160, 160);
            btn_proper.TextAlign = ContentAlignment.MiddleCenter;
            btn_proper.MouseDown += new MouseEventHandler(btn_proper_MouseDown);
            btn_proper.Click += new EventHandler(btn_proper_Click);
            btn_proper.BackgroundImage = setTing.getImage(Properties.Resources.tools, 0, 352, 60, 21);
            panelItems.Controls.Add(btn_proper);
            //自定义工具按钮
            btn_diy = new Label();
            btn_diy.Top = 92;
            btn_diy.Left = 160;
            btn_diy.Width = 60;
            btn_diy.Height = 21;
            btn_diy.Text = "自定义";
            btn_diy.ForeColor = Color.FromArgb(160, 160, 160);
            btn_diy.TextAlign = ContentAlignment.MiddleCenter;
            btn_diy.MouseDown += new MouseEventHandler(btn_diy_MouseDown);
            btn_diy.Click += new EventHandler(btn_diy_Click);
            btn_diy.BackgroundImage = setTing.getImage(Properties.Resources.tools, 0, 352, 60, 21);
            panelItems.Controls.Add(btn_diy);
        }
        #endregion

        #region
        //自定义工具按钮
        private void btn_diy_MouseUp(object sender, MouseEventArgs e)
        {
            btn_diy.BackgroundImage = setTing.getImage(Properties.Resources.tools,0,352,60,21);
        }
        private void btn_diy_MouseDown(object sender, MouseEventArgs e)
        {
            // Only one tab carries the x 93 sprite at a time: the pressed tab gets it and the
            // other two go back to x 0. The professional and common handlers below do the same for
            // their own tab.
            btn_diy.BackgroundImage = setTing.getImage(Properties.Resources.tools, 93, 352, 60, 21);
            btn_common.BackgroundImage = setTing.getImage(Properties.Resources.tools, 0, 352, 60, 21);
            btn_proper.BackgroundImage = setTing.getImage(Properties.Resources.tools, 0, 352, 60, 21);
        }
        #endregion
        #region
        //专业工具按钮
        private void btn_proper_MouseUp(object sender, MouseEventArgs e)
        {
             btn_proper.BackgroundImage = setTing.getImage(Properties.Resources.tools, 0, 352, 60, 21);
        }
        private void btn_proper_MouseDown(object sender, MouseEventArgs e)
        {
            btn_diy.BackgroundImage = setTing.getImage(Properties.Resources.tools, 0, 352, 60, 21);
            btn_common.BackgroundImage = setTing.getImage(Properties.Resources.tools, 0, 352, 60, 21);
            btn_proper.BackgroundImage = setTing.getImage(Properties.Resources.tools, 93, 352, 60, 21);
        }
        #endregion
        #region btn_mouse
        //常用工具按钮
        private void btn_common_MouseUp(object sender, MouseEventArgs e)
        {
            btn_common.BackgroundImage = setTing.getImage(Properties.Resources.tools, 0, 352, 60, 21);
        }
        private void btn_common_MouseDown(object sender, MouseEventArgs e)
        {
            btn_diy.BackgroundImage = setTing.getImage(Properties.Resources.tools, 0, 352, 60, 21);
            btn_proper.BackgroundImage = setTing.getImage(Properties.Resources.tools, 0, 352, 60, 21);
            btn_common.BackgroundImage = setTing.getImage(Properties.Resources.tools, 93, 352, 60, 21);
        }
        #endregion
        #region
        //自定义按钮点击
        public void btn_diy_Click(object sender, EventArgs e)
        {
           // Going through DiyPanel creates the panel if _diyPanel is null. readSelfTools then
           // returns at once if the panel already holds tiles.
           _diyPanel=DiyPanel;
           readSelfTools();
            properPanel .Visible = false;
            _comPanel .Visible = false;
            _diyPanel.Visible = true;
        }
        //专业工具按钮点击
        private void btn_proper_Click(object sender, EventArgs e)
        {
            // readToolsFile rebuilds only while neither built-in panel holds tiles, so after the
            // first fill this call only shows the panel.
            readToolsFile();
            _diyPanel = DiyPanel;
            _diyPanel.Visible = false;
            properPanel.Visible = true;
            _comPanel.Visible = false;
            // Moves the panel from the Left 5 its getter gave it to Left 1; btn_common_Click does
            // the same for the common panel.
            properPanel.Left = 1;
        }
        //常用工具按钮点击
        private void btn_common_Click(object sender, EventArgs e)
        {
            _diyPanel = DiyPanel;
            readToolsFile();
            _diyPanel.Visible = false;
            properPanel.Visible = false;
            _comPanel.Visible = true;
            _comPanel.Left = 1;
        }
        /// <summary>
        /// Lazily builds the common panel, 460 by 100 at (5,7) inside panelItems, with the hover
        /// label lb as its first child. readToolsFile relies on that label, so a count above 1
        /// means tiles exist.
        /// </summary>
        public Panel ComPanel
        {
            get
            {
                if (_comPanel == null)
                {
                    _comPanel = new Panel();
                    _comPanel.Width = 460;
                    _comPanel.Height = 100;
                    _comPanel.Top = 7;
                    _comPanel.Left =5;
                    _comPanel.BackColor = Color.FromArgb(250, 241, 242);
                    _comPanel.Visible = true;
                    panelItems.Controls.Add(_comPanel);

                    lb = new Label();
                    lb.Height = 20;
                    lb.Top = 0;
                    lb.Width = _comPanel.Width;
                    lb.BackColor = Color.Transparent;
                    // Setting Parent and then adding to Controls both place lb in _comPanel; the
                    // label starts hidden until a hover handler shows it.
                    lb.Parent = _comPanel;
                    lb.TextAlign = ContentAlignment.MiddleLeft;
                    lb.Left = 0;
                    lb.Visible = false;
                    _comPanel.Controls.Add(lb);
                }
                return _comPanel;
            }
        }
        /// <summary>
        /// Builds the professional panel the same way, 88 high and hidden at first, with _lb as its
        /// only initial child.
        /// </summary>
        public Panel ProperPanel
        {
            get
            {
                if (properPanel == null)
                {
                    properPanel = new Panel();
                    properPanel.Visible = false;
                    properPanel.Width = 460;
                    properPanel.Height = 88;
                    properPanel.Top = 7;
                    properPanel.Left = 5;
                    properPanel.BackColor = Color.FromArgb(250, 241, 242);

                    panelItems.Controls.Add(properPanel);

                    _lb = new Label();
                    _lb.Height = 20;
                    _lb.TextAlign = ContentAlignment.MiddleLeft;
                    _lb.Top = 0;
                    _lb.BackColor = Color.Transparent;
                    _lb.Parent = properPanel;
                    _lb.Width = properPanel.Width;
                    _lb.Left = 0;
                    _lb.Visible = false;
                    properPanel.Controls.Add(_lb);
                }
                return properPanel;
            }
        }
        /// <summary>
        /// Builds the custom panel with diy_lb as its first child; both the constructor's count
        /// test and readSelfTools' guard count that label.
        /// </summary>
        public Panel DiyPanel
        {
            get
            {
                if (_diyPanel == null)
                {
                    _diyPanel = new Panel();
                    _diyPanel.Top = 7;
                    _diyPanel.Left = 5;
                    _diyPanel.Width= 460;
                    _diyPanel.Height=88;
                    _diyPanel.BackColor = Color.FromArgb(250, 241, 242);
                    panelItems.Controls.Add(_diyPanel);

                    diy_lb = new Label();
                    diy_lb.Height = 20;
                    diy_lb.Top = 0;
                    // This reads _comPanel, so ComPanel must already have run, or a
                    // NullReferenceException is thrown. The Controls.Add below moves diy_lb from
                    // _comPanel into _diyPanel.
                    diy_lb.Width = _comPanel.Width;
                    diy_lb.BackColor = Color.Transparent;
                    diy_lb.Parent = _comPanel;
                    diy_lb.TextAlign = ContentAlignment.MiddleLeft;
                    diy_lb.Left = 0;
                    diy_lb.Visible = false;
                    _diyPanel.Controls.Add(diy_lb);
                }
                return _diyPanel;
            }
        }
        /// <summary>
        /// 显示工具网页的pane，放在panelContent里：web_Get显示网页，lbTxt是加载等待的提示文字
        /// </summary>
        public Panel ShowPanel
        {
            // Built once. The loading label and the browser both fill the panel, and the browser
            // stays hidden so the label shows until web_Get_DocumentCompleted swaps them.
            get
            {
                if (_showPanel == null)
                {
                    _showPanel = new Panel();
                    _showPanel.Top = 10;
                    _showPanel.Left = 10;
                    _showPanel.Width = 460;
                    _showPanel.Height = 198;
                    _showPanel.BackColor = Color.FromArgb(250, 241, 242);
                    panelContent.Controls.Add(_showPanel);

                    lbTxt = new Label();
                    lbTxt.Text = "正在加载，请稍候……";
                    lbTxt.Dock = DockStyle.Fill;
                    lbTxt.TextAlign = ContentAlignment.MiddleCenter;
                    lbTxt.BackColor = Color.Transparent;
                    _showPanel.Controls.Add(lbTxt);

                    web_Get = new WebBrowser();
                    web_Get.Dock = DockStyle.Fill;
                    web_Get.Visible = false;
                    web_Get.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(web_Get_DocumentCompleted);
                    _showPanel.Controls.Add(web_Get);
                    // NewWindow is taken from the underlying ActiveX control so pop-ups can be
                    // handed to the main form. Any exception from the cast or the subscription is
                    // caught, and the panel is still returned.
                    try
                    {
                        ((SHDocVw.WebBrowser_V1)web_Get.ActiveXInstance).NewWindow += new SHDocVw.DWebBrowserEvents_NewWindowEventHandler(CreatWeb_NewWindow);
                    }
                    catch { }
                }
                // The custom tools navigate without showWebContent, so the content area is shown here.
                panelContent.Visible = true;
                return _showPanel;
            }
        }
        /// <summary>
        /// DocumentCompleted can fire once per frame, so checking ReadyState for Complete keeps the
        /// loading text up until the control reports the whole page done.
        /// </summary>
        private void web_Get_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            WebBrowser wb1 = (WebBrowser)sender;
            if (wb1.ReadyState == WebBrowserReadyState.Complete)
            {
                lbTxt.Visible = false;//加载等待的提示文字
                wb1.Show();
            }
        }
        /// <summary>
        /// Processed is set to true on every path, so the embedded control opens no window of its
        /// own. A URL that checkWebUrlIsMusci accepts is dropped, and an empty or about:blank URL
        /// is ignored. Any other URL becomes a new page in the main form's browser, passing on the
        /// flags, frame name, post data and headers.
        /// </summary>
        private void CreatWeb_NewWindow(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Processed)
        {
            Processed = true;
            string w_url = URL;
            if (C_mainF.checkWebUrlIsMusci(w_url))
            {
                Processed = true;
            }
            else if (w_url != "" && w_url!="about:blank")
            {
                C_mainF.CC_WebBrowser.createWebBrowser(w_url, Flags, TargetFrameName, PostData, Headers,
                     C_mainF.newAndFocus, C_mainF.newAndLast);
            }
            Processed = true;
        }
        #endregion
        #region
        //读取tools.xml文件
        private void readToolsFile()
        {
            // The tiles are built once; the tab clicks that call this again only show them.
            if (_comPanel.Controls.Count > 1 || (properPanel != null && properPanel.Controls.Count > 1)) return;
            // toolsInfo holds entries separated by the full-width '；'. Each entry is split on the
            // full-width '，' into category, name and intro. Entries of any other category,
            // including an empty trailing entry, are skipped. A matching entry with fewer than
            // three fields throws IndexOutOfRangeException at the Split index.
            var infos=Properties.Settings.Default.toolsInfo;//存储工具信息的字符串。
            string str = infos.ToString();//字符串的复制
            string[] str_list=str.Split('；');//将字符串按照"；"分割

            string cat=string.Empty;//分类别
            string name=string.Empty;//工具的名称。
            string jianj = string.Empty;//工具的简介
            // s_i and f_i count tiles for each category separately, so each panel fills its own
            // grid from slot 0.
            int s_i = 0;
            int f_i = 0;
            foreach (string s in str_list)
            {
                cat=s.ToString().Split('，')[0];
                if (cat == "常用工具")
                {

                    // Ensures the panel exists; after the constructor has set _comPanel, this only
                    // returns the same panel.
                    _comPanel = ComPanel;
                    name = s.ToString().Split('，')[1];
                    jianj = s.ToString().Split('，')[2];
                    toolItems _items; //工具类
                    _items = new toolItems();
                    // Slots 0 to 3 fill the top row and slots 4 to 7 the second row at Top 50.
                    // Left is Width*k + 15 + 10*k for column k, so if Width were 90, tiles would
                    // sit at 15, 115, 215 and 315. A slot of 8 or more matches no case and keeps
                    // its initial Left.
                    if (s_i >= 0 && s_i < 4)
                    {
                        _items.Top = 20;
                        switch (s_i)
                        {
                            case 0:
                                _items.Left = 15;
                                break;
                            case 1:
                                _items.Left = _items.Width + 25;
                                break;
                            case 2:
                                _items.Left = _items.Width * 2 + 35;
                                break;
                            case 3:
                                _items.Left = _items.Width * 3 + 45;
                                break;
                            default:
                                break;
                        }

                    }
                    else
                    {
                        _items.Top = 50;
                        switch (s_i)
                        {
                            case 4:
                                _items.Left = 15;
                                break;
                            case 5:
                                _items.Left = _items.Width + 25;
                                break;
                            case 6:
                                _items.Left = _items.Width * 2 + 35;
                                break;
                            case 7:
                                _items.Left = _items.Width * 3 + 45;
                                break;
                        }
                    }
                    s_i++;
                    _items.Name1 = name;
                    // getToolsImg returns through the shared img field, so a name it does not know
                    // gets the previous tile's icon.
                    _items.ToolsBMP = getToolsImg(name);
                    _items.Cursor = System.Windows.Forms.Cursors.Hand;
                    _items.Jianji = jianj;
                    _items.create();
                    // Click and hover are wired on the tile and on both children, because events
                    // over a child reach the child rather than the tile. The casts rely on
                    // create() having put a PictureBox at index 0 and a Label at index 1.
                    _items.Click += new EventHandler(item_Click);
                    ((PictureBox)_items.Controls[0]).Click += new EventHandler(itmePics_Click);
                    ((Label)_items.Controls[1]).Click += new EventHandler(itmelb_Click);
                    _items.MouseEnter += new EventHandler(item_MouseEnter);
                    _items.MouseLeave += new EventHandler(item_MouseLeave);
                    ((PictureBox)_items.Controls[0]).MouseEnter += new EventHandler(PicMouseEnter);
                    ((PictureBox)_items.Controls[0]).MouseLeave += new EventHandler(PicMouseLeave);
                    ((Label)_items.Controls[1]).MouseEnter += new EventHandler(LBMouseEnter);
                    ((Label)_items.Controls[1]).MouseLeave += new EventHandler(LBMouseLeave);
                    // The tooltip joins name and intro with a carriage return.
                    toolTip1.SetToolTip(_items, name + "\r" + jianj);
                    _comPanel.Controls.Add(_items);
                }
                else if (cat == "专业工具")
                {
                    // Professional entries use the same grid with f_i as the slot, except that
                    // their top row sits at Top 18 instead of 20.
                    properPanel = ProperPanel;
                    name = s.ToString().Split('，')[1];
                    jianj = s.ToString().Split('，')[2];
                    toolItems properItems = new toolItems();
                    if (f_i >= 0 && f_i < 4)
                    {
                        properItems.Top = 18;
                        switch (f_i)
                        {
                            case 0:
                                properItems.Left = 15;
                                break;
                            case 1:
                                properItems.Left = properItems.Width + 25;
                                break;
                            case 2:
                                properItems.Left = properItems.Width * 2 + 35;
                                break;
                            case 3:
                                properItems.Left = properItems.Width * 3 + 45;
                                break;
                        }

                    }
                    else
                    {
                        properItems.Top = 50;
                        switch (f_i)
                        {
                            case 4:
                                properItems.Left = 15;
                                break;
                            case 5:
                                properItems.Left = properItems.Width + 25;
                                break;
                            case 6:
                                properItems.Left = properItems.Width * 2 + 35;
                                break;
                            case 7:
                                properItems.Left = properItems.Width * 3 + 45;
                                break;
                        }
                    }
                    f_i++;
                    properItems.Name1 = name;
                    properItems.ToolsBMP = getToolsImg(name);
                    properItems.Jianji = jianj;
                    properItems.create();
                    // Professional tiles get their own handler set, which writes to _lb instead of
                    // lb but otherwise runs the same click flow.
                    properItems.Click += new EventHandler(_items_Click);
                    properItems.Cursor = System.Windows.Forms.Cursors.Hand;
                    properItems.MouseLeave += new EventHandler(_items_MouseLeave);
                    properItems.MouseEnter += new EventHandler(_items_MouseEnter);
                    ((PictureBox)properItems.Controls[0]).MouseLeave += new EventHandler(_PICMouseLeave);
                    ((PictureBox)properItems.Controls[0]).MouseEnter += new EventHandler(_PICMouseEnter);
                    ((PictureBox)properItems.Controls[0]).Click += new EventHandler(_itemsPic);
                    ((Label)properItems.Controls[1]).Click += new EventHandler(_itemsLb);
                    ((Label)properItems.Controls[1]).MouseLeave += new EventHandler(_LBMouseLeave);
                    ((Label)properItems.Controls[1]).MouseEnter += new EventHandler(_LBMouseEnter);
                    toolTip1.SetToolTip(properItems, name + "\r" + jianj);
                    properPanel.Controls.Add(properItems);
                }
            }
        }
        /// <summary>
        /// Abort callback required by Image.GetThumbnailImage; returning false lets the thumbnail
        /// finish.
        /// </summary>
        public bool ThumbnailCallback()
        {
            return false;
        }
        //读取自己添加的工具
        public void readSelfTools()
        {
            // Each string from xml.readList holds name|link|icon|intro. The method builds one tile
            // per string, then adds the add tile while fewer than eight tools are saved. i is the
            // grid slot shared by both steps, so the add tile lands right after the last saved
            // tile.
            int i = 0;//图标显示位置的标记。
            string name = "添加工具";//工具名称
            string tag = "#";//链接
            string picLink = "#";//图片的链接
            string jianJie = "在这里添加你常用的工具链接";//工具简介
            int j = 0;//计算xml文件中记录的工具总数
            // Tiles are added once per panel: beside its intro label the panel already holds them
            // when the custom tab is clicked again. addItems puts in a new panel to read them anew.
            if (_diyPanel.Controls.Count > 1) return;
            // Without the file, j stays 0 and only the add tile is built, in slot 0.
            if (File.Exists(xml_Filepath))
            {
                ArrayList _arry = xml.readList(xml_Filepath);
                j = _arry.Count;
                foreach (string s in _arry)
                {
                    toolItems _items = new toolItems();
                    // A string with fewer than four '|' fields throws IndexOutOfRangeException at
                    // these indexes.
                    name = s.Split('|')[0].ToString();//工具名称
                    tag = s.Split('|')[1].ToString();//链接
                    picLink = s.Split('|')[2].ToString();//工具图片链接
                    jianJie = s.Split('|')[3].ToString();//工具简介

                    // Same two-row layout as readToolsFile: slots 0 to 3 at Top 20, slots 4 to 7
                    // at Top 50.
                    if (i >= 0 && i < 4)
                    {
                        _items.Top = 20;
                        switch (i)
                        {
                            case 0:
                                _items.Left = 15;
                                break;
                            case 1:
                                _items.Left = _items.Width + 25;
                                break;
                            case 2:
                                _items.Left = _items.Width * 2 + 35;
                                break;
                            case 3:
                                _items.Left = _items.Width * 3 + 45;
                                break;
                        }
                    }
                    else
                    {
                        _items.Top = 50;
                        switch (i)
                        {
                            case 4:
                                _items.Left = 15;
                                break;
                            case 5:
                                _items.Left = _items.Width + 25;
                                break;
                            case 6:
                                _items.Left = _items.Width * 2 + 35;
                                break;
                            case 7:
                                _items.Left = _items.Width * 3 + 45;
                                break;
                        }
                    }
                    i++;
                    _items.Name1 = name;
                    System.Drawing.Image.GetThumbnailImageAbort callBack = new Image.GetThumbnailImageAbort(ThumbnailCallback);
                   
                    // A self_pic value picks a built-in icon, any other non-empty value is loaded
                    // with Image.FromFile and scaled to 32 by 32, and an empty value gets the
                    // default icon. The using block disposes the loaded image once
                    // GetThumbnailImage has returned its separate thumbnail.
                    if(picLink.StartsWith("self_pic"))
                        _items.ToolsBMP = getsefImage(picLink);
                    else if (!string.IsNullOrEmpty(picLink))
                        using (Image _Image = Image.FromFile(picLink))
                            _items.ToolsBMP = _Image.GetThumbnailImage(32, 32, callBack, IntPtr.Zero);
                    else 
                        _items.ToolsBMP =setTing.getImage(Properties.Resources.tools, 135, 455, 32, 32);

                    _items.Cursor = System.Windows.Forms.Cursors.Hand;
                    // Tag, PicLink and Jianji are set after create(). Tag carries the link the
                    // click handlers open, and all three go back to the edit dialog.
                    _items.create();
                    _items.Tag = tag;
                    _items.PicLink = picLink;
                    _items.Jianji = jianJie;
                    // A left click on the tile or either child opens the link, while any other
                    // button opens the edit dialog; hovering shows the intro through diy_lb.
                    _items.MouseClick += new MouseEventHandler(itemMouseClick);
                    ((PictureBox)_items.Controls[0]).MouseClick += new MouseEventHandler(PicNewTools);
                    ((Label)_items.Controls[1]).MouseClick += new MouseEventHandler(LabNewTools);
                    ((PictureBox)_items.Controls[0]).MouseEnter += new EventHandler(picAddMouseEnter);
                    ((PictureBox)_items.Controls[0]).MouseLeave += new EventHandler(picAddMouseLeave);
                    ((Label)_items.Controls[1]).MouseEnter += new EventHandler(labAddMouseEnter);
                    ((Label)_items.Controls[1]).MouseLeave += new EventHandler(labAddMouseLeave);
                    _diyPanel.Controls.Add(_items);
                }
            }
            // With 3 saved tools, j and i are both 3, so the add tile sits at Top 20, Left
            // Width*3+45. With 8 saved tools, no add tile is made.
            if (j < 8)
            {
                name = "添加工具";//工具名称
                tag = "#";//链接
                picLink = "#";//图片的链接
                jianJie = "在这里添加你常用的工具链接";//工具简介
                toolItems add_items = new toolItems();

                if (i >= 0 && i < 4)
                {
                    add_items.Top = 20;
                    switch (i)
                    {
                        case 0:
                            add_items.Left = 15;
                            break;
                        case 1:
                            add_items.Left = add_items.Width + 25;
                            break;
                        case 2:
                            add_items.Left = add_items.Width * 2 + 35;
                            break;
                        case 3:
                            add_items.Left = add_items.Width * 3 + 45;
                            break;
                    }
                }
                else
                {
                    add_items.Top = 50;
                    switch (i)
                    {
                        case 4:
                            add_items.Left = 15;
                            break;
                        case 5:
                            add_items.Left = add_items.Width + 25;
                            break;
                        case 6:
                            add_items.Left = add_items.Width * 2 + 35;
                            break;
                        case 7:
                            add_items.Left = add_items.Width * 3 + 45;
                            break;
                    }
                }
                i++;
                add_items.Name1 = name;
                // The add tile uses the same default icon as an entry with no icon and has no Tag.
                // Only its picture and label react, and only to a left click.
                add_items.ToolsBMP =setTing.getImage(Properties.Resources.tools, 135, 455, 32, 32);
                add_items.Cursor = System.Windows.Forms.Cursors.Hand;
                add_items.Jianji = jianJie;
                add_items.create();
                ((PictureBox)add_items.Controls[0]).MouseClick += new MouseEventHandler(addNewTools);

                ((Label)add_items.Controls[1]).MouseClick += new MouseEventHandler(addNewTools);
                _diyPanel.Controls.Add(add_items);
            }
        }
        #region 添加工具时的事件
        /// <summary>
        /// diy_lb is filled only when the tile has an intro. The leave handlers clear it and park
        /// it above the panel at Top -Height rather than hiding it, which the enter handlers undo
        /// by moving it back to Top 0.
        /// </summary>
        void labAddMouseEnter(object sender, EventArgs e)
        {
            toolItems item = (toolItems)((Label)sender).Parent;
            if (!String.IsNullOrEmpty(item.Jianji))
            {
                diy_lb.Visible = true;
                diy_lb.Top = 0;
                diy_lb.Text = item.Jianji;
            }
        }
        void labAddMouseLeave(object sender, EventArgs e)
        {
            diy_lb.Text = "";
            diy_lb.Top = -diy_lb.Height;
        }
        void picAddMouseEnter(object sender, EventArgs e)
        {
            toolItems item = (toolItems)((PictureBox)sender).Parent;
            if (!String.IsNullOrEmpty(item.Jianji))
            {
                diy_lb.Visible = true;
                diy_lb.Top = 0;
                diy_lb.Text = item.Jianji;
            }
        }
        void picAddMouseLeave(object sender, EventArgs e)
        {
            diy_lb.Text = "";
            diy_lb.Top = -diy_lb.Height;
        }
        #endregion
        /// <summary>
        /// Selects one of twelve fixed getImage argument sets on the tools resource, laid out as
        /// three rows of four positions. The result goes through the shared btm field, so an
        /// unmatched name returns the last icon produced here, or null before any match.
        /// </summary>
        public Image getsefImage(string name)
        {
            switch (name)
            {
                case "self_pic1":
                    btm = setTing.getImage(Properties.Resources.tools, 318, 350, 32, 32);
                    break;
                case "self_pic2":
                    btm = setTing.getImage(Properties.Resources.tools, 360, 350, 32, 32);
                    break;
                case "self_pic3":
                    btm = setTing.getImage(Properties.Resources.tools, 398, 350, 32, 32);
                    break;
                case "self_pic4":
                    btm = setTing.getImage(Properties.Resources.tools, 435, 350, 32, 32);
                    break;
                case "self_pic5":
                    btm = setTing.getImage(Properties.Resources.tools, 316, 407, 32, 32);
                    break;
                case "self_pic6":
                    btm = setTing.getImage(Properties.Resources.tools, 360, 405, 32, 32);
                    break;
                case "self_pic7":
                    btm = setTing.getImage(Properties.Resources.tools, 398, 405, 32, 32);
                    break;
                case "self_pic8":
                    btm = setTing.getImage(Properties.Resources.tools, 435, 405, 32, 32);
                    break;
                case "self_pic9":
                    btm = setTing.getImage(Properties.Resources.tools, 320, 457, 32, 32);
                    break;
                case "self_pic10":
                    btm = setTing.getImage(Properties.Resources.tools, 360, 455, 32, 32);
                    break;
                case "self_pic11":
                    btm = setTing.getImage(Properties.Resources.tools, 398, 455, 32, 32);
                    break;
                case "self_pic12":
                    btm = setTing.getImage(Properties.Resources.tools, 435, 455, 32, 32);
                    break;
            }
            return btm;
        }
        /// <summary>
        /// A left click shows the content panel with its loading text and navigates to the tile's
        /// link only if JugeWebURL reaches it; otherwise the loading text stays up. Any other
        /// button opens addItems modally with the tile's current values.
        /// </summary>
        private void itemMouseClick(object sender, MouseEventArgs e)
        {
            toolItems selfItems = (toolItems)sender;
            if (e.Button == MouseButtons.Left)
            {
                _showPanel = ShowPanel;
                _showPanel.Visible = true;
                web_Get.Visible = false;
                lbTxt.Visible = true;
                if (JugeWebURL(selfItems.Tag.ToString()))
                    web_Get.Navigate(selfItems.Tag.ToString());
            }
            else
            {
                addItems addIt = new addItems(selfItems.Name1, selfItems.Tag.ToString(), selfItems.PicLink, selfItems.Jianji, this);
                addIt.ShowDialog();
            }
        }
        /// <summary>
        /// Sends a real request and returns true only when a response arrives; about:blank, in any
        /// letter case, is refused up front. GetResponse is synchronous, so the calling UI thread
        /// waits up to the 8000 ms Timeout. WebRequest.Create runs before the try, so a string it
        /// cannot parse as a URI throws to the caller instead of returning false.
        /// </summary>
        public static bool JugeWebURL(string URL)
        {
            if (URL.ToLower() == "about:blank") return false;

            System.Net.WebRequest request = System.Net.WebRequest.Create(URL);
            request.Timeout = 8000;
            Boolean isHave = true;
            System.Net.WebResponse response;
            try
            {
                response = request.GetResponse();
                response.Close();
            }
            catch (Exception _Exception)
            {
                // An error status still carries a response, which is closed to free its connection.
                if (_Exception is WebException && ((WebException)_Exception).Response != null)
                    ((WebException)_Exception).Response.Close();
                // Any failure, whether a network error, a timeout or an error status, counts as
                // unreachable.
                isHave = false;
            }
            return isHave;
        }
        /// <summary>
        /// 通过xml读取到的图片添加的自定义工具
        /// 控件点击事件
        /// </summary>
        private void PicNewTools(object sender, MouseEventArgs e)
        {
            // Same flow as itemMouseClick, with the tile reached through the picture's Parent.
            toolItems selfItems = (toolItems)((PictureBox)sender).Parent;
            if (e.Button == MouseButtons.Left)
            {
                _showPanel = ShowPanel;
                _showPanel.Visible = true;
                web_Get.Visible = false;
                lbTxt.Visible = true;
                if (JugeWebURL(selfItems.Tag.ToString()))
                    web_Get.Navigate(selfItems.Tag.ToString());
            }
            else
            {
                addItems addIt = new addItems(selfItems.Name1, selfItems.Tag.ToString(), selfItems.PicLink, selfItems.Jianji, this);
                addIt.ShowDialog();
            }
        }
        private void LabNewTools(object sender, MouseEventArgs e)
        {
            // Same flow again, with the tile reached through the label's Parent.
            toolItems selfItems = (toolItems)((Label)sender).Parent;
            if (e.Button == MouseButtons.Left)
            {
                _showPanel = ShowPanel;
                _showPanel.Visible = true;
                web_Get.Visible = false;
                lbTxt.Visible = true;
                if (JugeWebURL(selfItems.Tag.ToString()))
                    web_Get.Navigate(selfItems.Tag.ToString());
            }
            else
            {
                addItems addIt = new addItems(selfItems.Name1, selfItems.Tag.ToString(), selfItems.PicLink, selfItems.Jianji, this);
                addIt.ShowDialog();
            }
        }
        /// <summary>
        /// 添加自定义工具。
        /// </summary>
        private void addNewTools(object sender, MouseEventArgs e)
        {
            // Only a left click opens the dialog, empty and given this form.
            if (e.Button == MouseButtons.Left)
            {
                addItems addIt = new addItems(this);
                addIt.ShowDialog();
            }
        }
        #endregion

        #region 专业工具的事件方法
        /// <summary>
        /// The professional tiles' hover handlers share _lb. Enter puts the tile's intro at Top 0,
        /// and leave moves the label to Top -Height and clears it. The handlers differ only in how
        /// they reach the tile from sender.
        /// </summary>
        private void _items_MouseEnter(object sender, EventArgs e)
        {
            _lb.Visible = true;
            _lb.Top = 0;
            _lb.Text = ((toolItems)sender).Jianji;
        }
        private void _LBMouseLeave(object sender, EventArgs e)
        {
            _lb.Top = -_lb.Height;
            _lb.Text = "";
        }
        private void _LBMouseEnter(object sender, EventArgs e)
        {
            _lb.Visible = true;
            _lb.Top = 0;
            _lb.Text = ((toolItems)((Label)sender).Parent).Jianji;
        }
        private void _PICMouseEnter(object sender, EventArgs e)
        {
            _lb.Visible = true;
            _lb.Top = 0;
            _lb.Text = ((toolItems)((PictureBox)sender).Parent).Jianji;
        }
        private void _PICMouseLeave(object sender, EventArgs e)
        {
            _lb.Top = -_lb.Height;
            _lb.Text = "";
        }
        private void _items_MouseLeave(object sender, EventArgs e)
        {
            _lb.Top = -_lb.Height;
            _lb.Text = "";
        }
        /// <summary>
        /// Click flow shared by every built-in tile: show the content panel with its loading text,
        /// look up the URL from the label's trimmed text, probe it, and only then pass the label to
        /// showWebContent, which calls getUrl a second time.
        /// </summary>
        private void _items_Click(object sender, EventArgs e)
        {
            _showPanel = ShowPanel;
            _showPanel.Visible = true;
            web_Get.Visible = false;
            lbTxt.Visible = true;
            // The tool name is read from the tile's label at Controls[1], not from Name1.
            Label _labName = (Label)((toolItems)sender).Controls[1];
            if (JugeWebURL(this.getUrl(_labName.Text.Trim())))
                showWebContent(_labName);
        }
        /// <summary>
        /// 显示web窗口内容
        /// </summary>
        /// <param name="_lab"></param>
        private void showWebContent(Label _lab)
        {
            // The names 地图 and 邮编区域 open as a tab in the main form's browser and leave
            // panelContent hidden; every other name navigates web_Get and shows panelContent.
            // Hiding it first undoes the Visible = true that ShowPanel set for the map case.
            string _url = this.getUrl(_lab.Text.Trim());
            Boolean is_Mapageview = false;
            if (_lab.Text.Trim() == "地图" || _lab.Text.Trim() == "邮编区域")
                is_Mapageview = true;

            panelContent.Visible = false;
            if (!is_Mapageview)
            {
                web_Get.Navigate(_url);
                panelContent.Visible = true;
            }
            else
            {
                C_mainF.CC_WebBrowser.createWebBrowser(_url, C_mainF.newAndFocus, C_mainF.newAndLast);
            }
        }
        private void _itemsPic(object sender, EventArgs e)
        {
            _showPanel = ShowPanel;
            _showPanel.Visible = true;
            web_Get.Visible = false;
            lbTxt.Visible = true;
            Label _labName = (Label)((toolItems)((PictureBox)sender).Parent).Controls[1];
            if (JugeWebURL(this.getUrl(_labName.Text.Trim())))
                showWebContent(_labName);
        }
        private void _itemsLb(object sender, EventArgs e)
        {
            _showPanel = ShowPanel;
            _showPanel.Visible = true;
            web_Get.Visible = false;
            lbTxt.Visible = true;
            Label _labName = (Label)sender;

            if (JugeWebURL(this.getUrl(_labName.Text.Trim())))
                showWebContent(_labName);
        }
        #endregion
        #region 常用工具的事件方法
        /// <summary>
        /// The common tiles use lb in the same way the professional tiles use _lb.
        /// </summary>
        private void LBMouseEnter(object sender, EventArgs e)
        {
            lb.Visible = true;
            lb.Top = 0;
            lb.Text = ((toolItems)((Label)sender).Parent).Jianji;
        }
        private void LBMouseLeave(object sender, EventArgs e)
        {
            lb.Top = -lb.Height;
            lb.Text = "";
        }
        private void PicMouseLeave(object sender, EventArgs e)
        {
            lb.Top = -lb.Height;
            lb.Text = "";
        }
        private void PicMouseEnter(object sender, EventArgs e)
        {
            lb.Visible = true;
            lb.Top = 0;
            lb.Text = ((toolItems)((PictureBox)sender).Parent).Jianji;
        }
        private void item_MouseLeave(object sender, EventArgs e)
        {
            lb.Top = -lb.Height;
            lb.Text = "";
        }
        private void item_MouseEnter(object sender, EventArgs e)
        {
            lb.Visible = true;
            lb.Top = 0;
            lb.Text =((toolItems)sender).Jianji;
        }
        /// <summary>
        /// Picture, label and whole-tile clicks on common tiles run the same flow as _items_Click,
        /// differing only in how the label is found from sender.
        /// </summary>
        private void itmePics_Click(object sender, EventArgs e)
        {
            _showPanel = ShowPanel;
            _showPanel.Visible = true;
            web_Get.Visible = false;
            lbTxt.Visible = true;
            Label _labName = (Label)((toolItems)((PictureBox)sender).Parent).Controls[1];

            if (JugeWebURL(this.getUrl(_labName.Text.Trim())))
                showWebContent(_labName);
        }
        private void itmelb_Click(object sender, EventArgs e)
        {
            _showPanel = ShowPanel;
            _showPanel.Visible = true;
            web_Get.Visible = false;
            lbTxt.Visible = true;
            Label _labName = (Label)sender;
            if (JugeWebURL(this.getUrl(_labName.Text.Trim())))
                showWebContent(_labName);
        }
        private void item_Click(object sender, EventArgs e)
        {
            _showPanel = ShowPanel;
            _showPanel.Visible = true;
            web_Get.Visible = false;
            lbTxt.Visible = true;
            Label _labName = (Label)((toolItems)sender).Controls[1];
            if (JugeWebURL(this.getUrl(_labName.Text.Trim())))
                showWebContent(_labName);
        }
        #endregion
        /// <summary>
        /// 通过工具的名称获取工具的相对或完整的URL
        /// </summary>
        /// <param name="name">工具的名称</param>
        /// <returns></returns>
        private string getUrl(string name)
        {
            // Maps the sixteen built-in names to absolute URLs; any other name yields
            // string.Empty.
            string url = string.Empty;
            switch (name)
            {
                case "IP查询":
                    url = "http://webtools.example/IEtools/searchip.aspx";
                    break;
                case "交通违章":
                    url = "http://webtools.example/ietools/searchwz.aspx";
                    break;
                case "身份证查询":
                    url = "http://webtools.example/ietools/searchsf.aspx";
                    break;
                case "号码归属地":
                    url = "http://webtools.example/ietools/searchphone.aspx";
                    break;
                case "繁简转换":
                    url = "http://webtools.example/ietools/jianti.aspx";
                    break;
                case "在线翻译":
                    url = "http://webtools.example/ietools/fanyi.aspx";
                    break;
                case "成语解释":
                    url = "http://webtools.example/ietools/jieshi.aspx";
                    break;
                case "上网测速":
                    url = "http://webtools.example/IEtools/wangsu.aspx";
                    break;
                case "快递查询":
                    url = "http://webtools.example/ietools/kuaidi.aspx";
                    break;
                case "地图":
                    url = "http://ditu.google.cn/";
                    break;
                case "列车时刻表":
                    url = "http://webtools.example/ietools/lieche.aspx";
                    break;
                case "公交路线":
                    url = "http://webtools.example/ietools/gongjiao.aspx";
                    break;
                case "彩票查询":
                    url = "http://webtools.example/ietools/caipiao.aspx";
                    break;
                case "汇率兑换":
                    url = "http://www.webtools.example/ietools/huilv.aspx";
                    break;
                case "Alexa查询":
                    url = "http://webtools.example/ietools/searchalex.aspx";
                    break;
                case "邮编区域":
                    url = "http://www.webtools.example/webZhi/map.aspx";
                    break;
            }
            return url;
        }
        //根据工具名称获取图标。
        Image btm;
        Image img;
        /// <summary>
        /// Maps the same sixteen names to icons from the tools resource. The result goes through
        /// the img field, so an unknown name returns the previous call's icon, or null before any
        /// match.
        /// </summary>
        private Image getToolsImg(string name)
        {
            switch (name)
            {
                case "在线翻译":
                    img =setTing.getImage(Properties.Resources.tools,71,385,32,32);
                    break;
                case "地图":
                    img =setTing.getImage(Properties.Resources.tools,210,385,32,32);
                    break;
                case "列车时刻表":
                    img =setTing.getImage(Properties.Resources.tools,0,455,32,32);
                    break;
                case "交通违章":
                    img =setTing.getImage(Properties.Resources.tools,68,455,32,32);
                    break;
                case "快递查询":
                    img =setTing.getImage(Properties.Resources.tools,0,385,32,32);
                    break;
                case "公交路线":
                    img =setTing.getImage(Properties.Resources.tools,35,455,32,32);
                    break;
                case "彩票查询":
                    img =setTing.getImage(Properties.Resources.tools,102,455,32,32);
                    break;
                case "成语解释":
                    img =setTing.getImage(Properties.Resources.tools,29,419,32,32);
                    break;
                case "IP查询":
                    img =setTing.getImage(Properties.Resources.tools,176,385,32,32);
                    break;
                case "号码归属地":
                    img =setTing.getImage(Properties.Resources.tools,90,419,32,32);
                    break;
                case "上网测速":
                    img =setTing.getImage(Properties.Resources.tools,142,385,32,32);
                    break;
                case "繁简转换":
                    img =setTing.getImage(Properties.Resources.tools,33,385,32,32);
                    break;
                case "邮编区域":
                    img =setTing.getImage(Properties.Resources.tools,120,419,32,32);
                    break;
                case "汇率兑换":
                    img =setTing.getImage(Properties.Resources.tools,60,419,32,32);
                    break;
                case "身份证查询":
                    img =setTing.getImage(Properties.Resources.tools,108,385,32,32);
                    break;
                case "Alexa查询":
                    img =setTing.getImage(Properties.Resources.tools,0,419,32,32);
                    break;
            }
            return img;
        }

        private void tools_Load(object sender, EventArgs e)
        {
            // Places the popup near the main form's bottom-right corner using the 480 by 337 size.
            // For a main form at Left 100 with Width 1000, Left is 100+1000-480-178 = 442; at Top
            // 50 with Height 700, Top is 50+700-337-22 = 391.
            this.Left = C_mainF.Left + C_mainF.Width - this.Width-178;
            this.Top = C_mainF.Top +C_mainF.Height- this.Height-22;
        }
    }
}
