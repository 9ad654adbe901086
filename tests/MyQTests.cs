using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using aIE;
using Microsoft.Win32;
using Xunit;

// The LAN chat (MyQ). Peers are played by this test on 127.0.0.2 and 127.0.0.3: their port 7991
// is a listener that never closes, so MyQ's online check keeps them in the list.
public class MyQTests : IClassFixture<MyQTests.Window>
{
    static readonly TcpListener peer2 = Listen("127.0.0.2"), peer3 = Listen("127.0.0.3");

    static TcpListener Listen(string ip, int port = 7991)
    {
        TcpListener l = new TcpListener(IPAddress.Parse(ip), port);
        l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        l.Start();
        return l;
    }

    // One window for the class: every window starts a MyQ, and only the first one in a process
    // can listen on 7991 (the others show the bind error). A listener on 127.0.0.1:7992 keeps its
    // MyQ from taking files, so peer 127.0.0.2's file port refuses, as an offline peer's does.
    public class Window : IDisposable
    {
        readonly TcpListener files = Listen("127.0.0.1", 7992);
        public readonly MainForm form = AppWindow.Open();

        public Window()
        {
            AppWindow.Pump(() => form.CC_MyQ != null, 5000);
            AppWindow.Call(form, "pictureBox7_Click", null, EventArgs.Empty);
        }

        public void Dispose() { form.Close(); files.Stop(); }
    }

    readonly MainForm form;
    readonly MyQ q;

    public MyQTests(Window w)
    {
        form = w.form;
        q = form.CC_MyQ;
        q.UserNameList = null;
        q.Users_table.Clear();
        q.displayList2();
        if (File.Exists(q.QUserNameFile)) File.Delete(q.QUserNameFile);
        foreach (MSG m in form.MSG_List.Cast<MSG>().ToArray()) m.Close();
    }

    // What another copy of the program sends every 3 s (a broadcast reaches every MyQ here).
    static void Announce(string text)
    {
        UdpClient u = new UdpClient();
        u.EnableBroadcast = true;
        byte[] b = Encoding.Default.GetBytes(text);
        u.Send(b, b.Length, new IPEndPoint(IPAddress.Parse("127.255.255.255"), 7990));
        u.Close();
    }

    sub_list Row(string ip)
    {
        return q.LB_Panel2.Controls.OfType<sub_list>().FirstOrDefault(s => s._Label_ip.Text == ip);
    }

    sub_list ShowPeer(string ip, string announced)
    {
        q.Users_table[ip] = announced;
        q.displayList2();
        return Row(ip);
    }

    [Fact]
    public void AnnouncedPeerAppearsAndARenamedAnnounceReplacesIt()
    {
        Announce("USER#小红[女]:127.0.0.2");
        Assert.True(AppWindow.Pump(() => Row("127.0.0.2") != null, 5000));
        Assert.Equal("小红[女]", q.Users_table["127.0.0.2"]);
        Assert.Equal("小红", Row("127.0.0.2")._Label_name.Text);

        Announce("USER#小红红[女]:127.0.0.2");
        Assert.True(AppWindow.Pump(() => Row("127.0.0.2") != null && Row("127.0.0.2")._Label_name.Text == "小红红", 5000));

        NetUserList n = new NetUserList(q);
        ListView v = n.Controls.OfType<ListView>().Single();
        Assert.Contains(v.Items.Cast<ListViewItem>(), i => i.Text == "小红红" && i.SubItems[1].Text == "127.0.0.2");
        n.Dispose();
    }

    // setUserName appends ip=:=name; the list takes the last line for an ip; an empty name changes nothing.
    [Fact]
    public void RenamedPeerKeepsTheLastNameGivenAndAnEmptyNameKeepsTheOld()
    {
        foreach (string name in new[] { "Ally", "Alicia", "  " })
        {
            setUserName d = new setUserName(ShowPeer("127.0.0.2", "alice[女]"));
            d.Show();
            d.Controls.OfType<TextBox>().Single().Text = name;
            d.Controls.OfType<Button>().First(b => b.Text == "确定").PerformClick();
        }
        Assert.Equal(new[] { "127.0.0.2=:=Ally", "127.0.0.2=:=Alicia" }, File.ReadAllLines(q.QUserNameFile, Encoding.Default));
        Assert.Equal("Alicia", ShowPeer("127.0.0.2", "alice[女]")._Label_name.Text);
        Assert.Equal("bob", ShowPeer("127.0.0.3", "bob[男]")._Label_name.Text);
    }

    [Fact]
    public void OwnNicknameIsSavedAndAnEmptyOneKeepsTheOld()
    {
        try
        {
            Label nick = q.Controls.OfType<Panel>().SelectMany(x => x.Controls.OfType<Label>()).First(l => l.Text.StartsWith("昵称: "));
            Panel p = (Panel)nick.Parent;
            string old = nick.Text;
            foreach (string name in new[] { "", "新名字" })
            {
                AppWindow.Call(q, "Pic_Label_Click", nick, EventArgs.Empty);
                TextBox t = p.Controls.OfType<TextBox>().Single();
                t.Text = name;
                AppWindow.Call(q, "_TextBox_KeyDown", t, new KeyEventArgs(Keys.Enter));
                Assert.Empty(p.Controls.OfType<TextBox>());
                Assert.Equal(name == "" ? old : "昵称: 新名字", nick.Text);
            }
            Assert.Equal(nick.Tag + "=:=新名字", File.ReadAllLines(q.QUserNameFile, Encoding.Default).Last());
        }
        finally
        {
            // The new name is also the computer name: put back the one the next window expects.
            Registry.CurrentUser.CreateSubKey(@"Software\aIE").SetValue("MichName", Dns.GetHostName());
        }
    }

    static string Read(TcpListener l)
    {
        while (true)
        {
            using (TcpClient c = l.AcceptTcpClient())
            {
                string s = new StreamReader(c.GetStream(), Encoding.Default).ReadToEnd();
                if (s != "@isonline@##END##") return s;
            }
        }
    }

    // A peer's message as ReceiveNews hands it to OneThreadDo, written in the pieces given.
    void Receive(string from, params string[] pieces)
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        TcpClient c = new TcpClient(new IPEndPoint(IPAddress.Parse(from), 0));
        c.Connect(IPAddress.Loopback, ((IPEndPoint)l.LocalEndpoint).Port);
        new Thread(q.OneThreadDo).Start(l.AcceptSocket());
        l.Stop();
        foreach (string s in pieces)
        {
            c.GetStream().Write(Encoding.Default.GetBytes(s), 0, Encoding.Default.GetByteCount(s));
            Thread.Sleep(100);
        }
        c.Close();
    }

    string History(string ip)
    {
        MSG m = form.MSG_List.Cast<MSG>().FirstOrDefault(x => x.C_IP == ip);
        return m == null ? null : m.Controls.OfType<TextBox>().First(t => t.ReadOnly).Text;
    }

    [Fact]
    public void SentTextReachesThePeerAndItsRepliesFillTheirWindows()
    {
        sub_list s = ShowPeer("127.0.0.2", "alice[女]");
        AppWindow.Call(q, "S_p_MouseDoubleClick", s._PictureBox, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        MSG m = (MSG)form.MSG_List[0];
        Assert.Equal("127.0.0.2", m.C_IP);
        m.Controls.OfType<TextBox>().First(t => !t.ReadOnly).Text = "你好 alice";
        m.Controls.OfType<Button>().Single().PerformClick();
        Assert.Equal("你好 alice##END##", Read(peer2));

        Receive("127.0.0.2", "收到 part1 ", "part2##END##");
        Assert.True(AppWindow.Pump(() => History("127.0.0.2").Contains("收到 part1 part2"), 5000), History("127.0.0.2"));
        Receive("127.0.0.3", "bob here##END##");
        Assert.True(AppWindow.Pump(() => (History("127.0.0.3") ?? "").Contains("bob here"), 5000));
        Assert.Equal(2, form.MSG_List.Count);
    }

    // The discovery and online-check threads redraw the list: on the window's thread, as a debugger's check asks.
    [Fact]
    public void ListRedrawnOnAWorkerThreadChangesTheControlsOnTheWindowsThread()
    {
        ShowPeer("127.0.0.2", "alice[女]");
        Exception error = null;
        Thread t = new Thread(() => { try { q.displayList2(); } catch (Exception e) { error = e; } });
        Control.CheckForIllegalCrossThreadCalls = true;
        try
        {
            t.Start();
            Assert.True(AppWindow.Pump(() => !t.IsAlive, 5000));
        }
        finally { Control.CheckForIllegalCrossThreadCalls = false; }
        Assert.Null(error);
        Assert.Equal("alice", Row("127.0.0.2")._Label_name.Text);
    }

    // Sending to a peer that refuses the connection ends the send and lets go of the file.
    [Fact]
    public void SendingAFileToAPeerThatRefusesEndsQuietlyAndClosesTheFile()
    {
        string path = Path.GetTempFileName();
        q.StartSend(new System.Collections.ArrayList { path, ShowPeer("127.0.0.2", "alice[女]") });
        File.Open(path, FileMode.Open, FileAccess.Write, FileShare.None).Close();
        File.Delete(path);
    }

    // MyQ's file framing: name, pack size, count, last size, the packs; an empty array after close.
    [Fact]
    public void TransferFilesFramesEachBlockAndGivesEmptyOnceClosed()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        Socket a = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        a.Connect(IPAddress.Loopback, ((IPEndPoint)l.LocalEndpoint).Port);
        Socket b = l.AcceptSocket();
        l.Stop();
        byte[] big = new byte[120000];
        new Random(1).NextBytes(big);
        byte[][] blocks = { Encoding.Unicode.GetBytes("文件.bin"), Encoding.Unicode.GetBytes("50000"), big, new byte[] { 7 } };
        Thread t = new Thread(() =>
        {
            foreach (byte[] x in blocks) TransferFiles.SendVarData(a, x);
            a.Close();
        });
        t.Start();
        foreach (byte[] x in blocks) Assert.Equal(x, TransferFiles.ReceiveVarData(b));
        Assert.Empty(TransferFiles.ReceiveVarData(b));
        b.Close();
    }
}
