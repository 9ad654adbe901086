/*
 * Lists saved downloads in a borderless popup: entries come from an XML list file in the downinfo
 * folder under the working directory, and each entry whose file still exists becomes a row control
 * in a lazily created panel, while entries for missing files are deleted from the list. Clicking
 * the two bottom labels moves that panel and the designer's panel1 horizontally so that one of
 * them fills the view, and swaps which corner button is visible. Every button picture is a
 * rectangle cut from the one sprite resource by getImage, and hover handlers swap in neighbouring
 * rectangles. The form hides itself on deactivation or on the close label, and closing it outright
 * exits the application.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
namespace aIE
{
    public partial class down : Form
    {
        private MainForm _mf;
        /// <summary>
        /// Static and built once from the working directory at type initialization, so a later
        /// change of working directory does not move it.
        /// </summary>
        private static string listXml = Directory.GetCurrentDirectory() + "\\" + "downinfo" + "\\" + "downlist.xml";
        private static string downDir = Directory.GetCurrentDirectory() + "\\" + "downinfo";
        /// <summary>
        /// Static, so all instances share it; each showAddForm call replaces it.
        /// </summary>
        public static addNewDown _add = null;
        public Thread _T;
        #region
        /// <summary>
        /// 默认下载目录
        /// </summary>
        private string _saveFileDir = string.Empty;
        /// <summary>
        /// 保存文件的全路径
        /// </summary>
        private string _saveFilePath = string.Empty;
        /// <summary>
        /// 保存文件的文件名
        /// </summary>
        private string _saveFileName = string.Empty;
        /// <summary>
        /// 保存文件的url
        /// </summary>
        private string _saveFileUrl = string.Empty;
        /// <summary>
        /// 默认下载目录
        /// </summary>
        public string SaveFileDir
        {
            get { return _saveFileDir; }
            set { _saveFileDir = value; }
        }
        /// <summary>
        /// 保存文件的全路径
        /// </summary>
        public string SaveFilePath
        {
            get { return _saveFilePath; }
            set { _saveFilePath = value; }
        }
        public string SaveFileName
        {
            get { return _saveFileName; }
            set { _saveFileName = value; }
        }
        /// <summary>
        /// 保存文件的url
        /// </summary>
        public string SaveFileUrl
        {
            get { return _saveFileUrl; }
            set { _saveFileUrl = value; }
        }
        #endregion
        private Panel _panel = null;
        /// <summary>
        /// Created on first read, with panel1's size and colour but at Left -284 so it sits left of
        /// the 292-wide client area; _panel stays null until this getter runs, so code touching
        /// _panel first assigns it from here.
        /// </summary>
        private Panel panel
        {
            get
            {
                if (_panel == null)
                {
                    _panel = new Panel();
                    _panel.Width = 277;
                    _panel.Height = 325;
                    _panel.Top = 27;
                    _panel.Left = -284;
                    _panel.BackColor = Color.FromArgb(250, 241, 242);
                    _panel.AutoScroll = true;
                    this.Controls.Add(_panel);
                }
                return _panel;
            }
        }
        /// <summary>
        /// Leaves _mf null, so any add form opened from this instance receives null.
        /// </summary>
        public down()
        {
            this.ShowInTaskbar = false;
            // Must run before the image assignments below, because the controls are created here.
            InitializeComponent();
            // Hiding instead of closing keeps the rows and panel positions, and avoids FormClosed,
            // which exits the application.
            this.Deactivate += new EventHandler(down_Deactivate);
            closeForm.Image = getImage(aIE.Properties.Resources.dw, 0, 518, 14, 13);
            pictureBox1.Image = getImage(aIE.Properties.Resources.dw, 0, 600, 14, 26);
            pictureBox1.BackgroundImage = getImage(aIE.Properties.Resources.dw, 0, 600, 14, 26);
            loading.Image = getImage(aIE.Properties.Resources.dw, 0, 496, 92, 21);
            label1.Image = getImage(aIE.Properties.Resources.dw, 0, 496, 92, 21);
            pictureBox2.Image = getImage(aIE.Properties.Resources.dw, 22, 618, 23, 30);
            // Populates the list as soon as the form is built, before it is shown.
            showListInfo();
        }

        void down_Deactivate(object sender, EventArgs e)
        {
            this.Visible = false;
        }
        public down(MainForm mf)
        {
            this.ShowInTaskbar = false;
            InitializeComponent();
            this.Deactivate += new EventHandler(down_Deactivate);
            _mf = mf;
            closeForm.Image = getImage(aIE.Properties.Resources.dw, 0, 518, 14, 13);
            pictureBox1.Image = getImage(aIE.Properties.Resources.dw, 0, 600, 14, 26);
            pictureBox1.BackgroundImage = getImage(aIE.Properties.Resources.dw, 0, 600, 14, 26);
            loading.Image = getImage(aIE.Properties.Resources.dw, 0, 496, 92, 21);
            label1.Image = getImage(aIE.Properties.Resources.dw, 0, 496, 92, 21);
            pictureBox2.Image = getImage(aIE.Properties.Resources.dw, 22, 618, 23, 30);
            showListInfo();
        }
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            showAddForm("");
        }

        /// <summary>
        /// 显示下载添加框
        /// </summary>
        public void showAddForm(string url)
        {
            // A new add form is created on every call; an earlier one is only dropped from the
            // static field, not closed here.
            _add = new addNewDown(url, this, _mf);
            _add.Show();
        }
        /// <summary>
        /// 读取
        /// </summary>
        private ArrayList read
        {
            // Yields an empty list when the XML file is absent, which makes showListInfo add
            // nothing.
            get
            {
                ArrayList list = new ArrayList();
                if (File.Exists(listXml))
                {
                    list = writeInfo.readList(listXml);
                }
                return list;
            }
        }
        /// <summary>
        /// Always returning false means GetThumbnailImage is never asked to abort.
        /// </summary>
        public bool ThumbnailCallback() { return false; }

        /// <summary>
        /// 显示信息
        /// </summary>
        public void showListInfo()
        {
            ArrayList list = read;
            if (list.Count > 0)
            {
                string fileName = string.Empty;
                string dirs = string.Empty;
                string saveTime = string.Empty;
                bool isDown;
                // Counts only rows actually added, so rows stack without gaps where entries were
                // skipped or deleted.
                int fl = 0;
                for (int i = 0; i < list.Count; i++)
                {

                    // Each entry must split on '|' into at least four fields: name, directory,
                    // time and a flag that Convert.ToBoolean accepts; fewer fields or another flag
                    // text throws.
                    fileName = list[i].ToString().Split('|')[0];
                    dirs = list[i].ToString().Split('|')[1];
                    saveTime = list[i].ToString().Split('|')[2];
                    isDown = Convert.ToBoolean(list[i].ToString().Split('|')[3]);
                    // The path is plain concatenation, so the stored directory has to end with a
                    // separator.
                    if (File.Exists(dirs + fileName))
                    {
                        itmesOld app = new itmesOld();
                        app.OpenFile = dirs + fileName;
                        app.OpenDir = dirs;
                        app.FileName = fileName;
                        app.Img = getImage(aIE.Properties.Resources.dw, 95, 566, 32, 32);
                        FileInfo fi = new FileInfo(dirs + fileName);
                        // Integer division truncates at each step: 5,000,000 bytes gives 4882 KB,
                        // 4882/1024 is 4, 4/1024 is 0, so the label reads "4MB"; 3,000 bytes reads
                        // "2KB" and anything under 1024 bytes reads "0KB".
                        long size = fi.Length / 1024;
                        if (size / 1024 > 0)
                        {
                            long fis = size / 1024;
                            if (fis / 1024 > 0)
                            {
                                app.fileInfo = fileName;
                                app.kbInfo = Convert.ToString(fis / 1024) + "GB";
                                app.tipsInfo = "名称：" + fileName + "\r大小：" + Convert.ToString(fis / 1024) + "GB" + "\r地址：" + dirs + "\r时间：" + saveTime;
                            }
                            else
                            {
                                app.fileInfo = fileName;
                                app.kbInfo = fis.ToString() + "MB";
                                app.tipsInfo = "名称：" + fileName + "\r大小：" + fis.ToString() + "MB" + "\r地址：" + dirs + "\r时间：" + saveTime;
                            }
                        }
                        else
                        {
                            app.fileInfo = fileName;
                            app.kbInfo = size.ToString() + "KB";
                            app.tipsInfo = "名称：" + fileName + "\r大小：" + size.ToString() + "KB" + "\r地址：" + dirs + "\r时间：" + saveTime;
                        }
                        // Existence is checked again just before the icon is read; if the file is
                        // gone by then, a sprite icon is used.
                        if (File.Exists(dirs + fileName))
                        {
                            System.Drawing.Image.GetThumbnailImageAbort callb = new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback);
                            // Takes the file's first icon and scales it to 16x16; the icon and its full-size
                            // bitmap are released once the thumbnail is made.
                            using (Icon ico = Fun.ExtractIcon(dirs + fileName, 0))
                            using (Bitmap bmp = ico.ToBitmap())
                            {
                                app.Image = bmp.GetThumbnailImage(16, 16, callb, System.IntPtr.Zero);
                            }
                        }
                        else
                        {
                            app.Image = getImage(aIE.Properties.Resources.dw, 58, 566, 32, 29);
                        }
                        // Row n is placed at n times the row height, starting at 0.
                        app.Top = app.Height * fl;
                        app.Left = 0;
                        // Forces the second panel into existence so rows have somewhere to go.
                        _panel = panel;
                        _panel.Controls.Add(app);
                        fl++;
                    }
                    else
                    {
                        // Deletes the entry by file name and does not advance the row counter.
                        writeInfo.delXmlItmes(listXml, fileName);
                    }
                }
            }
        }
        #region
        private delegate void _panelShow();

        /// <summary>
        /// Closing this form ends the whole application, not just the popup.
        /// </summary>
        private void down_FormClosed(object sender, FormClosedEventArgs e)
        {
            System.Windows.Forms.Application.Exit();
        }
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            pictureBox1.Image = getImage(aIE.Properties.Resources.dw, 14, 600, 14, 16);
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            pictureBox1.Image = getImage(aIE.Properties.Resources.dw, 0, 600, 14, 16);
        }


        private void pictureBox2_MouseEnter(object sender, EventArgs e)
        {
            pictureBox2.Image = getImage(aIE.Properties.Resources.dw, 45, 618, 23, 30);
        }

        private void pictureBox2_MouseLeave(object sender, EventArgs e)
        {
            pictureBox2.Image = getImage(aIE.Properties.Resources.dw, 22, 618, 23, 30);
        }
        public Bitmap getImage(string _FilePath, int x, int y, int width, int height)
        {
            return getImage(new Bitmap(_FilePath), x, y, width, height);
        }
        /// <summary>
        /// Copies the width by height rectangle at (x, y) of the source into a new bitmap of that
        /// size; for example (0, 518, 14, 13) copies columns 0 to 13 and rows 518 to 530. A zero
        /// width becomes 1, but height is used as given. The caller owns the returned bitmap.
        /// </summary>
        public Bitmap getImage(Bitmap _Bitmap, int x, int y, int width, int height)
        {
            if (width == 0)
            {
                width = 1;
            }
            Bitmap bit_src = _Bitmap;
            Bitmap bit_target = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bit_target))
            {
                Rectangle rect_dest = new Rectangle(0, 0, width, height);
                Rectangle rect_src = new Rectangle(x, y, width, height);
                g.DrawImage(bit_src, rect_dest, rect_src, GraphicsUnit.Pixel);
            }
            return bit_target;
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            // pictureBox2 starts hidden and is shown only by label1_Click, which has already
            // created _panel, so _panel is set whenever this runs.
            if (_panel.Controls.Count > 0)
            {
                if (MessageBox.Show("您确定要清空列表吗？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Removes the rows and the whole list file; the downloaded files themselves
                    // stay on disk.
                    _panel.Controls.Clear();
                    if (File.Exists(listXml))
                    {
                        File.Delete(listXml);
                    }
                }
            }
            else
            {
                MessageBox.Show("列表已经为空，不需要在清空了？", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        private void closeForm_MouseEnter(object sender, EventArgs e)
        {
            closeForm.Image = getImage(aIE.Properties.Resources.dw, 14, 518, 14, 13);
        }

        private void closeForm_MouseLeave(object sender, EventArgs e)
        {
            closeForm.Image = getImage(aIE.Properties.Resources.dw, 0, 518, 14, 13);
        }

        private void closeForm_Click(object sender, EventArgs e)
        {
            // Hide rather than Close, because FormClosed would exit the application.
            this.Hide();
        }

        private void loading_MouseEnter(object sender, EventArgs e)
        {
            loading.Image = getImage(aIE.Properties.Resources.dw, 92, 496, 92, 21);
        }

        private void label1_MouseEnter(object sender, EventArgs e)
        {
            label1.Image = getImage(aIE.Properties.Resources.dw, 92, 496, 92, 21);
        }

        private void loading_MouseLeave(object sender, EventArgs e)
        {
            loading.Image = getImage(aIE.Properties.Resources.dw, 0, 496, 92, 21);
        }

        private void label1_MouseLeave(object sender, EventArgs e)
        {
            label1.Image = getImage(aIE.Properties.Resources.dw, 0, 496, 92, 21);
        }
        /// <summary>
        /// Loop flags for the two movers: each click handler sets its own loop's flag true and the
        /// other's false.
        /// </summary>
        private bool _pS = true;
        private bool p1S = true;
        /// <summary>
        /// Shows the clear-list button in place of the new-download button, then moves the second
        /// panel into view.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            p1S = false;
            _pS = true;
            pictureBox2.Visible = true;
            pictureBox1.Visible = false;
            _panel = panel;
            // A local thread; because _pShow only calls Invoke, the move loop itself runs on the
            // UI thread.
            Thread _T = new Thread(new ThreadStart(_pShow));
            _T.Start();
        }
        /// <summary>
        /// Steps both panels right by 100 until the second panel's Left is at least 6, then snaps
        /// it to 7 and panel1 to 292. From -284 that is -184, -84, 16 and stop, three steps; from
        /// -384 it takes four. The whole loop runs inside one Invoke with no repaint between steps,
        /// so the move appears as one jump.
        /// </summary>
        private void _pShow()
        {
            _panelShow a = new _panelShow(() =>
            {
                while (_pS)
                {
                    if (_panel.Left < 6)
                    {
                        panel1.Left += 100;
                        _panel.Left += 100;
                    }
                    else
                    {
                        _pS = false;
                        _panel.Left = 7;
                        panel1.Left = 292;
                    }
                }
            });
            // Invoke blocks this worker until the UI thread has finished the loop.
            this.Invoke(a);
        }
        /// <summary>
        /// Restores the new-download button, hides the clear-list button and moves panel1 back into
        /// view.
        /// </summary>
        private void loading_Click(object sender, EventArgs e)
        {
            p1S = true;
            _pS = false;
            _panel = panel;
            pictureBox2.Visible = false;
            pictureBox1.Visible = true;
            Thread _T = new Thread(new ThreadStart(p1Show));
            _T.Start();
        }
        private delegate void panel1Show();
        /// <summary>
        /// Steps both panels left by 100 until panel1's Left is at most 7, then snaps panel1 to 7
        /// and the second panel to -384. From 292 that is 192, 92, -8 and stop, three steps; from 7
        /// the loop snaps at once.
        /// </summary>
        private void p1Show()
        {
            panel1Show a = new panel1Show(() =>
            {
                while (p1S)
                {
                    if (panel1.Left > 7)
                    {
                        panel1.Left -= 100;
                        _panel.Left -= 100;
                    }
                    else
                    {
                        p1S = false;
                        panel1.Left = 7;
                        _panel.Left = -384;
                    }
                }
            });
            // As in _pShow, the loop runs on the UI thread and this worker waits for it.
            this.Invoke(a);
        }
    }
}
