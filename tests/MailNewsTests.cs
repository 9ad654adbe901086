using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web.Mail;
using System.Windows.Forms;
using Xunit;

namespace aIE.Tests
{
    // 测试用的 POP3 应答端：每个连接照 Mails (每封信的信头) 回答，收到的命令记在 Log
    class Pop3Responder
    {
        public volatile string[] Mails;
        public string Password = "pw";
        public List<string> Log = new List<string>();
        public int Port;
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public Pop3Responder(params string[] mails)
        {
            Mails = mails;
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string[] Commands() { lock (Log) return Log.ToArray(); }

        void Serve()
        {
            while (true)
                using (TcpClient c = listener.AcceptTcpClient())
                {
                    StreamReader r = new StreamReader(c.GetStream());
                    StreamWriter w = new StreamWriter(c.GetStream()) { NewLine = "\r\n", AutoFlush = true };
                    w.WriteLine("+OK ready");
                    string line;
                    while ((line = r.ReadLine()) != null)
                    {
                        lock (Log) Log.Add(line);
                        string[] a = line.Split(' ');
                        string[] mails = Mails;
                        if (a[0] == "PASS" && a[1] != Password) w.WriteLine("-ERR [AUTH] Authentication failed.");
                        else if (a[0] == "STAT") w.WriteLine("+OK " + mails.Length + " 999");
                        else if (a[0] == "TOP") w.Write("+OK\r\n" + mails[int.Parse(a[1]) - 1] + "\r\n\r\n.\r\n");
                        else w.WriteLine("+OK");
                        if (a[0] == "QUIT") break;
                    }
                }
        }
    }

    public class MailTests
    {
        static string Mail(string from, string to, string subject)
        {
            return "From: " + from + "\r\nTo: " + to + "\r\nSubject: " + subject;
        }

        [Fact]
        public void GetNewMessages_ReadsTheHeadersOfEveryMessage()
        {
            Pop3Responder pop = new Pop3Responder(
                "Received: x\r\nFrom: =?gb2312?B?1cXI/Q==?= <zhang@example.test>\r\nTO: Alice <alice@example.test>\r\nSubject: =?utf-8?Q?=E4=BD=A0=E5=A5=BD_a?=\r\n =?gb2312?B?ysC95w==?=",
                "X-Other: From: nobody\r\nSubject: =?no-such-charset?B?eA==?=");
            ArrayList list = new POP3("127.0.0.1", "alice", "pw").GetNewMessages(pop.Port);

            Assert.Equal(new[] { "USER alice", "PASS pw", "STAT", "TOP 1 0", "TOP 2 0", "QUIT" }, pop.Commands());
            MailMessage m1 = (MailMessage)list[0], m2 = (MailMessage)list[1];
            Assert.Equal("张三 <zhang@example.test>", m1.From);
            Assert.Equal("Alice <alice@example.test>", m1.To);
            Assert.Equal("你好 a世界", m1.Subject);
            Assert.Equal(new[] { "", "", "=?no-such-charset?B?eA==?=" }, new[] { m2.From, m2.To, m2.Subject });
        }

        [Fact]
        public void GetNewMessages_WrongPasswordThrowsAfterPass()
        {
            Pop3Responder pop = new Pop3Responder(Mail("a@b", "c@d", "s"));
            Exception e = Assert.Throws<Exception>(() => new POP3("127.0.0.1", "alice", "bad").GetNewMessages(pop.Port));
            Assert.Contains("-ERR [AUTH]", e.Message);
            Assert.Equal(new[] { "USER alice", "PASS bad" }, pop.Commands());
        }

        static string EmailBin = Path.Combine(Application.StartupPath, "userSet", "email.bin");

        static void WriteEmailBin(string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(EmailBin));
            File.WriteAllText(EmailBin, text);
        }

        static bool WaitFor(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return done();
        }

        // 30 秒一轮：第一轮只记下已有的信，第二轮里第一封新的、收件人是本账户的信弹出提示
        [Fact]
        public void BoundMailbox_PopsUpTheFirstNewMessageForTheAccount()
        {
            string old = Mail("Old <old@example.test>", "alice@example.test", "旧信");
            Pop3Responder pop = new Pop3Responder(old);
            WriteEmailBin("Alice@Example.test|pw|127.0.0.1|" + pop.Port);
            new GetBindEmailMsg();
            File.Delete(EmailBin);
            Assert.True(WaitFor(() => Array.IndexOf(pop.Commands(), "QUIT") >= 0, 10));
            Assert.Equal("USER Alice", pop.Commands()[0]);
            pop.Mails = new[] { old,
                Mail("Carol <carol@example.test>", "Someone <someone@example.test>", "别人的信"),
                Mail("Bob <bob@example.test>", "Alice <alice@example.test>", "新信一"),
                Mail("dave@example.test", "alice@example.test", "新信二") };

            Assert.True(WaitFor(() => FindShowMsg() != null, 40));
            ShowMsg sg = FindShowMsg();
            Assert.Contains("发件人：bob@example.test", Texts(sg));
            Assert.Contains("主题：新信一", Texts(sg));
            sg.Close();
        }

        [Fact]
        public void BoundMailbox_WrongPasswordEndsOnlyThePolling()
        {
            Pop3Responder pop = new Pop3Responder(Mail("a@b", "alice@example.test", "s"));
            WriteEmailBin("alice@example.test|bad|127.0.0.1|" + pop.Port);
            new GetBindEmailMsg();
            File.Delete(EmailBin);
            Assert.True(WaitFor(() => pop.Commands().Length == 2, 10));
            Thread.Sleep(500);
            Assert.Equal(new[] { "USER alice", "PASS bad" }, pop.Commands());
        }

        static ShowMsg FindShowMsg()
        {
            foreach (Form f in Application.OpenForms)
                if (f is ShowMsg)
                    return (ShowMsg)f;
            return null;
        }

        static List<string> Texts(Control c)
        {
            List<string> list = new List<string>();
            foreach (Control x in c.Controls)
                list.Add(x.Text);
            return list;
        }

        [Fact]
        public void ShowMsg_SplitsFromAndSubjectAtBottomRightAndClosesOnClick()
        {
            ShowMsg sg = new ShowMsg("bob@example.test|主题|带竖线");
            sg.Show();
            Assert.Equal(new List<string> { "新邮件", "×", "发件人：bob@example.test", "主题：主题|带竖线" }, Texts(sg));
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Assert.True(area.Contains(sg.Bounds) && sg.Right > area.Right - 10 && sg.Bottom > area.Bottom - 10);
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(sg.Controls[1], new object[] { EventArgs.Empty });
            Assert.True(sg.IsDisposed);
        }

        [Theory]
        [InlineData("163.com", "pop.163.com|110|false")]
        [InlineData("vip.qq.com", "pop.qq.com|110|false")]
        [InlineData("QQ.com", "")]
        [InlineData(null, "")]
        public void PopEmail_MapsAKnownDomainExactly(string domain, string result)
        {
            Assert.Equal(result, pop_Email.popEmail(domain));
        }
    }
}
