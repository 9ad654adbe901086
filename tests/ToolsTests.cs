/*
 * Tests cover the tools pop-up: its two built-in grids, the dialog that adds, changes and deletes
 * custom tools, the xml helper that stores them, and the address check JugeWebURL. Custom tools
 * are kept in userSet\tools.xml under the startup path, and the constructor and Dispose delete it
 * so each test starts with none. Dialog fields are read through Get by reflection, and handlers
 * are run through AppWindow.Call without showing the forms. Saved reads the stored rows, each as
 * four fields joined by "|": name, link, picture and a last text field.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using aIE;
using Xunit;

// The tools pop-up (tools, addItems, xml). Custom tools live in userSet\tools.xml beside the runner.
public class ToolsTests : IDisposable
{
    /// <summary>
    /// Static and shared by every test in the class, which is why each test starts and ends by
    /// deleting it.
    /// </summary>
    static readonly string xmlFile = Path.Combine(Application.StartupPath, "userSet", "tools.xml");

    /// <summary>
    /// Deleting at construction too clears a file left behind by an earlier run.
    /// </summary>
    public ToolsTests() { Dispose(); }

    public void Dispose()
    {
        if (File.Exists(xmlFile)) File.Delete(xmlFile);
    }

    static object Get(object o, string name)
    {
        // Finds the field whether public or not. An unknown name makes GetField return null and
        // the call throw.
        return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    static toolItems[] Tiles(Panel p)
    {
        return p.Controls.OfType<toolItems>().ToArray();
    }

    static string[] Saved()
    {
        return xml.readList(xmlFile).Cast<string>().ToArray();
    }

    // Fills the dialog as a user would and presses its first button (确定 or 修改).
    static addItems Fill(addItems d, string name, string link, string pic)
    {
        ((TextBox)Get(d, "nameTxt")).Text = name;
        ((TextBox)Get(d, "linkTxt")).Text = link;
        // The picture is picked by its Tag. With null none is picked, and the saved picture field
        // stays empty.
        if (pic != null)
            AppWindow.Call(d, "selfPic_Click", d.Controls.OfType<PictureBox>().First(p => (string)p.Tag == pic), EventArgs.Empty);
        AppWindow.Call(d, "btn_sure_Click", null, EventArgs.Empty);
        return d;
    }

    [Fact]
    public void ToolsInfo_FillsTheCommonAndProfessionalGrids()
    {
        tools t = new tools(null);
        toolItems[] com = Tiles(t.ComPanel), pro = Tiles(t.ProperPanel);
        Assert.Equal(new[] { "IP查询", "号码归属地", "身份证查询", "快递查询", "地图", "列车时刻表", "公交路线", "邮编区域" }, com.Select(i => i.Name1));
        Assert.Equal("查询IP地址所在地区", com[0].Jianji);
        // Four columns, 110 pixels apart from x = 15. The fifth tile wraps to the second row at
        // the first column.
        Assert.Equal(new[] { 15, 125, 235, 345, 15, 125, 235, 345 }, com.Select(i => i.Left));
        Assert.Equal(new[] { 20, 20, 20, 20, 50, 50, 50, 50 }, com.Select(i => i.Top));
        // The professional grid's first row sits at y = 18, not 20 like the common grid.
        Assert.Equal(new[] { 18, 18, 18, 18, 50, 50, 50, 50 }, pro.Select(i => i.Top));
        Assert.Equal("交通违章", pro[0].Name1);
        // With no custom tools saved, the custom panel holds only the add tile.
        Assert.Equal(new[] { "添加工具" }, Tiles(t._diyPanel).Select(i => i.Name1));
    }

    [Fact]
    public void CustomTools_AddChangeDelete_ThroughTheDialog()
    {
        tools t = new tools(null);
        Fill(new addItems(t), "工具一", "http://127.0.0.1/a", "self_pic3");
        Fill(new addItems(t), "工具二", "https://127.0.0.1/b", null);
        Assert.Equal(new[] { "工具一|http://127.0.0.1/a|self_pic3|", "工具二|https://127.0.0.1/b||" }, Saved());
        toolItems[] tiles = Tiles(t._diyPanel);
        Assert.Equal(new[] { "工具一", "工具二", "添加工具" }, tiles.Select(i => i.Name1));
        // Custom tiles go before the add tile, which moves along to the next slot. Each tile's Tag
        // is its link.
        Assert.Equal(new[] { 15, 125, 235 }, tiles.Select(i => i.Left));
        Assert.Equal("http://127.0.0.1/a", tiles[0].Tag);

        // The constructor with old values opens the dialog on an existing tool, and its first
        // button then replaces that row in place.
        Fill(new addItems("工具一", "http://127.0.0.1/a", "self_pic3", "", t), "工具1", "http://127.0.0.1/c", "self_pic12");
        Assert.Equal("工具1|http://127.0.0.1/c|self_pic12|", Saved()[0]);

        // The delete button removes the row that matches the dialog's values and removes its tile
        // too. The add tile stays last.
        AppWindow.Call(new addItems("工具二", "https://127.0.0.1/b", "", "", t), "btn_del_Click", null, EventArgs.Empty);
        Assert.Equal(new[] { "工具1|http://127.0.0.1/c|self_pic12|" }, Saved());
        Assert.Equal(new[] { "工具1", "添加工具" }, Tiles(t._diyPanel).Select(i => i.Name1));
    }

    [Theory]
    [InlineData(" ", "http://127.0.0.1/a", "你输入的名称不正确，请重新输入！")]
    [InlineData("工具", "127.0.0.1/a", "你输入的网址不正确，请重新输入！")]
    [InlineData("工具", "", "你输入的网址不正确，请重新输入！")]
    public void Dialog_RefusesAnEmptyNameOrAnAddressWebRequestCannotTake(string name, string link, string message)
    {
        // A refused entry only sets infoLab and writes no file.
        addItems d = Fill(new addItems(new tools(null)), name, link, null);
        Assert.Equal(message, ((Label)Get(d, "infoLab")).Text);
        Assert.False(File.Exists(xmlFile));
    }

    [Fact]
    public void EightCustomTools_FillTheGrid_AndTheAddTileGoes()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(xmlFile));
        // writeXML starts the file and insertXML adds rows, giving seven tools here.
        xml.writeXML(xmlFile, "t0", "http://127.0.0.1/0", "self_pic1", "");
        for (int i = 1; i < 7; i++)
            xml.insertXML(xmlFile, "t" + i, "http://127.0.0.1/" + i, "", "");
        toolItems add = Tiles(new tools(null)._diyPanel).Last();
        Assert.Equal("添加工具", add.Name1);
        // Seven tools fill slots one to seven, so the add tile takes the eighth, at (345, 50).
        Assert.Equal(new[] { 345, 50 }, new[] { add.Left, add.Top });

        xml.insertXML(xmlFile, "t7", "http://127.0.0.1/7", "", "");
        toolItems[] tiles = Tiles(new tools(null)._diyPanel);
        Assert.Equal(Enumerable.Range(0, 8).Select(i => "t" + i), tiles.Select(i => i.Name1));
        // With eight tools the grid is full and the add tile is dropped.
        Assert.Equal(new[] { 345, 50 }, new[] { tiles[7].Left, tiles[7].Top });
    }

    // Each tab click shows its panel again with the tiles it had.
    [Fact]
    public void TabClicks_AddNoTileTwice()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(xmlFile));
        xml.writeXML(xmlFile, "t0", "http://127.0.0.1/0", "self_pic1", "");
        tools t = new tools(null);
        foreach (string b in new[] { "btn_diy_Click", "btn_proper_Click", "btn_common_Click", "btn_diy_Click" })
            AppWindow.Call(t, b, null, EventArgs.Empty);
        Assert.Equal(new[] { "t0", "添加工具" }, Tiles(t._diyPanel).Select(i => i.Name1));
        // Switching panels and back shows the same tiles, and each built-in grid keeps 8.
        Assert.Equal(new[] { 8, 8 }, new[] { Tiles(t.ComPanel).Length, Tiles(t.ProperPanel).Length });
    }

    [Fact]
    public void ChangeXML_NeedsAllFourOldValues_DelItemsTheOtherThree()
    {
        string f = Path.GetTempFileName();
        xml.writeXML(f, "n", "http://l", "self_pic1", "j");
        xml.insertXML(f, "n", "http://l", "self_pic2", "j");
        // Both rows share name, link and last field, so the old picture self_pic2 picks the second
        // row only.
        xml.changeXML(f, "n", "m", "http://l", "http://l", "j", "j", "self_pic2", "self_pic5");
        // The old link does not match any row, so nothing changes.
        xml.changeXML(f, "n", "x", "http://other", "http://x", "j", "j", "self_pic1", "self_pic1");
        Assert.Equal(new[] { "n|http://l|self_pic1|j", "m|http://l|self_pic5|j" }, xml.readList(f).Cast<string>());
        // delItems matches on name, link and last field. The row renamed to m no longer matches
        // and stays.
        xml.delItems(f, "n", "http://l", "j");
        Assert.Equal(new[] { "m|http://l|self_pic5|j" }, xml.readList(f).Cast<string>());
        File.Delete(f);
    }

    [Theory]
    [InlineData("http://127.0.0.1:{0}/ok", true)]
    [InlineData("http://127.0.0.1:{0}/missing", false)]
    [InlineData("http://127.0.0.1:{1}/", false)]
    [InlineData("About:Blank", false)]
    public void JugeWebURL_TrueOnlyWhenTheAddressAnswers(string url, bool answers)
    {
        // {0} is filled with a listening port and {1} with a port that was freed and has no
        // listener.
        int port = FreePort(), closed = FreePort();
        HttpListener l = new HttpListener();
        l.Prefixes.Add("http://127.0.0.1:" + port + "/");
        l.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    HttpListenerContext c = l.GetContext();
                    // Only /ok gets 200. Every other path gets 404, which counts as not answering.
                    c.Response.StatusCode = c.Request.Url.AbsolutePath == "/ok" ? 200 : 404;
                    c.Response.Close();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        try
        {
            Assert.Equal(answers, tools.JugeWebURL(string.Format(url, port, closed)));
            // An address without a scheme is not caught and throws UriFormatException.
            Assert.Throws<UriFormatException>(() => tools.JugeWebURL("www.example"));
        }
        finally
        {
            l.Close();
        }
    }

    static int FreePort()
    {
        var s = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        s.Start();
        int port = ((IPEndPoint)s.LocalEndpoint).Port;
        // The port is released before it is returned, so the caller can bind it.
        s.Stop();
        return port;
    }

    // A click away from the pop-up (its Deactivate) closes it; pictureBox9 again shows just one.
    [Fact]
    public void PictureBox9_PopUpGoesOnDeactivate_NextClickShowsOne()
    {
        MainForm form = new MainForm();
        try
        {
            AppWindow.Call(form, "pictureBox9_Click", form.pictureBox9, EventArgs.Empty);
            tools t = Application.OpenForms.OfType<tools>().Last();
            // Deactivation hides the pop-up rather than leaving it shown.
            AppWindow.Call(t, "OnDeactivate", EventArgs.Empty);
            Assert.False(t.Visible);
            AppWindow.Call(form, "pictureBox9_Click", form.pictureBox9, EventArgs.Empty);
            // The second click must leave exactly one tools window visible. The finally block
            // disposes every tools form it finds.
            Assert.Single(Application.OpenForms.OfType<tools>().Where(o => o.Visible));
        }
        finally
        {
            foreach (tools o in Application.OpenForms.OfType<tools>().ToArray()) o.Dispose();
            form.Dispose();
        }
    }

    // pictureBox9 opens the pop-up; the web-site stand-in answers the tool pages (test.sh's proxy).
    [Fact]
    public void ToolClicks_ShowThePageInThePopUp_MapOpensAMainTab()
    {
        MainForm form = AppWindow.Open();
        tools t = null;
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(xmlFile));
            // One custom tool is saved before the click, and the pop-up is expected to open on the
            // custom panel.
            xml.writeXML(xmlFile, "快递", "http://webtools.example/ietools/kuaidi.aspx", "self_pic1", "查快递");
            AppWindow.Call(form, "pictureBox9_Click", form.pictureBox9, EventArgs.Empty);
            t = Application.OpenForms.OfType<tools>().Last();
            Assert.True(t._diyPanel.Visible);
            Assert.False(t.ComPanel.Visible);

            // The professional tile's own Click: _items_Click gets the toolItems as its sender.
            AppWindow.Call(Tiles(t.ProperPanel)[0], "OnClick", EventArgs.Empty);
            var web = (System.Windows.Forms.WebBrowser)Get(t, "web_Get");
            Label loading = (Label)Get(t, "lbTxt");
            // The page loads into the pop-up's own web_Get browser. The loading label hides once
            // it shows.
            Assert.True(AppWindow.Pump(() => web.DocumentTitle == "交通违章", 10000), web.DocumentTitle);
            Assert.True(web.Visible);
            Assert.False(loading.Visible);

            toolItems own = Tiles(t._diyPanel)[0];
            // The click goes to the tile's second child control, at a point inside that control.
            AppWindow.Call(own.Controls[1], "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 40, 10, 0));
            Assert.True(AppWindow.Pump(() => web.DocumentTitle == "快递查询", 10000), web.DocumentTitle);

            AppWindow.Call(Tiles(t.ComPanel).First(i => i.Name1 == "地图").Controls[1], "OnClick", EventArgs.Empty);
            // The map tile opens its page as a second main-window tab instead of in the pop-up and
            // hides panelContent.
            Assert.True(AppWindow.Pump(() => form.CC_WebBrowser.C_ArrayList.Count == 2, 5000));
            Assert.False(((Panel)Get(t, "panelContent")).Visible);
        }
        finally
        {
            // Under Mono, Close here leaves the windows undisposed; their drawn controls then fail in
            // finalizers (C_Panel's among them) once the display is gone, and the runner exits 255.
            if (t != null) t.Dispose();
            form.Close();
            form.Dispose();
        }
    }
}
