/*
 * Builds the rows of a download list and a small tool tile, and keeps two XML lists on disk in
 * step with them. A background download thread pushes progress into an items row through Values,
 * Image and fileInfo, which hop to the UI thread. The row crops its progress bar, frame and
 * highlight out of one sprite bitmap. A delete either opens the no dialog or, once its don't-ask
 * box was ticked, reads the shared static delFile and showForm flags directly. Both paths remove
 * the row, drop its entry from the download list XML through write.delXmlItmes and restack the
 * siblings. The xml class writes, edits, deletes and reads items entries under a tools root, and
 * toolItems shows one such entry as an icon with a label.
 */
using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
namespace aIE {
    public class items: UserControl {
        /// <summary>
        /// Shared by every row: the no dialog's file box sets it, and del_Click reads it when the
        /// dialog is skipped, to decide whether the downloaded file is deleted too.
        /// </summary>
        public static bool delFile = false;
        /// <summary>
        /// Set by the no dialog's don't-ask box as soon as that box changes; while true, del_Click
        /// deletes at once without showing the dialog.
        /// </summary>
        public static bool showForm = false;
        cutPic cp = new cutPic();
        private string _openFile = string.Empty;
        public string OpenFile {
            get { return _openFile; }
            set { _openFile = value; }
        }
        private string kmgString = string.Empty;
        public string KmgString {
            set { this.downShu.Text = value; }
            get { return kmgString; }
        }

        private Color mouseEnterCler;
        public Color MouseEnterCler {
            get { return mouseEnterCler; }
            set { mouseEnterCler = value; }
        }
        private Color mouseLeaveCler;
        public Color MouseLeaveCler {
            get { return mouseLeaveCler; }
            set { mouseLeaveCler = value; }
        }
        private Color changeItemsCler;
        public Color ChangeItemsCler {
            get { return changeItemsCler; }
            set { changeItemsCler = value; }
        }

        /// <summary>
        /// The normal flag of this is cleared before the row is removed; it may be null, which both
        /// delete paths check.
        /// </summary>
        private downLoad dl;
        internal downLoad Dl {
            get { return dl; }
            set { dl = value; }
        }
        private Image img;
        public Image Img {
            get { return img; }
            set { img = value; }
        }
        /// <summary>
        /// Fixed from the working directory when the row is built; write.delXmlItmes prunes this
        /// file's downLoadFile entries on delete.
        /// </summary>
        public string listXml = Directory.GetCurrentDirectory() + @"\downinfo\downlist.xml";
        private string saveDirXML = Directory.GetCurrentDirectory() + @"\downinfo\save.xml";
        private string  downDir = Directory.GetCurrentDirectory() + @"\downinfo";
        private string _fileName = string.Empty;
        public string FileName { get { return _fileName; } set { _fileName = value; } }
        private string _downInfo = string.Empty;
        public string DownInfo { get { return _downInfo; } set { _downInfo = value; } }
        private Image _image;
        public Image Image {
            get { return _image; }
            // Off the UI thread the value is re-posted to it, and dropped if the handle does not
            // exist yet or any more; on the UI thread it is stored and shown in pictureBox1.
            set { if (this.InvokeRequired) { if (this.IsHandleCreated) this.BeginInvoke(new MethodInvoker(() => Image = value)); return; } _image = value; pictureBox1.Image = value; }
        }
        private Color _bgColor;
        public Color BgColor {
            set {
                if (this.BackColor != _bgColor) { this.BackColor = value; }
            }
            get { return _bgColor; }
        }
        int i = 1;
        private int _maxLength;
        /// <summary>
        /// Total size in bytes that Values divides by; set it before the first progress update.
        /// </summary>
        public int MaxLength {
            set { _maxLength = value; }
            get { return _maxLength; }
        }
        private int _values;
        /// <summary>
        /// True while a progress update is queued to the UI thread, so later values only overwrite
        /// _values instead of queuing more posts.
        /// </summary>
        private bool _valuesPosted;
        public int Values {
            set {
                // The download thread sets Values, Image and fileInfo: the row changes on its own
                // thread (two threads painting break Mono's GDI+), and not once the row is gone.
                // One progress update waits at a time and shows the latest value.
                if (this.InvokeRequired) { _values = value; if (!_valuesPosted && this.IsHandleCreated) { _valuesPosted = true; this.BeginInvoke(new MethodInvoker(() => { _valuesPosted = false; Values = _values; })); } return; }
                _values = value;
                // Done fraction; with MaxLength 1024 and a value of 256 it is 0.25.
                double s = (double)value / (double)this.MaxLength;
                // Crops a strip 26 high starting at (66, 618) in the sprite, as wide as the done
                // fraction of 195, which is the fixed width of process. For 512 of 1024 bytes, s =
                // 0.5 and the width is 98, because 97.5 rounds to even; at least 1, as a Bitmap
                // cannot be zero wide (the first KB of a file over 390 KB).
                this.process.Image = getImage(aIE.Properties.Resources.dw, 66, 618, Math.Max(1, Convert.ToInt32(s * 195)), 26);
                this.i++;
                // Shows the rounded percent, a wide gap, then done and total sizes; 512 of 1024
                // bytes reads 50%, then 0KB/1KB, because kmg truncates.
                this.downShu.Text = Convert.ToInt32(s * 100).ToString() + "%" + "            " + this.kmg(value) + "/" + this.kmg(this.MaxLength);
            }
        }
        /// <summary>
        /// Converts bytes by integer division, so every unit truncates. 1536 bytes gives 1KB;
        /// 5,000,000 gives 4882 KB and then 4MB; anything under 1024 bytes gives 0KB. GB is the
        /// largest unit.
        /// </summary>
        private string kmg(long v) {
            string sizeText = string.Empty;
            long kb = v / 1024;
            if ((kb / 1024) > 0) {
                long mb = kb / 1024;
                if ((mb / 1024) > 0) {
                    sizeText = Convert.ToString(mb / 1024) + "GB";
                } else sizeText = mb.ToString() + "MB";
            } else {
                sizeText = kb.ToString() + "KB";
            }
            return sizeText;
        }
        private bool _loadOver;
        public bool LoadOver { set { _loadOver = value; } get { return _loadOver; } }

        public string fileInfo {
            // Same marshalling as Image: posted to the UI thread, or dropped when the row has no
            // handle.
            set { if (this.InvokeRequired) { if (this.IsHandleCreated) this.BeginInvoke(new MethodInvoker(() => fileInfo = value)); return; } this.label1.Text = value; }
        }
        private Bitmap _closeImage;
        public Bitmap CloseImage { get { return _closeImage; } set { _closeImage = value; } }
        private Bitmap _closeEnterImage;
        public Bitmap CloseEnterImage { get { return _closeEnterImage; } set { _closeEnterImage = value; } }
        private Bitmap _clImage;
        public Bitmap ClImage {
            get { return _clImage; }
            set {
                // Replaces the delete icon only while del still shows the previous _clImage, so a
                // hover image put there by del_MouseEnter is not overwritten. Both start null, so
                // a first set made before any hover is shown.
                if (del.Image == _clImage) {
                    _clImage = value;
                    del.Image = _clImage;
                }
            }
        }
        /// <summary>
        /// Copies the width by height rectangle at (x, y) of _Bitmap into a new bitmap of that
        /// size, placed at its origin pixel for pixel. The source is left as it is and the caller
        /// gets the new bitmap.
        /// </summary>
        public Bitmap getImage(Bitmap _Bitmap, int x, int y, int width, int height) {
            Bitmap originImage = _Bitmap;
            Bitmap resultImage = new Bitmap(width, height); 
            using (Graphics g = Graphics.FromImage(resultImage)) {
                Rectangle resultRectangle = new Rectangle(0, 0, width, height);
                Rectangle originRectangle = new Rectangle(x, y, width, height);
                g.DrawImage(originImage, resultRectangle, originRectangle, GraphicsUnit.Pixel);
            }

            return resultImage;
        }
        /// <summary>
        /// Same cropping as items.getImage; the path overload first loads the whole file into a
        /// Bitmap and then crops that.
        /// </summary>
        public class cutPic {
            public Bitmap getImage(string _FilePath, int x, int y, int width, int height) {
                return getImage(new Bitmap(_FilePath), x, y, width, height);
            }
            public Bitmap getImage(Bitmap _Bitmap, int x, int y, int width, int height) {
                Bitmap originImage = _Bitmap;
                Bitmap resultImage = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(resultImage)) {
                    Rectangle resultRectangle = new Rectangle(0, 0, width, height);
                    Rectangle originRectangle = new Rectangle(x, y, width, height);
                    g.DrawImage(originImage, resultRectangle, originRectangle, GraphicsUnit.Pixel);
                }
                return resultImage;
            }
        }
        private PictureBox pictureBox1;
        private PictureBox del;
        private Label label1;
        private ToolTip toolTip1;
        private PictureBox process;
        private Panel panel1;
        private Panel panel2;
        private Label downShu;
        private System.ComponentModel.IContainer components = null;
        public items() {
            InitializeComponent();
            // The frame behind the progress bar is the 198 by 30 crop at (1, 391) of the same dw
            // sprite that Values and items_MouseDown crop from.
            this.panel1.BackgroundImage = getImage(aIE.Properties.Resources.dw, 1, 391, 198, 30);
            this.process.BackColor = Color.FromArgb(250,241,242);
            this.Load += new EventHandler(items_Load);
            this.del.MouseEnter += new EventHandler(del_MouseEnter);
            this.del.MouseLeave += new EventHandler(del_MouseLeave);
            this.MouseDown += new MouseEventHandler(items_MouseDown);
        }

        /// <summary>
        /// Marks this row as selected. Every sibling in the parent is cast to items and has its
        /// panel2 highlight cleared, and this row's panel2 gets the 205 by 38 crop at (0, 422).
        /// Each sibling must be an items, or the cast gives null and the loop throws. The inner
        /// panels and labels send their MouseDown here too, so a click anywhere on the row selects
        /// it.
        /// </summary>
        private void items_MouseDown(object sender, MouseEventArgs e) {
            items i = this;
            int count = this.Parent.Controls.Count;
            for (int j = 0; j < count; j++) {
                if (i != (this.Parent.Controls[j] as items).panel2.Parent) {
                    (this.Parent.Controls[j] as items).panel2.BackgroundImage = null;
                } else {
                    this.panel2.BackgroundImage = this.getImage(aIE.Properties.Resources.dw, 0, 422, 205, 38);
                }
            }
        }

        private void items_Load(object sender, EventArgs e) {
            // Caps process at the 195 width that Values scales its strip to.
            this.process.MaximumSize = new Size(195, 26);
            this.process.Width = 195;
            label1.BackColor = Color.Transparent;
            // Reparents both labels onto process so their transparent backgrounds show the
            // progress image under the text; WinForms paints a transparent control with its
            // parent's background, which was panel1 before this.
            label1.Parent = this.process;
            label1.BringToFront();
            this.downShu.BackColor = Color.Transparent;
            this.downShu.Parent = this.process;
            downShu.BringToFront();
            
        }

        private void del_MouseLeave(object sender, EventArgs e) {
            // Hovering swaps del between CloseEnterImage and CloseImage; the owner must set both,
            // or the icon goes blank.
            del.Image = CloseImage;
        }

        private void del_MouseEnter(object sender, EventArgs e) {
            del.Image = CloseEnterImage;
        }

        public class write {
            /// <summary>
            /// Loads the file, removes every child of the downLoadFile root whose name attribute
            /// equals name, and saves it back even when nothing matched. Each child is cast to
            /// XmlElement, so the root must hold only elements. A missing root throws at
            /// ChildNodes.
            /// </summary>
            public static void delXmlItmes(string filename, string name) {
                XmlDocument doc = new XmlDocument();
                // With no resolver, Load fetches no external DTDs or entities.
                doc.XmlResolver = null;
                doc.Load(filename);
                XmlNodeList nl = doc.SelectSingleNode("downLoadFile").ChildNodes;
                // A copy: removing from the live list ends the loop at the first match.
                foreach (XmlNode xn in nl.Cast<XmlNode>().ToList()) {
                    XmlElement xe = (XmlElement)xn;
                    if (xe.GetAttribute("name") == name) {
                        xe.ParentNode.RemoveChild(xe);
                    }
                }
                doc.Save(filename);
            }
        }
        /// <summary>
        /// Deletes without asking when showForm is set; otherwise the modal no dialog does the same
        /// work itself. Any exception is caught and shown in a warning box, and the steps that
        /// already ran stay done.
        /// </summary>
        private void del_Click(object sender, EventArgs e) {
            try {
                if (showForm) {
                    if (delFile) {
                        // normal is cleared before the file is deleted, while the download is
                        // still reachable through Dl.
                        if (Dl != null) this.Dl.normal = false;
                        if (File.Exists(this.OpenFile)) {
                            File.Delete(this.OpenFile);
                        }
                    }

                    // The parent must be read before Dispose, which takes the row out of its
                    // parent's Controls and leaves Parent null.
                    Panel p = this.Parent as Panel;
                    this.Hide(); this.Dispose(); write.delXmlItmes(this.listXml, this.FileName);
                    // Restacks the remaining rows by index, shifted by the scroll offset. With
                    // rows 43 high and the panel scrolled by 50, the third row (index 2) moves to
                    // 86 - 50 = 36. Every child of p must be an items.
                    for (int j = p.Controls.Count, i = 0; i < j; i++) {
                        (p.Controls[i] as items).Top = ((p.Controls[i] as items).Height) * i - p.VerticalScroll.Value;
                    }
                } else {
                    no n = new no(this);
                    n.ShowDialog();
                }
            } catch (Exception ex) { MessageBox.Show("删除失败：" + ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: the icon sits at the left and del at the right. Between them, panel2 (the
        /// selection highlight) holds panel1 (the progress frame), which holds process and the two
        /// labels. The row is 259 by 43.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new ToolTip(this.components);
            this.pictureBox1 = new PictureBox();
            this.del = new PictureBox();
            this.panel1 = new Panel();
            this.downShu = new Label();
            this.label1 = new Label();
            this.process = new PictureBox();
            this.panel2 = new Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.del)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.process)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = Cursors.Hand;
            this.pictureBox1.Location = new Point(1, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(25, 24);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox1, "打开文件");
            // 
            // del
            // 
            this.del.Location = new Point(230, 7);
            this.del.Name = "del";
            this.del.Size = new Size(28, 30);
            this.del.TabIndex = 3;
            this.del.TabStop = false;
            this.toolTip1.SetToolTip(this.del, "删除");
            this.del.Click += new EventHandler(this.del_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.downShu);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.process);
            this.panel1.Location = new Point(2, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(197, 30);
            this.panel1.TabIndex = 9;
            this.panel1.MouseDown += new MouseEventHandler(this.items_MouseDown);
            // 
            // downShu
            // 
            this.downShu.Location = new Point(1, 14);
            this.downShu.Name = "downShu";
            this.downShu.Size = new Size(197, 14);
            this.downShu.TabIndex = 9;
            this.downShu.MouseDown += new MouseEventHandler(this.items_MouseDown);
            // 
            // label1
            // 
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(197, 14);
            this.label1.TabIndex = 4;
            this.label1.MouseDown += new MouseEventHandler(this.items_MouseDown);
            // 
            // process
            // 
            this.process.BackColor = Color.White;
            this.process.Location = new Point(1, 3);
            this.process.Name = "process";
            this.process.Size = new Size(195, 26);
            this.process.TabIndex = 8;
            this.process.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Location = new Point(25, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(205, 38);
            this.panel2.TabIndex = 120;
            this.panel2.MouseDown += new MouseEventHandler(this.items_MouseDown);
            // 
            // items
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.del);
            this.Name = "items";
            this.Size = new Size(259, 43);
            this.MouseDown += new MouseEventHandler(this.items_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.del)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.process)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// Modal confirmation for deleting one row. Its two boxes write the static items flags as soon
    /// as they change, so both take effect even if the dialog is then cancelled.
    /// </summary>
    public class no: System.Windows.Forms.Form {
        private items it;
        private bool check;
        public bool Check {
            get { return this.check; }
            set { this.check = value; }
        }
        string _fileName = string.Empty;
        private System.Windows.Forms.CheckBox ck;
        public System.Windows.Forms.CheckBox yn;
        /// <summary>
        /// Needs the row whose Img it shows and which bt_Click removes; yes_Load runs before the
        /// form properties below are set.
        /// </summary>
        public no(items _it) {
            it = _it;
            this.yes_Load();
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(300, 130);
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        }
        internal void yes_Load() {
            PictureBox p = new PictureBox();
            p.Image = this.it.Img; p.Width = p.Height = 32;
            p.Top = 10; p.Left = 15;
            this.Controls.Add(p);
            Label l = new Label();
            l.Text = "你确定要删除所选定的任务吗？";
            l.AutoSize = true;
            l.Top = 10; l.Left = 62;
            this.Controls.Add(l);
            this.ck = new CheckBox();
            ck.AutoSize = true;
            ck.Checked = false;
            ck.Text = "删除任务及文件";
            ck.Top = l.Bottom + 5;
            ck.Left = l.Left;
            ck.CheckedChanged += new EventHandler(ck_CheckedChanged);
            this.Controls.Add(ck);

            this.yn = new CheckBox();
            yn.AutoSize = true;
            yn.Checked = false;
            yn.Text = "不再提示";
            yn.Top = ck.Bottom + 2;
            yn.Left = l.Left;
            yn.CheckedChanged += new EventHandler(yn_CheckedChanged);
            this.Controls.Add(yn);
            Button b = new Button();
            b.Text = "确定";
            // The form still has its default width of 300 here and a button its default width of
            // 75, so the confirm button lands at 300 - 75 - 95 = 130 and cancel at 300 - 75 - 15 =
            // 210.
            b.Top = ck.Bottom + 18; b.Left = this.Width - b.Width - 95;
            b.Click += new EventHandler(bt_Click);
            this.Controls.Add(b);
            Button _b = new Button();
            _b.Text = "取消";
            _b.Top = ck.Bottom + 18; _b.Left = this.Width - _b.Width - 15;
            _b.Click += new EventHandler(_bt_Click);
            this.Controls.Add(_b);
            // Esc closes the dialog through the cancel button, and focus starts on that button.
            AcceptButton = b; CancelButton = _b;
            _b.Select();
        }
        /// <summary>
        /// 删除checkbox 改变的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ck_CheckedChanged(object sender, EventArgs e) {
            // Mirrors the box into the static flag, which del_Click uses for every later delete
            // while prompting is off.
            if (ck.Checked) {
                items.delFile = true;
            } else {
                items.delFile = false;
            }
        }
        /// <summary>
        /// 不在提示的 checkbox 改变的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void yn_CheckedChanged(object sender, EventArgs e) {
            // Static, so it changes the prompt for every row at once.
            if (yn.Checked)
                items.showForm = true; else {
                items.showForm = false;
            }
        }
        public string FileName {
            get { return _fileName; }

            set { _fileName = value; }
        }
        private void _bt_Click(object sender, EventArgs e) {
            this.Close();
        }
        /// <summary>
        /// Same removal as del_Click, except that the file is deleted after the row and its list
        /// entry are gone, and ck decides this directly rather than delFile. On an error a warning
        /// is shown and the dialog closes, with the earlier steps kept.
        /// </summary>
        private void bt_Click(object sender, EventArgs e) {
            try {
                if (this.it.Dl != null) this.it.Dl.normal = false;
                // Read before it.Dispose, which removes the row from the panel.
                Panel p = this.it.Parent as Panel;
                this.it.Hide(); this.it.Dispose();
                items.write.delXmlItmes(this.it.listXml, this.it.FileName);
                this.Hide();
                // Restacks as in del_Click, with the removed row already out of p.Controls.
                for (int j = p.Controls.Count, i = 0; i < j; i++) {
                    (p.Controls[i] as items).Top = ((p.Controls[i] as items).Height) * i - p.VerticalScroll.Value;
                }
                if (ck.Checked) {
                    if (File.Exists(this.it.OpenFile)) {
                        File.Delete(this.it.OpenFile);
                    }
                }
                // Close ends the modal loop: after Hide alone Mono leaves the other windows disabled.
                this.Close(); this.Dispose();
            } catch (Exception ex) { MessageBox.Show("删除失败：" + ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning); this.Close(); }
        }
    }    
    /// <summary>
    /// Static form of the same crop as items.getImage, usable without an instance.
    /// </summary>
    public class setTing {
        public static Bitmap getImage(Bitmap _Bitmap, int x, int y, int width, int height) {
            Bitmap originImage = _Bitmap;
            Bitmap resultImage = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(resultImage)) {
                Rectangle resultRectangle = new Rectangle(0, 0, width, height);
                Rectangle originRectangle = new Rectangle(x, y, width, height);
                g.DrawImage(originImage, resultRectangle, originRectangle, GraphicsUnit.Pixel);
            }
            return resultImage;
        }
    }
    public class xml {
        /// <summary>
        /// Starts a new file holding a tools root with one items entry and replaces any file
        /// already there. time is the current local time in the current culture's format.
        /// </summary>
        public static void writeXML(string filename,
                                     string name, string link, string picUrl, string jianji) {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("tools");
            doc.AppendChild(root);
            XmlElement item = doc.CreateElement("items");
            item.SetAttribute("name", name);
            item.SetAttribute("link", link);
            item.SetAttribute("picUrl", picUrl);
            item.SetAttribute("jianji", jianji);
            item.SetAttribute("time", DateTime.Now.ToString());
            root.AppendChild(item);
            doc.Save(filename);
        }

        /// <summary>
        /// Appends one items entry to the tools root of a file that already exists, with no
        /// duplicate check. If the file is missing Load throws, and if it has no tools root
        /// AppendChild does.
        /// </summary>
        public static void insertXML(string filename,
                                     string name, string link, string picUrl, string jianji) {

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);
            XmlNode root = doc.SelectSingleNode("tools");
            XmlElement item = doc.CreateElement("items");
            item.SetAttribute("name", name);
            item.SetAttribute("link", link);
            item.SetAttribute("picUrl", picUrl);
            item.SetAttribute("jianji", jianji);
            item.SetAttribute("time", DateTime.Now.ToString());
            root.AppendChild(item);
            doc.Save(filename);
        }

        /// <summary>
        /// Finds the first entry whose name, link, jianji and picUrl all equal the old values,
        /// overwrites those four and saves. time is kept, and with no match the file is not
        /// written.
        /// </summary>
        public static void changeXML(string filename, string oldname, string newname,
            string oldlink, string newlink, string oldjianji, string newjianji, string oldpic, string newpic) {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);
            XmlNodeList nodelist = doc.SelectSingleNode("tools").ChildNodes;
            foreach (XmlNode xn in nodelist) {
                XmlElement xe = (XmlElement)xn;
                if (
                    xe.GetAttribute("name") == oldname &&
                    xe.GetAttribute("link") == oldlink &&
                    xe.GetAttribute("jianji") == oldjianji &&
                    xe.GetAttribute("picUrl") == oldpic
                    ) {
                    xe.SetAttribute("name", newname);
                    xe.SetAttribute("link", newlink);
                    xe.SetAttribute("picUrl", newpic);
                    xe.SetAttribute("jianji", newjianji);
                    doc.Save(filename);
                    break;
                }
            }
        }

        /// <summary>
        /// Removes every entry matching name, link and jianji, whatever its picUrl, and always
        /// saves.
        /// </summary>
        public static void delItems(string filename, string name, string link, string jianji) {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);
            XmlNodeList nl = doc.SelectSingleNode("tools").ChildNodes;
            // A copy: removing from the live list ends the loop at the first match.
            foreach (XmlNode xn in nl.Cast<XmlNode>().ToList()) {
                XmlElement xe = (XmlElement)xn;
                if (xe.GetAttribute("name") == name && xe.GetAttribute("link") == link && xe.GetAttribute("jianji") == jianji) {
                    xe.ParentNode.RemoveChild(xe);
                }
            }
            doc.Save(filename);
        }

        /// <summary>
        /// Streams the file and adds one string for each items element at any depth: its name,
        /// link, picUrl and jianji joined by |. A missing attribute reads as null and joins as
        /// empty, so name a, link b, no picUrl and jianji c gives a|b||c. The finally closes the
        /// reader even if parsing throws, and the exception still reaches the caller.
        /// </summary>
        public static ArrayList readList(string filename) {
            ArrayList list = new ArrayList();
            XmlTextReader r = new XmlTextReader(filename);
            r.XmlResolver = null;

            try {
                while (r.Read()) {
                    if (r.NodeType == XmlNodeType.Element && r.LocalName == "items") {
                        string name = r.GetAttribute("name");
                        string link = r.GetAttribute("link");
                        string picUrl = r.GetAttribute("picUrl");
                        string jianji = r.GetAttribute("jianji");
                        list.Add(name + "|" + link + "|" + picUrl + "|" + jianji);
                    }
                }
            } finally { r.Close(); }
            return list;
        }

    }
    /// <summary>
    /// A 100 by 32 tile that shows one tools entry. Set ToolsBMP, Name1 and Jianji first, then call
    /// create, which copies them into child controls at that moment.
    /// </summary>
    public class toolItems : UserControl {

        private Image _toolsBMP;
        private string _jianji = string.Empty;
        private string _picLink = string.Empty;
        private string _name = string.Empty;
        public string Jianji {
            get { return _jianji; }
            set { _jianji = value; }
        }
        public string PicLink {
            get { return _picLink; }
            set { _picLink = value; }
        }
        public Image ToolsBMP {
            get { return _toolsBMP; }
            set { _toolsBMP = value; }
        }
        public toolItems() {
            this.Width = 100;
            this.Height = 32;
        }
        /// <summary>
        /// Adds a 32 by 32 picture at the left and a 68 wide label beside it, together filling the
        /// 100 width. Long names end in an ellipsis, and both controls show the same tooltip: the
        /// name, a carriage return, then jianji. Each call adds another picture and label.
        /// </summary>
        public void create() {
            PictureBox pic = new PictureBox();
            pic.Image = ToolsBMP;
            pic.Width = 32; pic.Height = 32;
            pic.Top = 0; pic.Left = 0;
            pic.BackColor = Color.Transparent;
            pic.Parent = this;

            ToolTip t = new ToolTip();
            t.SetToolTip(pic, Name1 + "\r" + Jianji);


            this.Controls.Add(pic);
            Label ll = new Label();
            ll.Text = Name1;
            ll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ll.AutoEllipsis = true;
            ll.AutoSize = false;
            ll.Left = 32; ll.Width = 68; ll.Height = 32;
            ll.Top = 0;
            ll.BackColor = Color.Transparent;
            ll.Parent = this;

            this.Controls.Add(ll);
            ToolTip t1 = new ToolTip();
            t1.SetToolTip(ll, Name1 + "\r" + Jianji);

        }
        public string Name1 {
            get { return _name; }
            set { _name = value; }
        }

    }

}
