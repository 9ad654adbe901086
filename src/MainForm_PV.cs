/*
 * Event handlers and helpers for the main browser window: the music player's play-mode and
 * playlist context menus, the address bar's history drop-down, the skin colour, settings exchanged
 * with the options page script, and a few toolbar actions. Address suggestions start in
 * TextBox_url_TextChanged, which starts a 500 ms timer for each edit. That timer calls findUrl,
 * which ranks the entries that getHistoryUrlList loaded into the shared _list and draws them as
 * rows in C_list. Each row is a Label holding a PictureBox, a URL label and a title label, in that
 * order, and the click, hover and refill code all index into that layout. Settings go out through
 * doOption and come back through setOption in the same "0"/"-1" encoding, and Options.setIt then
 * stores them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using aIE.Properties;

namespace aIE
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Sets the player's play mode and checks only the clicked item in its menu, so exactly one
		/// mode shows as selected. The three handlers that follow do the same with other mode
		/// values. Every item in the menu must be a ToolStripMenuItem, or the cast in the loop
		/// throws.
		/// </summary>
		private void toolStripMenuItem20_Click(object sender, EventArgs e)
		{
			CC_Music.shunxu = "列表循环";
			var _ToolStripMenuItem = (ToolStripMenuItem)sender;
			// For a menu item in a top-level context menu, the owner's TopLevelControl is the
			// ContextMenuStrip itself, which gives access to the sibling items.
			var _cms = (ContextMenuStrip)_ToolStripMenuItem.Owner.TopLevelControl;
			for(var i = 0; i < _cms.Items.Count; i++)
			{
				var _MenuItem = (ToolStripMenuItem)_cms.Items[i];
				if (_MenuItem.Equals(_ToolStripMenuItem))
					_MenuItem.Checked = true;
				else
					_MenuItem.Checked = false;
			}
		}
		
		private void toolStripMenuItem19_Click(object sender, EventArgs e)
		{
			CC_Music.shunxu = "顺序播放";
			var _ToolStripMenuItem = (ToolStripMenuItem)sender;
			var _cms = (ContextMenuStrip)_ToolStripMenuItem.Owner.TopLevelControl;
			for(var i = 0; i < _cms.Items.Count; i++)
			{
				var _MenuItem = (ToolStripMenuItem)_cms.Items[i];
				if (_MenuItem.Equals(_ToolStripMenuItem))
					_MenuItem.Checked = true;
				else
					_MenuItem.Checked = false;
			}
		}
		
		private void 单曲播放ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CC_Music.shunxu = "单曲循环";
			var _ToolStripMenuItem = (ToolStripMenuItem)sender;
			var _cms = (ContextMenuStrip)_ToolStripMenuItem.Owner.TopLevelControl;
			for(var i = 0; i < _cms.Items.Count; i++)
			{
				var _MenuItem = (ToolStripMenuItem)_cms.Items[i];
				if (_MenuItem.Equals(_ToolStripMenuItem))
					_MenuItem.Checked = true;
				else
					_MenuItem.Checked = false;
			}
		}
		
		private void 随机播放ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CC_Music.shunxu = "随即播放";
			var _ToolStripMenuItem = (ToolStripMenuItem)sender;
			var _cms = (ContextMenuStrip)_ToolStripMenuItem.Owner.TopLevelControl;
			for(var i = 0; i < _cms.Items.Count; i++)
			{
				var _MenuItem = (ToolStripMenuItem)_cms.Items[i];
				if (_MenuItem.Equals(_ToolStripMenuItem))
					_MenuItem.Checked = true;
				else
					_MenuItem.Checked = false;
			}
		}

        public bool checkWebUrlIsMusci(String _url)
		{
			// Dropping the query string first means the parameters in "a.mp3?x=1" do not hide the
			// extension.
			var _SplitCHAR = _url.Split('?');
			var _UrlPath = _SplitCHAR[0].ToLower();
			var _Liehou = "";
			// A path shorter than four characters keeps the empty suffix and falls through to
			// false.
			if(_UrlPath.Length >= 4)
			{
				_Liehou = _UrlPath.Substring(_UrlPath.Length - 4).ToLower();
			}
			
			if(_Liehou == ".mp3" || _Liehou == ".wma")
			{
				_dealWebMusic = new dealWebMusic(this, _url);
				_dealWebMusic.ShowDialog();
				return true;
			}
			else if(_Liehou == ".rar" || _Liehou == ".zip"
			        || _Liehou == ".rm" || _Liehou == ".rmvb" || _Liehou == ".exe"
			       )
			{
				return false;
			}
			else
			{
				return false;
			}
		}
		
		private void 播放ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var _ToolStripMenuItem = (ToolStripMenuItem)sender;
			var _cms = (ContextMenuStrip)_ToolStripMenuItem.Owner.TopLevelControl;
			try
			{
                // SourceControl is the label that opened the menu. Its Parent is the playlist row
                // Label that CC_Music works with. Any cast failure, such as a different control
                // opening the menu, is swallowed and the action is skipped.
                Label _Label = (Label)(_cms.SourceControl);
                CC_Music._L_bj_MouseDoubleClick((Label)(_Label.Parent), new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0));
			}
			catch
			{
			}
		}
		
		private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var _ToolStripMenuItem = (ToolStripMenuItem)sender;
			var _cms = (ContextMenuStrip)_ToolStripMenuItem.Owner.TopLevelControl;
			try
			{
				Label _Label = (Label)(_cms.SourceControl);
				// deleteListBy_Label takes a list of rows, so the single row is wrapped in a
				// one-item ArrayList.
				ArrayList _ArrayList = new ArrayList();
				_ArrayList.Add((Label)(_Label.Parent));
				CC_Music.deleteListBy_Label(_ArrayList);
				_ArrayList.Clear();
			}
			catch
			{
			}
		}
		
		private void 下载ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var _ToolStripMenuItem = (ToolStripMenuItem)sender;
			var _cms = (ContextMenuStrip)_ToolStripMenuItem.Owner.TopLevelControl;
			try
			{
                Label _Label = (Label)(_cms.SourceControl);
                CC_Music.downloadBy_Label((Label)(_Label.Parent));
			}
			catch
			{
			}
		}
		
		private void 重命名ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var _ToolStripMenuItem = (ToolStripMenuItem)sender;
			var _cms = (ContextMenuStrip)_ToolStripMenuItem.Owner.TopLevelControl;
			try
			{
                Label _Label = (Label)(_cms.SourceControl);
                CC_Music.reNameBy_Label((Label)(_Label.Parent));
			}
			catch
			{
			}
		}
		
		private void 清空列表ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var _ToolStripMenuItem = (ToolStripMenuItem)sender;
			var _cms = (ContextMenuStrip)_ToolStripMenuItem.Owner.TopLevelControl;
			try
			{
                Label _Label = (Label)(_cms.SourceControl);
                CC_Music.reMoveLists((Label)(_Label.Parent));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Creates the colour picker only once and hooks its Deactivate event once. Every later
		/// left click just moves the same picker near the bottom-right corner of the main window
		/// (63 and 21 pixels in from the right and bottom edges) and shows it.
		/// </summary>
		private void pictureBox2_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (_C_Color == null)
				{
					_C_Color = new C_Color(this);
					_C_Color.Deactivate += new EventHandler(_C_Color_Deactivate);
				}
				_C_Color.Left = this.Left + this.Width - _C_Color.Width - 63;
				_C_Color.Top = this.Top + this.Height - _C_Color.Height - 21;
				_C_Color.Show();
				_C_Color.Focus();
				_C_Color.Select();
			}
		}

		/// <summary>
		/// Runs when the colour picker loses activation. It hides the picker and saves the form's
		/// current BackColor as a "#RRGGBB" string together with the other options. If hiding
		/// throws, nothing is saved.
		/// </summary>
		void _C_Color_Deactivate(object sender, EventArgs e)
		{
			try
			{
				_C_Color.Hide();
			}
			catch
			{
				return ;
			}
			String _R = Int_10_to_16_And_16_0.GetJinZiShu(this.BackColor.R.ToString(), 16);
			String _G = Int_10_to_16_And_16_0.GetJinZiShu(this.BackColor.G.ToString(), 16);
			String _B = Int_10_to_16_And_16_0.GetJinZiShu(this.BackColor.B.ToString(), 16);
			// A channel that comes back as one hex digit gets a leading zero, so each channel
			// fills exactly two characters of the colour string.
			if (_R.Length == 1)
				_R = "0" + _R;
			if (_G.Length == 1)
				_G = "0" + _G;
			if (_B.Length == 1)
				_B = "0" + _B;
			String _Color = "#" + _R + _G + _B;
			FormColor = _Color;
			Options.setIt(DefaultWeb, OpenStartPage, IE_MainPage, newAndFocus, newAndLast, _Color, bitmapnum);
		}

		/// <summary>
		/// Toggles the history drop-down. The arrow image is chosen from the visibility before the
		/// toggle, and the toggle itself is the last line.
		/// </summary>
		private void pictureBox3_MouseDown(object sender, MouseEventArgs e)
		{
			PictureBox _this = (PictureBox)sender;
			if (C_list.Visible)
				_this.Image = Resources.list;
			else
			{
				_this.Image = Resources.list1;
				C_list.Width = pictureBox6.Width;
				C_list.Height = 308;
				C_list.Top = pictureBox6.Height + pictureBox6.Top;
				C_list.Left = pictureBox6.Left;
				C_list.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
				C_list.BackColor = Color.White;
				C_list.BorderStyle = BorderStyle.FixedSingle;
				C_list.AutoScroll =true;
				TextBox_url.Focus();
				TextBox_url.Select(TextBox_url.Text.Length, 0);
				C_list.BringToFront();
				// Opening reloads the history file and calls findUrl with an empty string, so
				// every loaded entry is listed. That path leaves C_list.Visible alone, and the
				// final toggle then shows the list.
				getHistoryUrlList();
				findUrl("");
			}
			C_list.Visible = !C_list.Visible;
		}

		/// <summary>
		/// Rebuilds _list from the history XML file. It reads each element named "UrlList", which
		/// must carry Url, Title, Domain and Date attributes, because a missing attribute returns
		/// null and Trim then throws. It stops after adding the 101st entry, since _i is checked
		/// only after it is incremented.
		/// </summary>
		public void getHistoryUrlList()
		{
			_list = new ArrayList();
			XmlTextReader _XmlTextReader = new XmlTextReader(UrlList);
			// With no resolver, the reader does not fetch any external resources the file refers
			// to.
			_XmlTextReader.XmlResolver = null;
			int _i = 0;
			while (_XmlTextReader.Read())
			{
				if (_XmlTextReader.NodeType == XmlNodeType.Element)
				{
					if (_XmlTextReader.LocalName == "UrlList")
					{
						String _Url = _XmlTextReader.GetAttribute("Url").Trim();
						String _Title = _XmlTextReader.GetAttribute("Title").Trim();
						String _Domain = _XmlTextReader.GetAttribute("Domain").Trim();
						String _Date = _XmlTextReader.GetAttribute("Date").Trim();
						
						historyClass _historyClass = new historyClass(_Url, _Title, _Domain, _Date);
						
						_list.Add(_historyClass);
						
						_i ++;
						
						if (_i > 100)
							break;
					}
				}
			}
			_XmlTextReader.Close();
		}
		
		/// <summary>
		/// Filters _list by the lower-cased text s and draws the matches as rows in C_list. An
		/// empty s shows all of _list unfiltered and leaves the list's visibility unchanged.
		/// </summary>
		void findUrl(string s)
		{
			s = s.ToLower();
			ArrayList _arr = new ArrayList();
			ArrayList _ArrayList = new ArrayList();
			ArrayList _ArrayList_domain = new ArrayList();
			ArrayList _ArrayList_www = new ArrayList();
			ArrayList _ArrayList2 = new ArrayList();
			if (s != "")
			{
				for (int i = 0; i < _list.Count; i++)
				{
					historyClass _historyClass = (historyClass)_list[i];
					String _url = _historyClass.Url.ToLower();
					String _string_url = _url.Replace("http://", "");
					if (_string_url.IndexOf("/") >= 0)
						_string_url = _string_url.Substring(0, _string_url.IndexOf("/"));
					
					if (_url.IndexOf(s) == 0)
					{
						_ArrayList_www.Add(_historyClass);
					}
					else if (_string_url.IndexOf(s) == 0)
					{
						_ArrayList_domain.Add(_historyClass);
					}
					else if (_string_url.IndexOf("www." + s) == 0)
					{
						_ArrayList.Add(_historyClass);
					}
					else if (_string_url.IndexOf(s) >= 0)
					{
						_ArrayList2.Add(_historyClass);
					}
				}

				// Tiers are appended weakest first, and rows are drawn from the end of the list
				// backwards. This puts full-URL prefix matches at the top of the drop-down.
				_arr.AddRange(_ArrayList2);
				_arr.AddRange(_ArrayList);
				_arr.AddRange(_ArrayList_domain);
				_arr.AddRange(_ArrayList_www);

                if (_arr.Count != 0)
                {
                    C_list.Visible = true;
                    C_list.Width = pictureBox6.Width;
                    C_list.Height = 308;
                    C_list.Top = pictureBox6.Height + pictureBox6.Top;
                    C_list.Left = pictureBox6.Left;
                    C_list.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    C_list.BackColor = Color.White;
                    C_list.BorderStyle = BorderStyle.FixedSingle;
                    C_list.AutoScroll = true;
                    C_list.BringToFront();
                    pictureBox3.Image = Resources.list1;
                }
                else
                {
                    C_list.Visible = false;
                }
			}
			else
			{
				// This is the same ArrayList as _list, not a copy.
				_arr = _list;
			}
			
			// Once more than 10 rows exist, the existing rows are refilled in place instead of
			// new ones being created.
			if (C_list.Controls.Count > 10)
			{
				for (int i = 0; i < C_list.Controls.Count; i++)
				{
					// Row i takes the i-th entry from the end. With 12 rows and 3 results, rows 0
					// to 2 get entries 2, 1 and 0, and row 3 triggers the removal below. When
					// there are more results than rows, only as many results as there are rows are
					// shown.
					int _R = _arr.Count - i - 1;
					historyClass _historyClass;
					if (_R >= 0)
					{
						_historyClass = (historyClass)_arr[_R];
					}
					else
					{
						// 结果比现有的行少：多出的旧行去掉
						while (C_list.Controls.Count > i)
							C_list.Controls.RemoveAt(i);
						return ;
					}
					Label _label = (Label)C_list.Controls[i];
					PictureBox _PictureBox = (PictureBox)_label.Controls[0];
					Label _label_url = (Label)_label.Controls[1];
					Label _label_title = (Label)_label.Controls[2];
					// The old icon is disposed before a new one is loaded, because the refilled
					// row keeps its PictureBox.
					if (_PictureBox.Image != null)
						_PictureBox.Image.Dispose();
					if (File.Exists(Application.StartupPath.ToString() + "\\IcoCache\\" + _historyClass.Domain + ".ico"))
					{
						try
						{
							_PictureBox.Image = Image.FromFile(Path.Combine(Path.Combine(Application.StartupPath, "IcoCache"), _historyClass.Domain + ".ico"));
						}
						catch
						{
							_PictureBox.Image = Resources.default_ico.ToBitmap();
						}
					}
					else
					{
						_PictureBox.Image = Resources.default_ico.ToBitmap();
					}
					_label_url.Text = _historyClass.Url;
					_label_title.Text = _historyClass.Title;
				}
			}
			else
			{
				C_list.Controls.Clear();
				// Builds at most 18 rows, from the last entry backwards, 22 pixels apart. With 5
				// entries, i runs from 4 down to 0. Reading index -1 then throws, and the catch
				// ends the loop early.
				for (int i = _arr.Count - 1; i >= _arr.Count - 18; i--)
				{
					historyClass _historyClass;
					try
					{
						_historyClass = (historyClass)_arr[i];
					}
					catch
					{
						return ;
					}
					
					Label _label = new Label();
					_label.Width = C_list.Width;
					_label.Height = 22;
					_label.Left = 0;
					// The row for the last entry sits at Top 0, and each earlier entry sits one
					// row lower.
					_label.Top = (_arr.Count - 1 - i) * 22;
					_label.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
					C_list.Controls.Add(_label);
					
					PictureBox _PictureBox = new PictureBox();
					_PictureBox.Width = 16;
					_PictureBox.Height = 16;
					_PictureBox.Top = 3;
					_PictureBox.Left = 3;
					_PictureBox.ErrorImage = Resources.default_ico.ToBitmap();
					if (File.Exists(Application.StartupPath.ToString() + "\\IcoCache\\" + _historyClass.Domain + ".ico"))
					{
						try
						{
							_PictureBox.Image = Image.FromFile(Path.Combine(Path.Combine(Application.StartupPath, "IcoCache"), _historyClass.Domain + ".ico"));
						}
						catch
						{
							_PictureBox.Image = Resources.default_ico.ToBitmap();
						}
					}
					else
					{
						_PictureBox.Image = Resources.default_ico.ToBitmap();
					}

					Label _label_url = new Label();
					_label_url.AutoSize = false;
					_label_url.AutoEllipsis = true;
					// The URL label takes all but 200 pixels of the width. The title label fills
					// the rest, minus a 30-pixel margin, and is anchored right so it follows the
					// list's right edge.
					_label_url.Width = C_list.Width - 200;
					_label_url.Height = 22;
					_label_url.Top = 0;
					_label_url.Left = 20;
					_label_url.Padding = new Padding(0, 5, 0, 0);
					_label_url.Text = _historyClass.Url;
					_label_url.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;

					Label _label_title = new Label();
					_label_title.AutoSize = false;
					_label_title.AutoEllipsis = true;
					_label_title.Width = C_list.Width - _label_url.Width - 30;
					_label_title.Height = 22;
					_label_title.Top = 0;
					_label_title.Left = _label_url.Width + _label_url.Left;
					_label_title.Padding = new Padding(0, 5, 0, 0);
					_label_title.Text = _historyClass.Title;
					_label_title.Anchor = AnchorStyles.Top|AnchorStyles.Right;

					_label_url.MouseEnter += new EventHandler(_Label_MouseEnter);
					_label_url.MouseLeave += new EventHandler(_Label_MouseLeave);
					_label_url.MouseClick += new MouseEventHandler(_Label_MouseClick);
					_label_title.MouseEnter += new EventHandler(_Label_MouseEnter);
					_label_title.MouseLeave += new EventHandler(_Label_MouseLeave);
					_label_title.MouseClick += new MouseEventHandler(_Label_MouseClick);
					
					// The order these are added in sets Controls[0] to the icon, [1] to the URL
					// and [2] to the title. The refill branch and _Label_MouseClick rely on these
					// indexes.
					_label.Controls.Add(_PictureBox);
					_label.Controls.Add(_label_url);
					_label.Controls.Add(_label_title);
				}
			}
		}

		/// <summary>
		/// Reads every "UrlList" element with the same attribute rules as getHistoryUrlList, but
		/// with no entry limit, into a local list.
		/// </summary>
		public void getHistory()
		{
			ArrayList _arr = new ArrayList();
			XmlTextReader _XmlTextReader = new XmlTextReader(UrlList);
			_XmlTextReader.XmlResolver = null;
			while (_XmlTextReader.Read())
			{
				if (_XmlTextReader.NodeType == XmlNodeType.Element)
				{
					if (_XmlTextReader.LocalName == "UrlList")
					{
						String _Url = _XmlTextReader.GetAttribute("Url").Trim();
						String _Title = _XmlTextReader.GetAttribute("Title").Trim();
						String _Domain = _XmlTextReader.GetAttribute("Domain").Trim();
						String _Date = _XmlTextReader.GetAttribute("Date").Trim();

						historyClass _historyClass = new historyClass(_Url, _Title, _Domain, _Date);
						
						_arr.Add(_historyClass);
					}
				}
			}
			_XmlTextReader.Close();
		}
		
		/// <summary>
		/// A left click on either text label of a row copies that row's URL label (Controls[1])
		/// into the address box and runs the go action.
		/// </summary>
		void _Label_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				Label this_ = (Label)sender;
				Label _label = (Label)this_.Parent;
				String s = _label.Controls[1].Text.ToString().Trim();
				this.TextBox_url.Text = s;
				pictureBox_go_Click(sender, new EventArgs());
			}
		}
		
		void _Label_MouseLeave(object sender, EventArgs e)
		{
			Label this_ = (Label)sender;
			Label _label = (Label)this_.Parent;
			_label.BackColor = Color.White;
			_label.ForeColor = Color.FromArgb(64, 64, 64);
		}
		
		/// <summary>
		/// Clears the highlight from every row before highlighting the hovered one, so at most one
		/// row is gray with white text. _TTT_Tick checks for that exact colour pair.
		/// </summary>
		void _Label_MouseEnter(object sender, EventArgs e)
		{
			for (int i = 0; i < C_list.Controls.Count; i++)
			{
				Label _label = (Label)C_list.Controls[i];
				_label.BackColor = Color.White;
				_label.ForeColor = Color.FromArgb(64, 64, 64);
			}
			Label this_ = (Label)sender;
			Label _label1 = (Label)this_.Parent;
			_label1.BackColor = Color.Gray;
			_label1.ForeColor = Color.White;
		}
		
		void logo_MouseEnter(object sender, EventArgs e)
		{
			logo.Image = Resources.logo1;
		}
		
		void logo_MouseLeave(object sender, EventArgs e)
		{
			logo.Image = Resources.logo;
		}
		
		/// <summary>
		/// If any tab already shows the start page, switches to that tab. Otherwise the start page
		/// loads in the current tab when that tab is blank, or opens in a new tab. A tab whose Url
		/// cannot be read throws and is skipped.
		/// </summary>
		void logo_Click(object sender, EventArgs e)
		{
			String _MainPageUrl = "res.dll/IE_HTML/MAIN.HTML";
			for (int i = 0; i < CC_WebBrowser.C_ArrayList.Count; i++)
			{
				try
				{
					String _tabUrl = ((WebBrowser)CC_WebBrowser.C_ArrayList[i]).Url.OriginalString.Trim().ToLower();
					if (_tabUrl.IndexOf(_MainPageUrl.ToLower()) > -1)
					{
						CC_WebBrowser.DingWeiNowWebList(i);
						return ;
					}
				}
				catch
				{}
			}
			String _url = CC_WebBrowser.C_ArrayList_Url[CC_WebBrowser.Now_num].ToString();

			WebBrowser _wb = (WebBrowser)CC_WebBrowser.C_ArrayList[CC_WebBrowser.Now_num];
			TextBox_url.Text = MainPageUrl;
			if(_url == "about:blank")
			{
				CC_WebBrowser.now_webbrowser_load(MainPage);
			}
			else
			{
				CC_WebBrowser.createWebBrowser(MainPage, true, newAndLast);
			}
		}
		
		/// <summary>
		/// Runs on every change to the address box. It swaps the start-page resource path for its
		/// display URL, shows or hides the about:blank panel, starts a debounced history search,
		/// and refreshes the back and forward icons.
		/// </summary>
		void TextBox_url_TextChanged(object sender, EventArgs e)
		{
			String _this = TextBox_url.Text.ToString().Trim().ToLower();
			
			String _StartPageUrl = "res.dll/IE_HTML/MAIN.HTML";
			if (_this.IndexOf(_StartPageUrl.ToLower()) > -1)
			{
				// Setting Text here raises this handler again with the replaced text. The rest of
				// this run still uses the original lower-cased text in _this.
				TextBox_url.Text = MainPageUrl;
			}
			
			try
			{
				String _M = CC_WebBrowser.C_ArrayList_Url[CC_WebBrowser.Now_num].ToString().Trim().ToLower();
				if (_M == "about:blank" || _this == "about:blank")
				{
					if (!_first)
						aboutB();
				}
				else
				{
					CC_about_blank.Visible = false;
				}
			}
			catch
			{}
			
			if (TextBox_url.Focused && _this != "about:blank" && _this != MainPageUrl)
			{
				// Each qualifying edit starts its own one-shot 500 ms timer tagged with the text
				// at that moment. When "ab" is typed quickly, the "a" timer fires while the box
				// holds "ab" and does nothing, so only the last pause triggers a search.
				Timer _t=new Timer();
	   			_t.Tag = _this;
	   			_t.Interval=500;
	   			_t.Tick+=_TTT_Tick;
	   			_t.Start();
			}
			
			back_forwer_change();
			
			writeNoClose();
		}

		/// <summary>
		/// Shows the enabled or greyed back and forward images from the current tab's history
		/// state. Any failure leaves the images as they were.
		/// </summary>
		public void back_forwer_change()
		{
			try
			{
				if(((WebBrowser)CC_WebBrowser.C_ArrayList[CC_WebBrowser.Now_num]).CanGoBack)
				{
					W_back.Image = Resources.back;
				}
				else
				{
					W_back.Image = Resources.back4;
				}
				
				if(((WebBrowser)CC_WebBrowser.C_ArrayList[CC_WebBrowser.Now_num]).CanGoForward)
				{
					W_forw.Image = Resources.forward;
				}
				else
				{
					W_forw.Image = Resources.forward4;
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Searches only if the box still has focus, its text still equals the text this timer was
		/// started with, MnewS is false, and no suggestion row is highlighted. This stops a pending
		/// search from redrawing the list under the mouse.
		/// </summary>
		void _TTT_Tick(object sender, System.EventArgs e)
		{
			bool _isNotHaveColor = true;
			for (int i = 0; i < C_list.Controls.Count; i++)
			{
				Label _label = (Label)C_list.Controls[i];
				if (_label.BackColor.Equals(Color.Gray) && _label.ForeColor.Equals(Color.White))
				{
					_isNotHaveColor = false;
					break;
				}
			}
			String s = (string)((Timer)sender).Tag;
			if (TextBox_url.Focused && TextBox_url.Text.ToString().Trim().ToLower() == s && !MnewS && _isNotHaveColor)
			{
				findUrl(s);
			}
			
			((Timer)sender).Stop();
			((Timer)sender).Dispose();
		}
		
		
		/// <summary>
		/// Forces full garbage collections, waits for finalizers, then calls
		/// SetProcessWorkingSetSize on the current process with -1 for both sizes. Any error is
		/// ignored.
		/// </summary>
		public void qingkongZiyuan()
		{
			try
			{
				GC.Collect(2);
				GC.Collect();
				GC.WaitForPendingFinalizers();
				SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle.ToInt32(), -1, -1);
			}
			catch
			{}
		}

		/// <summary>
		/// Sends the current settings to the options page's setDefault script function. Each flag
		/// becomes "0" for true and "-1" for false, except newAndLast, which is inverted: true
		/// becomes "-1".
		/// </summary>
		public void doOption()
		{
			WebBrowser _wb= (WebBrowser)CC_WebBrowser.C_ArrayList[CC_WebBrowser.Now_num];
            object[] param = { IE_MainPage,(OpenStartPage)?"0":"-1", (DefaultWeb)? "0" : "-1", (newAndFocus)? "0" : "-1", (newAndLast)? "-1" : "0" };
			_wb.Document.InvokeScript("setDefault", param);
		}
		/// <summary>
		/// Takes the same encoding back from the page. For example, newAndLast true is sent as
		/// "-1", arrives here as tagsite "-1" and, not being "0", sets newAndLast true again. The
		/// method also switches the default-browser registration, updates the open-style icon and
		/// stores all settings.
		/// </summary>
		public void setOption(string homepage,string startpage,string defaultpage,string tagopen,string tagsite)
		{
			IE_MainPage = homepage;
			if (startpage == "0")
				OpenStartPage = true;
			else
				OpenStartPage = false;
			if (defaultpage == "0")
			{
				DefaultWeb = true;
				setDefaultBrowser();
			}
			else
			{	DefaultWeb = false;
				setIEDefaultBrowser();
			}
			if (tagopen == "0")
			{
				newAndFocus = true;
				openStyle.Image = Resources.openAndFocus;
			}
			else
			{
				newAndFocus = false;
				openStyle.Image = Resources.openAndBlur;
			}
			if (tagsite == "0") {
				newAndLast = false;
			}
			else {
				newAndLast = true;
			}
			Options.setIt(DefaultWeb, OpenStartPage, IE_MainPage, newAndFocus, newAndLast, FormColor, bitmapnum);
		}
		
		void aIE选项ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			locateOrOpen(OptionPage);
		}

		/// <summary>
		/// Starts a 500 ms timer that scrolls the track title. A new timer is created and stored in
		/// _TimerW on each call.
		/// </summary>
		public void dongtaiMusicTile()
		{
			this.Music_text.SendToBack();
			_TimerW = new Timer();
			_TimerW.Interval = 500;
			_TimerW.Tick += new EventHandler(_TimerW_Tick2);
			_TimerW.Start();
		}

		/// <summary>
		/// While CC_Music.MMS is false, keeps Music_text inside a window from Width-240 to
		/// Width-86, which is 154 pixels wide. A title narrower than that is pinned at the left
		/// edge. A longer one moves 2 pixels per tick until its right edge is inside the window,
		/// then reverses until its left edge reaches _left.
		/// </summary>
		void _TimerW_Tick2(object sender, EventArgs e)
		{
			if (!CC_Music.MMS)
			{
				int _left = this.Width - 240;
				int _right = this.Width - 86;
				if (_right - _left > Music_text.Width)
				{
					Music_text.Left = _left;
					Mfangxiang = true;
				}
				else if (Mfangxiang)
				{
					if (Music_text.Left + Music_text.Width> _right)
					{
						Music_text.Left -= 2;
					}
					else
					{
						Mfangxiang = !Mfangxiang;
					}
				}
				else
				{
					if (Music_text.Left < _left)
					{
						Music_text.Left += 2;
					}
					else
					{
						Mfangxiang = !Mfangxiang;
					}
				}
			}
		}
		
		void SearchB_MouseDown(object sender, MouseEventArgs e)
		{
			查找ToolStripMenuItem_Click(查找ToolStripMenuItem, e);
		}
		
		void web_list_Click(object sender, EventArgs e)
		{
			try
			{
				C_list.Visible = false;
			}
			catch
			{}
		}

		/// <summary>
		/// Loads the file only for the duration of the crop. The returned bitmap is a new image, so
		/// disposing the loaded one does not affect it.
		/// </summary>
		public Bitmap getImage(string _FilePath, int x, int y, int width, int height)
		{
			using (Bitmap _Bitmap = new Bitmap(_FilePath))
				return getImage(_Bitmap, x, y, width, height);
		}
		
		/// <summary>
		/// Draws the area of the source starting at (x, y) onto a new bitmap of width by height
		/// pixels. The caller owns and must dispose the result.
		/// </summary>
		public Bitmap getImage(Bitmap _Bitmap, int x, int y, int width, int height)
		{
			Bitmap bitmap = _Bitmap;
			Bitmap jietu = new Bitmap(width, height);
			using (Graphics gr = Graphics.FromImage(jietu))
			{
				Rectangle jtRec = new Rectangle(0, 0, this.Width, height);
				Rectangle srcRec = new Rectangle(x, y, this.Width, height);
				gr.DrawImage(bitmap, jtRec, srcRec, GraphicsUnit.Pixel);
			}
			return jietu;
		}

		/// <summary>
		/// Sets the toolbar tooltips and nudges the hovered picture one pixel right and down.
		/// SearchB_MouseLeave moves it back by the same amount, so the enter and leave events must
		/// stay paired.
		/// </summary>
		void SearchB_MouseEnter(object sender, EventArgs e)
		{
			_ToolTip.SetToolTip(this.openStyle, "新开网页 先显示/后显示");
			_ToolTip.SetToolTip(this.pictureBox1, "切图  快捷Alt+X");
			_ToolTip.SetToolTip(this.pictureBox2, "皮肤  自选颜色");
			_ToolTip.SetToolTip(this.pictureBox5, "下载");
			_ToolTip.SetToolTip(this.SearchB, "查找  快捷Ctrl+F");
			_ToolTip.SetToolTip(this.SearchB, "查找  快捷Ctrl+F");
			_ToolTip.SetToolTip(this.pictureBox7, "聊天");
			_ToolTip.SetToolTip(this.pictureBox9, "集成工具");
			PictureBox _PictureBox = (PictureBox)sender;
			_PictureBox.Top += 1;
			_PictureBox.Left += 1;
		}
		
		void SearchB_MouseLeave(object sender, EventArgs e)
		{
			PictureBox _PictureBox = (PictureBox)sender;
			_PictureBox.Top -= 1;
			_PictureBox.Left -= 1;
		}

		/// <summary>
		/// Writes the embedded cutpm1 bytes to cutpm.exe in the local application data folder. The
		/// program is started only if the write succeeded, and a failed start is ignored.
		/// </summary>
		void pictureBox1_Click(object sender, EventArgs e)
		{
			Byte[] byArray = Resources.cutpm1;
			Stream m_FileStream = new MemoryStream(byArray);
			String _TempPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			if (SaveBinaryFile(m_FileStream, _TempPath + "\\cutpm.exe"))
			{
				try
				{
					System.Diagnostics.Process.Start(_TempPath + "\\cutpm.exe");
				}
				catch
				{
				}
			}
		}
		
		/// <summary>
		/// Replaces any existing file, then copies the stream in 1024-byte chunks until Read
		/// returns 0. Any exception during the copy makes it return false.
		/// </summary>
		static bool SaveBinaryFile(System.IO.Stream stream, string FileName)
		{
			bool flag = true;
			
			byte[] buffer = new byte[1024];
			
			try
			{
				if (File.Exists(FileName))
				{
					File.Delete(FileName);
				}
				System.IO.Stream outStream = System.IO.File.Create(FileName);
				System.IO.Stream inStream = stream;
				
				int l;
				do
				{
					l = inStream.Read(buffer, 0, buffer.Length);
					if (l > 0) outStream.Write(buffer, 0, l);
				}
				while (l > 0);
				
				outStream.Close();
				inStream.Close();
			}
			catch
			{
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// Same one-pixel hover nudge as SearchB_MouseEnter, undone by FD_MouseLeave.
		/// </summary>
		void FD_MouseEnter(object sender, EventArgs e)
		{
			_ToolTip.SetToolTip(this.FD, "右键：选择菜单\r\n左键：放大");
			Label _label = (Label)sender;
			_label.Top += 1;
			_label.Left += 1;
		}
		void FD_MouseLeave(object sender, EventArgs e)
		{
			Label _label = (Label)sender;
			_label.Top -= 1;
			_label.Left -= 1;
		}

		void MainForm_Activated(object sender, EventArgs e)
		{
		}
		
		void MainForm_Leave(object sender, EventArgs e)
		{
		}
		
		void MainForm_LostFocus(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// Turns each group of four hex digits into one UTF-16 character, so "00410042" becomes
		/// "AB". Characters left over after the last full group of four are ignored.
		/// </summary>
		public static string Decode(string strDecode)
		{
			string Result = "";
			for (int i = 0; i < strDecode.Length / 4; i++)
			{
				Result += (char)short.Parse(strDecode.Substring(i * 4, 4), System.Globalization.NumberStyles.HexNumber);
				//将每一个Unicode码（本身为十六进制）转换为十进制，并将该十进制数作为参数传给char函数，转化为对应的字符。  
			}
			return Result;
		}
		
		public void addNetMusic(string url,string type,string gen,string ges)
		{
			// The replacement runs after decoding, so it only turns the literal text "&#39;" into
			// an apostrophe.
			gen = Decode(gen).Replace("&#39;", "\'");
			ges = Decode(ges).Replace("&#39;", "\'");
			// A type of "T", ignoring case and surrounding spaces, adds the track and starts
			// playback. Any other value only adds it.
			if (type.ToString().Trim().ToUpper() == "T")
			{
				CC_Music.addMusicFromWebBrowser(url, gen, ges);
				CC_Music.listenMusic();
			}
			else
			{
				CC_Music.addMusicFromWebBrowser(url, gen, ges);
			}
		}
		
		public void dealMP3(string url, int S)
		{
			string _fengeUrl = url;
			string name=_fengeUrl.Split('/')[_fengeUrl.Split('/').Length - 1].ToString();
			// Values of S other than 0, 1 and 2 do nothing.
			switch(S)
			{
				//添加到列表
				case 0:
					CC_Music.addMusicFromWebBrowser(url, name, "");
					break;
				//直接播放并加到列表
				case 1:
					CC_Music.addMusicFromWebBrowser(url, name, "");
					CC_Music.listenMusic();
					break;
				//下载文件该文件
				case 2:
					downFile(url);
					break;
			}
			
		}
		
		/// <summary>
		/// Passes straight through to StartPageDate, as setSCJ does.
		/// </summary>
		public string getSCJ()
		{
			return StartPageDate.getSCJ();
		}
		
		public void setSCJ(string inStr)
		{
			StartPageDate.setSCJ(inStr);
		}
	}
}
