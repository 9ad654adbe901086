/*
 * Collects a download address, a target folder and a file name. The address comes from the
 * constructor argument, or else from the last web address found in the clipboard. The folder list
 * is read from the history file save.xml through writeInfo and copied into the dtAdd table, which
 * the combo box is bound to, with the marker entry placed last. On confirmation the settings are
 * copied onto the MainForm's down window, and the transfer is started on that window's thread.
 * Typing a folder shows the free space of its drive.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace aIE
{
    public partial class addNewDown : Form
    {
        /// <summary>
        /// Owner whose _down window receives the download settings; it is created here whenever it
        /// is missing.
        /// </summary>
        private MainForm _mf = null;
        private string _url = null;
        private string fileUrl = string.Empty;//文件路径
        private string listXml = Directory.GetCurrentDirectory() + "\\downinfo\\downlist.xml";//文件路径
        private string saveDirXML = Directory.GetCurrentDirectory() + "\\downinfo\\save.xml";//文件路径
        private string downDir = Directory.GetCurrentDirectory() + "\\downinfo";//文件路径
        /// <summary>
        /// Set once the user deletes the whole history, so that later recreations of save.xml leave
        /// out the personal documents folder.
        /// </summary>
        private bool delAll = false;//判断删除所有保存记录的标示
        /// <summary>
        /// Data source of comboBox1 with one "name" column; it is rebuilt from save.xml by readSave
        /// after each change to that file.
        /// </summary>
        private DataTable dtAdd;//创建表
        
        private downLoad dl = new downLoad();

        public static bool WriteOrChange = false;

        /// <summary>
        /// Makes sure MainForm has a download window before this form is used, creating and showing
        /// one if none exists.
        /// </summary>
        public addNewDown(string url,MainForm mf)
        {
            InitializeComponent();
            _mf = mf;
            _url = url;
            
            if (_mf._down == null)
            {
                _mf._down = new down(_mf);
                _mf._down.Show();
            }
        }
        /// <summary>
        /// A passed-in window replaces MainForm's current one; a new window is created only when
        /// neither exists.
        /// </summary>
        public addNewDown(string url, down dw,MainForm mf)
        {
            InitializeComponent();
            _mf = mf;
            _url = url;
            if (_mf._down == null && dw == null)
            {
                _mf._down = new down(_mf);
                _mf._down.Show();
            }
            if (dw != null) _mf._down = dw;
        }

        /// <summary>
        /// readClibord fills urlText first, so a non-empty constructor URL then overwrites it;
        /// createData must run before anything touches dtAdd.
        /// </summary>
        private void addNewDown_Load(object sender, EventArgs e)
        {
            readClibord();
            createData();        
            if (!String.IsNullOrEmpty(_url))
            {
                fileUrl = _url;
                this.urlText.Text = _url;
            }
        }

        private void downFile_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(urlText.Text) && !String.IsNullOrEmpty(comboBox1.Text) && !String.IsNullOrEmpty(NameTxt.Text))
            {

                // A missing folder is created; if creation throws (bad path, no rights), the
                // message is shown and nothing is started.
                if (!Directory.Exists(comboBox1.Text))
                {
                    try
                    {
                        Directory.CreateDirectory(comboBox1.Text);
                    }
                    catch
                    {
                        infoLab.Text = "你输入的目录不正确，请重新输入！";
                        comboBox1.Focus();
                        return;
                    }
                }
                // The window may have gone since construction, so one is made again before its
                // properties are set.
                if (_mf._down == null)
                {
                    _mf._down = new down();
                    _mf._down.Show();
                }
                // Append a separator and collapse doubled ones after a network share's leading pair,
                // e.g. "D:\Files" gives "D:\Files\", "D:\" gives "D:\" and "\\pc\s" gives "\\pc\s\".
                string dir = comboBox1.Text + "\\";
                dir = dir.Substring(0, 2) + dir.Substring(2).Replace("\\\\", "\\");
                dir = dir.Replace(":\\\\", ":\\");
                _mf._down.SaveFileDir = dir;
                // The full target path is the normalized folder plus the name, e.g. "D:\Files\" +
                // "a.zip".
                _mf._down.SaveFilePath = _mf._down.SaveFileDir + NameTxt.Text;
                _mf._down.SaveFileName = NameTxt.Text;
                _mf._down.SaveFileUrl = urlText.Text;


                // Control.Invoke blocks until getFile returns, so the form hides only afterwards.
                load();
                this.Visible = false;
                // Removing the typed folder and then re-adding it moves it to the end of the
                // history without a duplicate; the raw combo text is stored, not the normalized
                // dir.
                writeInfo.delsave(saveDirXML, comboBox1.Text);
                saveFileName(comboBox1.Text);
            }
            else if (String.IsNullOrEmpty(urlText.Text))
            {
                infoLab.Text = "你输入的网址不正确，请重新输入！";
                urlText.Select();
                urlText.Focus();
            }
            else if (String.IsNullOrEmpty(NameTxt.Text))
            {
                infoLab.Text = "你输入的名称不正确，请重新输入！";
                NameTxt.Select();
                NameTxt.Focus();
            }
        }

        /// <summary>
        /// Runs getFile through the panel's Invoke so it executes on the thread that owns the down
        /// window, using the path, address and window set just before.
        /// </summary>
        public void load()
        {
            var load = new loadfile(() =>
                   {
                      dl.getFile(_mf._down.SaveFilePath, _mf._down.SaveFileUrl, _mf._down);
                   });
            _mf._down.panel1.Invoke(load);
        }
        private delegate void loadfile();
        private void urlText_TextChanged(object sender, EventArgs e)
        {

            if (this.urlText.Text.ToLower().StartsWith("http://") || this.urlText.Text.ToLower().StartsWith("ftp://") || this.urlText.Text.ToLower().StartsWith("https://"))
            {
                this.NameTxt.Text = urlText.Text.Substring(urlText.Text.LastIndexOf("/") + 1);
            }
            else
            {
                this.NameTxt.Text = "";
            }
        }

        /// <summary>
        /// The chosen folder is appended to save.xml and the list is rebuilt. The item just before
        /// the marker, which is the folder just added, is then selected; e.g. Documents, D:\X,
        /// marker gives index 1.
        /// </summary>
        private void BrowseBtn_Click(object sender, EventArgs e)
        {
            //读取道的保存地址
            FolderBrowserDialog folder = new FolderBrowserDialog();
            if (folder.ShowDialog() == DialogResult.OK)
            {
                saveFileName(folder.SelectedPath);
                dtAdd.Rows.Clear();
                readSave();
                comboBox1.SelectedIndex = comboBox1.Items.Count - 2;
            }
        }

        /// <summary>
        /// Creates the downinfo folder. When save.xml is missing, it seeds the file with the marker
        /// entry and then, unless delAll is set, the personal documents folder, so the marker is
        /// the first record. An empty saveDir only makes sure the file exists.
        /// </summary>
        private void saveFileName(string saveDir)
        {
            //保存地址
            if (!Directory.Exists(downDir))
            {
                Directory.CreateDirectory(downDir);
            }
            if (!File.Exists(saveDirXML))
            {
                writeInfo.writeSave(saveDirXML, "删除所有信息");
                if (!delAll)
                {
                    writeInfo.inserSave(saveDirXML, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                }
            }
            if (!string.IsNullOrEmpty(saveDir))
            {
                writeInfo.inserSave(saveDirXML, saveDir);
            }
        }

        /// <summary>
        /// Adds every stored name except the marker, then appends the first record's name. That
        /// record is the marker when saveFileName seeded the file, so the marker lands last. On a
        /// file with no records, readitems[0] throws ArgumentOutOfRangeException.
        /// </summary>
        private void readSave()
        {
            //读取
            ArrayList readitems = writeInfo.readSave(saveDirXML);
            for (int i = 0; i < readitems.Count; i++)
            {
                string readItmes = readitems[i].ToString();
                string readName = readItmes.Split('|')[0];
                if (readName != "删除所有信息")
                {
                    dtAdd.Rows.Add(readName);
                }
            }
            dtAdd.Rows.Add(readitems[0].ToString().Split('|')[0]);
        }

        /// <summary>
        /// The combo is bound before rows are added, so each added row shows at once;
        /// saveFileName("") creates the file, so readSave normally runs.
        /// </summary>
        private void createData()
        {
            dtAdd = new DataTable();
            dtAdd.Columns.Add("name");
            comboBox1.DataSource = dtAdd;
            comboBox1.DisplayMember = "name";
            comboBox1.ValueMember = "name";

            saveFileName("");
            if (File.Exists(saveDirXML))
            {
                readSave();
                
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The last item is the delete-all entry: selecting it deletes the file and rebuilds
            // the list. Binding selects the first row as it is added (Count 1), which is not a pick:
            // it deletes nothing, but the delete-all entry alone is not left as the target folder.
            if (comboBox1.Items.Count > 1 && comboBox1.SelectedIndex == comboBox1.Items.Count - 1)
            {
                // With delAll set, the recreated file holds only the marker, which readSave turns
                // into a single row; SelectedIndex -1 then leaves no folder chosen.
                File.Delete(saveDirXML);
                delAll = true;
                dtAdd.Rows.Clear();
                saveFileName("");
                readSave();
                comboBox1.SelectedIndex = -1;
            }
            else if (comboBox1.Text == "删除所有信息")
            {
                // Landing on the marker text by other means also leaves nothing selected, so the
                // marker is never taken as a folder.
                comboBox1.SelectedIndex = -1;
            }
        }

        private void comboBox1_TextChanged(object sender, EventArgs e)
        {
            //空间大小显示
            infoLab.ForeColor = Color.Black;
            // Bytes become whole megabytes, and whole gigabytes once there are at least 1024 MB;
            // e.g. 5,500 MB shows "5G" because integer division drops the fraction, and 800 MB
            // shows "800M". Any exception from DriveInfo, such as text that names no drive, shows
            // the error text in red.
            try
            {
                System.IO.DriveInfo di = new System.IO.DriveInfo(comboBox1.Text);
                long freespace = di.TotalFreeSpace / 1024 / 1024;
                if (freespace / 1024 > 0)
                {
                    double ffreespace = Convert.ToDouble(freespace / 1024);
                    infoLab.Text = Convert.ToString(ffreespace) + "G";
                }
                else
                {
                    infoLab.Text = freespace.ToString() + "M";
                }
            }
            catch
            {
                infoLab.Text = "盘符错误";
                infoLab.ForeColor = Color.Red;
            }
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // Only hides the form; the form object and its fields remain.
            this.Hide();
        }

        /// <summary>
        /// Each match overwrites urlText, so the last address in the clipboard wins; each change of
        /// the text also runs urlText_TextChanged, which refills the name.
        /// </summary>
        private void readClibord()
        {
            // Mono gives null for an empty clipboard (Windows gives an empty data object).
            if (Clipboard.GetDataObject() != null && Clipboard.GetDataObject().ToString() != "")
            {
                Regex r = new Regex(@"http(s)?://([\w-]+\.)+[\w-]+(/[\w-]/?%&=]*)?/[^\\\s]*", RegexOptions.IgnoreCase);
                string myUrl = Clipboard.GetText();
                MatchCollection mc = r.Matches(myUrl);
                if (mc.Count > 0)
                {
                    for (int i = 0; i < mc.Count; i++)
                    {
                        string myUrl2 = mc[i].ToString();
                        this.urlText.Text = myUrl2;
                    }
                }

            }

        }
    }
}
