/*
 * Each test gets a fresh MainForm, no downinfo folder, a new temp folder to download into, and an
 * HttpListener on a free loopback port that a background thread serves. Dispose closes the
 * listener and the windows, clears the static "don't ask again" flags on items and itmesOld so
 * they don't carry into the next test, and deletes the folders. Private fields are read through F
 * and private handlers are run through AppWindow.Call, with a null sender where the handler
 * ignores it. The list file is read back as name|done pairs and the save file as folder names.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using aIE;
using Xunit;

// The download window, its add dialog and its two lists, against an HTTP server on 127.0.0.1.
// The code keeps downinfo\downlist.xml and downinfo\save.xml under the current directory.
public class DownloadsTests : IDisposable
{
    /// <summary>
    /// This path is relative to the current directory, as the code under test uses it. The
    /// constructor deletes it so each test starts with no list or save file.
    /// </summary>
    static string info = Path.Combine(Directory.GetCurrentDirectory(), "downinfo");
    static string list = Path.Combine(info, "downlist.xml"), save = Path.Combine(info, "save.xml");
    // Short: a folder wider than the box scrolls it, which can hang Mono's X11 TextBox.
    string dir = Path.Combine(Path.GetTempPath(), "aIEd" + Guid.NewGuid().ToString("N").Substring(0, 6));
    /// <summary>
    /// url is set in the constructor once a free port is known. Serve runs on its own thread until
    /// this listener is closed.
    /// </summary>
    HttpListener http = new HttpListener();
    string url;
    /// <summary>
    /// MainForm is the owner that the download window and the add dialog are built against.
    /// </summary>
    MainForm f;

    public DownloadsTests()
    {
        f = new MainForm();
        if (Directory.Exists(info)) Directory.Delete(info, true);
        Directory.CreateDirectory(dir);
        // Binding to port 0 lets the OS pick a free port. The TcpListener is stopped again at once
        // so that HttpListener can take the same port.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
        l.Stop();
        http.Prefixes.Add(url);
        http.Start();
        new Thread(Serve) { IsBackground = true }.Start();
        // The add dialog copies an http address from the clipboard into its address box. This text
        // holds none, so the box starts empty unless a test puts an address there.
        Clipboard.SetText("nothing");
    }

    public void Dispose()
    {
        // Closing the listener makes the blocked GetContext throw, which ends Serve's loop through
        // its catch.
        http.Close();
        // ToArray takes a snapshot because disposing a form removes it from OpenForms during the
        // loop.
        foreach (Form m in Application.OpenForms.Cast<Form>().Where(m => m is down || m is addNewDown).ToArray()) m.Dispose();
        f.Dispose();
        // These statics stand for the ticked boxes of an earlier confirmation. If they stayed set,
        // later delete tests would skip their dialogs.
        items.showForm = items.delFile = itmesOld.showForm = itmesOld.delFile = false;
        Directory.Delete(dir, true);
        if (Directory.Exists(info)) Directory.Delete(info, true);
        // A download into the delete-all entry would create a folder with that name in the current
        // directory, so it is removed here.
        if (Directory.Exists("删除所有信息")) Directory.Delete("删除所有信息", true);
    }

    // 5000 bytes of a file (slow* a second late), or a short text/plain answer for .txt.
    void Serve()
    {
        try
        {
            while (true)
            {
                // GetContext blocks until a request arrives. Each answer runs on the thread pool,
                // so the one-second wait for slow paths doesn't hold up other downloads.
                HttpListenerContext c = http.GetContext();
                ThreadPool.QueueUserWorkItem(_ => {
                    string path = c.Request.Url.AbsolutePath;
                    if (path.StartsWith("/slow")) Thread.Sleep(1000);
                    // The bytes are all zero because only the length matters. For example, 5000
                    // bytes shows as 4KB, because 5000/1024 = 4.88 is floored.
                    byte[] b = new byte[path.EndsWith(".txt") ? 10 : 5000];
                    c.Response.ContentType = path.EndsWith(".txt") ? "text/plain" : "application/octet-stream";
                    c.Response.ContentLength64 = b.Length;
                    c.Response.OutputStream.Write(b, 0, b.Length);
                    c.Response.Close();
                });
            }
        }
        catch (Exception) { }
    }

    static object F(object o, string name)
    {
        // Public and private instance fields both resolve, so the controls the designer declared
        // on a form can be reached.
        return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    static string[] Entries(string file)
    {
        // Entries are '|'-separated. Field 0 is the file name and field 3 is the done flag, so a
        // finished a.bin reads "a.bin|true".
        return writeInfo.readList(file).Cast<string>().Select(e => e.Split('|')[0] + "|" + e.Split('|')[3]).ToArray();
    }

    static string[] Folders()
    {
        // Only field 0, the folder path, is kept from each save entry.
        return writeInfo.readSave(save).Cast<string>().Select(e => e.Split('|')[0]).ToArray();
    }

    addNewDown Dialog(string address)
    {
        // addNewDown needs the download window. It is created and shown on first use and reused
        // after that, so several dialogs share one window and one row panel.
        if (f._down == null) { f._down = new down(f); f._down.Show(); }
        addNewDown a = new addNewDown(address, f._down, f);
        a.Show();
        return a;
    }

    // Fills the folder as a user types it and presses 下载.
    void Download(string address)
    {
        addNewDown a = Dialog(address);
        ((ComboBox)F(a, "comboBox1")).Text = dir;
        AppWindow.Call(a, "downFile_Click", null, EventArgs.Empty);
    }

    // Answers the confirmation dialog that opens while act runs, ticking its first box or not.
    static void Confirm<T>(Action act, bool withFile) where T : Form
    {
        // The timer ticks inside the modal dialog's message loop, which act enters. Until a T form
        // is open, each tick returns and waits for the next one.
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
        t.Tick += (s, e) => {
            T d = Application.OpenForms.OfType<T>().FirstOrDefault();
            if (d == null) return;
            // The timer stops before the click, so the dialog is answered only once even if act
            // opens another.
            t.Stop();
            ((CheckBox)F(d, "ck")).Checked = withFile;
            AppWindow.Call(d, "bt_Click", null, EventArgs.Empty);
        };
        t.Start();
        act();
        // This also stops the timer when act opened no dialog.
        t.Stop();
    }

    [Fact]
    public void PictureBox5_OpensTheWindow_ItsAddButtonTheDialog()
    {
        // pictureBox5 on the main form creates f._down and shows it. The add button on that window
        // then opens the dialog that down._add refers to.
        AppWindow.Call(f, "pictureBox5_Click", f, EventArgs.Empty);
        Assert.True(f._down.Visible);
        AppWindow.Call(f._down, "pictureBox1_Click", null, EventArgs.Empty);
        Assert.True(down._add.Visible);
        Assert.Equal("", ((TextBox)F(down._add, "urlText")).Text);
    }

    [Fact]
    public void AddDialog_FolderListFromSaveXml_DocumentsFirst_DeleteAllClearsIt()
    {
        addNewDown a = Dialog("");
        ComboBox c = (ComboBox)F(a, "comboBox1");
        string docs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        // When save.xml is missing, the dialog creates it with the delete-all entry first and
        // Documents after it. The combo box lists them in the opposite order, with Documents
        // first.
        Assert.Equal(new[] { docs, "删除所有信息" }, c.Items.Cast<object>().Select(c.GetItemText));
        Assert.Equal(new[] { "删除所有信息", docs }, Folders());
        // infoLab shows the free space as a whole number followed by G or M.
        Assert.Matches(@"^\d+[GM]$", ((Label)F(a, "infoLab")).Text);

        // Choosing the delete-all item cuts save.xml down to that entry alone and leaves nothing
        // selected.
        c.SelectedIndex = 1;
        Assert.Equal(new[] { "删除所有信息" }, Folders());
        Assert.Equal(-1, c.SelectedIndex);
    }

    // After 删除所有信息 the next dialog's only item is that entry: 下载 must not take it as the folder.
    [Fact]
    public void AfterDeleteAll_NextDialogDoesNotDownloadIntoTheEntry()
    {
        ((ComboBox)F(Dialog(""), "comboBox1")).SelectedIndex = 1;
        // This second dialog's combo box holds only the delete-all entry, and the download button
        // is clicked without typing a folder.
        AppWindow.Call(Dialog(url + "a.bin"), "downFile_Click", null, EventArgs.Empty);
        Assert.False(Directory.Exists("删除所有信息"));
    }

    [Fact]
    public void Download_WritesFile_RowShowsSize_MarkedDone_SameNameRenamed_TextNotSaved()
    {
        Download(url + "a.bin");
        Assert.True(AppWindow.Pump(() => Entries(list).Contains("a.bin|true"), 10000));
        // The same name again: this entry gets the new file name, and both must finish before the
        // text download.
        Download(url + "a.bin");
        Assert.True(AppWindow.Pump(() => Entries(list).Count(e => e.EndsWith("|true")) == 2, 10000));
        Download(url + "t.txt");
        // The renamed copy is longer than "a.bin", so sorting by length puts the original first.
        string[] files = Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n.Length).ToArray();
        Assert.Equal(2, files.Length);
        Assert.Equal("a.bin", files[0]);
        // The .txt answer is text/plain. It gets a list entry but no file, so only the two
        // binaries exist.
        Assert.Matches(@"^a.+\d\.bin$", files[1]);
        Assert.All(files, n => Assert.Equal(5000, new FileInfo(Path.Combine(dir, n)).Length));
        Assert.Equal(new[] { "a.bin|true", files[1] + "|true", "t.txt|false" }, Entries(list));
        // The first two folders are the delete-all entry and Documents. The folder used comes next
        // and appears once even after three downloads.
        Assert.Equal(new[] { dir }, Folders().Skip(2));

        Panel p = f._down.panel1;
        // The second row is the renamed a.bin. Its 5000 bytes floor to 4KB of 4KB at 100%.
        Assert.True(AppWindow.Pump(() => ((Label)F(p.Controls[1], "downShu")).Text.StartsWith("100%"), 5000));
        Assert.EndsWith("4KB/4KB", ((Label)F(p.Controls[1], "downShu")).Text);

        // The text row goes with its entry; the windows answer again once the dialog is gone.
        Confirm<no>(() => AppWindow.Call(p.Controls[2], "del_Click", null, EventArgs.Empty), false);
        Assert.Equal(2, p.Controls.Count);
        Assert.Equal(new[] { "a.bin|true", files[1] + "|true" }, Entries(list));
        // The download window is disabled while the confirmation is up, so Pump waits for it to be
        // enabled again.
        Assert.True(AppWindow.Pump(() => f._down.Enabled, 2000));
    }

    [Fact]
    public void TwoDownloadsAtOnce_EachMarkedDoneWithItsIcon()
    {
        // slow.bin waits a second on the server, so both transfers run at the same time.
        Download(url + "slow.bin");
        Download(url + "b.bin");
        Assert.True(AppWindow.Pump(() => Entries(list).Count(e => e.EndsWith("|true")) == 2, 10000));
        // Each row's icon turns 24 pixels wide once that row is marked done. The wait proves that
        // each row updates its own icon.
        Assert.True(AppWindow.Pump(() => f._down.panel1.Controls.Cast<items>().All(r => ((PictureBox)F(r, "pictureBox1")).Image.Width == 24), 3000));
    }

    [Fact]
    public void FinishedList_ShowsFilesWithSizeAndIcon_DropsGone_DeletesRows()
    {
        Directory.CreateDirectory(info);
        string k = Path.Combine(dir, "k.bin"), m = Path.Combine(dir, "m.bin");
        File.WriteAllBytes(k, new byte[3 * 1024]);
        // 2 MiB + 5 bytes floors to 2MB, and 3072 bytes to 3KB.
        File.WriteAllBytes(m, new byte[2 * 1024 * 1024 + 5]);
        // writeFileXML creates the list with its first entry, and inserXML appends to it. gone.bin
        // has no file on disk, so opening the finished list must drop it.
        writeInfo.writeFileXML(list, "k.bin", dir + "\\");
        writeInfo.inserXML(list, "gone.bin", dir + "\\");
        writeInfo.inserXML(list, "m.bin", dir + "\\");
        down d = f._down = new down(f);
        d.Show();
        AppWindow.Call(d, "label1_Click", null, EventArgs.Empty);
        Panel p = (Panel)F(d, "_panel");
        // label1_Click slides the finished panel in. It is in place once Left reaches 7.
        Assert.True(AppWindow.Pump(() => p.Left == 7, 3000));
        Assert.Equal(new[] { "3KB", "2MB" }, p.Controls.Cast<itmesOld>().Select(r => ((Label)F(r, "kb")).Text));
        Assert.All(p.Controls.Cast<itmesOld>(), r => Assert.NotNull(((PictureBox)F(r, "filePic")).Image));
        // Rewriting the list without the missing file keeps both remaining entries marked not
        // done.
        Assert.Equal(new[] { "k.bin|false", "m.bin|false" }, Entries(list));

        // The yes dialog's box is ticked, so the row's file is deleted along with the row.
        Confirm<yes>(() => AppWindow.Call(p.Controls[0], "pictureBox3_Click", null, EventArgs.Empty), true);
        Assert.False(File.Exists(k));
        Assert.True(AppWindow.Pump(() => d.Enabled, 2000));
        // "不再显示" ticked with the file box clear: the next row goes without asking, its file kept.
        itmesOld.showForm = true;
        itmesOld.delFile = false;
        AppWindow.Call(p.Controls[0], "pictureBox3_Click", null, EventArgs.Empty);
        Assert.True(File.Exists(m));
        Assert.Empty(p.Controls);
        Assert.Empty(Entries(list));
    }

    [Fact]
    public void ClearList_AsksThenEmptiesPanelAndDeletesListFile()
    {
        Directory.CreateDirectory(info);
        File.WriteAllBytes(Path.Combine(dir, "k.bin"), new byte[10]);
        writeInfo.writeFileXML(list, "k.bin", dir + "\\");
        down d = new down(f);
        d.Show();
        AppWindow.Call(d, "label1_Click", null, EventArgs.Empty);
        // The clear-list warning is a form titled 警告. Setting its DialogResult to Yes closes it as
        // if Yes were clicked, and pictureBox2_Click then empties the panel and deletes the list
        // file.
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
        t.Tick += (s, e) => {
            foreach (Form b in Application.OpenForms.Cast<Form>().Where(b => b.Text == "警告").ToArray())
            {
                t.Stop();
                b.DialogResult = DialogResult.Yes;
            }
        };
        t.Start();
        AppWindow.Call(d, "pictureBox2_Click", null, EventArgs.Empty);
        t.Stop();
        Assert.Empty(((Panel)F(d, "_panel")).Controls);
        Assert.False(File.Exists(list));
    }

    [Fact]
    public void MainFormDownFile_OpensTheDialogWithTheAddress()
    {
        // downFile opens a new add dialog each time, so Last picks the newest. The name box takes
        // the last segment of the address path.
        f.downFile("http://music.example/m/song.mp3");
        addNewDown a = Application.OpenForms.OfType<addNewDown>().Last();
        Assert.Equal("http://music.example/m/song.mp3", ((TextBox)F(a, "urlText")).Text);
        Assert.Equal("song.mp3", ((TextBox)F(a, "NameTxt")).Text);
    }

    [Fact]
    public void EmptyAddressOrName_SaysSo_DownloadsNothing()
    {
        addNewDown a = Dialog("");
        // The empty address fails first.
        AppWindow.Call(a, "downFile_Click", null, EventArgs.Empty);
        Assert.Equal("你输入的网址不正确，请重新输入！", ((Label)F(a, "infoLab")).Text);
        ((TextBox)F(a, "urlText")).Text = "127.0.0.1/a.bin";
        AppWindow.Call(a, "downFile_Click", null, EventArgs.Empty);
        Assert.Equal("你输入的名称不正确，请重新输入！", ((Label)F(a, "infoLab")).Text);
        Assert.True(a.Visible);
        Assert.False(File.Exists(list));
    }

    [Theory]
    [InlineData("http://a.example/f.zip", "http://a.example/f.zip")]
    [InlineData("see https://b.example/x/y.mp3", "https://b.example/x/y.mp3")]
    [InlineData("ftp://c.example/f.zip", "")]
    [InlineData("no address", "")]
    public void ClipboardAddress_OnlyHttpTaken(string clip, string address)
    {
        // Only http and https addresses are taken, and they are also found inside other text. ftp
        // and text without an address leave the box empty.
        Clipboard.SetText(clip);
        Assert.Equal(address, ((TextBox)F(Dialog(""), "urlText")).Text);
    }

    [Fact]
    public void FolderBoxNamesAFile_SaysSo_DownloadsNothing()
    {
        // The folder box names an existing file rather than a directory, and that is rejected
        // before anything is written.
        string file = Path.Combine(dir, "f");
        File.WriteAllText(file, "");
        addNewDown a = Dialog(url + "a.bin");
        ((ComboBox)F(a, "comboBox1")).Text = file;
        AppWindow.Call(a, "downFile_Click", null, EventArgs.Empty);
        Assert.Equal("你输入的目录不正确，请重新输入！", ((Label)F(a, "infoLab")).Text);
        Assert.True(a.Visible);
        Assert.False(File.Exists(list));
    }

    // A name seen before gets the time and a number before its last extension, dot or no dot.
    [Fact]
    public void SameName_NoDotOrSeveralDots_RenamedBeforeTheLastExtension()
    {
        // nodot gets its suffix at the end. a.tar.gz keeps .gz last and gets the suffix before it.
        foreach (string n in new[] { "nodot", "a.tar.gz" })
        {
            Download(url + n);
            Assert.True(AppWindow.Pump(() => Entries(list).Contains(n + "|true"), 10000));
            // The second download of each name isn't waited for here. The later count of four done
            // entries covers all four.
            Download(url + n);
        }
        Assert.True(AppWindow.Pump(() => Entries(list).Count(e => e.EndsWith("|true")) == 4, 10000));
        string[] files = Directory.GetFiles(dir).Select(Path.GetFileName).ToArray();
        Assert.Contains(files, n => n.StartsWith("nodot") && n != "nodot");
        Assert.Contains(files, n => n.StartsWith("a.tar") && n.EndsWith(".gz") && n != "a.tar.gz");
    }

    // Text answers are not saved; their connections must still go back for the next download.
    [Fact]
    public void AfterTextAnswers_ABinaryDownloadStillCompletes()
    {
        // Four text answers come before the binary. If their connections stayed held, the binary
        // download after them would not finish within the wait.
        for (int i = 0; i < 4; i++) Download(url + i + ".txt");
        Download(url + "a.bin");
        Assert.True(AppWindow.Pump(() => Entries(list).Contains("a.bin|true"), 10000));
    }

    [Fact]
    public void UnreachableAddress_RowSaysTheDownloadFailed()
    {
        // Nothing listens on the port once it is freed, so the connection is refused.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        Download("http://127.0.0.1:" + port + "/a.bin");
        // The failure text appears on the row's label1, and the list entry stays not done.
        Assert.True(AppWindow.Pump(() => ((Label)F(f._down.panel1.Controls[0], "label1")).Text == "文件下载失败，请重试！", 5000));
        Assert.Equal(new[] { "a.bin|false" }, Entries(list));
    }

    [Fact]
    public void Cancelled_NotMarkedComplete_PartialFileGone()
    {
        Download(url + "slow.bin");
        items row = (items)f._down.panel1.Controls[0];
        // dl is the row's private downLoad. Clearing normal during slow.bin's one-second delay
        // cancels the transfer.
        downLoad dl = (downLoad)F(row, "dl");
        dl.normal = false;
        // normal turns true again once the partial file is deleted.
        Assert.True(AppWindow.Pump(() => dl.normal, 5000));
        Assert.False(File.Exists(Path.Combine(dir, "slow.bin")));
        Assert.False(row.LoadOver);
        // The list keeps the entry but doesn't mark it done.
        Assert.Equal(new[] { "slow.bin|false" }, Entries(list));
    }

    // A server that sends no length: the row shows the bytes as the whole, not -1.
    [Fact]
    public void NoContentLength_RowShowsAllOfWhatCame()
    {
        // The raw TCP server replies once with HTTP/1.0 and no Content-Length. Closing the client
        // marks the end of the 5000 bytes.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        new Thread(() => {
            using (TcpClient c = l.AcceptTcpClient())
            {
                NetworkStream n = c.GetStream();
                // The request is read once and not parsed, because the reply is the same whatever
                // was asked.
                n.Read(new byte[4096], 0, 4096);
                byte[] h = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: application/octet-stream\r\n\r\n");
                n.Write(h, 0, h.Length);
                n.Write(new byte[5000], 0, 5000);
            }
            // The listener serves one client and then stops.
            l.Stop();
        }) { IsBackground = true }.Start();
        Download("http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/n.bin");
        Assert.True(AppWindow.Pump(() => Entries(list).Contains("n.bin|true"), 10000));
        // Without a length, the received 5000 bytes count as the total, so the row reads 4KB/4KB
        // at 100%.
        Assert.True(AppWindow.Pump(() => ((Label)F(f._down.panel1.Controls[0], "downShu")).Text.EndsWith("4KB/4KB"), 3000));
        Assert.StartsWith("100%", ((Label)F(f._down.panel1.Controls[0], "downShu")).Text);
    }

    [Theory]
    [InlineData(1023, "0KB")]
    [InlineData(1572864, "1MB")]
    [InlineData(3L << 30, "3GB")]
    public void Kmg_FloorsEachStep(long bytes, string text)
    {
        // kmg floors at each unit. 1023 bytes gives 0KB, 1572864 bytes (1.5 MiB) gives 1MB, and 3
        // << 30 is exactly 3 GiB.
        Assert.Equal(text, AppWindow.Call(new items(), "kmg", bytes));
    }

    [Theory]
    [InlineData(512, 1024, "50%")]
    [InlineData(1024, 5000000, "0%")]
    public void Progress_PercentOfMaxLength_EvenTheFirstKBOfABigFile(int done, int max, string percent)
    {
        // MaxLength is set before Values because Values works out the percent from it. 512 of 1024
        // is 50%, and 1024 of 5000000 is 0.02%, which shows as 0%.
        items i = new items { MaxLength = max };
        i.Values = done;
        Assert.StartsWith(percent, ((Label)F(i, "downShu")).Text);
    }

    [Fact]
    public void ListAndSaveXml_Edits()
    {
        Directory.CreateDirectory(info);
        writeInfo.writeFileXML(list, "a.zip", "D:\\");
        // A second a.zip in the same folder adds nothing, while a.zip under E:\ does, which leaves
        // three entries.
        writeInfo.inserXML(list, "a.zip", "D:\\");
        writeInfo.inserXML(list, "b.zip", "D:\\");
        writeInfo.inserXML(list, "a.zip", "E:\\");
        // changeLoadTF marks the named entry done. delXmlItmes removes every entry with that name,
        // whatever its folder.
        writeInfo.changeLoadTF(list, "b.zip");
        Assert.Equal(new[] { "a.zip|false", "b.zip|true", "a.zip|false" }, Entries(list));
        writeInfo.delXmlItmes(list, "a.zip");
        Assert.Equal(new[] { "b.zip|true" }, Entries(list));
        // The same delete is reached through the static write member of items.
        items.write.delXmlItmes(list, "b.zip");
        Assert.Empty(Entries(list));

        writeInfo.writeSave(save, "删除所有信息");
        writeInfo.inserSave(save, "D:\\x");
        writeInfo.inserSave(save, "D:\\y");
        // Deleting D:\x and inserting it again moves it to the end.
        writeInfo.delsave(save, "D:\\x");
        writeInfo.inserSave(save, "D:\\x");
        Assert.Equal(new[] { "删除所有信息", "D:\\y", "D:\\x" }, Folders());
    }

    // "删除任务及文件" and "不再提示" ticked in an earlier dialog: the next row goes without asking,
    // and the file it downloaded goes with it.
    [Fact]
    public void DeleteRow_NotAskingAgain_DeletesItsFile()
    {
        Directory.CreateDirectory(info);
        string k = Path.Combine(dir, "k.bin");
        File.WriteAllBytes(k, new byte[10]);
        writeInfo.writeFileXML(list, "k.bin", dir + "\\");
        // The row sits in a bare Panel with no download window. With both flags set, del_Click
        // asks nothing and deletes OpenFile, the row and its list entry.
        Panel p = new Panel();
        p.Controls.Add(new items { OpenFile = k, FileName = "k.bin" });
        items.showForm = items.delFile = true;
        AppWindow.Call(p.Controls[0], "del_Click", null, EventArgs.Empty);
        Assert.False(File.Exists(k));
        Assert.Empty(p.Controls);
        Assert.Empty(Entries(list));
    }
}
