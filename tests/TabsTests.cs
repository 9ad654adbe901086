/*
 * Tests drive the browser's main window through its tab strip, tab and address menus, history,
 * start-up hand-over and page loading. Most tests call the window's private handlers through
 * AppWindow.Call and then wait with P until the expected labels, values or files appear. Each test
 * gets its own temporary folder, and Redirect points the window's URL folder, history file
 * (List.xml) and open-pages file (NClose.xml) there. Open builds a full window through
 * AppWindow.Open. Bare builds a MainForm that is never shown, for the history and search logic.
 * Pages are small HTML files whose title becomes the tab label, so most checks compare the strip's
 * labels in order.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using aIE;
using Microsoft.Win32;
using Xunit;
using WebBrowser = System.Windows.Forms.WebBrowser;

// Tabs, navigation and history through MainForm and C_WebBrowser; Web\List.xml and NClose.xml
// live in a temporary folder.
public class TabsTests : IDisposable
{
    /// <summary>
    /// A new GUID per test instance, since xUnit builds the class once per test, so no two tests
    /// share history or page files.
    /// </summary>
    string dir = Path.Combine(Path.GetTempPath(), "aIE-tabs-" + Guid.NewGuid().ToString("N"));
    MainForm f;
    /// <summary>
    /// Set only by Bare. That form was never shown, so Dispose skips Close for it and only disposes
    /// it.
    /// </summary>
    bool bare;
    C_WebBrowser W => f.CC_WebBrowser;
    static MouseEventArgs Left(int x, int y) => new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
    /// <summary>
    /// Waits through AppWindow.Pump for the condition, 10 seconds unless ms says otherwise. The
    /// tests assert on its result, and P(() =&gt; false, ms) serves as a plain delay.
    /// </summary>
    static bool P(Func<bool> done, int ms = 10000) => AppWindow.Pump(done, ms);
    static object Call(object o, string name, params object[] args) => AppWindow.Call(o, name, args);

    public TabsTests() { Directory.CreateDirectory(dir); }

    public void Dispose()
    {
        // Closing runs the window's own closing handlers. Disposing follows for both kinds of
        // form, and the folder is removed last, after the window has let go of its files.
        if (f != null && !bare) f.Close();
        f?.Dispose();
        Directory.Delete(dir, true);
    }

    void Redirect(MainForm m) { m.UrlFolder = dir + "/"; m.UrlList = dir + "/List.xml"; m.notCloseList = dir + "/NClose.xml"; }

    void Open()
    {
        // Redirect is handed to AppWindow.Open, so the window uses this test's folder for its
        // lists.
        f = AppWindow.Open(Redirect);
        // Fixed values for the two open-style flags, which the expected tab orders and focus in
        // these tests assume.
        f.newAndFocus = true;
        f.newAndLast = false;
        P(() => f.moveBiaoQian != null, 3000);
        // Later windows' LAN chat finds its ports taken and says so in message boxes on their own
        // threads, whose loops would take this thread's X events.
        P(() => Boxes().Length >= 2, 1500);
        // Each box belongs to another thread, so Close is marshalled there with Invoke rather than
        // called from this thread.
        foreach (Form box in Boxes())
            box.Invoke(new MethodInvoker(box.Close));
    }

    /// <summary>
    /// Matched by the type's name string, so every open form whose class is named MessageBoxForm is
    /// counted.
    /// </summary>
    static Form[] Boxes() => Application.OpenForms.Cast<Form>().Where(b => b.GetType().Name == "MessageBoxForm").ToArray();

    string Page(string name, string title)
    {
        string path = Path.Combine(dir, name);
        // A null title writes a page with no title element, which checks that the address is then
        // shown in place of a title.
        File.WriteAllText(path, title == null ? "<html></html>" : "<title>" + title + "</title>");
        return new Uri(path).AbsoluteUri;
    }

    C_Panel Tab(int i) => (C_Panel)f.web_list.Controls[i];
    string[] Labels() => f.web_list.Controls.Cast<C_Panel>().Select(p => p._Label.Text).ToArray();
    string[] Names() => f.web_list.Controls.Cast<Control>().Select(p => p.Name).ToArray();
    /// <summary>
    /// Also requires C_ArrayList to have more than i entries, so Tab(i) is not read before that tab
    /// exists. On timeout the message lists the current labels.
    /// </summary>
    void WaitAt(int i, string label) => Assert.True(P(() => W.C_ArrayList.Count > i && Tab(i)._Label.Text == label), string.Join("|", Labels()));
    void Wait(params string[] labels) => Assert.True(P(() => Labels().SequenceEqual(labels)), string.Join("|", Labels()));
    /// <summary>
    /// Waits on whichever tab is current (Now_num), so it works both for the first tab and for a
    /// newly focused one.
    /// </summary>
    void Go(string url, string title) { AppWindow.Go(f, url); Assert.True(P(() => Tab(W.Now_num)._Label.Text == title), Tab(W.Now_num)._Label.Text); }
    void Click(int i) => Call(W, "CC_Panel_MouseDown", Tab(i)._Label, Left(5, 5));
    void Menu(int item, int tab)
    {
        // SetSourceControl is non-public on ContextMenuStrip. Calling it makes the menu's
        // SourceControl the tab's label, as if the menu had been opened by right-clicking that
        // tab, and the items then act on that tab.
        typeof(ContextMenuStrip).GetMethod("SetSourceControl", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f.tab_Menu, new object[] { Tab(tab)._Label });
        // Items are picked by position. The tests below show what each index is expected to do.
        f.tab_Menu.Items[item].PerformClick();
    }
    string[] History() => Rows(f.UrlList, "UrlList", "Url");
    static string[] Rows(string file, string element, string attribute)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(file);
        // Returns the attribute from every matching element in file order. An element without it
        // gives an empty string.
        return doc.GetElementsByTagName(element).Cast<XmlElement>().Select(e => e.GetAttribute(attribute)).ToArray();
    }

    [Fact]
    public void TabMenuItemsDoTheCallsTheyName()
    {
        Open();
        string a = Page("a.html", "甲"), b = Page("b.html", "乙");
        Go(a, "甲");
        // With one tab showing 甲, item 0 adds a tab, and the next Go loads 乙 into it because Go
        // waits on the current tab.
        Menu(0, 0);
        Go(b, "乙");
        // Item 5 on tab 0 is expected to add a copy of 甲 at the end: 甲, 乙, 甲.
        Menu(5, 0);
        Wait("甲", "乙", "甲");
        // Rewriting the file changes its title, so a reload through item 1 shows up as 甲2 on tab 0
        // only.
        File.WriteAllText(new Uri(a).LocalPath, "<title>甲2</title>");
        Menu(1, 0);
        Wait("甲2", "乙", "甲");
        Menu(2, 1);
        Wait("甲2", "甲");
        // After item 9 the second 甲 tab also reads 甲2, since it reloads the rewritten file.
        Menu(9, 0);
        Wait("甲2", "甲2");
        // Item 10 brings back the 乙 tab that was closed by item 2.
        Menu(10, 0);
        Wait("甲2", "甲2", "乙");
        Menu(0, 0);
        Wait("甲2", "甲2", "乙", "about:blank");
        // Item 4 on tab 3 leaves only that tab. Item 6 below is expected to leave the strip
        // unchanged.
        Menu(4, 3);
        Wait("about:blank");
        Menu(6, 0);
        Wait("about:blank");
        // Both addresses were closed twice, yet each appears once, in the order of their first
        // close.
        Assert.Equal(new[] { b, a }, History());
    }

    [Fact]
    public void GoMenuOpensTheAddressInANewTabAndOpenStyleDecidesItsFocus()
    {
        Open();
        f.TextBox_url.Text = Page("c.html", "丙");
        f.go_mune.Items[0].PerformClick();
        WaitAt(1, "丙");
        // The new tab was opened as tab 1 and took focus.
        Assert.Equal(1, W.Now_num);
        // The openStyle click toggles the style, so the next new tab (tab 2) opens without taking
        // focus from tab 1. The finally block toggles it back even if an assertion fails.
        Call(f, "openStyle_Click", f.openStyle, EventArgs.Empty);
        try
        {
            f.go_mune.Items[0].PerformClick();
            WaitAt(2, "丙");
            Assert.Equal(1, W.Now_num);
        }
        finally
        {
            Call(f, "openStyle_Click", f.openStyle, EventArgs.Empty);
        }
    }

    [Fact]
    public void WidthsShrinkAndTheStripScrollsByArrowsWheelAndClosingWithinItsEnds()
    {
        Open();
        f.Width = 1000;
        // Eleven more tabs make twelve in a 1000-pixel window. With six tabs each still has its
        // full 150 pixels, and with twelve each shrinks to 89.
        for (int i = 1; i < 12; i++)
        {
            W.createWebBrowser("about:blank", true, true);
            if (i == 5)
                Assert.True(P(() => Tab(0).Width == 150, 3000));
        }
        Assert.True(P(() => Tab(0).Width == 89 && Tab(11).Width == 89, 3000));
        for (int i = 0; i < 20; i++)
            f.pictureBox_left_Click(null, EventArgs.Empty);
        Assert.Equal(0, Tab(0).Left);
        f.pictureBox_right_Click(null, EventArgs.Empty);
        // One right step moves the strip by 90 pixels, one tab pitch.
        Assert.Equal(-90, Tab(0).Left);
        for (int i = 0; i < 20; i++)
            f.pictureBox_right_Click(null, EventArgs.Empty);
        // Past its other end the strip stops with the last tab's right edge at the strip's client
        // width.
        Assert.Equal(f.web_list.ClientSize.Width, Tab(11).Right);
        int end = Tab(0).Left;
        Assert.True(P(() => f.CC_Music != null, 5000));
        // The cursor is put over the strip before the wheel event. A delta of 120 is expected to
        // scroll one step back (+90).
        Cursor.Position = f.PointToScreen(new Point(f.web_list.Left + 50, f.web_list.Top + 10));
        Call(f, "MainForm_MouseWheel", f, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
        Assert.Equal(end + 90, Tab(0).Left);

        // AccessibleDescription is seeded with 5000 so the next assertion can only pass if closing
        // a tab recomputes it.
        f.web_list.AccessibleDescription = "5000";
        W.deleteWebbrowser(11);
        // Expected value with 11 tabs left: 90 × 11 = 990 pixels of tabs minus the strip's width.
        // Once 3 tabs remain they fit, and the value is "0".
        Assert.Equal((90 * 11 - f.web_list.Width).ToString(), f.web_list.AccessibleDescription);
        for (int i = 10; i > 2; i--)
            W.deleteWebbrowser(i);
        Assert.Equal("0", f.web_list.AccessibleDescription);
    }

    [Fact]
    public void DragAlongTheStripReordersAndFarOffOpensItsOwnWindow()
    {
        Open();
        string a = Page("a.html", "甲"), b = Page("b.html", "乙"), c = Page("c.html", "丙");
        Go(a, "甲");
        W.createWebBrowser(b, true, true);
        W.createWebBrowser(c, true, true);
        Wait("甲", "乙", "丙");
        Label l = Tab(2)._Label;
        Call(W, "CC_Panel_MouseDown", l, Left(5, 5));
        // Moves to the left in steps while the button is down. The floating tab, moveBiaoQian,
        // must be visible during the drag.
        foreach (int x in new[] { 0, -50, -150, -300 })
            Call(W, "_Label_MouseMove", l, Left(x, 5));
        Assert.True(f.moveBiaoQian.Visible);
        // Releasing at x = -300, left of the first tab, puts the dragged tab first and makes it
        // current.
        Call(W, "_Label_MouseUp", l, Left(-300, 5));
        Wait("丙", "甲", "乙");
        Assert.Equal(0, W.Now_num);
        Assert.Equal(new[] { c, a, b }, W.C_ArrayList_Url.Cast<string>());
        // Panel names are renumbered to match list order after the move.
        Assert.Equal(new[] { "CC_P0", "CC_P1", "CC_P2" }, Names());

        Call(W, "CC_Panel_MouseDown", Tab(1)._Label, Left(5, 5));
        // Releasing 200 pixels below the strip detaches the tab. 甲 leaves the strip and opens in a
        // separate Nwebbrowser window, which the test disposes itself.
        Call(W, "_Label_MouseUp", Tab(1)._Label, Left(5, 200));
        Wait("丙", "乙");
        Nwebbrowser n = Application.OpenForms.OfType<Nwebbrowser>().Single();
        try
        {
            Assert.True(P(() => n.Text == "甲"), n.Text);
        }
        finally
        {
            n.Dispose();
        }
    }

    [Fact]
    public void BackForwardTitleProgressStatusAndFavicon()
    {
        Open();
        Go(Page("a.html", "甲"), "甲");
        Go(Page("b.html", "乙"), "乙");
        Call(f, "W_back_Click", f.W_back, EventArgs.Empty);
        Wait("甲");
        Assert.True(((WebBrowser)W.C_ArrayList[0]).CanGoForward);
        Call(f, "W_forw_Click", f.W_forw, EventArgs.Empty);
        Wait("乙");
        // The window title is the page title followed by " - aIE浏览器".
        Assert.Equal("乙 - aIE浏览器", f.Text);
        // A finished load leaves the progress bar at 98 and the status text empty.
        Assert.True(P(() => f.progressBar_web.Value == 98 && f.stat.Text == "", 3000));
        Assert.True(f.pictureBox8.Bounds.Contains(f.progressBar_web.Bounds));
        // A lower child index is in front in WinForms z-order, so the bar is drawn over
        // pictureBox8, inside its bounds.
        Assert.True(f.Controls.GetChildIndex(f.progressBar_web) < f.Controls.GetChildIndex(f.pictureBox8));

        // Icons are cached under IcoCache beside the program, one file per host. It is deleted
        // first so the assertion sees a new fetch.
        string ico = Path.Combine(Path.Combine(Application.StartupPath, "IcoCache"), "www.homepage.example.ico");
        File.Delete(ico);
        Go("http://www.homepage.example/", "主页");
        // Compares one pixel of the tab's icon with the cached icon drawn at 16 × 16.
        Assert.True(P(() => File.Exists(ico) && ((Bitmap)Tab(0)._PictureBox.Image).GetPixel(8, 8) == new Icon(ico, 16, 16).ToBitmap().GetPixel(8, 8)));
    }

    [Fact]
    public void StopLeavesALoadUnfinishedWhileTheStatusBarShowsIt()
    {
        Open();
        // Port 0 lets the system pick a free port. The listener accepts nothing until after the
        // stop, so the load stays open.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/slow.html";
        AppWindow.Go(f, url);
        Assert.True(P(() => f.stat.Text == "Opening " + url, 5000), f.stat.Text);
        // Item 8 is expected to stop the load and clear the status bar.
        Menu(8, 0);
        Assert.True(P(() => f.stat.Text == "", 3000), f.stat.Text);
        // The browser connected during navigation, so this accept returns at once. The page is
        // sent only after the stop.
        using (TcpClient client = server.AcceptTcpClient())
        {
            byte[] page = Encoding.UTF8.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/html\r\n\r\n<title>慢</title>");
            client.GetStream().Write(page, 0, page.Length);
        }
        server.Stop();
        // Gives the late page 1.5 seconds to arrive. The label must still be the address, not its
        // title.
        P(() => false, 1500);
        Assert.Equal(url, Tab(0)._Label.Text);
    }

    [Fact]
    public void ASlowPageFillsTheBarAsItComesAndAFinishedOneTheWholeFrame()
    {
        Open();
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        AppWindow.Go(f, "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/big.html");
        Task<TcpClient> accept = server.AcceptTcpClientAsync();
        Assert.True(P(() => accept.IsCompleted, 5000));
        using (TcpClient client = accept.Result)
        {
            // The 18 bytes of "<title>big</title>" plus the zeros written next make 20000 of the
            // 40000 declared bytes. Half the page should put the bar strictly between 0 and 98.
            byte[] head = Encoding.UTF8.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/html\r\nContent-Length: 40000\r\n\r\n<title>big</title>");
            client.GetStream().Write(head, 0, head.Length);
            client.GetStream().Write(new byte[20000 - 18], 0, 20000 - 18);
            Assert.True(P(() => f.progressBar_web.Value > 0 && f.progressBar_web.Value < 98, 5000), f.progressBar_web.Value.ToString());
            client.GetStream().Write(new byte[20000], 0, 20000);
        }
        server.Stop();
        Assert.True(P(() => f.progressBar_web.Value == 98, 5000));
        // When loading completes, the bar's inner panel reaches one pixel short of the bar's full
        // width.
        Assert.Equal(f.progressBar_web.Width - 1, f.progressBar_web._Panel.Right);
    }

    [Fact]
    public void AnEmptyAddressGivesTheBlankPageAndNoTitleShowsTheAddress()
    {
        Open();
        // An empty address shows about:blank in the tab and the separate CC_about_blank view.
        Go("", "about:blank");
        Assert.True(f.CC_about_blank.Visible);
        string n = Page("n.html", null);
        AppWindow.Go(f, n);
        // With no title, both the window title and the tab label fall back to the page's address.
        Assert.True(P(() => f.Text == n + " - aIE浏览器"), f.Text);
        Assert.Equal(n, Tab(0)._Label.Text);
        Assert.False(f.CC_about_blank.Visible);
    }

    [Fact]
    public void ClosedPagesGoToHistoryOnceNotTheStartPageAndTheDropDownOpensThem()
    {
        Open();
        string a = Page("a.html", "甲");
        // Each page is opened as tab 1, waited on, then closed. The start page's label is 起始页.
        foreach (string url in new[] { a, a, f.MainPage })
        {
            W.createWebBrowser(url, true, true);
            WaitAt(1, url == a ? "甲" : "起始页");
            W.deleteWebbrowser(1);
        }
        // a was closed twice and the start page once, but history holds a single row for a.
        Assert.Equal(new[] { a }, History());

        Call(f, "pictureBox3_MouseDown", f.pictureBox3, Left(1, 1));
        Assert.True(f.C_list.Visible);
        // Each drop-down row holds the address in its second child label.
        Label row = (Label)f.C_list.Controls[0].Controls[1];
        Assert.Equal(a, row.Text);
        // Clicking the row opens it in the current tab, so the strip ends with one tab, 甲.
        Call(f, "_Label_MouseClick", row, Left(1, 1));
        Wait("甲");
    }

    [Fact]
    public void OpenPagesAreKeptInNCloseUntilClosedAndANormalExitEmptiesIt()
    {
        // Pages left open by an exit that was not normal: the start page still gets them.
        File.WriteAllText(dir + "/NClose.xml", "<Lists><List url='http://x.example/' title='X' Date='2026/1/2 3:04:05' /></Lists>");
        Open();
        string a = Page("a.html", "甲"), b = Page("b.html", "乙");
        Go(a, "甲");
        // Opening the first page rewrites NClose.xml with only the pages open now.
        Assert.Equal(new[] { a }, Rows(f.notCloseList, "List", "url"));
        // getNotClose still returns the entry that was in the file before Open, joined with <|>
        // and ended with <@>.
        Assert.Equal("http://x.example/<|>X<|>2026/1/2 3:04:05<|>2026/1/2<@>", f.getNotClose());
        W.createWebBrowser(b, true, true);
        Wait("甲", "乙");
        // Each open or close rewrites NClose.xml, so it lists the open tabs in strip order.
        Assert.Equal(new[] { a, b }, Rows(f.notCloseList, "List", "url"));
        W.deleteWebbrowser(0);
        Assert.Equal(new[] { b }, Rows(f.notCloseList, "List", "url"));
        // A user close counts as a normal exit and empties the list.
        Call(f, "MainForm_FormClosing", f, new FormClosingEventArgs(CloseReason.UserClosing, false));
        Assert.Empty(Rows(f.notCloseList, "List", "url"));
        // The address box loses its focus after that, and reads the active tab.
        Call(f, "TextBox_url_LostFocus", f.TextBox_url, EventArgs.Empty);
    }

    [Fact]
    public void TheProgramsOwnAddressChangesOpenNoDropDownTypingDoes()
    {
        Open();
        string a = Page("a.html", "甲");
        // One history entry whose address matches the page opened below.
        f._list = new ArrayList(new[] { new historyClass(a, "甲", "", "") });
        f.TextBox_url.Focus();
        // On failure, lists every open form, so a window that took focus can be found.
        Assert.True(P(() => f.TextBox_url.Focused, 3000), string.Join("|", Application.OpenForms.Cast<Form>().Select(o => o.GetType().Name + ":" + o.Text + ":" + o.Visible + ":" + o.Modal)));
        // Opening a tab changes the address box from code. For 1.5 seconds the drop-down must stay
        // closed.
        W.createWebBrowser(a, true, false);
        WaitAt(1, "甲");
        P(() => f.C_list.Visible, 1500);
        Assert.False(f.C_list.Visible);
        // A key press followed by a text change is treated as typing and opens the drop-down.
        Call(f, "TextBox_url_KeyPress", f.TextBox_url, new KeyPressEventArgs('f'));
        f.TextBox_url.Text = "f";
        Assert.True(P(() => f.C_list.Visible, 3000));
    }

    [Fact]
    public void AMusicAddressOpensTheMusicDialogInsteadOfNavigating()
    {
        Open();
        string a = Page("a.html", "甲");
        Go(a, "甲");
        using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 300 })
        {
            // Runs on this thread's message loop and closes any dealWebMusic window that is open
            // when it ticks.
            t.Tick += delegate { foreach (Form d in Application.OpenForms.OfType<dealWebMusic>().ToArray()) d.Close(); };
            t.Start();
            AppWindow.Go(f, "http://music.example/a.MP3?x=1");
        }
        // An upper-case .MP3 followed by a query string still counts as music. The address goes to
        // the dialog, and the tab keeps a.
        Assert.Equal("http://music.example/a.MP3?x=1", f._dealWebMusic.url);
        Assert.Equal(a, W.C_ArrayList_Url[0]);
    }

    [Fact]
    public void TheCommandLineOpensInTheFirstTabAndALaterCopyHandsItsOver()
    {
        // A fresh event, so a signal left from elsewhere does not hand over an address early.
        Program.ProgramStarted = new EventWaitHandle(false, EventResetMode.AutoReset);
        Open();
        // Whatever the runner passed as the first argument is expected in Program.pathC and in the
        // first tab's URL, compared without case.
        string arg = Environment.GetCommandLineArgs()[1];
        Assert.Equal(arg, Program.pathC);
        Assert.True(P(() => ((WebBrowser)W.C_ArrayList[0]).Url.OriginalString.ToLower().Contains(arg.ToLower())));

        // The default value under HKCU\Software\aIE holds a quoted program path followed by an
        // address. Setting ProgramStarted makes the running window open that address in a new tab.
        Registry.SetValue(@"HKEY_CURRENT_USER\Software\aIE", "", "\"/opt/aIE/aIE.exe\" " + Page("d.html", "丁"));
        Program.ProgramStarted.Set();
        try
        {
            WaitAt(1, "丁");
        }
        finally
        {
            // Removes the value and replaces the event whether the wait passed or not.
            Registry.CurrentUser.OpenSubKey(@"Software\aIE", true).DeleteValue("", false);
            Program.ProgramStarted = new EventWaitHandle(false, EventResetMode.AutoReset);
        }
    }

    [Fact]
    public void WindowChromeMaxRestorePinAndTheResizeCorner()
    {
        Open();
        Call(f, "C_max_Click", f.C_max, EventArgs.Empty);
        Assert.Equal("max", f.C_max.AccessibleDescription);
        // 17 is HTBOTTOMRIGHT. A maximised window offers no resize corner.
        Assert.NotEqual(17, HitTest(f.Right - 5, f.Bottom - 5));
        Call(f, "C_max_Click", f.C_max, EventArgs.Empty);
        Assert.Equal("min", f.C_max.AccessibleDescription);
        Assert.Equal(17, HitTest(f.Right - 5, f.Bottom - 5));
        // Restored, the corner answers only near the edge: 5 pixels in does, 30 pixels in does
        // not.
        Assert.NotEqual(17, HitTest(f.Right - 30, f.Bottom - 5));
        // pictureBox10 toggles TopMost on each click.
        Call(f, "pictureBox10_Click", f.pictureBox10, EventArgs.Empty);
        Assert.True(f.TopMost);
        Call(f, "pictureBox10_Click", f.pictureBox10, EventArgs.Empty);
        Assert.False(f.TopMost);
    }

    int HitTest(int x, int y)
    {
        // 0x84 is WM_NCHITTEST. Its lParam carries the screen y in the high 16 bits and x in the
        // low 16 bits.
        object[] args = { Message.Create(f.Handle, 0x84, IntPtr.Zero, (IntPtr)((y << 16) | x)) };
        // WndProc takes the Message by ref. Reflection writes the changed value back into args, so
        // Result is read from there.
        f.GetType().GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, args);
        return ((Message)args[0]).Result.ToInt32();
    }

    [Fact]
    public void ClickSwitchesInsertAndClosingKeepNamesInListOrderDoubleClickBlanksTheLastTab()
    {
        Open();
        string p0 = Page("0.html", "零");
        Go(p0, "零");
        W.createWebBrowser(Page("1.html", "一"), true, true);
        W.createWebBrowser(Page("2.html", "二"), true, true);
        Click(0);
        Assert.Equal("零 - aIE浏览器", f.Text);
        Assert.Equal(p0, f.TextBox_url.Text);
        // Opening without focus puts the new tab right after the current tab 0, not at the end.
        W.createWebBrowser(Page("3.html", "三"), true, false);
        Wait("零", "三", "一", "二");
        Assert.Equal(new[] { "CC_P0", "CC_P1", "CC_P2", "CC_P3" }, Names());
        W.deleteWebbrowser(1);
        Wait("零", "一", "二");
        Assert.Equal(new[] { "CC_P0", "CC_P1", "CC_P2" }, Names());
        // The tab's close button works like deleteWebbrowser, and the window title follows the new
        // current tab.
        Call(W, "_PictureBox_Close_Click", Tab(0)._PictureBox_Close, EventArgs.Empty);
        Wait("一", "二");
        Assert.Equal("一 - aIE浏览器", f.Text);
        W.deleteWebbrowser(1);
        // Two mouse-downs on the only tab left are expected to turn it into about:blank instead of
        // closing it.
        Click(0);
        Click(0);
        Wait("about:blank");
    }

    void Bare()
    {
        f = new MainForm();
        bare = true;
        // The redirect comes before UrlList_load and getHistoryUrlList, so both read and write
        // this test's files.
        Redirect(f);
        Call(f, "UrlList_load");
        f.getHistoryUrlList();
    }

    [Fact]
    public void HistoryIsTrimmedPast300ToTheNewest100AndWrittenOnceIgnoringCase()
    {
        // 301 rows, h0 through h300.
        File.WriteAllText(dir + "/List.xml", "<Lists>" + string.Concat(Enumerable.Range(0, 301).Select(i =>
            "<UrlList Url=\"http://h" + i + ".example/\" Domain=\"d\" Title=\"t\" Date=\"d\" />")) + "</Lists>");
        Bare();
        // Past 300 rows the load keeps the newest 100 (h201 through h300), so h201 comes first.
        Assert.Equal(100, History().Length);
        Assert.Equal("http://h201.example/", History()[0]);

        C_WebBrowser w = new C_WebBrowser(f);
        w.writeHistoryUrl("http://new.example/A", "new.example", "新");
        // Differs only in case, so it is not written again.
        w.writeHistoryUrl("HTTP://NEW.EXAMPLE/a", "new.example", "新");
        w.writeHistoryUrl("Start:Page", "", "起始页");
        w.writeHistoryUrl("http://untitled.example/", "untitled.example", "");
        // The start page and the untitled address are not written either, so 100 + 1 rows.
        Assert.Equal(101, History().Length);
        Assert.Equal("http://new.example/A", History()[100]);
    }

    [Fact]
    public void FindUrlRanksAddressPrefixThenDomainThenWwwThenContainsAndDropsOldRows()
    {
        Bare();
        // Text of each drop-down row's second child, the address.
        Func<string[]> rows = () => f.C_list.Controls.Cast<Control>().Select(r => r.Controls[1].Text).ToArray();
        f._list = new ArrayList(new[] { "http://xab.com/", "http://www.ab.com/", "http://ab.com/", "ab.example/" }.Select(u => new historyClass(u, "t", "d", "d")).ToArray());
        Call(f, "findUrl", "AB");
        Assert.Equal(new[] { "ab.example/", "http://ab.com/", "http://www.ab.com/", "http://xab.com/" }, rows());
        Call(f, "findUrl", "xab");
        // A second search replaces the rows of the first.
        Assert.Equal(new[] { "http://xab.com/" }, rows());
        f._list = new ArrayList(Enumerable.Range(0, 12).Select(i => new historyClass("http://ab" + i + ".com/", "t", "d", "d")).ToArray());
        Call(f, "findUrl", "ab");
        // Twelve matches give twelve rows.
        Assert.Equal(12, rows().Length);
        Call(f, "findUrl", "ab1");
        // Only ab1, ab10 and ab11 contain "ab1", and they come in reverse list order.
        Assert.Equal(new[] { "http://ab11.com/", "http://ab10.com/", "http://ab1.com/" }, rows());
    }

    [Fact]
    public void AFirstTabOpenedWithoutFocusGetsOneStripEntry()
    {
        Bare();
        // A fresh C_WebBrowser on the unshown form, so the strip starts empty.
        f.CC_WebBrowser = new C_WebBrowser(f);
        W.createWebBrowser(Page("a.html", "甲"), false, true);
        // Opening without focus still adds exactly one strip panel, and it becomes tab 0.
        Assert.Equal(new[] { "CC_P0" }, Names());
        Assert.Equal(0, W.Now_num);
    }

    [Fact]
    public void FaviconFetchesLetTextAnswersGoAndSaveNone()
    {
        TcpListener port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
        // The port is freed again so HttpListener can bind it. Every request gets a short
        // text/html answer.
        port.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        Task.Run(() =>
        {
            while (server.IsListening)
                try
                {
                    HttpListenerResponse r = server.GetContext().Response;
                    r.ContentType = "text/html";
                    // Sends the body and closes the response synchronously. Stopping the server
                    // makes GetContext throw, which the loop swallows until IsListening is false.
                    r.Close(Encoding.ASCII.GetBytes("<html></html>"), false);
                }
                catch (Exception) { }
        });
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        // With no proxy, requests go straight to the loopback server. The saved proxy is restored
        // in finally.
        WebRequest.DefaultWebProxy = null;
        try
        {
            string file = Path.Combine(dir, "f.ico");
            // Four fetches, more than the default two connections per host, so a text answer left
            // open would stall the later calls.
            Task<long> saves = Task.Run(() => Enumerable.Range(0, 4).Sum(i => C_WebBrowser.SaveFileFromUrl(file, url + "favicon.ico")));
            Assert.True(saves.Wait(15000), "a text answer held its connection");
            // The sum of what the four calls return must be 0, and no file may be created.
            Assert.Equal(0, saves.Result);
            Assert.False(File.Exists(file));
        }
        finally
        {
            WebRequest.DefaultWebProxy = proxy;
            server.Stop();
        }
    }
}
