/*
 * Main window of a tabbed browser built on WebBrowser controls. The constructor compares the
 * machine name saved in the registry with the current host name and clears the local data folders
 * when they differ, then loads the saved options and sets the form colour. Load builds the title
 * bar, address bar, tab strip and URL drop-down, sizes the window to the work area and opens the
 * first tab. Later parts start from one-shot timers at 300 ms, 3 s and 10 s. The form handles its
 * own dragging and bottom-right resizing, and the URL box, mouse wheel and tab arrows all act on
 * CC_WebBrowser's current tab, C_ArrayList[Now_num].
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.Web;

namespace aIE
{
    [ComVisible(true)]
    public partial class MainForm : Form
    {
        //================================定义一些变量================================
        //========基本设置（win32常量、变量）================================================
        public bool IsConnected()
        {
            // The first value is an out parameter. The second argument must be 0, and the flags written
            // to connectionDescription are not used.
            int connectionDescription = 0;
            // Returns the API's boolean result unchanged.
            return InternetGetConnectedState(out connectionDescription, 0);
        }

        private IContainer components = null;



        /// <summary>
        /// Registry helper given "CURRENT_USER"; the constructor uses it to read and write the
        /// MichName value under Software\aIE.
        /// </summary>
        public RWReg C_RWReg = new RWReg("CURRENT_USER");



        /// <summary>
        /// Assigned to Text in the constructor, which MainForm_TextChanged copies into the custom
        /// title label web_title.
        /// </summary>
        public string Mtitle = "aIE浏览器";

        public string OptionPage = "res://" + Application.StartupPath + "\\res.dll/OPTION/SET.HTML";
        public string MainPage = "res://" + Application.StartupPath + "\\res.dll/IE_HTML/MAIN.HTML";

        /// <summary>
        /// Alias text for the start page; TextBox_url_KeyPress compares typed input against it
        /// without regard to case.
        /// </summary>
        public string MainPageUrl = "Start:Page";


        public ToolTip _ToolTip = new ToolTip();


        //标志 全局 列表
        public System.Windows.Forms.Panel C_list = new System.Windows.Forms.Panel();


        /// <summary>
        /// Stays true until the first page has been chosen: Start_Time_Tick clears it after loading
        /// the start page, and Load clears it at once when no start page is used.
        /// </summary>
        public bool _first = true;

        public string IE_Version = "";

        public ArrayList MSG_List = new ArrayList();

        /// <summary>
        /// Background picture index kept as text; Options.init fills it and Load parses it into an
        /// index of _Bitmap.
        /// </summary>
        public string bitmapnum = "";



        /// <summary>
        /// Per-install data files under the program folder. UrlList is trimmed by UrlList_load and
        /// MusicList is created by MusicClass; QFolder is the same Web folder as UrlFolder.
        /// </summary>
        public string MusicFolder = Application.StartupPath.ToString() + @"\Music\";
        public string MusicList = Application.StartupPath.ToString() + @"\Music\List.xml";

        public string UrlFolder = Application.StartupPath.ToString() + @"\Web\";
        public string UrlList = Application.StartupPath.ToString() + @"\Web\List.xml";

        public string QFolder = Application.StartupPath.ToString() + @"\Web\";
        public string QUserNameFile = Application.StartupPath.ToString() + @"\Web\UserName.xml";

        public string notCloseList = Application.StartupPath.ToString() + @"\Web\NClose.xml";

        /// <summary>
        /// True until the first left click in the URL box selects all the text; TextBox_url_Leave
        /// resets it so the next entry into the box selects all again.
        /// </summary>
        private bool focus = true;


        /// <summary>
        /// Style bits that NoneBorder ORs into the live window style.
        /// </summary>
        private int WS_SYSMENU = 0x80000;
        private int WS_MINIMIZEBOX = 0x20000;

        /// <summary>
        /// Cleared by the URL box's GotFocus and KeyPress handlers.
        /// </summary>
        private bool MnewS = false;

        //IE功能

        public int IDM_ADDFAVORITES = 2261;
        public int ID_IE_FILE_IMPORTEXPORT = 374;
        public int ID_IE_FILE_SENDDESKTOPSHORTCUT = 284;
        public int ID_IE_FILE_NEWMAIL = 279;

        /// <summary>
        /// Command-group GUID and WM_COMMAND id, kept next to the IE command numbers above.
        /// </summary>
        System.Guid cmdGuid = new System.Guid("ED016940-BD5B-11CF-BA4E-00C04FD70816");
        public UInt32 WM_COMMAND = 0x111;
        //end IE功能
        //止画
        private bool isColorL = false;
        private bool MopenHtml = false;
        //换肤
        public C_Color _C_Color = null;
        public ArrayList _list = new ArrayList();
        public bool Mfangxiang = true;
        private int ci = 0;
        private int ci2 = 0;
        private int ci3 = 0;
        public bool IsDelete = false;
        //===================工具=======================
        public MainForm()
        {
            // InitializeComponent must run first so the designer controls exist before styles,
            // colours and icons are applied to them.
            InitializeComponent();
            // UserPaint, AllPaintingInWmPaint and DoubleBuffer together make the form paint into
            // an off-screen buffer in WM_PAINT only, which cuts flicker on this heavily skinned
            // form.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            // Reading Handle inside NoneBorder creates the window at this point, so CreateParams
            // below is applied here.
            NoneBorder();
            
            string HostName=Dns.GetHostName();
            string rValue;
            // "null" is the default returned when MichName is absent; both the absent case and a
            // different host name wipe the local folders and store the current name.
            rValue = C_RWReg.GetRegVal(@"Software\aIE", "MichName", "null");
            if(rValue!="null")
            {
                string ss = rValue;
                if (ss != HostName)
                {
                    deleteFolder();
                    C_RWReg.SetRegVal(@"Software\aIE", "MichName",HostName);
                }
            }
            else
            {
                deleteFolder();
                C_RWReg.SetRegVal(@"Software\aIE", "MichName", HostName);
            }

            // Settings are read through ref parameters into this form's fields; FormColor must
            // then hold at least six characters after '#' is removed, because fixed Substring
            // calls follow.
            this.LostFocus+=new EventHandler(MainForm_LostFocus);
            //读取设置
            Options.init(ref DefaultWeb, ref OpenStartPage, ref IE_MainPage, ref newAndFocus, ref newAndLast, ref FormColor, ref bitmapnum);
            // Example: "#336699" becomes "336699"; the pairs "33", "66" and "99" are converted and
            // used as red, green and blue.
            FormColor = FormColor.Replace("#", "");
            int cint0 = int.Parse(Int_10_to_16_And_16_0.GetJinZiShu(FormColor.Substring(0, 2), 10));
            int cint1 = int.Parse(Int_10_to_16_And_16_0.GetJinZiShu(FormColor.Substring(2, 2), 10));
            int cint2 = int.Parse(Int_10_to_16_And_16_0.GetJinZiShu(FormColor.Substring(4, 2), 10));
            this.BackColor = System.Drawing.Color.FromArgb(cint0, cint1, cint2);


            //窗体
            this.MinimumSize = new System.Drawing.Size(348, 475);
            this.Text = Mtitle;

            //icon
            this.pictureBox_Main_Ico.Image = Properties.Resources.default_ico.ToBitmap();
            // The same default icon appears both in the address bar and on the status bar picture;
            // double-clicking the status bar copy has its own handler.
            this.pictureBox_Main_Ico_B.BackgroundImage = Properties.Resources.default_ico.ToBitmap();
            pictureBox_Main_Ico_B.DoubleClick += new EventHandler(pictureBox_Main_Ico_B_DoubleClick);
        }
        /// <summary>
        /// Each folder is removed in its own try block, so a failure on one (for example a folder
        /// that does not exist) still lets the others be deleted.
        /// </summary>
        private void deleteFolder()
        {
            try
            {
                deleteFolder2(Application.StartupPath+"/Web");
            }catch(Exception ee){}

            try
            {
                deleteFolder2(Application.StartupPath + "/downinfo");
            }
            catch (Exception ee) { }

            try
            {
                deleteFolder2(Application.StartupPath + "/userSet");
            }
            catch (Exception ee) { }
            
            try
            {
                deleteFolder2(Application.StartupPath+"/Music");
            } catch (Exception ee) { }
             
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            //桌面端图片
            this.tab_Menu.Items[0].Image = getImage(Properties.Resources.tab_ico, 39, 0, 16, 16);
            // Tab menu and go menu icons are all taken from the tab_ico resource at different x
            // offsets with a 16x16 size.
            this.tab_Menu.Items[1].Image = getImage(Properties.Resources.tab_ico, 0, 0, 16, 16);
            this.tab_Menu.Items[2].Image = getImage(Properties.Resources.tab_ico, 19, 0, 16, 16);
            this.tab_Menu.Items[5].Image = getImage(Properties.Resources.tab_ico, 60, 0, 16, 16);

            this.go_mune.Items[0].Image = getImage(Properties.Resources.tab_ico, 60, 0, 16, 16);
            this.tab_Menu.Items[10].Image = getImage(Properties.Resources.tab_ico, 81, 0, 16, 16);


            //进度条
            progressBar_web = new C_progressBar(this);
            // Anchored bottom-right so the bar follows the status area when the form is resized.
            this.progressBar_web.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.progressBar_web.Location = new System.Drawing.Point(455, 476);
            this.progressBar_web.Name = "progressBar_web";
            this.progressBar_web.Size = new System.Drawing.Size(100, 14);
            this.progressBar_web.TabIndex = 14;
            this.Controls.Add(this.progressBar_web);
            // The numbers above are designer units (6x12 font): the bar keeps the 100x14 its fill
            // is drawn for, centred where the designer's scaled controls put it, then raised above
            // the status bar picture pictureBox8.
            this.progressBar_web.Location = new Point((int)(505 * this.CurrentAutoScaleDimensions.Width / 6F) - 50, (int)(483 * this.CurrentAutoScaleDimensions.Height / 12F) - 7);
            this.progressBar_web.BringToFront();

            //背景色集合
            this._Bitmap = new Bitmap[] { this.getImage(Properties.Resources.C_bj, 0, 37, 19, 27), Properties.Resources.BJ1, Properties.Resources.BJ2, Properties.Resources.BJ3, Properties.Resources.BJ4, Properties.Resources.BJ5, Properties.Resources.BJ6, Properties.Resources.BJ7, Properties.Resources.BJ8, Properties.Resources.BJ9, Properties.Resources.BJ10, Properties.Resources.BJ11, Properties.Resources.BJ12 };
            //设置背景
            try
            {
                // Index 0 is the slice of C_bj and indices 1 to 12 are BJ1 to BJ12, so "3" selects
                // BJ3. A value of 6 leaves the background unchanged, and bad text or an index
                // above 12 is caught, which also keeps the default.
                if (Int32.Parse(bitmapnum) != 6)
                    this.BackgroundImage = _Bitmap[Int32.Parse(bitmapnum)];
            }
            catch (Exception ffff) { }

            //IE版本
            RegistryKey aa = Registry.LocalMachine;
            // The Version value of HKLM\SOFTWARE\Microsoft\Internet Explorer is read here without
            // a try block, so the key and the value must both exist.
            RegistryKey bb = aa.OpenSubKey("SOFTWARE"); ;
            RegistryKey cc = bb.OpenSubKey("Microsoft\\Internet Explorer"); ;
            IE_Version = cc.GetValue("Version").ToString();
            cc.Close();
            bb.Close();

           


            // The tab manager must exist before the start page code below calls createWebBrowser
            // on it.
            CC_WebBrowser = new C_WebBrowser(this);

            //默认选中首页
            this.web_list.AccessibleDescription = "0";


            //下载列表
            this.C_list.Width = this.pictureBox6.Width;
            // Acts as the URL drop-down: it sits right under the address bar picture pictureBox6,
            // spans the same width and stays hidden until shown. The URL box Leave/LostFocus
            // handlers and form mouse-down hide it again.
            this.C_list.Height = 308;
            this.C_list.Top = this.pictureBox6.Height + this.pictureBox6.Top;
            this.C_list.Left = this.pictureBox6.Left;
            this.C_list.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.C_list.BackColor = System.Drawing.Color.White;
            this.C_list.BorderStyle = BorderStyle.FixedSingle;
            this.C_list.Visible = false;
            this.C_list.AutoScroll = true;
            this.Controls.Add(this.C_list);


            //标题字
            this.web_title.BackColor = System.Drawing.Color.Transparent;
            // With a Transparent back colour, a WinForms control paints its parent's background.
            // These title controls are reparented onto title_bjj so the title image shows through
            // them instead of the form.
            this.web_title.Parent = this.title_bjj;

            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Parent = this.title_bjj;

            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;

            this.C_min.BackColor = System.Drawing.Color.Transparent;
            this.C_min.Parent = this.title_bjj;
            this.C_max.BackColor = System.Drawing.Color.Transparent;
            this.C_max.Parent = this.title_bjj;
            this.C_close.BackColor = System.Drawing.Color.Transparent;
            this.C_close.Parent = this.title_bjj;

            this.Music_text.BackColor = System.Drawing.Color.Transparent;
            this.Music_text.Parent = this.title_bjj;

            //最大化 
            this.pictureBox10.BackgroundImage = getImage(Properties.Resources.CommonBG, 28, 0, 14, 14);
            // The Tag holds the always-on-top state: "s" means off and "t" means on. The click and
            // hover handlers below read and flip it.
            this.pictureBox10.Tag = "s";
            this.pictureBox10.MouseEnter += new EventHandler(pictureBox10_MouseEnter);
            this.pictureBox10.MouseLeave += new EventHandler(pictureBox10_MouseLeave);
            this.pictureBox10.Click += new EventHandler(pictureBox10_Click);

            this.pictureBox6.BackgroundImage = getImage(Properties.Resources.url_bj2, 29, 1, 89, 27);
            this.pictureBox_fav.Image = getImage(Properties.Resources.url_bj2, 1, 1, 28, 27);
            this.pictureBox_go.Image = getImage(Properties.Resources.url_bj2, 118, 1, 28, 27);

            this.pictureBox_Main_Ico_B.Parent = this.pictureBox8;
            pictureBox_Main_Ico_B.Left = 2;
            pictureBox_Main_Ico_B.Top = 6;
            stat.Parent = this.pictureBox8;
            stat.Left = 20;
            stat.Top = 8;

            //url
            this.pictureBox_Main_Ico.BackColor = System.Drawing.ColorTranslator.FromHtml("#FAFDF3");
            // All three parts of the address bar share one background colour so they look like a
            // single field.
            this.TextBox_url.BackColor = System.Drawing.ColorTranslator.FromHtml("#FAFDF3");
            this.pictureBox3.BackColor = System.Drawing.ColorTranslator.FromHtml("#FAFDF3");

            this.pictureBox9.BackgroundImage = getImage(Properties.Resources.F, 17, 0, 16, 16);
            this.pictureBox7.Left += 22;
            this.pictureBox9.Left += 20;
            绑定邮箱ToolStripMenuItem.Visible = false;

            //开标签
            if (newAndFocus)
                this.openStyle.Image = Properties.Resources.openAndFocus;
            else
                this.openStyle.Image = Properties.Resources.openAndBlur;
            // Clicking the icon flips newAndFocus and saves it; the image set here matches the
            // loaded value.
            openStyle.Click += new EventHandler(openStyle_Click);

            openHtml();
            openOneExe();

            Rectangle _screen = SystemInformation.WorkingArea;
            // Example: a 1920x1040 work area at (0,0) gives a 1536x832 window at (192,104). Work
            // areas 800 pixels wide or less use 90 percent with 5 percent margins. Offsets add the
            // work area origin so the window lands on the right screen region.
            if (_screen.Width > 800)
            {
                this.Width = System.Convert.ToInt32(_screen.Width * 0.8);
                this.Height = System.Convert.ToInt32(_screen.Height * 0.8);
                this.Left = System.Convert.ToInt32(_screen.Width * 0.1) + _screen.X;
                this.Top = System.Convert.ToInt32(_screen.Height * 0.1) + _screen.Y;
            }
            else
            {
                this.Width = System.Convert.ToInt32(_screen.Width * 0.9);
                this.Height = System.Convert.ToInt32(_screen.Height * 0.9);
                this.Left = System.Convert.ToInt32(_screen.Width * 0.05) + _screen.X;
                this.Top = System.Convert.ToInt32(_screen.Height * 0.05) + _screen.Y;
            }

            // The URL history file is created or trimmed before the history list is read.
            UrlList_load();

            getHistoryUrlList();

            this.C_list.BringToFront();

            StartPageDate.checkFolderAndFile();

            // This is checked after openHtml and openOneExe have run; when MopenHtml is true, no
            // first tab is created here.
            if (!MopenHtml)
            {
                if (OpenStartPage)
                {

                    // With a start page, a blank tab opens first and the 800 ms timer later loads
                    // MainPage into it. Without one, the saved home page, or about:blank when it
                    // is empty, loads at once.
                    CC_WebBrowser.createWebBrowser("about:blank", true, true);

                    Timer _Start_Time = new Timer();
                    _Start_Time.Interval = 800;
                    _Start_Time.Tick += new EventHandler(Start_Time_Tick);
                    _Start_Time.Start();

                }
                else
                {
                    _first = false;
                    if (string.IsNullOrEmpty(IE_MainPage) || IE_MainPage == "about:blank")
                    {
                        IE_MainPage = "about:blank";
                        aboutB();
                    }
                    TextBox_url.Text = IE_MainPage;
                    CC_WebBrowser.createWebBrowser(IE_MainPage, true, true);
                }

            }

            // Attached only after the first tab exists, since the handler calls checkC_PanelWidth
            // on the tab manager.
            this.SizeChanged += new EventHandler(MainForm_SizeChanged);
            TextBox_url.LostFocus += new EventHandler(TextBox_url_LostFocus);
            TextBox_url.GotFocus += new EventHandler(TextBox_url_GotFocus);


            //go
            PictureBox pp = new PictureBox();
            // A 7x7 arrow laid over the go button at (1,20); its hover images swap between two
            // slices of music_pic, and a left press opens go_mune.
            pp.Width = 7;
            pp.Height = 7;
            pp.BackColor = System.Drawing.Color.Transparent;
            pp.Image = getImage(Properties.Resources.music_pic, 205, 66, 7, 7);
            pp.Left = 1;
            pp.Top = 20;
            pp.MouseEnter += new EventHandler(pictureBox_go_G_MouseEnter);
            pp.MouseLeave += new EventHandler(pictureBox_go_G_MouseLeave);
            pictureBox_go.Controls.Add(pp);
            pp.MouseDown += new MouseEventHandler(pictureBox_go_G_MouseDown);






            // Startup work is staggered over three one-shot timers, at 300 ms, 3 s and 10 s. Each
            // tick handler stops and disposes its own timer, so each runs once.
            Timer _Timer = new Timer();
            _Timer.Interval = 300;
            _Timer.Tick += new EventHandler(_TT_Tick);
            _Timer.Start();

            Timer _Timer2 = new Timer();
            _Timer2.Interval = 3000;
            _Timer2.Tick += new EventHandler(_TT2_Tick);
            _Timer2.Start();

            //检测消息
            Timer _Timer3 = new Timer();
            
            _Timer3.Interval = 10000;
            _Timer3.Tick+=new EventHandler(_TT3_Tick);
            _Timer3.Start();


            //事件

            this.MouseWheel += new MouseEventHandler(MainForm_MouseWheel);

            aboutB2();
        }
        /// <summary>
        /// First one-shot tick. It creates the tab drag marker and the MyQ panel, so these exist
        /// only after this tick has run. It also hooks status text and progress, then sets the
        /// input method.
        /// </summary>
        void _TT_Tick(Object sender, EventArgs e)
        {
            Timer _Timer = (Timer)sender;
            W_back_W_forw();
            checkShutDownAndClock();

            //拖动标签
            moveBiaoQian = new System.Windows.Forms.Panel();
            // An 8x24 marker hidden behind the other controls; it is used while dragging tabs.
            moveBiaoQian.Width = 8;
            moveBiaoQian.Height = 24;
            moveBiaoQian.BackgroundImage = Properties.Resources.tab_drag;
            moveBiaoQian.BackColor = Color.Transparent;
            moveBiaoQian.Visible = false;
            moveBiaoQian.SendToBack();
            this.Controls.Add(moveBiaoQian);

            CC_MyQ = new MyQ(this);
            CC_MyQ.Visible = false;
            CC_MyQ.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // Placed 21 pixels from the right and 30 from the bottom, and anchored there so the
            // gap stays when the form resizes.
            CC_MyQ.Left = this.Width - CC_MyQ.Width - 21;
            CC_MyQ.Top = this.Height - CC_MyQ.Height - 30;
            this.Controls.Add(CC_MyQ);

            GetstatusText();
            GetProgBarLen();

            try
            {
                GEci.ForeColor = System.Drawing.ColorTranslator.FromHtml("#4D4D4D");
            }
            catch (Exception ee) { }
            //检测输入法
            Globe_Cls.SetIme(this);

            // Disposing inside its own Tick makes this a one-time callback.
            _Timer.Stop();
            _Timer.Dispose();
        }
        /// <summary>
        /// Runs once, 3 seconds after Load, to build the music panel.
        /// </summary>
        void _TT2_Tick(Object sender, EventArgs e)
        {
            MusicClass();
            Timer _Timer2 = (Timer)sender;
            _Timer2.Stop();
            _Timer2.Dispose();

            
        }
        /// <summary>
        /// Runs once, 10 seconds after Load: creates the News object and then tries to start the
        /// upgrade program.
        /// </summary>
        void _TT3_Tick(Object sender, EventArgs e)
        {
            C_News = new News(this);
            _update();

            Timer _Timer3 = (Timer)sender;
            _Timer3.Stop();
            _Timer3.Dispose();

        }
        void pictureBox_go_G_MouseDown(Object sender, MouseEventArgs e)
        {
            // Opens the go menu just below the small arrow, aligned with its left edge.
            if (e.Button == MouseButtons.Left)
            {
                go_mune.Show((PictureBox)sender, 0, ((PictureBox)sender).Height);
            }

        }
        void pictureBox_go_G_MouseLeave(Object sender, EventArgs e)
        {
            PictureBox p = (PictureBox)sender;
            p.Image = getImage(Properties.Resources.music_pic, 205, 66, 7, 7);
        }
        void pictureBox_go_G_MouseEnter(Object sender, EventArgs e)
        {
            PictureBox p = (PictureBox)sender;
            p.Image = getImage(Properties.Resources.music_pic, 215, 66, 7, 7);
        }
        //最大化
        void pictureBox10_Click(Object sender, EventArgs e)
        {
            // On a click the pointer is still over the button, so the hover image of the new state
            // is set. Going from "s" gives offset 14 (hover in state "t"); going from "t" gives
            // offset 42 (hover in state "s").
            PictureBox p = (PictureBox)sender;

            String tag = p.Tag.ToString();
            if (tag == "s")
            {
                tag = "t";
                p.BackgroundImage = getImage(Properties.Resources.CommonBG, 14, 0, 14, 14);
                this.TopMost = true;
            }
            else
            {
                tag = "s";
                p.BackgroundImage = getImage(Properties.Resources.CommonBG, 42, 0, 14, 14);
                this.TopMost = false;
            }
            p.Tag = tag;
        }
        void pictureBox10_MouseLeave(Object sender, EventArgs e)
        {
            PictureBox p = (PictureBox)sender;

            // Resting images are offset 28 in state "s" and offset 0 in state "t"; MouseEnter uses
            // 42 and 14 for the same states.
            String tag = p.Tag.ToString();
            if (tag == "s")
            {
                p.BackgroundImage = getImage(Properties.Resources.CommonBG, 28, 0, 14, 14);
            }
            else
            {
                p.BackgroundImage = getImage(Properties.Resources.CommonBG, 0, 0, 14, 14);
            }

        }
        void pictureBox10_MouseEnter(Object sender, EventArgs e)
        {
            PictureBox p = (PictureBox)sender;

            String tag = p.Tag.ToString();
            if (tag == "s")
            {
                p.BackgroundImage = getImage(Properties.Resources.CommonBG, 42, 0, 14, 14);
            }
            else
            {
                p.BackgroundImage = getImage(Properties.Resources.CommonBG, 14, 0, 14, 14);
            }

        }
        private void _update()
        {
            // Example: "c:\windows\system32" is lowercased, loses "system32" and becomes
            // "c:\windows\microsoft.net\framework\v2.0.50727". The upgrader starts only when this
            // folder exists.
            string sdd2 = Environment.GetFolderPath(Environment.SpecialFolder.System).ToLower();
            sdd2 = sdd2.Replace("system32", "") + "Microsoft.NET\\Framework\\v2.0.50727";
            if (Directory.Exists(sdd2))
            {
                string pName = "aIE_Upgrade.exe";
                // Each running process name is compared with pName without regard to case; a match
                // returns without starting anything.
                Process[] p = Process.GetProcesses();
                foreach (Process pp in p)
                {
                    if (pName.ToLower() == pp.ProcessName.ToLower())
                    {
                        return;
                    }
                }
                Process _pp = new Process();
                _pp.StartInfo.FileName = Application.StartupPath + "\\"+pName;
                try
                {
                    // A missing or blocked upgrader executable is ignored.
                    _pp.Start();
                }
                catch (Exception ee)
                { }

            }


        }
        void MainForm_SizeChanged(Object sender, EventArgs e)
        {
            // Tab widths are recalculated on every size change.
            CC_WebBrowser.checkC_PanelWidth();
        }
        void Start_Time_Tick(Object sender, EventArgs e)
        {
            TextBox_url.Text = MainPage;
            // Fills the address bar and loads the start page into the blank tab created in Load,
            // 800 ms earlier.
            this.WindowState = FormWindowState.Normal;
            CC_WebBrowser.now_webbrowser_load(MainPage);
            Timer _Start_Time = (Timer)sender;
            _Start_Time.Stop();
            _Start_Time.Dispose();
            _first = false;
        }
        void TextBox_url_GotFocus(Object sender, EventArgs e)
        {
            MnewS = false;
        }
        void TextBox_url_LostFocus(Object sender, EventArgs e)
        {
            // Closing the drop-down and giving focus back to the current tab's browser keeps
            // keyboard input going to the page.
            C_list.Visible = false;
            ((WebBrowser)CC_WebBrowser.C_ArrayList[CC_WebBrowser.Now_num]).Focus();
        }
        public void UrlList_load()
        {
            // The folder and an empty <Lists> root are created on first run, and the history is
            // not trimmed on that run.
            if (!Directory.Exists(UrlFolder))
            {
                Directory.CreateDirectory(UrlFolder);
            }
            if (!File.Exists(UrlList))
            {
                XmlTextWriter wptextin = new XmlTextWriter(UrlList, System.Text.Encoding.UTF8);
                wptextin.Formatting = Formatting.Indented;
                wptextin.WriteStartDocument();
                wptextin.WriteStartElement("Lists");
                wptextin.WriteEndElement();
                wptextin.WriteEndDocument();
                wptextin.Flush();
                wptextin.Close();
            }
            else
            {
                XmlDocument _xmlDocument = new XmlDocument();
                _xmlDocument.Load(UrlList);
                XmlNode ckmenuNode = _xmlDocument.SelectSingleNode("Lists");

                // Above 300 entries, the first children in document order are removed until only
                // 100 remain. Example: 350 entries loses 250. Exactly 300 is left unchanged.
                if (ckmenuNode.ChildNodes.Count > 300)
                {
                    int cc = ckmenuNode.ChildNodes.Count;
                    
                    for (int i = 0; i < cc - 100; i++)
                    {
                        XmlNode xxx = ckmenuNode.ChildNodes[0];
                        ckmenuNode.RemoveChild(xxx);
                    }
                    _xmlDocument.Save(UrlList);

                }

            }

        }
        //music
        private void MusicClass()
        {
            // A new playlist file gets a <Lists> root with a single "des" element carrying the
            // playlist description.
            if (!Directory.Exists(MusicFolder))
            {
                Directory.CreateDirectory(MusicFolder);
            }
            if (!File.Exists(MusicList))
            {
                XmlTextWriter wptextin = new XmlTextWriter(MusicList, System.Text.Encoding.UTF8);
                wptextin.Formatting = Formatting.Indented;
                wptextin.WriteStartDocument();
                wptextin.WriteStartElement("Lists");
                    wptextin.WriteStartElement("des");
                    wptextin.WriteAttributeString("descrition", "播放列表");
                    wptextin.WriteEndElement();

                wptextin.WriteEndElement();
                wptextin.WriteEndDocument();
                wptextin.Flush();
                wptextin.Close();
            }

            //music
            CC_Music = new C_Music(this);
            // The panel starts fully above the top edge at -Height. title_bjj is then brought to
            // the front, so the panel slides out from under the title bar.
            Mus_TOP = -1 * CC_Music.Height;
            CC_Music.Left = this.Width - CC_Music.Width - 2;
            CC_Music.Top = Mus_TOP;
            CC_Music.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.Controls.Add(CC_Music);
            CC_Music.BringToFront();
            // autoStart is turned off so the player does not start playing by itself.
            CC_Music.M_AxWMP.settings.autoStart = false;
            this.title_bjj.BringToFront();
            Timer _Timer3 = new Timer();
            _Timer3.Interval = 50;
            _Timer3.Tick += new EventHandler(_Timer33_Tick);
            _Timer3.Start();

            dongtaiMusicTile();

        }
        void _Timer33_Tick(Object sender, EventArgs e)
        {
            // Moves 4 pixels every 50 ms until Top reaches 24. Example: a panel 100 pixels high
            // starts at -100 and needs 31 ticks, about 1.5 seconds.
            Mus_TOP += 4;
            CC_Music.Top = Mus_TOP;
            if (CC_Music.Top >= 24)
            {
                Timer _Timer3 = (Timer)sender;
                _Timer3.Stop();
                _Timer3.Dispose();
                qingkongZiyuan();

                // Made transparent only once it has stopped moving.
                CC_Music.BackColor = Color.Transparent;
            }
        }

        void openStyle_Click(Object sender, EventArgs e)
        {
            // The change is saved at once with all the other options, since setIt writes the whole
            // set.
            newAndFocus = !newAndFocus;
            if (newAndFocus)
                openStyle.Image = Properties.Resources.openAndFocus;
            else
                openStyle.Image = Properties.Resources.openAndBlur;

            Options.setIt(DefaultWeb, OpenStartPage, IE_MainPage, newAndFocus, newAndLast, FormColor, bitmapnum);
        }
        void MainForm_MouseWheel(Object sender, MouseEventArgs e)
        {
            try
            {
                // The pointer in this form's client coordinates: under Mono the event carries
                // coordinates relative to the control under the pointer.
                Point _Point = this.PointToClient(Control.MousePosition);
                // Regions are tested in order: the music list, then the whole music panel, then
                // the 24-pixel tab row, and finally the page. The first match wins, and any
                // exception in the handler is swallowed.
                int tY = _Point.Y;
                int tX = _Point.X;
                if (tX >= CC_Music.M_List.Left && tX <= CC_Music.M_List.Left + CC_Music.M_List.Width && tY >= CC_Music.M_List.Top && tY <= CC_Music.M_List.Top + CC_Music.M_List.Height && CC_Music.M_List.Visible == true)
                {
                    // Wheel up gives a positive Delta, so negating it scrolls the list up. The
                    // value is held at 0 or more.
                    int tValue = CC_Music.M_P.VerticalScroll.Value + e.Delta * -1; ;
                    if (tValue < 0)
                    {
                        tValue = 0;
                    }
                    CC_Music.M_P.VerticalScroll.Value = tValue;
                }
                else if (tX >= CC_Music.Left && tX <= CC_Music.Left + CC_Music.Width && tY >= CC_Music.Top && tY <= CC_Music.Top + CC_Music.Height)
                {
                    if (e.Delta > 0)
                    {
                        // Each notch changes the volume bar by 10 pixels, held between 0 and the
                        // width of the background bar. The volume is that width as a percentage: a
                        // 45-pixel bar on a 90-pixel track gives 50.
                        CC_Music.M_musicSoundProgress.Width += 10;
                    }
                    else
                    {
                        CC_Music.M_musicSoundProgress.Width -= 10;
                    }

                    if (CC_Music.M_musicSoundProgress.Width < 0)
                    {
                        CC_Music.M_musicSoundProgress.Width = 0;
                    }
                    else if (CC_Music.M_musicSoundProgress.Width > CC_Music.M_musicSoundProgress_b.Width)
                    {
                        CC_Music.M_musicSoundProgress.Width = CC_Music.M_musicSoundProgress_b.Width;
                    }
                    int bi = Convert.ToInt32(Convert.ToDecimal(CC_Music.M_musicSoundProgress.Width) / Convert.ToDecimal((CC_Music.M_musicSoundProgress_b.Width)) * 100);
                    CC_Music.M_AxWMP.settings.volume = bi;
                    // The volume knob is kept centred on the end of the filled part, 5 pixels to
                    // its left.
                    CC_Music.M_musicSoundBar.Left = CC_Music.M_musicSoundProgress.Width + CC_Music.M_musicSoundProgress.Left - 5;
                }
                else if (tY >= web_list.Top && tY <= web_list.Top + 24)
                {
                    // Wheel down scrolls the tab strip right and wheel up scrolls it left, one tab
                    // per notch.
                    if (e.Delta < 0)
                    {
                        pictureBox_right_Click(sender, e);
                    }
                    else
                    {
                        pictureBox_left_Click(sender, e);
                    }
                }
                else
                {
                    WebBrowser _WebBrowser = (WebBrowser)CC_WebBrowser.C_ArrayList[CC_WebBrowser.Now_num];
                    // Anywhere else, focus moves to the current page body so the browser handles
                    // the wheel.
                    _WebBrowser.Document.Body.Focus();
                }
            }
            catch { }
        }
        //右窗口
        public void pictureBox_right_Click(Object sender, EventArgs e)
        {
            // All tabs are treated as the width of Controls[0] plus a 1-pixel gap, so at least one
            // tab must exist. Example: 10 tabs 120 wide give a 121 step and 1210 in total. In an
            // 800-wide strip the furthest scroll is 410, so 350 moves to 410 rather than 471.
            int newLoation, _HorizontalScroll_Value;
            if ((this.web_list.Controls[0].Width + 1) * this.web_list.Controls.Count > this.web_list.Width)
            {
                _HorizontalScroll_Value = web_list.HorizontalScroll.Value;
                newLoation = _HorizontalScroll_Value + (this.web_list.Controls[0].Width + 1);
                if (newLoation > (this.web_list.Controls[0].Width + 1) * this.web_list.Controls.Count - this.web_list.Width)
                {
                    newLoation = (this.web_list.Controls[0].Width + 1) * this.web_list.Controls.Count - this.web_list.Width;
                }
                this.web_list.AutoScrollPosition = (new Point(newLoation, 0));
            }
            else
            {
                newLoation = 0;
                this.web_list.AutoScrollPosition = (new Point(newLoation, 0));
            }
        }
        //左窗口
        public void pictureBox_left_Click(Object sender, EventArgs e)
        {
            // Steps one tab back and stops at 0. When all tabs fit, the position resets to 0.
            int newLoation, _HorizontalScroll_Value;
            if ((this.web_list.Controls[0].Width + 1) * this.web_list.Controls.Count > this.web_list.Width)
            {
                _HorizontalScroll_Value = web_list.HorizontalScroll.Value;
                newLoation = _HorizontalScroll_Value - (this.web_list.Controls[0].Width + 1);
                if (newLoation < 0)
                    newLoation = 0;
                this.web_list.AutoScrollPosition = new Point(newLoation, 0);
            }
            else
            {
                newLoation = 0;
                this.web_list.AutoScrollPosition = new Point(newLoation, 0);
            }
        }
        private void TextBox_url_MouseClick(Object sender, MouseEventArgs e)
        {
            // Only the first left click after entering the box selects everything; later clicks
            // place the caret normally.
            if (e.Button == MouseButtons.Left)
            {
                if (focus == true)
                {
                    TextBox_url.SelectAll();
                    focus = !focus;
                }
                
            }
        }
        /// <summary>
        /// Resets the select-all flag, restores the list arrow image and hides the drop-down before
        /// giving focus back to the browser.
        /// </summary>
        private void TextBox_url_Leave(Object sender, EventArgs e)
        {
            focus = true;
            this.pictureBox3.Image = Properties.Resources.list;
            C_list.Visible = false;
            ((WebBrowser)CC_WebBrowser.C_ArrayList[CC_WebBrowser.Now_num]).Focus();
        }
        private void MainForm_TextChanged(Object sender, EventArgs e)
        {
            this.web_title.Text = this.Text;
            
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Hotkey id 103 starts cutpm.exe; the name has no folder, so it is resolved by
                // Process.Start's usual search. Other hotkey ids fall through to the default
                // handling below.
                case 0x312://WM_HOTKEY
                    int parm = m.WParam.ToInt32();
                    switch (parm)
                    {
                        case 103:
                            {
                                Process.Start("cutpm.exe");
                                break;
                            }
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            if (m.Msg == WM_MOUSEWHEEL && m.Msg == WM_ERASEBKGND)
            {
            }
            else
            {
                base.WndProc(ref m);
                // The low and high words of lParam are read as X and Y. For WM_NCHITTEST these are
                // screen coordinates, which is why the test below compares them with Left and Top.
                vPoint = new Point((int)m.LParam.ToInt64() & 0xFFFF, (int)m.LParam.ToInt64() >> 16 & 0xFFFF);
                switch (m.Msg)
                {
                    // Runs after base.WndProc, so the default hit-test result stays unless
                    // overridden. A point in the bottom-right 20x22 corner of a non-maximised
                    // window reports HTBOTTOMRIGHT, which lets Windows resize the form from that
                    // corner.
                    case WM_NCHITTEST:
                        if (vPoint.X >= this.Left + this.Width - 20 && vPoint.Y >= this.Top + this.Height - 22)
                        {
                            if (this.C_max.AccessibleDescription != "max")
                            {
                                m.Result = (IntPtr)HTBOTTOMRIGHT;
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Any press on the form first closes the URL drop-down.
        /// </summary>
        private void mainForm_MouseDown(Object sender, MouseEventArgs e)
        {
            C_list.Visible = false;
            this.pictureBox3.Image = Properties.Resources.list;

            if (this.WindowState == FormWindowState.Normal)
            {
                // Dragging is allowed only when the custom maximise button is not marked "max".
                // ReleaseCapture followed by WM_SYSCOMMAND 0xF012 hands the drag to Windows' own
                // window-move loop.
                if (this.C_max.AccessibleDescription == null || this.C_max.AccessibleDescription == "min")
                {
                    ReleaseCapture();
                    SendMessage(this.Handle, WM_SYSCOMMAND, 0xF012, 0);

                }
            }
        }
        private void NoneBorder()
        {
            // -16 selects the window style; the current style is read and the menu and minimise
            // bits are ORed in, so the existing bits are kept.
            int oldint = GetWindowLong(new HandleRef(this, this.Handle), -16);
            SetWindowLong(new HandleRef(this, this.Handle), -16, oldint | WS_SYSMENU | WS_MINIMIZEBOX);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // These bits are added to the style the window is created with; NoneBorder later
                // ORs more bits into the live style.
                cp.Style |= 0x000C0000;
                return cp;
            }
        }
        private void TextBox_url_KeyPress(Object sender, KeyPressEventArgs e)
        {
            MnewS = false;
            // Only Enter acts. Any other key just clears MnewS.
            if (e.KeyChar == '\r')
            {
                String uu = TextBox_url.Text.ToString().Trim();
                // Addresses that checkWebUrlIsMusci accepts are handled there and never reach the
                // browser.
                if (checkWebUrlIsMusci(uu))
                {
                    return;
                }

                // "start:page" in any case is mapped to the res.dll start page before loading into
                // the current tab.
                if (uu.ToLower() == "start:page")
                {
                    uu = MainPage;
                }


                CC_WebBrowser.now_webbrowser_load(uu);

                ((WebBrowser)CC_WebBrowser.C_ArrayList[CC_WebBrowser.Now_num]).Focus();
            }
        }
    }
}
