/*
 * Checks the start page's data calls on MainForm and StartPageDate, the blank-page tiles, the
 * options and skin files, alarms, and the rule that clears stored folders when the machine name
 * changes. Files are written under the program's own startup folder and settings under the current
 * user's Software\aIE key. The constructor therefore records the Clock0, Clock1 and ShutDown
 * values, and Dispose writes them back or deletes them. MichName is set to this host before each
 * test, which keeps a new MainForm from clearing the folders. Favourites tests point
 * StartPageDate's static paths into the per-test temporary folder and restore them in finally.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using aIE;
using Microsoft.Win32;
using Xunit;

// Start page (window.external), blank-page tiles and search, options, skin, alarms, host-name rule.
public class StartPageTests : IDisposable
{
    /// <summary>
    /// The Web, downinfo, userSet and Music folders live here, shared by every test, so files
    /// written here stay after a test unless it deletes them.
    /// </summary>
    static string exe = Application.StartupPath;
    string dir = Path.Combine(Path.GetTempPath(), "aIE-start-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// One value per entry of names, in the same order, null when the value was absent.
    /// </summary>
    object[] saved;
    static string[] names = { "Clock0", "Clock1", "ShutDown" };

    public StartPageTests()
    {
        Directory.CreateDirectory(dir);
        // Options.xml and AboutBlank.xml are written under Web, so the folder must exist first.
        Directory.CreateDirectory(Path.Combine(exe, "Web"));
        saved = names.Select(n => Reg(n)).ToArray();
        // With a missing or different MichName, the next MainForm clears the stored folders, as
        // the host-name test shows.
        Reg("MichName", Dns.GetHostName());
    }

    public void Dispose()
    {
        for (int i = 0; i < names.Length; i++)
            Reg(names[i], saved[i]);
        Directory.Delete(dir, true);
    }

    // A fresh handle each time: under Mono, closing another handle on the key spoils an open one.
    static object Reg(string name)
    {
        using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\aIE"))
            return k.GetValue(name);
    }

    /// <summary>
    /// A null value deletes the entry, and passing false means an absent entry raises no error.
    /// </summary>
    static void Reg(string name, object value)
    {
        using (RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\aIE"))
            if (value == null) k.DeleteValue(name, false); else k.SetValue(name, value);
    }

    static object Field(object o, string name)
    {
        // GetField returns null for an unknown name, so a wrong name fails here with a
        // NullReferenceException.
        return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    [Theory]
    [InlineData(null, false)]
    [InlineData("another-host", false)]
    [InlineData("", true)]
    public void HostNameRule_FirstStartOrOtherHostClearsTheFolders(string saved, bool kept)
    {
        // A null saved value deletes MichName, which acts as a first start. "" writes this host,
        // the one case where files are kept.
        Reg("MichName", saved == "" ? Dns.GetHostName() : saved);
        string[] files = { "Web/old.txt", "downinfo/a.xml", "userSet/tools.xml", "Music/x.mp3" };
        foreach (string f in files)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(exe, f)));
            File.WriteAllText(Path.Combine(exe, f), "x");
        }
        new MainForm().Dispose();
        foreach (string f in files)
            Assert.Equal(kept, File.Exists(Path.Combine(exe, f)));
        // Whatever was stored before, the new MainForm leaves this host's name behind.
        Assert.Equal(Dns.GetHostName(), Reg("MichName"));
        foreach (string f in files)
            File.Delete(Path.Combine(exe, f));
    }

    [Fact]
    public void Favourites_PageStringIsParsedWrittenAndEdited()
    {
        string file = StartPageDate.FavoritesSaveFileName, fav = StartPageDate.FavoritesPath;
        StartPageDate.FavoritesSaveFileName = Path.Combine(dir, "FavoritesLists.xml");
        StartPageDate.FavoritesPath = dir;
        File.WriteAllText(StartPageDate.FavoritesSaveFileName, "<Lists/>");
        MainForm f = new MainForm();
        try
        {
            // Items without one "|,|" are dropped, a section without "|%|" is an empty folder, " fl " is the root.
            f.setSCJ("FL|%|主页,[x,y]|,|http://a/|!|坏项|!||*|新闻|%|b|,|http://b/|!||*|空|*| fl |%|c|,|http://c/|!|");
            // "坏项" had no "|,|" and is gone. The " fl " item c joins the FL root after 主页. "空" now
            // ends in "|%|".
            Assert.Equal("FL|%|主页,[x,y]|,|http://a/|!|c|,|http://c/|!||*|新闻|%|b|,|http://b/|!||*|空|%|", f.getSCJ());
            f.deleteSCJList("新闻", "b", "http://b/");
            // Root items are deleted through the folder name 根目录 rather than FL.
            f.deleteSCJList("根目录", "c", "http://c/");
            f.deleteSCJFolder("空");
            Assert.Equal("FL|%|主页,[x,y]|,|http://a/|!||*|新闻|%|", f.getSCJ());
        }
        finally
        {
            f.Dispose();
            StartPageDate.FavoritesSaveFileName = file;
            StartPageDate.FavoritesPath = fav;
        }
    }

    static void Shortcuts(string folder, params string[] names)
    {
        foreach (string n in names)
            if (n.EndsWith(".lnk"))
                File.WriteAllBytes(Path.Combine(folder, n), new byte[] { 0x4c, 0, 0, 0, 1, 0x14, 2, 0 });
            else
                File.WriteAllText(Path.Combine(folder, n + ".url"), "[InternetShortcut]\r\nURL=http://" + n + "/\r\n");
    }

    // A shell link (.lnk) holds no [InternetShortcut] part: it is passed over, not the end of the scan.
    [Fact]
    public void Favourites_ListIsBuiltFromEveryShortcut_NewOnesAreReported()
    {
        string file = StartPageDate.FavoritesSaveFileName, fav = StartPageDate.FavoritesPath;
        StartPageDate.FavoritesSaveFileName = Path.Combine(dir, "FavoritesLists.xml");
        StartPageDate.FavoritesPath = Path.Combine(dir, "Favorites");
        try
        {
            // Before the Favorites folder exists the list cannot be built; it is once the folder is there.
            Record.Exception(() => StartPageDate.getSCJ());
            string news = Path.Combine(StartPageDate.FavoritesPath, "新闻");
            Directory.CreateDirectory(news);
            Shortcuts(StartPageDate.FavoritesPath, "a", "b.lnk", "c");
            Shortcuts(news, "a", "b.lnk", "c");
            // One section for the root and one for 新闻; the root comes first with no name marker
            // checked.
            string[] parts = StartPageDate.getSCJ().Split(new[] { "|*|" }, StringSplitOptions.None);
            Assert.Equal(2, parts.Length);
            Assert.StartsWith("新闻|%|", parts[1]);
            foreach (string p in parts)
                Assert.Equal(new[] { "a,[x,y]|,|http://a/", "c,[x,y]|,|http://c/" }, p.Substring(p.IndexOf("|%|") + 3).Split(new[] { "|!|" }, StringSplitOptions.RemoveEmptyEntries).OrderBy(x => x));

            Shortcuts(StartPageDate.FavoritesPath, "d", "e.lnk", "f");
            foreach (string n in new[] { "d.url", "e.lnk", "f.url" })
                File.SetLastWriteTime(Path.Combine(StartPageDate.FavoritesPath, n), DateTime.Now.AddMinutes(1));
            Assert.Equal(new[] { "d(,)http://d/", "f(,)http://f/" }, StartPageDate.checkNewList().Split(new[] { "|#|" }, StringSplitOptions.RemoveEmptyEntries).OrderBy(x => x));
        }
        finally
        {
            StartPageDate.FavoritesSaveFileName = file;
            StartPageDate.FavoritesPath = fav;
        }
    }

    [Fact]
    public void Favourites_ADamagedListGivesWhatCouldBeRead()
    {
        string file = StartPageDate.FavoritesSaveFileName;
        StartPageDate.FavoritesSaveFileName = Path.Combine(dir, "FavoritesLists.xml");
        try
        {
            File.WriteAllText(StartPageDate.FavoritesSaveFileName, "<Lists><list Name='a' Url='http://a/' /><list Name='b' /></Lists>");
            // The list element without Url is skipped, and the readable one is kept.
            Assert.Equal("FL|%|a|,|http://a/|!|", StartPageDate.getSCJ());
            File.WriteAllText(StartPageDate.FavoritesSaveFileName, "<Lists><list Name='a'");
            // XML cut off inside the first element yields only the empty root section.
            Assert.Equal("FL|%|", StartPageDate.getSCJ());
        }
        finally
        {
            StartPageDate.FavoritesSaveFileName = file;
        }
    }

    [Fact]
    public void StartPage_HistoryPagesLeftOpenAndSign()
    {
        MainForm f = new MainForm();
        f.UrlList = Path.Combine(dir, "List.xml");
        f.notCloseList = Path.Combine(dir, "NClose.xml");
        File.WriteAllText(f.UrlList, "<Lists><UrlList Url='http://a/' Title='甲' Domain='a' Date='1/2/2026' /><UrlList Url='http://b/' Title='乙' Domain='b' Date='1/3/2026' /></Lists>");
        File.WriteAllText(f.notCloseList, "<Lists><List url='http://c/' title='丙' Date='1/4/2026 9:00:00' /><List url='http://d/' title='' Date='1/5/2026 8:00:00' /></Lists>");
        f.getHistoryUrlList();
        // Records read "url<|>title<|>date" ending in "<@>", in reverse of the file order, which
        // is also latest first here.
        Assert.Equal("http://b/<|>乙<|>1/3/2026<@>http://a/<|>甲<|>1/2/2026<@>", f.getHistoryList());
        // Each record adds the date part of its full date. An empty title stays as an empty field
        // between separators.
        Assert.Equal("http://d/<|><|>1/5/2026 8:00:00<|>1/5/2026<@>http://c/<|>丙<|>1/4/2026 9:00:00<|>1/4/2026<@>", f.getNotClose());
        f.setSignValue("狮子座");
        Assert.Equal("狮子座", f.getSignValue());
        f.Dispose();
    }

    [Fact]
    public void ShutDownAndClockStrings()
    {
        MainForm f = new MainForm();
        f.setShutDown("7", "5");
        // The minute is padded to two digits.
        Assert.Equal("7:05", f.getShutDown());
        f.clearShutDown();
        Assert.Equal("", f.getShutDown());
        Reg("Clock0", null);
        Reg("Clock1", null);
        f.setClock("7", "5", "a.mp3", "起床", "1");
        f.setClock("8", "30", "", "每天", "0");
        f.setClock("8", "31", "", "x", "2");
        f.setClock("9", "0", "b.mp3", "再响", "1");
        // The last argument picks the list: "1" goes to Clock1 and "0" to Clock0. "2" is stored in
        // neither. Each entry is "|h:mm*music*text".
        Assert.Equal("|7:05*a.mp3*起床|9:00*b.mp3*再响", f.getClock1());
        Assert.Equal("|8:30**每天", f.getClock0());
        f.clearClock("7", "5", "a.mp3", "起床", "1");
        // Clearing an entry removes its text but keeps its leading "|", so an empty slot remains.
        Assert.Equal("||9:00*b.mp3*再响", f.getClock1());
        f.Dispose();
    }

    [Fact]
    public void AlarmAtItsTime_PlaysShowsMessageAndClearsOnceEntries()
    {
        MainForm f = new MainForm();
        f.MusicFolder = dir + "/Music/";
        f.MusicList = dir + "/Music/List.xml";
        AppWindow.Call(f, "MusicClass");
        Reg("ShutDown", "7:05");
        Reg("Clock1", "||7:05*" + dir + "/a.mp3*起床|7:06*b.mp3*明天");
        Reg("Clock0", "|7:05*http://m.example/d.mp3*");
        string shown = null;
        // The form's own message box runs a modal loop that still dispatches timer ticks, so this
        // timer can read and close any box titled 闹钟 while doShutDownAndClock waits on it.
        Timer t = new Timer { Interval = 300 };
        t.Tick += (s, e) => {
            foreach (Form m in Application.OpenForms.Cast<Form>().Where(m => m.Text == "闹钟").ToArray())
            {
                // Mono's message box keeps its text in msgbox_text.
                shown = (string)Field(m, "msgbox_text");
                m.Close();
            }
        };
        t.Start();
        AppWindow.Call(f, "doShutDownAndClock", "7:05");
        // The second call at the same time shows nothing new, because the once-only 7:05 entry is
        // already gone.
        AppWindow.Call(f, "doShutDownAndClock", "7:05");
        t.Stop();
        Assert.Equal("起床", shown);
        // The once-only list loses the entry that fired. The entry for 7:06 and the earlier empty
        // slots stay.
        Assert.Equal("|||7:06*b.mp3*明天", Reg("Clock1"));
        Assert.Equal("|7:05*http://m.example/d.mp3*", Reg("Clock0"));
        XmlDocument doc = new XmlDocument();
        doc.Load(f.MusicList);
        // Both alarms' music, the local file and the web address, are added to the playlist by
        // file name.
        Assert.Equal(new[] { "a.mp3", "d.mp3" }, doc.SelectNodes("//List").Cast<XmlElement>().Select(x => x.GetAttribute("name")));
        f.Dispose();
    }

    [Theory]
    [InlineData("0", "0", "0", true, true, false)]
    [InlineData("-1", "-1", "-1", false, false, true)]
    [InlineData("x", null, "", false, false, true)]
    public void OptionsPage_ZeroIsYesAndSurvivesRestart(string start, string tagopen, string tagsite, bool openStart, bool focus, bool last)
    {
        MainForm f = new MainForm();
        // "0" means yes. In the data, start and tagopen give OpenStartPage and newAndFocus only
        // when "0". tagsite "0" turns newAndLast off, while "-1" or "" turn it on. The third
        // argument "-1" leaves DefaultWeb false.
        f.setOption("http://www.homepage.example/", start, "-1", tagopen, tagsite);
        f.Dispose();
        // A second MainForm reads back what the first one saved.
        MainForm g = new MainForm();
        Assert.Equal(new object[] { "http://www.homepage.example/", openStart, false, focus, last },
            new object[] { g.IE_MainPage, g.OpenStartPage, g.DefaultWeb, g.newAndFocus, g.newAndLast });
        g.Dispose();
    }

    [Fact]
    public void DamagedOptionsFileIsRebuiltWithDefaults()
    {
        // A file with an unknown Skin element and StartPage False is replaced: the element goes
        // and the defaults return.
        File.WriteAllText(Path.Combine(exe, "Web/Options.xml"), "<Lists><Skin>blue</Skin><StartPage>False</StartPage></Lists>");
        new MainForm().Dispose();
        string s = File.ReadAllText(Path.Combine(exe, "Web/Options.xml"));
        Assert.DoesNotContain("Skin", s);
        Assert.Contains("<StartPage>True</StartPage>", s);
        Assert.Contains("<FormColor>#87CEFA</FormColor>", s);
    }

    [Fact]
    public void Skin_ColourAndBackgroundSavedOnLeavingAndShownAtNextStart()
    {
        MainForm f = new MainForm();
        // Thirteen 4 × 4 bitmaps, one for each background tile the colour panel shows.
        f._Bitmap = Enumerable.Range(0, 13).Select(i => new Bitmap(4, 4)).ToArray();
        AppWindow.Call(f, "pictureBox2_MouseClick", f.pictureBox2, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        C_Color c = f._C_Color;
        PictureBox[] bg = c.Controls.OfType<PictureBox>().OrderBy(p => (int)p.Tag).ToArray();
        Assert.Equal(13, bg.Length);
        AppWindow.Call(c, "_PictureBox_Click", bg[2], EventArgs.Empty);
        Assert.Same(f._Bitmap[2], f.BackgroundImage);
        AppWindow.Call(c, "_PictureBox_Click", bg[6], EventArgs.Empty);
        // Tile 6 clears the background instead of setting _Bitmap[6].
        Assert.Null(f.BackgroundImage);
        c.doColor(Color.FromArgb(5, 160, 255));
        AppWindow.Call(f, "_C_Color_Deactivate", c, EventArgs.Empty);
        Assert.False(c.Visible);
        // Leaving the panel hides it and saves the colour as #RRGGBB: (5, 160, 255) becomes
        // #05A0FF.
        Assert.Contains("<FormColor>#05A0FF</FormColor>", File.ReadAllText(Path.Combine(exe, "Web/Options.xml")));
        c.Dispose();
        f.Dispose();
        MainForm g = new MainForm();
        Assert.Equal(Color.FromArgb(5, 160, 255).ToArgb(), g.BackColor.ToArgb());
        // The next start restores both the colour and the chosen tile number.
        Assert.Equal("6", g.bitmapnum);
        g.Dispose();
    }

    [Fact]
    public void BlankPage_TilesLoadInPlaceOpenDeleteAndSearchWithSuggestions()
    {
        File.WriteAllText(Path.Combine(exe, "Web/AboutBlank.xml"), "<Lists><list num='0' name='主页' url='http://www.homepage.example/' picpath='' />"
            + "<list num='4' name='空' url='' picpath='' /><list num='x' name='坏' url='http://bad/' picpath='' /></Lists>");
        MainForm f = AppWindow.Open();
        try
        {
            C_about_blank b = new C_about_blank(f);
            b.Size = new Size(1000, 700);
            Panel[] u = Enumerable.Range(0, 9).Select(i => (Panel)b.Controls["U" + i]).ToArray();
            Assert.Equal(new[] { "http://www.homepage.example/", "", "", "", "", "", "", "", "" }, u.Select(p => p.AccessibleDescription));
            // Three tiles per row at 250 px steps (140, 390, 640); the fourth tile starts the next
            // row at 140.
            Assert.Equal(new[] { 140, 390, 640, 140 }, u.Take(4).Select(p => p.Left));

            AppWindow.Call(b, "_PictureBox2_MouseClick", u[0].Controls["P_pic"], new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            // Clicking a tile's picture loads its address into the current tab.
            Assert.Equal("http://www.homepage.example/", f.CC_WebBrowser.C_ArrayList_Url[f.CC_WebBrowser.Now_num]);
            // An empty address in the editor changes nothing.
            AppWindow.Call(b, "_PictureBox0_MouseClick", u[1].Controls["P_edit"], new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            AppWindow.Call(b, "_Button_Click", null, EventArgs.Empty);
            Assert.Equal("", u[1].AccessibleName);
            AppWindow.Call(b, "_PictureBox_MouseClick", u[0].Controls["P_close"], new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            // Closing a tile removes its address from the saved list, so a new page shows all nine
            // slots empty.
            Assert.DoesNotContain("homepage", File.ReadAllText(b.UrlList));
            using (C_about_blank again = new C_about_blank(f))
                Assert.Equal(9, again.Controls.OfType<Panel>().Count(p => p.Name.StartsWith("U") && p.AccessibleDescription == ""));

            TextBox box = (TextBox)Field(b, "_TextBox");
            box.Text = "aie";
            Assert.True(AppWindow.Pump(() => box.AutoCompleteCustomSource.Contains("aie 教程"), 5000));
            // Search text is trimmed first. Baidu gets it as typed with only # escaped as %23; the
            // other two engines get the percent-encoded form q.
            string q = "%E4%B8%AD%E6%96%87%20%61%23%62";
            string[] urls = { "http://www.baidu.com/s?wd=中文 a%23b", "http://www.google.com.hk/search?hl=zh-CN&", "http://www.gougou.com/search?id=1&search=" + q };
            for (int i = 0; i < 3; i++)
            {
                ((RadioButton)Field(b, "_RadioButton" + (i + 1))).Checked = true;
                box.Text = " 中文 a#b ";
                AppWindow.Call(b, "S_Button_Click", null, EventArgs.Empty);
                string url = (string)f.CC_WebBrowser.C_ArrayList_Url[f.CC_WebBrowser.Now_num];
                Assert.StartsWith(urls[i], url);
                Assert.EndsWith(i == 0 ? "wd=中文 a%23b" : "=" + q, url);
            }
            b.Dispose();
        }
        finally
        {
            f.Close();
        }
    }

    [Fact]
    public void BlankPage_AnEditedTileShowsItsPictureNowAndAfterARestart()
    {
        string pic = Path.Combine(exe, "Web", "Pic", "www.homepage.example.jpg");
        // Removes any picture left from an earlier run, so the check below reflects this edit.
        File.Delete(pic);
        File.WriteAllText(Path.Combine(exe, "Web/AboutBlank.xml"), "<Lists><list num='0' name='' url='' picpath='' /></Lists>");
        MainForm f = AppWindow.Open();
        try
        {
            C_about_blank b = new C_about_blank(f);
            Control u = b.Controls["U0"];
            AppWindow.Call(b, "_PictureBox0_MouseClick", u.Controls["P_edit"], new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            ((TextBox)Field(b, "E_TextBox")).Text = "http://www.homepage.example/";
            AppWindow.Call(b, "_Button_Click", null, EventArgs.Empty);
            // The picture comes from the edited address and is saved under Web/Pic, named after
            // the host.
            Assert.True(AppWindow.Pump(() => u.Controls["P_pic"].BackgroundImage != null, 15000));
            Assert.True(File.Exists(pic));
            using (C_about_blank again = new C_about_blank(f))
                Assert.NotNull(again.Controls["U0"].Controls["P_pic"].BackgroundImage);
            b.Dispose();
        }
        finally
        {
            f.Close();
        }
    }

    [Fact]
    public void TabDraggedOffTheStripOpensInAWindowOfItsOwn()
    {
        string page = Path.Combine(dir, "own.html");
        File.WriteAllText(page, "<html><head><title>独立窗口</title></head><body>x</body></html>");
        MainForm f = AppWindow.Open();
        try
        {
            AppWindow.Go(f, new Uri(page).AbsoluteUri);
            C_Panel tab = (C_Panel)f.web_list.Controls[0];
            Assert.True(AppWindow.Pump(() => tab._Label.Text == "独立窗口" && f.moveBiaoQian != null, 10000));
            // Releasing the tab's label at y = 200, away from the strip, opens the page in a new
            // Nwebbrowser owned by this form.
            AppWindow.Call(f.CC_WebBrowser, "_Label_MouseUp", tab._Label, new MouseEventArgs(MouseButtons.Left, 1, 5, 200, 0));
            Nwebbrowser w = Application.OpenForms.OfType<Nwebbrowser>().Single();
            // The new window takes the page title, which shows the tab's page moved with it.
            Assert.True(AppWindow.Pump(() => w.Text == "独立窗口", 10000), w.Text);
            Assert.Same(f, w.Owner);
            w.Close();
        }
        finally
        {
            f.Close();
        }
    }
}
