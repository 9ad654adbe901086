/*
 * Manages a set of tabbed WebBrowser controls hosted on MainForm. C_ArrayList holds the browsers
 * and C_ArrayList_Url their URLs as parallel lists, Now_num is the active index, and each tab
 * header is a C_Panel in C_MainForm.web_list named "CC_P" plus that same index. createWebBrowser
 * builds a browser, records it in both lists and calls draw to add its header; the delete methods
 * remove entries and renumber headers, and DingWeiNowWebList switches the active tab. Mouse
 * handlers on the headers activate a tab, close it on a double press, reorder it by dragging, or
 * move it out to a separate window. Browser events refresh the address, the progress, a favicon
 * cache filled on a background thread and an XML URL list. Many methods index web_list.Controls
 * directly and assume Controls[k] is the header named CC_Pk, and they keep the strip's horizontal
 * offset as text in web_list.AccessibleDescription.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;
using SHDocVw;
using System.Xml;
using System.Text.RegularExpressions;
using System.Net;


namespace aIE
{
    public partial class C_WebBrowser
    {
        /// <summary>
        /// Pattern for a doctype declaration, matched lazily up to the first '&gt;'; checkBorder
        /// builds a case-insensitive Regex from it.
        /// </summary>
        public String W3C_String = "<!doctype (.)+?>";
        /// <summary>
        /// Form that owns the header strip (web_list), the browser host area (webb), the address
        /// box and the shared settings; nearly every method reads or writes it.
        /// </summary>
        private MainForm C_MainForm = null;
        /// <summary>
        /// Browsers in tab order. Index i here, index i in C_ArrayList_Url and the header CC_Pi all
        /// describe the same tab, so every insert, remove or move has to change both lists
        /// together.
        /// </summary>
        public ArrayList C_ArrayList = new ArrayList();
        public ArrayList C_ArrayList_Url = new ArrayList();
        /// <summary>
        /// Index of the active tab; it is -1 only before the first tab exists, which
        /// createWebBrowser detects so that it can force the first tab into focus.
        /// </summary>
        public int Now_num = -1;
        /// <summary>
        /// URLs of pages closed by the delete methods, in closing order; about:blank and bundled
        /// res.dll pages are not added.
        /// </summary>
        public ArrayList CloseWebbrowser = new ArrayList();
        /// <summary>
        /// Used with _DoSF to debounce header layout; true while a width recalculation is pending.
        /// </summary>
        private Boolean IsDoSF = false;
        /// <summary>
        /// One-shot 500 ms timer started by checkC_PanelWidth; its tick runs checkC_PanelWidth2
        /// once.
        /// </summary>
        private System.Windows.Forms.Timer _DoSF = new System.Windows.Forms.Timer();
        /// <summary>
        /// Only configures the debounce timer, which stays stopped until checkC_PanelWidth starts
        /// it; no tab exists yet, so Now_num stays -1.
        /// </summary>
        public C_WebBrowser(MainForm _MainForm)
        {
            this.C_MainForm = _MainForm;
            _DoSF.Interval = 500;
            _DoSF.Tick += new EventHandler(_DoSF_Tick);
        }



        public void dealUrl(WebBrowser _WebBrowser, String url)
        {
            Regex regex = new Regex(@"(\d){1,3}\.(\d){1,3}\.(\d){1,3}\.(\d){1,3}");
            if (regex.IsMatch(url) || url.IndexOf("mail") >= 0 || url.IndexOf("https://") >= 0)
            {
                _WebBrowser.ScriptErrorsSuppressed = false;
            }
            else
            {
                _WebBrowser.ScriptErrorsSuppressed = true;
            }
        }
        /// <summary>
        /// 打开一个新网页
        /// </summary>
        /// <param name="url">网页地址</param>
        /// <param name="Focus">是否切换到新的网页选项卡</param>
        public void createWebBrowser(String url, Boolean Focus, Boolean addAtlast)
        {
            // These defaults (0, "", null, "") are exactly the values that send the longer
            // overload down its plain Navigate path.
            createWebBrowser(url, 0, "", null, "", Focus, addAtlast);
        }

        /// <summary>
        /// Creates one tab: it navigates a new browser, hosts it in a web_Panel inside
        /// C_MainForm.webb, records it in both lists and draws its header. When addAtlast is set or
        /// fewer than two tabs exist, the tab is appended; otherwise it goes right after the active
        /// tab. Example: tabs 0..3 with Now_num 1 and addAtlast false put the new tab at index 2,
        /// and Now_num moves to 2 only when Focus is set.
        /// </summary>
        public void createWebBrowser(String url, int Flags, String TargetFrameName, Object PostData, String Headers, Boolean Focus, Boolean addAtlast)
        {
            WebBrowser _WebBrowser = new WebBrowser();
            _WebBrowser.WebBrowserShortcutsEnabled = true;
            // Any non-default argument, as passed by CreatWeb_NewWindow, selects the overload that
            // sends post data and headers; PostData must then be null or a byte array for the cast
            // to succeed.
            if (Flags == 0 && TargetFrameName == "" && PostData == null && Headers == "")
            {
                _WebBrowser.Navigate(url);
            }
            else
            {
                _WebBrowser.Navigate(url, "", (byte[])PostData, Headers);
            }
            dealUrl(_WebBrowser, url);
            // From here on the code uses whatever getWebBrowser returns for this browser.
            _WebBrowser = getWebBrowser(_WebBrowser);
            _WebBrowser.Dock = DockStyle.Fill;


            web_Panel pl = new web_Panel();
            // When the version string starts with "6.0", the host panel is 4 pixels larger in each
            // dimension and placed at -2,-2, so 2 pixels fall outside on every side; for any other
            // version it fills the host area exactly.
            if (C_MainForm.IE_Version.IndexOf("6.0") == 0)
            {
                pl.Width = C_MainForm.webb.Width + 4;
                pl.Height = C_MainForm.webb.Height + 4;
                pl.Left = -2;
                pl.Top = -2;
            }
            else
            {
                pl.Width = C_MainForm.webb.Width;
                pl.Height = C_MainForm.webb.Height;
                pl.Left = 0;
                pl.Top = 0;
            }
            pl.Visible = true;
            // With all four anchors the panel keeps resizing with webb after this initial sizing.
            pl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pl.Controls.Add(_WebBrowser);
            C_MainForm.webb.Controls.Add(pl);


            // The append path is also taken for the first two tabs whatever addAtlast says, so the
            // insert path always has an active tab to insert after.
            if (addAtlast || C_ArrayList.Count < 2)
            {
                C_ArrayList.Add(_WebBrowser);
                C_ArrayList_Url.Add(url);
                if (Focus)
                {
                    // Appending with focus makes the new last entry active.
                    Now_num = C_ArrayList.Count - 1;
                }
            }
            else
            {
                // Inserting shifts every later tab's index up by one; draw renames their headers
                // to match.
                C_ArrayList.Insert(Now_num + 1, _WebBrowser);
                C_ArrayList_Url.Insert(Now_num + 1, url);
                if (Focus)
                {
                    Now_num++;
                }
            }
            // Now_num is still -1 only for the very first tab created without focus; it is forced
            // to 0 and drawn focused, so an active tab exists from the first creation onward.
            if (Now_num == -1)
            {
                Now_num = 0;
                draw(true, addAtlast);
            }
            else
                draw(Focus, addAtlast);
        }
        //今天决定画图
        public void draw(Boolean Focus, Boolean addAtlast)
        {
            // Adds the header for the tab that createWebBrowser has just recorded and, when Focus
            // is set, highlights it as active. A header's Left is its index times the header width
            // minus the scroll offset stored in web_list.AccessibleDescription.
            System.Windows.Forms.Panel l_a = C_MainForm.web_list;
            C_Panel CC_Panel;
            int i;

            // First header: it takes the first URL and the name CC_P0 and is shown active with its
            // close button.
            if (l_a.Controls.Count == 0 && C_ArrayList.Count != 0)
            {
                CC_Panel = new C_Panel(C_ArrayList_Url[0].ToString());
                CC_Panel.Left = 0;
                CC_Panel.Name = "CC_P0";
                CC_Panel = c_CC_Panel(CC_Panel);
                CC_Panel.BackgroundImage = aIE.Properties.Resources.tabBack2;
                CC_Panel._PictureBox_Close.Visible = true;
                C_MainForm.web_list.Controls.Add(CC_Panel);
            }
            else
            {
                // Append case: the new header goes after the existing ones with the next free
                // name. Example: 3 headers 179 wide and a stored offset of 100 give Left = 3 × 179
                // − 100 = 437.
                if (addAtlast || C_MainForm.web_list.Controls.Count - 1 == Now_num)
                {
                    CC_Panel = new C_Panel(C_ArrayList_Url[C_ArrayList.Count - 1].ToString());
                    int l_Left = int.Parse(C_MainForm.web_list.AccessibleDescription);
                    CC_Panel.Left = l_a.Controls.Count * l_a.Controls[0].Width - l_Left;
                    CC_Panel.Name = "CC_P" + (l_a.Controls.Count).ToString();
                    CC_Panel = c_CC_Panel(CC_Panel);
                    C_MainForm.web_list.Controls.Add(CC_Panel);
                }
                else
                {
                    // Middle insert: with Focus, createWebBrowser has already advanced Now_num to
                    // the new tab; without it, the new tab sits at Now_num + 1.
                    int l_i = Now_num;
                    if (!Focus)
                    {
                        l_i++;
                    }
                    CC_Panel = new C_Panel(C_ArrayList_Url[l_i].ToString());
                    int l_Left = int.Parse(C_MainForm.web_list.AccessibleDescription);
                    CC_Panel.Left = l_i * l_a.Controls[0].Width - l_Left;
                    CC_Panel.Name = "CC_P" + l_i;
                    CC_Panel = c_CC_Panel(CC_Panel);

                    // Makes room by renaming every header numbered at or above the new index one
                    // higher and moving it one width right, so names stay unique and equal to tab
                    // indexes.
                    for (i = 0; i < C_MainForm.web_list.Controls.Count; i++)
                    {
                        int l_Nums = int.Parse(((C_Panel)C_MainForm.web_list.Controls[i]).Name.Replace("CC_P", ""));
                        if (l_Nums >= l_i)
                        {
                            ((C_Panel)C_MainForm.web_list.Controls[i]).Name = "CC_P" + Convert.ToString(l_Nums + 1);
                            ((C_Panel)C_MainForm.web_list.Controls[i]).Left += l_a.Controls[0].Width;
                        }
                    }
                    C_MainForm.web_list.Controls.Add(CC_Panel);
                    // Sending headers to the back in name order 0, 1, 2… moves each one to the end
                    // of the collection in turn, so afterwards Controls[k] is the header named
                    // CC_Pk. checkC_PanelWidth2 and now_webbrowser_load index the collection
                    // directly and depend on this order.
                    for (i = 0; i < C_MainForm.web_list.Controls.Count; i++)
                    {
                        for (int ii = 0; ii < C_MainForm.web_list.Controls.Count; ii++)
                        {
                            int l_Nums = int.Parse(((C_Panel)C_MainForm.web_list.Controls[ii]).Name.Replace("CC_P", ""));
                            if (l_Nums == i)
                            {
                                ((C_Panel)C_MainForm.web_list.Controls[ii]).SendToBack();
                                break;
                            }
                        }
                    }
                }
            }
            // Raises the active browser and repaints every header: only the header numbered
            // Now_num gets the active image and a visible close button.
            if (Focus)
            {
                chage_nowIndexWeb();
                for (i = 0; i < C_MainForm.web_list.Controls.Count; i++)
                {
                    int l_Nums = int.Parse(((C_Panel)C_MainForm.web_list.Controls[i]).Name.Replace("CC_P", ""));
                    if (l_Nums != Now_num)
                    {
                        ((C_Panel)C_MainForm.web_list.Controls[i]).BackgroundImage = aIE.Properties.Resources.tabBack;
                        ((C_Panel)C_MainForm.web_list.Controls[i])._PictureBox_Close.Visible = false;
                    }
                    else
                    {

                        ((C_Panel)C_MainForm.web_list.Controls[i]).BackgroundImage = aIE.Properties.Resources.tabBack2;
                        ((C_Panel)C_MainForm.web_list.Controls[i])._PictureBox_Close.Visible = true;

                    }
                }
            }
            // Schedules the width recalculation instead of running it now; calls made while one is
            // pending add nothing.
            checkC_PanelWidth();
        }
        //CC_Panel鼠标单击事件
        private void CC_Panel_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left press does anything here; the label's right button is served by the
            // context menu that c_CC_Panel attaches.
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    // Hides C_MainForm.C_list; any exception from that is ignored.
                    C_MainForm.C_list.Visible = false;
                }
                catch
                {
                }
                int l_Nums;
                Control CCC_Panel_Control = null;
                // The event can come from the header panel itself or from its Label or PictureBox
                // child, so each cast is tried in turn and the tab index is read from the panel's
                // CC_Pn name. An unknown sender returns without any effect.
                try
                {
                    C_Panel _C_Panel = (C_Panel)sender;
                    CCC_Panel_Control = _C_Panel;
                    l_Nums = int.Parse(_C_Panel.Name.Replace("CC_P", ""));
                }
                catch
                {
                    try
                    {
                        Label _Label = (Label)sender;
                        CCC_Panel_Control = _Label;
                        l_Nums = int.Parse(_Label.Parent.Name.Replace("CC_P", ""));
                    }
                    catch
                    {
                        try
                        {
                            PictureBox _PictureBox = (PictureBox)sender;
                            CCC_Panel_Control = _PictureBox;
                            l_Nums = int.Parse(_PictureBox.Parent.Name.Replace("CC_P", ""));
                        }
                        catch
                        {
                            return;
                        }
                    }
                }

                // The tab is activated on every press, before the double-press check.
                DingWeiNowWebList(l_Nums);
                // A press on the same control as the previous one, inside its 300 ms window,
                // brings ci2 to 2 and closes the tab through CC_Panel_MouseDoubleClick; a press on
                // any other control starts counting again.
                if (CCC_Panel_Control.Equals(ci2_Control))
                {
                    ci2++;
                    if (ci2 >= 2)
                    {
                        ci2 = 0;
                        ci2_Control = null;
                        CC_Panel_MouseDoubleClick(sender, e);
                    }
                }
                else
                {
                    ci2 = 0;
                    ci2++;
                    ci2_Control = CCC_Panel_Control;
                    // Each first press starts its own 300 ms timer. When that timer fires,
                    // _Timer_C_Tick clears the pending press, so a second press after 300 ms
                    // counts as a new first press.
                    System.Windows.Forms.Timer _Timer = new System.Windows.Forms.Timer();
                    _Timer.Interval = 300;
                    _Timer.Tick += new EventHandler(_Timer_C_Tick);
                    _Timer.Start();
                }
            }
        }
        /// <summary>
        /// Presses counted on ci2_Control within the current 300 ms window.
        /// </summary>
        int ci2 = 0;
        private Control ci2_Control = null;
        /// <summary>
        /// Each timer serves a single press, so the timer that raised this tick is stopped and
        /// disposed here.
        /// </summary>
        private void _Timer_C_Tick(object sender, EventArgs e)
        {
            ci2 = 0;
            ci2_Control = null;
            ((System.Windows.Forms.Timer)sender).Stop();
            ((System.Windows.Forms.Timer)sender).Dispose();
        }

        //循环判断C_Panel宽度
        public void checkC_PanelWidth()
        {
            // When a recalculation is already pending, the call is dropped; otherwise the 500 ms
            // timer is restarted.
            if (!IsDoSF)
            {
                IsDoSF = true;
                _DoSF.Stop();
                _DoSF.Start();
            }
        }
        /// <summary>
        /// Runs the layout once, then clears the flag so that the next checkC_PanelWidth schedules
        /// another run.
        /// </summary>
        private void _DoSF_Tick(object sender, EventArgs e)
        {
            checkC_PanelWidth2();
            IsDoSF = false;
            _DoSF.Stop();
        }
        /// <summary>
        /// Gives every header one shared width: 179 when all of them fit in the form width minus
        /// 100, otherwise that width divided by the count and clamped to 89..179. Example: a form
        /// 1000 wide leaves 900. Four tabs need 716, so each gets 179. Eight tabs give 900 / 8 =
        /// 112.5, which Convert.ToInt32 rounds to the even 112. Twelve tabs give 75, which is
        /// raised to 89.
        /// </summary>
        public void checkC_PanelWidth2()
        {
            int l_Width = C_MainForm.Width - 100;
            int l_Nums = C_MainForm.web_list.Controls.Count;
            Boolean IsBig = false;
            int l_Ws = 89;
            if ((l_Nums * 179) > l_Width)
            {
                l_Ws = Convert.ToInt32(Convert.ToDecimal(l_Width) / Convert.ToDecimal(l_Nums));
                if (l_Ws < 89)
                {
                    l_Ws = 89;
                }
                else if (l_Ws > 179)
                {
                    l_Ws = 179;
                }
            }
            else
            {
                l_Ws = 179;
            }
            IsBig = true;
            if (!IsBig)
            {
                return;
            }
            // The scroll is reset to zero before placing headers so that Left is measured from the
            // strip's origin; placement uses the collection index and relies on Controls[k] being
            // CC_Pk.
            C_MainForm.web_list.AutoScrollPosition = new System.Drawing.Point(0, 0);
            C_MainForm.web_list.HorizontalScroll.Value = 0;
            for (int I_Nums = 0; I_Nums < l_Nums; I_Nums++)
            {
                C_Panel _C_Panel = (C_Panel)C_MainForm.web_list.Controls[I_Nums];
                _C_Panel.Width = l_Ws;
                _C_Panel.Left = I_Nums * l_Ws;
            }
            C_Panel nowC_P = null;
            // The active header is looked up by collection index Now_num so the strip can be
            // scrolled toward it.
            nowC_P = (C_Panel)C_MainForm.web_list.Controls[Now_num];
            for (int I_Nums = 0; I_Nums < C_MainForm.web_list.Controls.Count; I_Nums++)
            {
                C_Panel _C_Panel = (C_Panel)C_MainForm.web_list.Controls[I_Nums];
                if (_C_Panel.Equals(nowC_P))
                {

                    int ltt = int.Parse(_C_Panel.Name.Replace("CC_P", ""));
                    int ltt2 = _C_Panel.Width * (ltt + 4 - 0) - C_MainForm.Width - 100;
                    if (ltt2 > 0)
                    {
                        C_MainForm.web_list.AutoScrollPosition = new System.Drawing.Point(ltt2, 0);
                    }
                }

            }
        }
        /// <summary>
        /// Prepares a new header. It copies the width of the current first header so the new one
        /// matches the strip, and falls back to 179 when the strip is empty and Controls[0] throws.
        /// It then wires the hover, press, close and drag handlers.
        /// </summary>
        private C_Panel c_CC_Panel(C_Panel _C_Panel)
        {
            try
            {
                _C_Panel.Width = C_MainForm.web_list.Controls[0].Width;
            }
            catch
            {
                _C_Panel.Width = 179;
            }
            // Hover and press handlers go on the panel and on both children so the whole header
            // reacts. The context menu and the drag handlers go on the Label only, so a drag has
            // to start on the label.
            _C_Panel.MouseEnter += new EventHandler(_C_Panel_MouseEnter);
            _C_Panel._Label.MouseEnter += new EventHandler(_C_Panel_MouseEnter);
            _C_Panel._PictureBox.MouseEnter += new EventHandler(_C_Panel_MouseEnter);
            _C_Panel.MouseLeave += new EventHandler(_C_Panel_MouseLeave);
            _C_Panel._Label.MouseLeave += new EventHandler(_C_Panel_MouseLeave);
            _C_Panel._PictureBox.MouseLeave += new EventHandler(_C_Panel_MouseLeave);
            _C_Panel._PictureBox_Close.MouseEnter += new EventHandler(_PictureBox_Close_MouseEnter);
            _C_Panel._PictureBox_Close.MouseLeave += new EventHandler(_PictureBox_Close_MouseLeave);
            _C_Panel._Label.ContextMenuStrip = C_MainForm.tab_Menu;
            _C_Panel.MouseDown += new MouseEventHandler(CC_Panel_MouseDown);
            _C_Panel._Label.MouseDown += new MouseEventHandler(CC_Panel_MouseDown);
            _C_Panel._PictureBox.MouseDown += new MouseEventHandler(CC_Panel_MouseDown);
            _C_Panel._PictureBox_Close.Click += new EventHandler(_PictureBox_Close_Click);

            _C_Panel._Label.MouseMove += new MouseEventHandler(_Label_MouseMove);
            _C_Panel._Label.MouseUp += new MouseEventHandler(_Label_MouseUp);

            return _C_Panel;
        }

        /// <summary>
        /// Ends a label drag. If the button is released more than 120 pixels above or below the
        /// label, the active tab (activated by the press) is closed and its URL reopened in a
        /// separate Nwebbrowser window, unless it is a bundled res.dll page or about:blank; errors
        /// are swallowed. Otherwise, if a drop target was chosen during the drag, the tab moves
        /// there.
        /// </summary>
        private void _Label_MouseUp(object sender, MouseEventArgs e)
        {
            if (Math.Abs(e.Y) > 120)
            {
                try
                {
                    WebBrowser _WebBrowser = (WebBrowser)C_MainForm.CC_WebBrowser.C_ArrayList[C_MainForm.CC_WebBrowser.Now_num];
                    String l_url = _WebBrowser.Url.OriginalString.ToString().Trim();
                    string mainPage = "res.dll/IE_HTML/";
                    if (l_url.ToLower().IndexOf(mainPage.ToLower()) >= 0 || l_url.ToLower() == "about:blank")
                    {

                    }
                    else
                    {
                        // The tab is closed first; the window then opens with the URL captured
                        // above.
                        C_MainForm.CC_WebBrowser.deleteWebbrowser(C_MainForm.CC_WebBrowser.Now_num);
                        System.Threading.Thread.Sleep(50);
                        Nwebbrowser cc = new Nwebbrowser(C_MainForm, l_url);
                        cc.Owner = C_MainForm;
                        cc.Show();
                    }

                }
                catch
                {
                }
            }
            else
            {
                // WS tells whether the drop was before (-1) or after (1) moveNewP; a drop after a
                // header targets the next index, capped at the tab count. Example with 4 tabs,
                // dragging tab 0 onto the right half of tab 2: the target is 3, Insert(3) then
                // RemoveAt(0) leaves the page at index 2, and Now_num goes from 3 to 2.
                if (moveWZ && moveOldP != null && moveNewP != null && WS != 0)
                {
                    int l_Nums = int.Parse(moveOldP.Name.Replace("CC_P", ""));
                    int l_Nums2 = int.Parse(moveNewP.Name.Replace("CC_P", ""));
                    if (WS > 0)
                    {
                        l_Nums2++;
                    }
                    if (l_Nums2 > C_MainForm.web_list.Controls.Count)
                    {
                        l_Nums2 = C_MainForm.web_list.Controls.Count;
                    }
                    Now_num = l_Nums2;
                    // Moving left: inserting first pushes the original one place right, hence
                    // RemoveAt(l_Nums + 1). Example: tab 3 dropped before tab 1 is inserted at 1,
                    // index 4 is removed, and Now_num is 1.
                    if (l_Nums > l_Nums2)
                    {
                        this.C_ArrayList.Insert(l_Nums2, this.C_ArrayList[l_Nums]);
                        this.C_ArrayList.RemoveAt(l_Nums + 1);

                        this.C_ArrayList_Url.Insert(l_Nums2, this.C_ArrayList_Url[l_Nums]);
                        this.C_ArrayList_Url.RemoveAt(l_Nums + 1);
                    }
                    else if (l_Nums < l_Nums2)
                    {
                        // A drop after the last tab appends and then removes the original. In both
                        // rightward cases, removing the original shifts the target down by one,
                        // hence Now_num--.
                        if (l_Nums2 == C_MainForm.web_list.Controls.Count)
                        {
                            this.C_ArrayList.Add(this.C_ArrayList[l_Nums]);
                            this.C_ArrayList.RemoveAt(l_Nums);

                            this.C_ArrayList_Url.Add(this.C_ArrayList_Url[l_Nums]);
                            this.C_ArrayList_Url.RemoveAt(l_Nums);
                        }
                        else
                        {
                            this.C_ArrayList.Insert(l_Nums2, this.C_ArrayList[l_Nums]);
                            this.C_ArrayList.RemoveAt(l_Nums);

                            this.C_ArrayList_Url.Insert(l_Nums2, this.C_ArrayList_Url[l_Nums]);
                            this.C_ArrayList_Url.RemoveAt(l_Nums);
                        }
                        Now_num--;
                    }
                    // Header names and positions are not changed here; only the highlight moves to
                    // Now_num.
                    for (int ii = 0; ii < C_MainForm.web_list.Controls.Count; ii++)
                    {
                        int l_Nums_ = int.Parse(((C_Panel)C_MainForm.web_list.Controls[ii]).Name.Replace("CC_P", ""));
                        if (l_Nums_ != Now_num)
                        {
                            ((C_Panel)C_MainForm.web_list.Controls[ii]).BackgroundImage = aIE.Properties.Resources.tabBack;
                            ((C_Panel)C_MainForm.web_list.Controls[ii])._PictureBox_Close.Visible = false;
                        }
                        else
                        {

                            ((C_Panel)C_MainForm.web_list.Controls[ii]).BackgroundImage = aIE.Properties.Resources.tabBack2;
                            ((C_Panel)C_MainForm.web_list.Controls[ii])._PictureBox_Close.Visible = true;

                        }
                    }
                    checkC_PanelWidth();
                    // 标签的文字和图标跟着换了位置的网页走
                    C_MainForm.reUrl();
                }
            }
            // This runs after every release, whichever path was taken, so the marker is hidden and
            // the next drag starts from reset state.
            C_MainForm.moveBiaoQian.Visible = false;
            C_MainForm.moveBiaoQian.SendToBack();

            moveOldP = null;
            moveNewP = null;
            moveWZ = false;
            WS = 0;
            MXX = 0;
            MSS = 0;
        }
        /// <summary>
        /// True from the first left-button move on a label until the button is released.
        /// </summary>
        Boolean moveWZ = false;
        int WS = 0;//0为相对于一个C_Pnael没有移动位置，-1为移动到之前位置之前，1为位置之后
        int MXX = 0;//鼠标记入时，检测位置MXX,当滑动到指定位置，显示移动标记
        int MSS = 0;//只有移动唯小于3次是比较记录
        /// <summary>
        /// The dragged header and the header chosen as drop target; both must be set before a
        /// release reorders anything.
        /// </summary>
        C_Panel moveOldP = null;
        C_Panel moveNewP = null;
        /// <summary>
        /// Tracks a left-button drag on a header label, with X converted to strip coordinates (e.X
        /// plus the header's Left); the first move records the start point in MXX. A drop target is
        /// looked for only after the third move event and once the pointer has travelled at least
        /// three half-widths. For width 179, 179 / 2.0 = 89.5 rounds to 90, so the pointer must
        /// travel 270 pixels.
        /// </summary>
        private void _Label_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                C_Panel _CC_Panel = (C_Panel)((Label)sender).Parent;
                MSS++;
                if (MSS >= 4)
                {
                    MSS = 4;
                }
                moveOldP = _CC_Panel;
                int mX = e.X + _CC_Panel.Left;
                if (!moveWZ)
                {
                    MXX = mX;
                }
                moveWZ = true;
                if (Math.Abs(MXX - mX) >= (Convert.ToInt32(C_MainForm.web_list.Controls[0].Width / 2.0) * 3) && MSS > 2)
                {
                    // Chooses the drop slot. Left of the first header's middle means before it,
                    // right of the last header's middle means after it, and otherwise the slot is
                    // the header under the pointer and the half it is on. The marker is placed 4
                    // pixels left of the chosen edge, in form coordinates via web_list.Left.
                    for (int i = 0; i < C_MainForm.web_list.Controls.Count; i++)
                    {
                        C_Panel _cc = (C_Panel)C_MainForm.web_list.Controls[i];
                        if (i == 0 && mX <= (_cc.Left + Convert.ToInt32(_cc.Width / 2.0)))
                        {
                            moveNewP = _cc;
                            WS = -1;
                            C_MainForm.moveBiaoQian.Top = C_MainForm.web_list.Top;
                            C_MainForm.moveBiaoQian.Left = _cc.Left + C_MainForm.web_list.Left - 4;
                            showMoveBiaoQian();
                            break;
                        }
                        else if (i == (C_MainForm.web_list.Controls.Count - 1) && mX >= _cc.Left + Convert.ToInt32(_cc.Width / 2.0))
                        {
                            moveNewP = _cc;
                            WS = 1;
                            C_MainForm.moveBiaoQian.Top = C_MainForm.web_list.Top;
                            C_MainForm.moveBiaoQian.Left = _cc.Left + _cc.Width + C_MainForm.web_list.Left - 4;
                            showMoveBiaoQian();
                            break;
                        }
                        else if (_cc.Left <= mX && (_cc.Left + _cc.Width) >= mX)
                        {
                            moveNewP = _cc;
                            if (mX >= _cc.Left + Convert.ToInt32(_cc.Width / 2.0))
                            {
                                WS = 1;
                                C_MainForm.moveBiaoQian.Left = _cc.Left + _cc.Width + C_MainForm.web_list.Left - 4;
                            }
                            else
                            {
                                WS = -1;
                                C_MainForm.moveBiaoQian.Left = _cc.Left + C_MainForm.web_list.Left - 4;
                            }
                            C_MainForm.moveBiaoQian.Top = C_MainForm.web_list.Top;
                            showMoveBiaoQian();
                            break;
                        }
                    }
                }
                else
                {
                    C_MainForm.moveBiaoQian.Visible = false;
                }
            }
        }

        /// <summary>
        /// Hides the marker when its Left falls outside the strip's horizontal span, with 4 pixels
        /// of slack on the left; otherwise shows it only while a drag is active and raises it above
        /// the headers.
        /// </summary>
        private void showMoveBiaoQian()
        {
            if (C_MainForm.moveBiaoQian.Left < C_MainForm.web_list.Left - 4 || C_MainForm.moveBiaoQian.Left > C_MainForm.web_list.Left + C_MainForm.web_list.Width)
            {
                C_MainForm.moveBiaoQian.Visible = false;
            }
            else
            {
                C_MainForm.moveBiaoQian.Visible = moveWZ;
                C_MainForm.moveBiaoQian.BringToFront();
            }
        }



        /// <summary>
        /// Restores the normal image when the pointer leaves a header or one of its children; the
        /// active header is skipped so that it keeps its active image. The sender is resolved in
        /// the same way as in CC_Panel_MouseDown.
        /// </summary>
        private void _C_Panel_MouseLeave(object sender, EventArgs e)
        {
            int l_Nums;
            C_Panel _C_Panel = null;
            try
            {
                C_Panel tempC_Panel = (C_Panel)sender;
                l_Nums = int.Parse(tempC_Panel.Name.Replace("CC_P", ""));
                _C_Panel = tempC_Panel;
            }
            catch
            {
                try
                {
                    Label _Label = (Label)sender;
                    l_Nums = int.Parse(_Label.Parent.Name.Replace("CC_P", ""));
                    _C_Panel = (C_Panel)_Label.Parent;
                }
                catch
                {
                    try
                    {
                        PictureBox _PictureBox = (PictureBox)sender;
                        l_Nums = int.Parse(_PictureBox.Parent.Name.Replace("CC_P", ""));
                        _C_Panel = (C_Panel)_PictureBox.Parent;
                    }
                    catch
                    {
                        return;
                    }
                }
            }

            if (l_Nums != Now_num)
            {
                _C_Panel.BackgroundImage = aIE.Properties.Resources.tabBack;
            }


        }
        /// <summary>
        /// Hover image for inactive headers; the active header is left unchanged.
        /// </summary>
        private void _C_Panel_MouseEnter(object sender, EventArgs e)
        {
            int l_Nums;
            C_Panel _C_Panel = null;
            try
            {
                C_Panel tempC_Panel = (C_Panel)sender;
                l_Nums = int.Parse(tempC_Panel.Name.Replace("CC_P", ""));
                _C_Panel = tempC_Panel;
            }
            catch
            {
                try
                {
                    Label _Label = (Label)sender;
                    l_Nums = int.Parse(_Label.Parent.Name.Replace("CC_P", ""));
                    _C_Panel = (C_Panel)_Label.Parent;
                }
                catch
                {
                    try
                    {
                        PictureBox _PictureBox = (PictureBox)sender;
                        l_Nums = int.Parse(_PictureBox.Parent.Name.Replace("CC_P", ""));
                        _C_Panel = (C_Panel)_PictureBox.Parent;
                    }
                    catch
                    {
                        return;
                    }
                }
            }

            if (l_Nums != Now_num)
            {
                _C_Panel.BackgroundImage = aIE.Properties.Resources.tabBack1;
            }
        }


        private void _PictureBox_Close_MouseLeave(object sender, EventArgs e)
        {
            PictureBox _PictureBox_Close = (PictureBox)sender;
            _PictureBox_Close.Image = aIE.Properties.Resources.closeTab1;
        }
        /// <summary>
        /// Hover image for the close button; _PictureBox_Close_MouseLeave puts the other image
        /// back.
        /// </summary>
        private void _PictureBox_Close_MouseEnter(object sender, EventArgs e)
        {
            PictureBox _PictureBox_Close = (PictureBox)sender;
            _PictureBox_Close.Image = aIE.Properties.Resources.closeTab;
        }
        /// <summary>
        /// Closes the tab whose header, or one of its children, raised the event; it is called from
        /// the double-press detection in CC_Panel_MouseDown.
        /// </summary>
        private void CC_Panel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int l_Nums;
            try
            {
                C_Panel _C_Panel = (C_Panel)sender;
                l_Nums = int.Parse(_C_Panel.Name.Replace("CC_P", ""));
            }
            catch
            {
                try
                {
                    Label _Label = (Label)sender;
                    l_Nums = int.Parse(_Label.Parent.Name.Replace("CC_P", ""));
                }
                catch
                {
                    try
                    {
                        PictureBox _PictureBox = (PictureBox)sender;
                        l_Nums = int.Parse(_PictureBox.Parent.Name.Replace("CC_P", ""));
                    }
                    catch
                    {
                        return;
                    }
                }
            }

            deleteWebbrowser(l_Nums);
        }
        /// <summary>
        /// The close button is a direct child of its header, so the parent's name gives the tab
        /// index.
        /// </summary>
        private void _PictureBox_Close_Click(object sender, EventArgs e)
        {
            PictureBox _PictureBox_Close = (PictureBox)sender;
            string l_Nums = ((C_Panel)_PictureBox_Close.Parent).Name.Replace("CC_P", "");
            deleteWebbrowser(int.Parse(l_Nums));
        }
        /// <summary>
        /// Resolves the sender like CC_Panel_MouseDown but has no double-press handling; it only
        /// hides C_list and activates the tab.
        /// </summary>
        public void C_panel_click(object sender, EventArgs e)
        {
            try
            {
                C_MainForm.C_list.Visible = false;
            }
            catch
            {
            }
            int l_Nums;
            try
            {
                C_Panel _C_Panel = (C_Panel)sender;
                l_Nums = int.Parse(_C_Panel.Name.Replace("CC_P", ""));
            }
            catch
            {
                try
                {
                    Label _Label = (Label)sender;
                    l_Nums = int.Parse(_Label.Parent.Name.Replace("CC_P", ""));
                }
                catch
                {
                    try
                    {
                        PictureBox _PictureBox = (PictureBox)sender;
                        l_Nums = int.Parse(_PictureBox.Parent.Name.Replace("CC_P", ""));
                    }
                    catch
                    {
                        return;
                    }
                }
            }
            DingWeiNowWebList(l_Nums);
        }
        /// <summary>
        /// Makes tab n active and does nothing when n is already active. Otherwise the old and new
        /// headers swap images, the browser is raised, and the address box shows the stored URL
        /// with the caret at the start. A blank tab instead gets keyboard focus in the address box
        /// with its text selected.
        /// </summary>
        public void DingWeiNowWebList(int n)
        {
            if (n != Now_num)
            {
                for (int I_Nums = 0; I_Nums < C_MainForm.web_list.Controls.Count; I_Nums++)
                {
                    int l_Nums = int.Parse(((C_Panel)C_MainForm.web_list.Controls[I_Nums]).Name.Replace("CC_P", ""));
                    if (l_Nums == Now_num)
                    {
                        ((C_Panel)C_MainForm.web_list.Controls[I_Nums]).BackgroundImage = aIE.Properties.Resources.tabBack;
                        ((C_Panel)C_MainForm.web_list.Controls[I_Nums])._PictureBox_Close.Visible = false;
                    }
                    if (l_Nums == n)
                    {
                        ((C_Panel)C_MainForm.web_list.Controls[I_Nums]).BackgroundImage = aIE.Properties.Resources.tabBack2;
                        ((C_Panel)C_MainForm.web_list.Controls[I_Nums])._PictureBox_Close.Visible = true;
                    }
                }
                Now_num = n;
                chage_nowIndexWeb();
                // newTextUrl also runs dealUrl and reUrl again for the newly shown page.
                newTextUrl(((WebBrowser)C_ArrayList[Now_num]));
                C_MainForm.TextBox_url.Text = C_ArrayList_Url[Now_num].ToString();
                C_MainForm.TextBox_url.Select(0, 0);
                ((WebBrowser)C_ArrayList[Now_num]).Focus();
                if (C_MainForm.TextBox_url.Text.ToString() == "about:blank")
                {
                    C_MainForm.TextBox_url.Focus();
                    C_MainForm.TextBox_url.SelectAll();
                }
            }
        }

        //渲染当前导航中的网页
        public void now_webbrowser_load(String url)
        {
            // Navigates the active tab in place and updates its stored URL, header text and icon;
            // the bundled main page gets a fixed caption instead of its URL. The header is found
            // by collection index Now_num.
            try
            {
                dealUrl((WebBrowser)C_ArrayList[Now_num], url);
                ((WebBrowser)C_ArrayList[Now_num]).Stop();
                ((WebBrowser)C_ArrayList[Now_num]).Navigate(url);
                C_ArrayList_Url[Now_num] = url;
                String checkUrl = "res.dll/IE_HTML/MAIN.HTML";
                if (url.ToLower().IndexOf(checkUrl.ToLower()) != -1)
                {
                    ((C_Panel)C_MainForm.web_list.Controls[Now_num])._Label.Text = "起始页";
                }
                else
                {
                    ((C_Panel)C_MainForm.web_list.Controls[Now_num])._Label.Text = url;
                }
                ((C_Panel)C_MainForm.web_list.Controls[Now_num])._PictureBox.Image = aIE.Properties.Resources.default_ico.ToBitmap();
                C_MainForm.TextBox_url.Text = url;
            }
            catch
            {
                // If anything above throws, for example when no browser exists at Now_num, a new
                // focused tab is created for the URL and the tab at Now_num - 1 is closed.
                createWebBrowser(url, true, false);
                deleteWebbrowser(Now_num - 1);
            }
        }
        //切换记载中的
        private void chage_nowIndexWeb()
        {
            // Raises the active browser's host panel and syncs the address box and back/forward
            // state; failures such as an out-of-range Now_num are ignored.
            try
            {
                ((WebBrowser)C_ArrayList[Now_num]).Parent.BringToFront();
                ((WebBrowser)C_ArrayList[Now_num]).Parent.Visible = true;
                C_MainForm.TextBox_url.Text = C_ArrayList_Url[Now_num].ToString();
                C_MainForm.back_forwer_change();
            }
            catch
            {
            }
        }
        //删除导航中的网页
        public void deleteWebbrowser(int index)
        {
            // Closes tab index and picks the next active tab. If the active tab is closed and it
            // is not last, the following header is highlighted; it moves into the same index, so
            // Now_num stays. If the active tab is last, the previous tab becomes active. Closing
            // an inactive tab before the active one decrements Now_num; for example, with tabs
            // 0..4 and Now_num 3, closing 1 leaves Now_num at 2.
            Boolean dingwei = false;
            Boolean is_isnow = false;
            if (Now_num == index)
            {
                dingwei = true;
            }
            C_Panel _CC = null;
            for (int i = 0; i < C_MainForm.web_list.Controls.Count; i++)
            {
                C_Panel _c1 = (C_Panel)C_MainForm.web_list.Controls[i];
                int l_Nums = int.Parse(_c1.Name.Replace("CC_P", ""));
                if (l_Nums == index)
                {
                    _CC = _c1;
                    if (l_Nums < C_MainForm.web_list.Controls.Count - 1)
                    {
                        if (dingwei)
                        {
                            ((C_Panel)C_MainForm.web_list.Controls[i + 1]).BackgroundImage = aIE.Properties.Resources.tabBack2;
                            ((C_Panel)C_MainForm.web_list.Controls[i + 1])._PictureBox_Close.Visible = true;

                        }
                        else
                        {
                            if (Now_num > index)
                            {
                                Now_num--;
                            }
                            else if (Now_num < index)
                            {
                            }
                        }
                    }
                    else if (l_Nums != 0)
                    {
                        if (dingwei)
                        {
                            ((C_Panel)C_MainForm.web_list.Controls[i - 1]).BackgroundImage = aIE.Properties.Resources.tabBack2;
                            ((C_Panel)C_MainForm.web_list.Controls[i - 1])._PictureBox_Close.Visible = true;
                            // Uses the collection index i, which is valid because header order
                            // matches header names.
                            Now_num = i - 1;
                            chage_nowIndexWeb();
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        // The sole tab (number 0 and also last) is never removed; the else branch
                        // below blanks it instead.
                        is_isnow = true;
                    }
                    break;
                }
            }

            if (!is_isnow)
            {

                ((WebBrowser)C_ArrayList[index]).Stop();
                String mainPage = "res.dll/";
                try
                {
                    // Only pages other than about:blank and bundled res.dll pages are added to
                    // CloseWebbrowser and passed to writeHistoryUrl. A throw while reading the
                    // domain or title skips the rest of this block, including clearIsClose.
                    if (((WebBrowser)C_ArrayList[index]).Url.OriginalString.ToString().ToLower() != "about:blank" && ((WebBrowser)C_ArrayList[index]).Url.OriginalString.ToString().ToLower().IndexOf(mainPage.ToLower()) < 0)
                    {
                        CloseWebbrowser.Add(((WebBrowser)C_ArrayList[index]).Url.OriginalString.ToString());
                        writeHistoryUrl(((WebBrowser)C_ArrayList[index]).Url.OriginalString.ToString(), ((WebBrowser)C_ArrayList[index]).Document.Domain.ToString(), ((WebBrowser)C_ArrayList[index]).DocumentTitle.ToString().Trim());
                    }
                    C_MainForm.clearIsClose((WebBrowser)C_ArrayList[index]);
                }
                catch
                {
                }
                // The browser is disposed before it is removed from the lists; if any step throws,
                // the later removals are skipped.
                try
                {
                    ((WebBrowser)this.C_ArrayList[index]).Dispose();
                    C_MainForm.qingkongZiyuan();
                    this.C_ArrayList.RemoveAt(index);
                    this.C_ArrayList_Url.RemoveAt(index);
                }
                catch
                {
                }
                // Now_num already points at the tab that should now be shown.
                chage_nowIndexWeb();
                int l_Nums_ = 0;
                try
                {
                    l_Nums_ = int.Parse(_CC.Name.Replace("CC_P", ""));
                }
                catch
                {
                }
                // Disposing the header also takes it out of web_list.Controls.
                for (int i = 0; i < C_MainForm.web_list.Controls.Count; i++)
                {
                    C_Panel _c1 = (C_Panel)C_MainForm.web_list.Controls[i];
                    int l_Nums = int.Parse(_c1.Name.Replace("CC_P", ""));
                    if (l_Nums_ == l_Nums)
                    {
                        ((C_Panel)C_MainForm.web_list.Controls[i]).Dispose();
                    }
                }
                // Clamps the stored scroll offset to the total header width (each header counted
                // one pixel wider) minus the strip width, and sets it to zero when all headers
                // fit. Example: 5 headers 179 wide give 900, so a 700-wide strip caps an offset of
                // 350 at 200, and a 1000-wide strip gives 0.
                int l_Left = int.Parse(C_MainForm.web_list.AccessibleDescription);

                if (((C_MainForm.web_list.Controls[0].Width + 1) * C_MainForm.web_list.Controls.Count - C_MainForm.web_list.Width) < l_Left)
                {
                    l_Left = ((C_MainForm.web_list.Controls[0].Width + 1) * C_MainForm.web_list.Controls.Count - C_MainForm.web_list.Width);
                }
                if ((C_MainForm.web_list.Controls[0].Width + 1) * C_MainForm.web_list.Controls.Count < C_MainForm.web_list.Width)
                {
                    l_Left = 0;
                }
                C_MainForm.web_list.AccessibleDescription = l_Left.ToString();
                C_MainForm.web_list.AutoScrollPosition = new System.Drawing.Point(l_Left, 0);
                // Renames the remaining headers in collection order so that names equal tab
                // indexes again, and repositions them.
                for (int i = 0; i < C_MainForm.web_list.Controls.Count; i++)
                {
                    C_Panel _c1 = (C_Panel)C_MainForm.web_list.Controls[i];
                    if (_c1 != null)
                    {
                        _c1.Left = i * C_MainForm.web_list.Controls[0].Width - l_Left;
                        _c1.Name = "CC_P" + i.ToString();
                    }

                }


            }
            else
            {
                try
                {
                    String mainPage = "res.dll/";
                    if (((WebBrowser)C_ArrayList[index]).Url.OriginalString.ToString() != "about:blank" && ((WebBrowser)C_ArrayList[index]).Url.OriginalString.ToString().ToLower().IndexOf(mainPage.ToLower()) < 0)
                    {
                        CloseWebbrowser.Add(((WebBrowser)C_ArrayList[index]).Url.OriginalString.ToString());
                        writeHistoryUrl(((WebBrowser)C_ArrayList[index]).Url.OriginalString.ToString(), ((WebBrowser)C_ArrayList[index]).Document.Domain.ToString(), ((WebBrowser)C_ArrayList[index]).DocumentTitle.ToString().Trim());
                    }
                    C_MainForm.clearIsClose((WebBrowser)C_ArrayList[index]);
                }
                catch
                {
                }
                // Blanks the only tab and resets the strip offset to zero.
                now_webbrowser_load("about:blank");
                C_MainForm.web_list.AccessibleDescription = "0";
                C_MainForm.web_list.AutoScrollPosition = new System.Drawing.Point(0, 0);
            }
            // Final focus: a blank active page puts the caret in the address box; any other page
            // gets keyboard focus itself.
            C_MainForm.qingkongZiyuan();
            try
            {
                WebBrowser l_WebBrowser = (WebBrowser)C_ArrayList[Now_num];
                if (String.Compare(l_WebBrowser.Url.OriginalString.ToString().ToLower(), "about:blank") == 0)
                {
                    C_MainForm.TextBox_url.Focus();
                    C_MainForm.TextBox_url.SelectAll();
                }
                else
                {
                    l_WebBrowser.Focus();
                }
            }
            catch
            {
            }
            // 标题、地址和标签文字换成留下的当前标签
            C_MainForm.reUrl();
            isDelete();
        }
        /// <summary>
        /// Closes every tab except index, and does nothing when there is only one header. The kept
        /// browser and URL are saved, every other browser has its page recorded and is disposed,
        /// and both lists are rebuilt with only the kept entry. Every other header is disposed, and
        /// the strip is reset to the kept header as CC_P0 at the origin with offset 0.
        /// </summary>
        public void deleteWebbrowser_C_ALL(int index)
        {
            if (C_MainForm.web_list.Controls.Count > 1)
            {
                C_Panel _CC = null;
                for (int i = 0; i < C_MainForm.web_list.Controls.Count; i++)
                {
                    _CC = (C_Panel)C_MainForm.web_list.Controls[i];
                    int l_Nums = int.Parse(_CC.Name.Replace("CC_P", ""));
                    // Highlights the kept header, reaching it through collection index index,
                    // which matches name order.
                    if (l_Nums == index)
                    {
                        ((C_Panel)C_MainForm.web_list.Controls[index]).BackgroundImage = aIE.Properties.Resources.tabBack2;
                        ((C_Panel)C_MainForm.web_list.Controls[index])._PictureBox_Close.Visible = true;
                        break;
                    }
                }
                WebBrowser nowWebbrowser = new WebBrowser();
                nowWebbrowser = (WebBrowser)C_ArrayList[index];
                String nowUrl = C_ArrayList_Url[index].ToString();
                for (int i = 0; i < C_ArrayList.Count; i++)
                {
                    if (i != index)
                    {
                        WebBrowser l_WebBrowser = (WebBrowser)C_ArrayList[i];
                        l_WebBrowser.Stop();
                        try
                        {
                            String mainPage = "res.dll/";
                            if (l_WebBrowser.Url.OriginalString.ToString() != "about:blank" && l_WebBrowser.Url.OriginalString.ToString().ToLower().IndexOf(mainPage.ToLower()) < 0)
                            {
                                CloseWebbrowser.Add(l_WebBrowser.Url.OriginalString.ToString());
                                writeHistoryUrl(l_WebBrowser.Url.OriginalString.ToString(), l_WebBrowser.Document.Domain.ToString(), l_WebBrowser.DocumentTitle.ToString().Trim());
                            }
                            l_WebBrowser.Dispose();
                            C_MainForm.qingkongZiyuan();
                            C_MainForm.clearIsClose(l_WebBrowser);
                        }
                        catch
                        {
                        }
                    }
                }
                C_ArrayList.Clear();
                C_ArrayList = new ArrayList();
                C_ArrayList.Add(nowWebbrowser);
                C_ArrayList_Url.Clear();
                C_ArrayList_Url = new ArrayList();
                C_ArrayList_Url.Add(nowUrl);
                Now_num = 0;
                chage_nowIndexWeb();
                // 关掉的标签头也释放掉，只留下 _CC
                for (int i = C_MainForm.web_list.Controls.Count - 1; i >= 0; i--)
                    if (C_MainForm.web_list.Controls[i] != _CC)
                        C_MainForm.web_list.Controls[i].Dispose();
                // Clear also detaches the kept header; it is added back below with a new name and
                // position.
                C_MainForm.web_list.Controls.Clear();
                _CC.Left = 0;
                _CC.Name = "CC_P0";
                C_MainForm.web_list.Controls.Add(_CC);
                C_MainForm.web_list.AccessibleDescription = "0";
                C_MainForm.web_list.AutoScrollPosition = new System.Drawing.Point(0, 0);
                C_MainForm.reUrl();
            }
            C_MainForm.qingkongZiyuan();
            try
            {
                WebBrowser l_WebBrowser = (WebBrowser)C_ArrayList[Now_num];
                if (String.Compare(l_WebBrowser.Url.OriginalString.ToString().ToLower(), "about:blank") == 0)
                {
                    C_MainForm.TextBox_url.Focus();
                    C_MainForm.TextBox_url.SelectAll();
                }
                else
                {
                    l_WebBrowser.Focus();
                }
            }
            catch
            {
            }
            isDelete();
        }
        /// <summary>
        /// Closes every other tab and then blanks the kept one, leaving a single empty tab.
        /// </summary>
        public void deleteWebbrowser_ALL(int index)
        {
            deleteWebbrowser_C_ALL(index);
            now_webbrowser_load("about:blank");
            isDelete();
        }
        /// <summary>
        /// 奴隶英文之痛 delete
        /// </summary>
        public void isDelete()
        {
            // Raised after every close path; this class only sets the flag and never reads it.
            C_MainForm.IsDelete = true;
        }




        /// <summary>
        /// Acts on the active tab; an out-of-range Now_num throws.
        /// </summary>
        public void stop()
        {
            ((WebBrowser)C_ArrayList[Now_num]).Stop();
        }

        //网页刷新
        public void refresh()
        {
            ((WebBrowser)C_ArrayList[Now_num]).Refresh();
        }
        /// <summary>
        /// Refreshes the tab at index without changing which tab is active.
        /// </summary>
        public void refresh(int index)
        {
            ((WebBrowser)C_ArrayList[index]).Refresh();
        }

        private void _WebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
        }








        /// <summary>
        /// Writes the line number, description and page URL of the script error into the status-bar
        /// text of the window that raised it.
        /// </summary>
        private void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            // 阻止显示脚本错误框
            e.Handled = true;

            HtmlWindow win = (HtmlWindow)sender;
            String errorMsg = "";

            errorMsg = "aIE浏览器提示您：此网页上有脚本错误\n\n";
            errorMsg += "行号: " + e.LineNumber.ToString() + "\n";
            errorMsg += "错误: " + e.Description + "\n\n";
            errorMsg += "网页路径: " + e.Url.ToString() + "\n";

            win.StatusBarText = errorMsg;

        }

        /// <summary>
        /// After each navigation the address is refreshed and the favicon for the document's domain
        /// is fetched on a background thread, so the UI thread does not wait on the download; a
        /// background thread also does not keep the process alive.
        /// </summary>
        private void _WebBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            WebBrowser l_WebBrowser = (WebBrowser)sender;

            newTextUrl(l_WebBrowser);


            System.Threading.Thread l_Thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(loadIco));
            l_Thread.IsBackground = true;
            l_Thread.Start(l_WebBrowser.Document.Domain.ToString());
        }

        /// <summary>
        /// The error handler is attached for each completed document because each navigation
        /// produces a new Window object; checkBorder runs here only when ReadyState is Complete.
        /// </summary>
        private void _WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            WebBrowser l_WebBrowser = (WebBrowser)sender;
            ((WebBrowser)sender).Document.Window.Error +=
             new HtmlElementErrorEventHandler(Window_Error);
            newTextUrl(l_WebBrowser);

            try
            {
                if (l_WebBrowser.ReadyState == WebBrowserReadyState.Complete)
                {
                    checkBorder(l_WebBrowser);
                }
            }
            catch
            {
            }
        }
        public void checkBorder(WebBrowser _WebBrowser)
        {
            String htmlCode = _WebBrowser.DocumentText.ToString().ToLower().Replace("\r", "").Replace("\n", "");
            if (String.IsNullOrEmpty(htmlCode))
            {
                return;
            }
            Regex regex = new Regex(W3C_String, RegexOptions.IgnoreCase);
            if (C_MainForm.IE_Version.IndexOf("6.0") == 0)
            {
            }
        }

        /// <summary>
        /// Stores the browser's current URL in AccessibleDefaultActionDescription and applies
        /// dealUrl to it, then has the form refresh the address and tab text through reUrl. A
        /// browser without a URL yet throws, which skips only the first step.
        /// </summary>
        private void newTextUrl(WebBrowser _WebBrowser)
        {
            try
            {
                String l_url = _WebBrowser.Url.OriginalString.ToString();
                dealUrl(_WebBrowser, l_url);
                _WebBrowser.AccessibleDefaultActionDescription = l_url;

            }
            catch
            {
            }
            C_MainForm.reUrl();
            try
            {
                checkBorder(_WebBrowser);
            }
            catch { }
        }
        /// <summary>
        /// Last dwFlags seen by C_WebBrowser_NewWindow3; CreatWeb_NewWindow reads it to decide how
        /// a requested window opens.
        /// </summary>
        public int _dwFlags = 0;
        private void C_WebBrowser_NewWindow3(ref object ppDisp, ref Boolean Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
        {
            _dwFlags = (int)dwFlags;
        }

        /// <summary>
        /// Sets Processed to true on every path and either drops the URL or opens it as a tab here.
        /// Nothing opens for URLs accepted by checkWebUrlIsMusci, for empty or about:blank URLs,
        /// for flags 2, or for flags 4 when the version string contains "7.0". Flags 134 or 65670
        /// open a background tab, and any other value follows the form's newAndFocus and newAndLast
        /// settings.
        /// </summary>
        private void CreatWeb_NewWindow(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref Boolean Processed)
        {
            Processed = true;
            string new_url = URL;

            if (C_MainForm.checkWebUrlIsMusci(new_url))
            {
                Processed = true;
                return;
            }

            if (new_url != "" && new_url != "about:blank")
            {
                if (_dwFlags == 4 && C_MainForm.IE_Version.IndexOf("7.0") >= 0)
                {
                    Processed = true;
                }
                else if (_dwFlags == 2)
                {
                    Processed = true;
                }
                else if (_dwFlags == 134 || _dwFlags == 65670)
                {
                    createWebBrowser(new_url, Flags, TargetFrameName, PostData, Headers, false, C_MainForm.newAndLast);
                }
                else
                {
                    createWebBrowser(new_url, Flags, TargetFrameName, PostData, Headers, C_MainForm.newAndFocus, C_MainForm.newAndLast);
                }
            }

            Processed = true;
        }


        //显示网页加载进度
        private void _WebBrowser_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            // The percentage uses integer division of the long values, so 30 of 120 gives 25; a
            // zero maximum gives 0. The result is stored as text in the browser's
            // AccessibleDescription.
            WebBrowser l_WebBrowser = (WebBrowser)sender;
            long value1 = e.CurrentProgress;
            long value2 = e.MaximumProgress;

            int Progress_value = value2 > 0 ? int.Parse(Convert.ToDecimal((value1 * 100 / value2)).ToString()) : 0;
            l_WebBrowser.AccessibleDescription = Progress_value.ToString();
            C_MainForm.back_forwer_change();
            try
            {
                checkBorder(l_WebBrowser);
            }
            catch { }

        }


        //载入Ico
        public void loadIco(object siteName)
        {
            // Runs on a background thread and caches the site's favicon as IcoCache\<domain>.ico
            // beside the executable. A name that is empty, contains invalid file-name characters
            // or does not resolve to a file directly in the cache folder is rejected. A file that
            // already exists is never downloaded again.
            string _siteName = siteName.ToString();
            String l_Path = System.Windows.Forms.Application.StartupPath.ToString() + "\\IcoCache\\";
            if (!System.IO.Directory.Exists(l_Path))
            {
                System.IO.Directory.CreateDirectory(l_Path);
            }
            if (String.IsNullOrEmpty(_siteName) || _siteName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
            {
                return;
            }
            String l_filePath = l_Path + _siteName + ".ico";
            String l_fullDir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(l_filePath));
            if (!String.Equals(l_fullDir, System.IO.Path.GetFullPath(l_Path).TrimEnd(System.IO.Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            if (!System.IO.File.Exists(l_filePath))
            {
                C_WebBrowser.SaveFileFromUrl(l_filePath, "http://" + _siteName + "/favicon.ico");
                // 图标取到后，在界面线程上把它放进标签
                if (System.IO.File.Exists(l_filePath))
                    C_MainForm.BeginInvoke(new MethodInvoker(C_MainForm.reUrl));
            }
        }
        /// <summary>
        /// 保存Url指向的文件到本地
        /// </summary>
        /// <param name="FileName">本地文件名</param>
        /// <param name="Url">下载Url</param>
        /// <returns>下载的文件Size,如果为0，则下载失败</returns>
        /// 
        public static long SaveFileFromUrl(string FileName, string Url)
        {
            // Saves the body only when its content type does not start with "text/", and returns
            // ContentLength in that case. A text response or any exception returns 0, and
            // HttpWebResponse reports -1 when no length header was sent.
            long Size = 0;
            WebResponse Response = null;
            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(Url);
                Response = Request.GetResponse();
                if (!Response.ContentType.ToLower().StartsWith("text/"))
                {
                    SaveBinaryFile(Response, FileName);
                    Size = Response.ContentLength;

                }
                Response.Close();
            }
            catch (Exception ex)
            {
                Size = 0;
                string s = ex.ToString();
            }
            return Size;
        }
        /// <summary>
        /// 保存二进制文件
        /// </summary>
        private static bool SaveBinaryFile(WebResponse response, string FileName)
        {
            // Replaces any existing file and copies the response in 1024-byte blocks until Read
            // returns 0; returns false if any step throws, in which case a partly written file can
            // remain.
            bool Value = true;
            byte[] buffer = new byte[1024];
            Stream outStream = null;
            Stream inStream = null;
            try
            {
                if (System.IO.File.Exists(FileName))
                    System.IO.File.Delete(FileName);
                outStream = System.IO.File.Create(FileName);
                inStream = response.GetResponseStream();

                int l;
                do
                {
                    l = inStream.Read(buffer, 0, buffer.Length);
                    if (l > 0)
                        outStream.Write(buffer, 0, l);
                }
                while (l > 0);
                outStream.Close();
                inStream.Close();

            }
            catch
            {
                Value = false;
                // 读到一半出错时也关上两个流，文件不再被占着
                if (outStream != null)
                    outStream.Close();
                if (inStream != null)
                    inStream.Close();
            }
            return Value;
        }
        /// <summary>
        /// Appends a visit to the XML file at C_MainForm.UrlList and to C_MainForm._list, keeping
        /// the two in step. An empty URL or title, the main page URL, or a URL already in _list
        /// (case-insensitive) adds nothing. Setting XmlResolver to null stops Load from fetching
        /// external resources. The date is today's short date in the current culture.
        /// </summary>
        public void writeHistoryUrl(String url, String Domain, String title)
        {
            if (String.IsNullOrEmpty(url) || String.IsNullOrEmpty(title))
            {
                return;
            }
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(C_MainForm.UrlList);
            XmlNode xmlnode = xmldoc.SelectSingleNode("Lists");
            if (url.ToString().ToLower() != C_MainForm.MainPageUrl.ToString().ToLower())
            {
                for (int i = 0; i < C_MainForm._list.Count; i++)
                {
                    historyClass his = (historyClass)C_MainForm._list[i];
                    if (his.Url.ToString().ToLower() == url.ToString().ToLower())
                    {
                        xmldoc.Save(C_MainForm.UrlList);
                        return;
                    }
                }


                String dz1 = url.ToString().Trim();
                String dz2 = Domain.ToString().Trim();
                String n_data = DateTime.Now.Date.ToShortDateString();
                String n_title = title.ToString().Trim();

                // The new UrlList element carries the Url, Domain, Title and Date attributes and
                // is appended under the root Lists element.
                XmlElement xe1 = xmldoc.CreateElement("UrlList");
                xe1.SetAttribute("Url", dz1);
                xe1.SetAttribute("Domain", dz2);
                xe1.SetAttribute("Title", n_title);
                xe1.SetAttribute("Date", n_data);
                xmlnode.AppendChild(xe1);
                C_MainForm._list.Add(new historyClass(dz1, n_title, dz2, n_data));


            }
            xmldoc.Save(C_MainForm.UrlList);
        }

    }
}
