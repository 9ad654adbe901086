/*
 * Polls two news sources on timers and keeps the last fetched list in ArrayList_New. When a title
 * appears that was not in that list, it pops up a sliding card over the main form. The constructor
 * starts a one-shot timer that fills the list after 40 seconds, and a five-minute timer that
 * refetches and compares. getNews builds the list from a tag-scraped page plus a '|'/'$' delimited
 * side feed, both fetched through DownloadStringFromUrl. showNewNew builds and animates the card,
 * and the card's labels either open the item's url in a browser tab or close the card.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;
using System.Net;
using System.Text;

namespace aIE
{
    public class News
    {
        /// <summary>
        /// Host form: the card is added to its Controls and positioned from its webb control, and
        /// links open through its CC_WebBrowser.
        /// </summary>
        public MainForm C_MainForm;
        /// <summary>
        /// Last fetched list, compared by title against each new fetch. After a failed first fetch
        /// it is null, and the next successful periodic fetch is then adopted without a popup.
        /// </summary>
        public ArrayList ArrayList_New;
        public System.Windows.Forms.Timer _Timer;

        public News(MainForm _MainForm)
        {
            C_MainForm = _MainForm;

            ArrayList_New = new ArrayList();
            // Its handler stops and disposes it after the first tick, so this timer only primes
            // the list.
            System.Windows.Forms.Timer _Timer1 = new System.Windows.Forms.Timer();
            _Timer1.Interval = 40000; //首次40秒运行一次
            _Timer1.Tick += new System.EventHandler(_Timer1_Tick);
            _Timer1.Start();

            // Each tick fetches once and shows at most one new item.
            System.Windows.Forms.Timer _Timer = new System.Windows.Forms.Timer();
            _Timer.Interval = 300000; //每五分钟取一次新闻
            _Timer.Tick += new System.EventHandler(_Timer_Tick);
            _Timer.Start();
        }
        private void _Timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                ArrayList_New = getNews();
            }
            catch
            {
                // Null marks the list as unknown, which _Timer_Tick treats as adopt the next fetch
                // silently.
                ArrayList_New = null;
            }

            ((System.Windows.Forms.Timer)sender).Stop();
            ((System.Windows.Forms.Timer)sender).Dispose();
        }
        /// <summary>
        /// Returns without showing anything unless some fetched title is absent from the stored
        /// list. Example: stored titles {A,B} and fetched {A,C,B} show C, and {A,C,B} becomes the
        /// stored list.
        /// </summary>
        private void _Timer_Tick(object sender, EventArgs e)
        {
            ArrayList list = new ArrayList();
            try
            {
                list = getNews();
            }
            catch
            {
                // A failed fetch leaves the stored list untouched.
                return;
            }

            if (ArrayList_New == null)
            {
                ArrayList_New = list;
            }
            else
            {
                // If showNewNew throws, the replacement below is skipped and the exception is
                // swallowed, so the same item counts as new again on the next tick.
                try
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        Mnews _news0 = (Mnews)list[i];
                        Boolean isNew = true;
                        for (int j = 0; j < ArrayList_New.Count; j++)
                        {
                            Mnews _news1 = (Mnews)ArrayList_New[j];
                            // Titles must match exactly; scraped titles already have their spaces
                            // stripped by getNews.
                            if (_news1.title == _news0.title)
                            {
                                isNew = false;
                            }
                        }
                        if (isNew)
                        {
                            showNewNew(_news0);
                            // Returning here limits the popup to one per tick. Other new items in
                            // the same fetch enter the stored list without being shown.
                            ArrayList_New = list;
                            return;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 显示新闻
        /// </summary>
        private void showNewNew(Mnews new1)
        {
            // Restores the main form from minimized so the card is visible, then downloads the
            // item's page to extract a short summary.
            C_MainForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
            string title = new1.title.ToString();
            string url = new1.url.ToString();
            string str1 = DownloadStringFromUrl(url);
            // With spaces and line breaks gone, the fixed marker below matches regardless of the
            // page's formatting.
            str1 = str1.Replace("&nbsp;", "").Replace("\r", "").Replace("\n", "").Replace(" ", "");
            string tempString = "margin:5px10px0;\">";
            // Takes 4000 characters after the 18-character marker. If the marker is missing,
            // IndexOf gives -1 and the start becomes 17. If fewer than 4000 characters remain,
            // Substring throws and no card is shown.
            string detail = str1.Substring(str1.IndexOf(tempString) + tempString.Length, 4000);
            // Strips tags, full-width spaces and tabs before the truncation below.
            detail = System.Text.RegularExpressions.Regex.Replace(detail, "<[^>]*>", "").Replace("　", "").Replace("	", "") + "...";
            // At most 50 characters of the stripped text are kept; the "..." appended above is only
            // kept when the text is shorter than that.
            detail = detail.Substring(0, Math.Min(50, detail.Length));

            // The card starts at zero height and _Timer_Tick_D grows it to 150, so it slides open
            // downward. It sits one pixel inside the webb control's top-left corner.
            System.Windows.Forms.PictureBox panel1 = new PictureBox();
            panel1.Width = 265;
            panel1.Height = 0;
            panel1.BackColor = Color.Transparent;
            panel1.BackgroundImage = Properties.Resources.框;
            panel1.Top = C_MainForm.webb.Top + 1;
            panel1.Left = C_MainForm.webb.Left + 1;
            C_MainForm.Controls.Add(panel1);
            panel1.BringToFront();

            // Title label. Its Tag carries the url for _Label2_Click, and its hover pair
            // _Label_MouseEnter/_Label_MouseLeave restores #454545.
            Label lb0 = new Label();
            lb0.Text = title;
            lb0.Width = 250;
            lb0.Height = 14;
            lb0.AutoSize = false;
            lb0.AutoEllipsis = true;
            lb0.Top = 30;
            lb0.Left = 12;
            lb0.ForeColor = ColorTranslator.FromHtml("#454545");
            lb0.MouseEnter += new EventHandler(_Label_MouseEnter);
            lb0.MouseLeave += new EventHandler(_Label_MouseLeave);
            lb0.Tag = url;
            lb0.Click += new EventHandler(_Label2_Click);
            panel1.Controls.Add(lb0);

            // Summary label. myLabel wraps the text and resets its own Height while painting, so
            // the 20 set here is only a starting value. Its hover pair restores #7F7F7F.
            myLabel lb1 = new myLabel();
            lb1.Text = "    " + detail;
            lb1.Width = 250;
            lb1.Height = 20;
            lb1.AutoSize = false;
            lb1.AutoEllipsis = true;
            lb1.Top = 57;
            lb1.Left = 12;

            lb1.ForeColor = ColorTranslator.FromHtml("#7F7F7F");
            lb1.Tag = url;
            lb1.Click += new EventHandler(_Label2_Click);
            lb1.MouseEnter += new EventHandler(_Label2_MouseEnter);
            lb1.MouseLeave += new EventHandler(_Label2_MouseLeave);
            panel1.Controls.Add(lb1);
            lb1.BringToFront();

            // Blank strip along the bottom of the card, from y 126 to 150.
            PictureBox pictureBox2 = new PictureBox();
            pictureBox2.Width = 265;
            pictureBox2.Height = 24;
            pictureBox2.Top = 126;
            pictureBox2.Left = 0;
            panel1.Controls.Add(pictureBox2);
            pictureBox2.BringToFront();

            // Close button. Its background is the 8x8 crop of the frame image at the same spot
            // (251,135), so it blends into the card. Tag gives _PictureBox2_Click the card to
            // dispose.
            PictureBox pictureBox1 = new PictureBox();
            pictureBox1.Tag = panel1;
            pictureBox1.Width = 8;
            pictureBox1.Height = 8;
            pictureBox1.BackgroundImage = C_MainForm.getImage(Properties.Resources.框, 251, 135, 8, 8);
            pictureBox1.Left = 251;
            pictureBox1.Top = 135;
            panel1.Controls.Add(pictureBox1);
            pictureBox1.Click += new EventHandler(_PictureBox2_Click);
            pictureBox1.BringToFront();


            // Each card gets its own 50 ms timer, with the card in Tag, so several cards animate
            // independently.
            Timer _Timer = new Timer();
            _Timer.Interval = 50;
            _Timer.Tag = panel1;
            _Timer.Tick += new EventHandler(_Timer_Tick_D);
            _Timer.Start();
        }
        private void _Label_MouseLeave(object sender, EventArgs e)
        {
            Label _Label = ((Label)sender);
            _Label.ForeColor = ColorTranslator.FromHtml("#454545");
            _Label.Cursor = Cursors.Default;
        }
        private void _Label_MouseEnter(object sender, EventArgs e)
        {
            Label _Label = ((Label)sender);
            _Label.ForeColor = ColorTranslator.FromHtml("#D66666");
            _Label.Cursor = Cursors.Hand;
        }
        /// <summary>
        /// Disposing the card also disposes its labels and pictures.
        /// </summary>
        private void _PictureBox2_Click(object sender, EventArgs e)
        {
            PictureBox _PictureBox = ((PictureBox)sender);
            PictureBox panel1 = (PictureBox)_PictureBox.Tag;
            panel1.Dispose();
        }
        private void _Label2_MouseLeave(object sender, EventArgs e)
        {
            Label _Label = ((Label)sender);
            _Label.ForeColor = ColorTranslator.FromHtml("#7F7F7F");
            _Label.Cursor = Cursors.Default;
        }
        private void _Label2_MouseEnter(object sender, EventArgs e)
        {
            Label _Label = ((Label)sender);
            _Label.ForeColor = ColorTranslator.FromHtml("#D66666");
            _Label.Cursor = Cursors.Hand;
        }
        /// <summary>
        /// Opens the url with the main form's new-tab flags, then disposes the card, which is the
        /// label's parent.
        /// </summary>
        private void _Label2_Click(object sender, EventArgs e)
        {
            string url = (string)((Label)sender).Tag;
            C_MainForm.CC_WebBrowser.createWebBrowser(url, C_MainForm.newAndFocus, C_MainForm.newAndLast);
            PictureBox panel1 = (PictureBox)((Label)sender).Parent;
            panel1.Dispose();
        }
        /// <summary>
        /// Adds 6 pixels per 50 ms tick. Starting from 0, it reaches 150 after 25 ticks (about 1.25
        /// seconds), then clamps and disposes its own timer.
        /// </summary>
        private void _Timer_Tick_D(object sender, EventArgs e)
        {

            Timer _Timer = ((Timer)sender);
            PictureBox panel1 = (PictureBox)_Timer.Tag;
            panel1.Height += 6;
            if (panel1.Height >= 150)
            {
                panel1.Height = 150;
                _Timer.Stop();
                _Timer.Dispose();
            }
        }

        /// <summary>
        /// 取新闻
        /// </summary>
        public ArrayList getNews()
        {
            // Order is fixed: the headline first, then the scraped list items, then the side-feed
            // entries.
            ArrayList result = new ArrayList();
            // The helper returns an empty string on failure, so the headline entry is still added,
            // with an empty title and url.
            string content = DownloadStringFromUrl("http://sc.sina.com.cn/browser/list.xml");
            // Spaces are removed from the whole page, so the markers below are written without
            // spaces, and scraped titles lose their spaces too.
            content = content.Replace("&nbsp;", "").Replace("\r", "").Replace("\n", "").Replace(" ", "");

            string headLine = Reg(content, "headline", "/headline");
            string title0 = Reg(headLine, "title", "/title");
            // The match for <title>Foo</title> is title>Foo</title. Removing "title" leaves
            // >Foo</, and this line removes the brackets and slashes, giving Foo. A slash inside
            // the title is dropped as well.
            title0 = title0.Replace("<", "").Replace(">", "").Replace("/", "");
            // <link>U</link> matches as link>U</link, which Reg reduces to U.
            string url0 = Reg(headLine, "link>", "</link");
            result.Add(new Mnews(title0, url0));

            string list0 = Reg(content, "<ulclass=\"a02\">", "<divclass=\"line02\">");
            ArrayList items = Reg2(list0, "<ahref=\"", "</a>");
            string item, title, url;
            for (int i = 0; i < items.Count; i++)
            {
                item = items[i].ToString();
                // For <ahref="u1">T1</a>, the stripped item is u1">T1. Splitting on '>' gives the
                // title T1, and splitting on the quote gives the url u1. An item without '>'
                // throws here, and the exception leaves getNews.
                title = item.Split('>')[1].ToString();
                url = item.Split('"')[0].ToString();
                result.Add(new Mnews(title, url));
            }

            string sideLine = DownloadStringFromUrl("http://feed.example/AIE/aie/default2.aspx");
            string[] line;
            // Entries are separated by '|', and each holds a title and a url separated by '$'.
            line = sideLine.Split('|');

            for (int i = 0; i < line.Length; i++)
            {
                string _line = line[i].ToString().Trim();
                if (!string.IsNullOrEmpty(_line))
                {
                    try
                    {
                        // An entry without a '$' throws on index 1 and is skipped by the empty
                        // catch. Fields after the second are ignored.
                        string[] _news = _line.Split('$');
                        result.Add(new Mnews(_news[0].ToString(), _news[1].ToString()));
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the first non-greedy match of start…end with every copy of both markers removed,
        /// or an empty string when nothing matches. Matching ignores case but removal does not, so
        /// a match in different casing keeps its markers.
        /// </summary>
        private string Reg(string _String, string StartString, string EndString)
        {
            string regstr = StartString + "(.*?)" + EndString;
            Regex reg = new Regex(regstr, RegexOptions.IgnoreCase);
            return reg.Match(_String).Value.ToString().Replace(StartString, "").Replace(EndString, "");
        }
        /// <summary>
        /// Same as Reg, but returns every match in document order.
        /// </summary>
        private ArrayList Reg2(string _String, string StartString, string EndString)
        {
            string regstr = StartString + "(.*?)" + EndString;
            Regex reg = new Regex(regstr, RegexOptions.IgnoreCase);
            ArrayList resultList = new ArrayList();
            MatchCollection matchC = reg.Matches(_String);
            for (int i = 0; i < matchC.Count; i++)
            {
                resultList.Add(matchC[i].Value.ToString().Replace(StartString, "").Replace(EndString, ""));
            }

            return resultList;
        }
        /// <summary>
        /// Decodes the response as GB2312 and turns any failure into an empty string, so callers
        /// see no download exception. The client is disposed in every case.
        /// </summary>
        protected string DownloadStringFromUrl(string WebPath)
        {
            WebClient web = new WebClient();
            web.Encoding = Encoding.GetEncoding("gb2312");
            string result = "";
            try
            {
                result = web.DownloadString(WebPath);

            }
            catch
            {
                result = "";
            }
            finally
            {
                web.Dispose();
            }
            return result;
        }
    }

    /// <summary>
    /// Plain title/url pair, used both in the stored list and for each popup.
    /// </summary>
    public class Mnews
    {
        public string title;
        public string url;
        public Mnews(string _title, string _url)
        {
            this.title = _title;
            this.url = _url;
        }
    }
}
