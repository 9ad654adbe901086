/*
 * Builds a 190×300 panel with two pages: a personal page (avatar, sex choice, editable nickname,
 * IP, Guest-account checkbox) and a LAN list of peers. Background threads broadcast this machine's
 * name every 3 seconds on UDP 7990, collect other machines' broadcasts into Users_table, and probe
 * each entry on TCP 7991 to drop unreachable peers. Other threads accept chat text on 7991 and
 * files on 7992. Chat reaches the UI thread through S_msg/S_ip, which a 60 ms timer polls, while
 * list rebuilds go through Control.Invoke. Nicknames are appended as "ip=:=name" lines, and every
 * lookup scans from the end so the newest line wins.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Threading;
using System.Text.RegularExpressions;
using aIE.Properties;

namespace aIE{
/// <summary>
/// Everything shared comes from the MainForm passed in: QFolder, QUserNameFile, C_RWReg, MSG_List,
/// MyQUserMenu, CC_WebBrowser and getImage.
/// </summary>
public class MyQ : System.Windows.Forms.Panel{	
			public string QFolder;
			public string QUserNameFile;
			/// <summary>
			/// Lines of the nickname file, each expected as "ip=:=name". It stays null if the file
			/// could not be read at construction, and then every lookup keeps its default name.
			/// doUesrnam reloads it after each edit.
			/// </summary>
			public string[] UserNameList;
			public MainForm C_MainForm;
			/// <summary>
			/// Peers keyed by IP string; the value is the broadcast name with its "[男]" or "[女]"
			/// suffix still attached. The UDP receive thread and the probe thread both change it,
			/// and displayList2 reads it.
			/// </summary>
			public Hashtable Users_table = new Hashtable();			
			private System.Windows.Forms.Panel LB_Panel;
			private System.Windows.Forms.Label Title_Label;
			public System.Windows.Forms.Panel LB_Panel2;
			private System.Windows.Forms.Label Title_Label2;
			private System.Windows.Forms.PictureBox gongxiang;
			/// <summary>
			/// Read from the registry once at construction; any value other than "女" is treated as
			/// male. It is embedded in every outgoing broadcast.
			/// </summary>
			public string sex;
			//异步回调============================================
			public string S_msg=null;
			public string S_ip=null;
			//====================================================
			public MyQ(MainForm _MainForm){
				C_MainForm = _MainForm;
				
				QFolder = C_MainForm.QFolder;
				QUserNameFile = C_MainForm.QUserNameFile;
				try{
	   					// A missing or unreadable file is swallowed here and leaves UserNameList
	   					// null. Reads use Encoding.Default, the same encoding doUesrnam appends
	   					// with.
	   					UserNameList = File.ReadAllLines(QUserNameFile,Encoding.Default);
	   			}catch{}
				this.Width = 190;
				this.Height = 300;
				this.BackColor = System.Drawing.Color.Transparent;
				
				// The two title labels act as tabs, and a gray label marks the inactive page; this
				// one starts gray because the LAN list page is shown first.
				Title_Label = new System.Windows.Forms.Label();
								Title_Label.Width  = 94;
								Title_Label.Height  = 24;
								Title_Label.Top = 1;
								Title_Label.Left = 1;
								Title_Label.BackColor = System.Drawing.Color.Gray;
								Title_Label.Text = "个人设置";
								Title_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
								Title_Label.ForeColor = System.Drawing.Color.White;
								
							this.Controls.Add(Title_Label);
							Title_Label.Click += new System.EventHandler(Title_Label_Click);
				
				
				Title_Label2 = new System.Windows.Forms.Label();
								Title_Label2.Width  = 94;
								Title_Label2.Height  = 24;
								Title_Label2.Top = 1;
								Title_Label2.Left = 95;								
								Title_Label2.BackColor = System.Drawing.Color.Transparent;
								Title_Label2.Text = "局域网列表";
								Title_Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
								Title_Label2.ForeColor = System.Drawing.Color.White;
								
							this.Controls.Add(Title_Label2);
							Title_Label2.BringToFront();
							Title_Label2.Click += new System.EventHandler(Title_Label2_Click);
				
				
				//-------------											
				LB_Panel = new System.Windows.Forms.Panel();
				// Hidden at start; the Title_Label/Title_Label2 click handlers swap visibility
				// between this and LB_Panel2.
				LB_Panel.Visible = false;
				LB_Panel.Width = 188;
				LB_Panel.Height = 270;
				// Both pages sit directly under the title row (1 + 24 = 25) and overlap exactly,
				// so only Visible decides which one shows.
				LB_Panel.Top = Title_Label.Top + Title_Label.Height;
				LB_Panel.Left = 1;	
				LB_Panel.BackColor = System.Drawing.ColorTranslator.FromHtml("#FAFDF3");
				this.Controls.Add(LB_Panel);
				
				// The first address the machine name resolves to. The same expression is used
				// throughout to mean "this machine", so all of them must keep agreeing.
				string lanip = System.Net.Dns.Resolve(System.Environment.MachineName).AddressList[0].ToString().Trim();
				string q = System.Net.Dns.GetHostName();
				if(UserNameList != null)
				{
				for (int i = 0; i <UserNameList.Length; i++) {
				String[] arr= System.Text.RegularExpressions.Regex.Split(UserNameList[(UserNameList.Length-1-i)].ToString(),"=:=");
				try{
					if(arr[0].ToString() == lanip)
					{
					q = arr[1].ToString();
					break;
					}
				}catch{}
				}
				}
				
				
				
				// Only the exact string "女" selects the female images and radio button below.
				sex = C_MainForm.C_RWReg.GetRegVal("Software\\aIE","sex","男");
				
				
				// Both radio buttons carry this picture box in Tag so their click handlers can
				// swap its image without a field.
				PictureBox P = new PictureBox();
				P.Width = 128;
				P.Height = 128;
				if(sex == "女")
				{
				P.BackgroundImage = Resources.woman;
				}else
				{
				P.BackgroundImage = Resources.man;
				}
				
				P.Left = 30;
				P.Top = 5;
				LB_Panel.Controls.Add(P);
				
				
				RadioButton RadioButton1 = new RadioButton();
				RadioButton1.Tag = P;
				RadioButton1.AutoSize = true;
				RadioButton1.Text = "男";
				RadioButton1.Top = 140;
				RadioButton1.Left = 60;
				LB_Panel.Controls.Add(RadioButton1);
				
				RadioButton RadioButton2 = new RadioButton();
				RadioButton2.Tag = P;
				RadioButton2.AutoSize = true;
				RadioButton2.Text = "女";
				RadioButton2.Top = 140;
				RadioButton2.Left = 100;
				LB_Panel.Controls.Add(RadioButton2);
				RadioButton2.BringToFront();
				
				if(sex == "女")
				{
				RadioButton1.Checked = false;
				RadioButton2.Checked = true;
				}else
				{
				RadioButton1.Checked = true;
				RadioButton2.Checked = false;
				}
				RadioButton1.Click += new System.EventHandler(RadioButton1_Click);
				RadioButton2.Click += new System.EventHandler(RadioButton2_Click);
				
				
				
				Label Pic_Label = new Label();
				// Tag keeps the local IP; doUesrnam uses it as the key half of the line it
				// appends.
				Pic_Label.Tag = lanip;
				Pic_Label.Width = 200;
				Pic_Label.Height = 20;
				Pic_Label.Left = 40;
				Pic_Label.Top = 160;
				Pic_Label.Text = "昵称: "+q;
				LB_Panel.Controls.Add(Pic_Label);
				Pic_Label.Click += new System.EventHandler(Pic_Label_Click);
				
				
				Label IP_Label = new Label();
				IP_Label.Width = 200;
				IP_Label.Height = 20;
				IP_Label.Left = 40;
				IP_Label.Top = 180;
				IP_Label.Text = "IP  : "+lanip;
				LB_Panel.Controls.Add(IP_Label);
				
				CheckBox C = new CheckBox();
				// Parses the text of "net user Guest". getGuestUserStyle joins lines with no
				// separator, so each phrase, including its exact run of spaces, must occur inside
				// one output line. If neither phrase matches, the checkbox is hidden.
				string cshowtext = getGuestUserStyle();
				if(cshowtext.IndexOf("帐户启用               Yes") >-1  )
				{
				C.Checked = true;
				}else
				if(cshowtext.IndexOf("帐户启用               No") >-1  )
				{
				C.Checked = false;
				}else{
				C.Visible = false;
				}
				C.Text = "来宾账户是否开启";
				C.Top = 200;
				C.Left = 40;
				C.Height =16;
				C.Width = 130;
				LB_Panel.Controls.Add(C);
				C.Click += new System.EventHandler(_C_Click);
				
				gongxiang = new PictureBox();
				gongxiang.Width = 40;
				gongxiang.Height = 48;
				if(sex == "女")
				{
				// The icon image is chosen by sex with the offsets 49 or 1. RadioButton handlers
				// and displayList2 pass the same offsets, so keep them in step.
				gongxiang.BackgroundImage = C_MainForm.getImage(Resources.userMsg , 49, 0, 40, 48);
				}
				else
				{
				gongxiang.BackgroundImage = C_MainForm.getImage(Resources.userMsg , 1, 0, 40, 48);
				}
				gongxiang.Left =10;
				// Bottom-aligned inside LB_Panel: 270 − 48 = 222.
				gongxiang.Top = LB_Panel.Height-gongxiang.Height;
				LB_Panel.Controls.Add(gongxiang);
				gongxiang.Click += new System.EventHandler(gongxiang_Click);
				
				PictureBox P2 = new PictureBox();
				P2.Width = 56;
				P2.Height = 48;
				P2.BackgroundImage = C_MainForm.getImage(Resources.userMsg, 96, 0, 56, 48);
				// Right-aligned with a 10-pixel margin: 188 − 56 − 10 = 122.
				P2.Left = LB_Panel.Width-P2.Width-10;
				P2.Top = LB_Panel.Height-P2.Height;
				LB_Panel.Controls.Add(P2);
				P2.Click += new System.EventHandler(wangshanglj_Click);
				
				
				// Visible by default. Rows are stacked at fixed offsets by displayList2, so
				// AutoScroll supplies the scrollbar once they overflow 270 pixels.
				LB_Panel2 = new System.Windows.Forms.Panel();
				LB_Panel2.Width = 188;
				LB_Panel2.Height = 270;
				LB_Panel2.AutoScroll = true;
				LB_Panel2.Top = Title_Label.Top + Title_Label.Height;
				LB_Panel2.Left = 1;	
				LB_Panel2.BackColor = System.Drawing.ColorTranslator.FromHtml("#FAFDF3");
				this.Controls.Add(LB_Panel2);
				
				//检测在线人员===============
				sendMyUserMsg();
				// Started after LB_Panel2 exists, because a received broadcast calls displayList2,
				// which writes into that panel.
				getUserMsg();
				getMsg();
				
				// Context-menu items are bound by position: 0 renames a peer, 1 sends a file and 2
				// opens the peer's share. Reordering the menu changes which handler runs.
				this.C_MainForm.MyQUserMenu.Items[0].Click +=new EventHandler(sub_list_Click);
				this.C_MainForm.MyQUserMenu.Items[1].Click +=new EventHandler(MyQ_Click);
				this.C_MainForm.MyQUserMenu.Items[2].Click += new EventHandler(MyQ_Click2);		
				
				//异步回调================
				
				System.Windows.Forms.Timer _Timer=new System.Windows.Forms.Timer();
				// Polling interval for S_msg/S_ip; a message waits up to about 60 ms before its
				// window appears.
				_Timer.Interval=60;
				_Timer.Tick +=new EventHandler(_Timer_Tick);
				_Timer.Start();
				
				//========================
				Thread T = new Thread(new ThreadStart(StartReceive));
				T.IsBackground = true;
				// STA because StartReceive shows a MessageBox and a SaveFileDialog from this
				// thread.
				T.SetApartmentState(ApartmentState.STA);//接收文件时要显示对话框
				T.Start();
			}
			private void _C_Click(object sender, System.EventArgs e) {
				CheckBox C = (CheckBox) sender;
				// By the time Click fires the checkbox has already toggled, so Checked is the
				// state being requested.
				setGuestUserStyle(C.Checked);
			}
			/// <summary>
			/// Runs "net user Guest" synchronously under a wait cursor, blocking the UI thread, and
			/// returns all stdout lines concatenated with nothing between them.
			/// </summary>
			private string getGuestUserStyle()
			{
				System.Diagnostics.Process p = new System.Diagnostics.Process();
				p.StartInfo.FileName = "net";
				p.StartInfo.Arguments = "user Guest";
				p.StartInfo.CreateNoWindow = true;
				p.StartInfo.UseShellExecute = false;
				p.StartInfo.RedirectStandardOutput = true;
				this.Cursor = Cursors.WaitCursor;
				p.Start();
				String rs = "";
				using (System.IO.StreamReader reader = p.StandardOutput) 
				{				
				  	for(String s= reader.ReadLine();s!=null ;s=reader.ReadLine())  { 
				  		rs +=s;
				  	}
				}
				// Waiting only after stdout has been read to its end keeps the child from blocking
				// on a full pipe.
				p.WaitForExit();
				this.Cursor = Cursors.Default;
				return rs;
			}
			/// <summary>
			/// Starts "net user Guest /active:Yes|No" and returns at once. The exit code and output
			/// are not read, and the checkbox is not re-synced with the real state.
			/// </summary>
			private void setGuestUserStyle(bool B)
			{
				System.Diagnostics.Process p = new System.Diagnostics.Process();
				p.StartInfo.FileName = "net";
				
				if(B == true)
				{
				p.StartInfo.Arguments = "user Guest /active:Yes";
				}
				else
				{
				p.StartInfo.Arguments = "user Guest /active:No";
				}
				p.StartInfo.CreateNoWindow = true;
				p.StartInfo.UseShellExecute = false;
				p.StartInfo.RedirectStandardOutput = true;
				p.Start();
			}
			
			private void wangshanglj_Click(object sender, System.EventArgs e) {
				NetUserList NetUserList1 = new NetUserList(this);
				NetUserList1.Show();
			}
			private void gongxiang_Click(object sender, System.EventArgs e) {
				// Opens the UNC root of this machine, "\\" plus the local IP, in a browser tab.
				C_MainForm.CC_WebBrowser.createWebBrowser("\\\\"+System.Net.Dns.Resolve(System.Environment.MachineName).AddressList[0].ToString().Trim()
					,true,C_MainForm.newAndLast);
			}
			
			private void RadioButton2_Click(object sender, System.EventArgs e) {
				RadioButton P = (RadioButton) sender;
				// The shared avatar comes from Tag (set in the constructor). The choice is
				// persisted to the registry but the sex field is left as read at startup.
				PictureBox PictureBox1 = (PictureBox) P.Tag;				
				PictureBox1.BackgroundImage = Resources.woman;
				
				gongxiang.BackgroundImage = C_MainForm.getImage(Resources.userMsg ,49, 0, 40, 48);
						
				C_MainForm.C_RWReg.SetRegVal("Software\\aIE","sex","女");
			}
			private void RadioButton1_Click(object sender, System.EventArgs e) {
				RadioButton P = (RadioButton) sender;
				PictureBox PictureBox1 = (PictureBox) P.Tag;				
				PictureBox1.BackgroundImage = Resources.man;
				
				gongxiang.BackgroundImage = C_MainForm.getImage(Resources.userMsg, 1, 0, 40, 48);
				
				C_MainForm.C_RWReg.SetRegVal("Software\\aIE","sex","男");
			}
		
			/// <summary>
			/// Overlays a TextBox on the nickname label, 34 pixels right and 6 up. Tag links the
			/// box back to the label. Editing ends on Enter or on focus loss, and both paths go
			/// through doUesrnam.
			/// </summary>
			private void Pic_Label_Click(object sender, System.EventArgs e) {
				Label Pic_Label =(Label) sender;
				Panel P = (Panel) Pic_Label.Parent;
				
				String H = Pic_Label.Tag.ToString().Trim();
				String NAME = Pic_Label.Text.Replace("昵称: ","");
				
				TextBox TextBox1 = new TextBox();
				TextBox1.MaxLength = 20;
				TextBox1.Tag = Pic_Label;
				TextBox1.Text = NAME;
				TextBox1.Left = Pic_Label.Left+34;
				TextBox1.Top = Pic_Label.Top-6;
				P.Controls.Add(TextBox1);
				TextBox1.BringToFront();
				TextBox1.Focus();
				TextBox1.SelectAll();
				TextBox1.LostFocus += new System.EventHandler(_TextBox_LostFocus);
				TextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(_TextBox_KeyDown);
			}
			private void _TextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
				TextBox T = (TextBox) sender;
				if(e.KeyCode == Keys.Enter)
				{	
					// Enter saves here. doUesrnam unhooks LostFocus before disposing the box, so
					// the focus loss caused by disposal does not save a second time.
					doUesrnam(T,(Label) T.Tag,T.Text.ToString().Trim());
				}
			}
			private void _TextBox_LostFocus(object sender, System.EventArgs e) {			
				TextBox T = (TextBox) sender;
				doUesrnam(T,(Label) T.Tag,T.Text.ToString().Trim());
			}
			/// <summary>
			/// An empty or blank entry falls back to the current name: "昵称: PC1" with input ""
			/// keeps "PC1". The new name is appended as "ip=:=name", passed to reMichName, and
			/// UserNameList is reloaded so later broadcasts carry it.
			/// </summary>
			private void doUesrnam(TextBox _TextBox,Label old_Label,String newname) {
				String h = old_Label.Text.Replace("昵称: ","");
				if(string.IsNullOrEmpty(newname))
				{
				newname = h;
				}
				old_Label.Text = "昵称: "+newname;
				_TextBox.LostFocus -= new System.EventHandler(_TextBox_LostFocus);
				// The TextBox is discarded after each edit; Pic_Label_Click creates a fresh one on
				// the next click.
				_TextBox.Dispose();
				
				if (!Directory.Exists(QFolder)) {
					Directory.CreateDirectory(QFolder);
				}
				
				// Opened in append mode, so every edit, even with an unchanged name, adds one
				// line, and readers take the last match.
				StreamWriter Write = new StreamWriter(QUserNameFile, true,Encoding.Default);
				Write.WriteLine(old_Label.Tag.ToString()+"=:="+newname);
				Write.Close();
				Write.Dispose();
				reMichName(newname);
				UserNameList = File.ReadAllLines(QUserNameFile,Encoding.Default);
			}
			/// <summary>
			/// Writes the nickname as the computer name and TCP/IP host name under both
			/// ControlSet001 and CurrentControlSet, and also stores it in the application's own key
			/// as MichName.
			/// </summary>
			private void reMichName(String NewName) {
				RWReg RWREG1 = new RWReg("LOCAL_MACHINE");
				RWREG1.SetRegVal("SYSTEM\\ControlSet001\\Control\\ComputerName\\ComputerName","ComputerName",NewName);
				RWREG1.SetRegVal("SYSTEM\\ControlSet001\\Services\\Tcpip\\Parameters","NV Hostname",NewName);
				RWREG1.SetRegVal("SYSTEM\\ControlSet001\\Services\\Tcpip\\Parameters","Hostname",NewName);
				RWREG1.SetRegVal("SYSTEM\\CurrentControlSet\\Control\\ComputerName\\ComputerName","ComputerName",NewName);
				RWREG1.SetRegVal("SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters","NV Hostname",NewName);
				RWREG1.SetRegVal("SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters","Hostname",NewName);
				C_MainForm.C_RWReg.SetRegVal("Software\\aIE","MichName",NewName);
			}
			
			
			 //MyQ.cs-Title_Label2_Click():为个人设置切换页面并显示主机列表	
			void Title_Label2_Click(object sender, System.EventArgs e) {
				// Shows the LAN list page and grays the personal-settings title.
				Title_Label2.BackColor = System.Drawing.Color.Transparent;
				Title_Label.BackColor = System.Drawing.Color.Gray;
				LB_Panel2.Visible = true;
				LB_Panel.Visible = false;
			}
			 //MyQ.cs-Title_Label_Click():为个人设置切换页面并显示个人设置界面	
			void Title_Label_Click(object sender, System.EventArgs e) {
				Title_Label2.BackColor = Color.Gray;
				Title_Label.BackColor = Color.Transparent;
				LB_Panel2.Visible = false;
				LB_Panel.Visible = true;
			}
			//MyQ.cs-_Label_name_MouseClick():局域网列表显示的用户名名字标签单击过程，“修改局域网列表数据”	
			private void _Label_name_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
				// Only the left button opens the modal rename dialog for the clicked row; the
				// label's parent must be a sub_list.
				if (e.Button == System.Windows.Forms.MouseButtons.Left) {
					Label _Label_name = (Label) sender;
					sub_list S = (sub_list) _Label_name.Parent;
					setUserName setUserName = new setUserName(S);
					setUserName.ShowDialog();
				}
			}
			/// <summary>
			/// Menu item 2: the menu's SourceControl must be a row's picture box, whose parent
			/// sub_list supplies the IP to open as "\\ip". Any failed cast is silently ignored.
			/// </summary>
			private void MyQ_Click2(object sender, System.EventArgs e) {
				ToolStripMenuItem MyMenu = (ToolStripMenuItem) sender;
				ContextMenuStrip MyContextMenuStrip = (ContextMenuStrip) MyMenu.Owner.TopLevelControl;
				try
				{
				PictureBox P = (PictureBox) MyContextMenuStrip.SourceControl;
				sub_list S = (sub_list) P.Parent;
				String ip = S._Label_ip.Text.ToString().Trim();
				string uri = "\\\\" + ip;
				C_MainForm.CC_WebBrowser.createWebBrowser(uri, true, C_MainForm.newAndLast);
				}catch{}
			}
			/// <summary>
			/// File receiver on TCP 7992. Each connection carries four length-framed UTF-16 header
			/// strings (name, pack size, pack count, last pack size), then data frames until a
			/// zero-length frame. Any exception, including a non-numeric pack count, leaves the
			/// outer try and ends this accept loop for good.
			/// </summary>
			private void StartReceive() {
				try {
				IPEndPoint receive = new IPEndPoint(IPAddress.Any, 7992);
				Socket Rsocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				Rsocket.Bind(receive);
				while (true) {
					// Listen is called again on every pass before Accept; connections are handled
					// one at a time on this thread.
					Rsocket.Listen(10);
					Socket serviceSocket = Rsocket.Accept();
					IPEndPoint IPReceive = (IPEndPoint) serviceSocket.RemoteEndPoint;
					string fileName = Encoding.Unicode.GetString(TransferFiles.ReceiveVarData(serviceSocket));
					string packSize = Encoding.Unicode.GetString(TransferFiles.ReceiveVarData(serviceSocket));
					int packCount = int.Parse(Encoding.Unicode.GetString(TransferFiles.ReceiveVarData(serviceSocket)));
					string lastDataPackSize = Encoding.Unicode.GetString(TransferFiles.ReceiveVarData(serviceSocket));
					// Blocks until the user answers. When the user declines or cancels the save
					// dialog, the socket is closed without reading the data.
					if (DialogResult.Yes == MessageBox.Show("(" + IPReceive.Address.ToString() + ")向你发送文件(" + fileName + ") 是否接受？", "文件发送", MessageBoxButtons.YesNo)) {
					SaveFileDialog saveFileDialog = new SaveFileDialog();
					saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					saveFileDialog.Title = "文件保存在";
					//设置文件类型
					saveFileDialog.Filter = "文件(*.*)|*.*";
					//设置默认文件名（可以不设置）
					saveFileDialog.FileName = fileName;
					if (saveFileDialog.ShowDialog() == DialogResult.OK) {
						FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
						int j = 0;
						while (true) {
						byte[] buffer = TransferFiles.ReceiveVarData(serviceSocket);
						// A zero-length frame marks the end of the file; j only counts frames.
						if (buffer.Length == 0) {
							break;
						}
						j++;
						fs.Write(buffer, 0, buffer.Length);
				}
						fs.Close();
					}
					} else {
					}
					serviceSocket.Close();
					Thread.Sleep(20);
				}
				}catch{}
			}
			/// <summary>
			/// Menu item 1: picks one file for the row under the menu. The row travels in the
			/// dialog's Tag to _OpenFileDialog_FileOk.
			/// </summary>
			private void MyQ_Click(object sender, System.EventArgs e) {
				ToolStripMenuItem MyMenu = (ToolStripMenuItem) sender;
				ContextMenuStrip MyContextMenuStrip = (ContextMenuStrip) MyMenu.Owner.TopLevelControl;
				try
				{
				PictureBox P = (PictureBox) MyContextMenuStrip.SourceControl;
				sub_list S = (sub_list) P.Parent;
				
				OpenFileDialog SelectFileDialog = new OpenFileDialog();
				SelectFileDialog.Tag = S;
				SelectFileDialog.FileName = "选取文件";
				SelectFileDialog.Filter = "所有文件|*.*";
				SelectFileDialog.Multiselect = false;												    
				SelectFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				SelectFileDialog.RestoreDirectory = false;
				SelectFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(_OpenFileDialog_FileOk);
				SelectFileDialog.ShowDialog();
				}catch{}
			}
			/// <summary>
			/// Runs StartSend on a foreground thread, so the process does not exit until the
			/// transfer finishes.
			/// </summary>
			private void _OpenFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e) {
				OpenFileDialog OpenFileDialog1 = (OpenFileDialog) sender;
				sub_list S = (sub_list) OpenFileDialog1.Tag;
				String thisSourceDir = OpenFileDialog1.FileName;
				Thread T = new Thread(new ParameterizedThreadStart(StartSend));
				ArrayList MyArrayList = new ArrayList();
				MyArrayList.Add(thisSourceDir);
				MyArrayList.Add(S);
				T.IsBackground=false;
				T.Start(MyArrayList);
			}
		
			/// <summary>
			/// Sends one file to the row's IP on port 7992 in 50000-byte frames. For 120000 bytes,
			/// packCount = 2 and lastDataPackSize = 20000; for 100000 bytes, the values are 2 and
			/// 0, and no trailing frame is sent. Connection failures are swallowed, and both
			/// streams are closed afterwards.
			/// </summary>
			public void StartSend(Object _o) {
			ArrayList MyArrayList = (ArrayList) _o;
			String thisSourceDir = (String) MyArrayList[0];
			sub_list S = (sub_list) MyArrayList[1];
			
			FileInfo myFile = new FileInfo(thisSourceDir);
			FileStream fileStream = myFile.OpenRead();
				
			//1.1 读取文件，并且分包
			int packSize = 50000;
			// Integer division; a file smaller than 50000 bytes gives packCount 0 and travels
			// entirely in the last frame.
			int packCount = (int)(fileStream.Length / packSize);
			int lastDataPackSize = (int)(fileStream.Length - packSize * packCount);
			//2.2 向服务器发送文件
			IPEndPoint send = new IPEndPoint(IPAddress.Parse(S._Label_ip.Text.ToString().Trim()), 7992);
			Socket clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			try {
			clientSocket.Connect(send);
			IPEndPoint IPSend = (IPEndPoint) clientSocket.RemoteEndPoint;
			//发送信息给服务器包含（1.文件名称2.包大小 3包个数 4。最后一个包大小）
			TransferFiles.SendVarData(clientSocket, Encoding.Unicode.GetBytes(myFile.Name));
			TransferFiles.SendVarData(clientSocket, Encoding.Unicode.GetBytes(packSize.ToString()));
			TransferFiles.SendVarData(clientSocket,Encoding.Unicode.GetBytes(packCount.ToString()));
			TransferFiles.SendVarData(clientSocket, Encoding.Unicode.GetBytes(lastDataPackSize.ToString()));
			byte[] buffer = new byte[packSize];
			//写入几个包
			for (int i = 0; i < packCount; i++) {
				fileStream.Read(buffer, 0, buffer.Length);
				TransferFiles.SendVarData(clientSocket, buffer);
			}
			if (lastDataPackSize != 0) {
		    // The tail buffer is sized exactly to the remainder so no padding bytes are sent.
		    buffer = new byte[lastDataPackSize];
				fileStream.Read(buffer, 0, buffer.Length);
				TransferFiles.SendVarData(clientSocket, buffer);
			}
			} catch {}//对方不在线或拒绝连接
			clientSocket.Close();
			fileStream.Close();
		}
			
			private void sub_list_Click(object sender, System.EventArgs e) {
				ToolStripMenuItem MyMenu = (ToolStripMenuItem) sender;
				ContextMenuStrip MyContextMenuStrip = (ContextMenuStrip) MyMenu.Owner.TopLevelControl;
				try
				{
				PictureBox P = (PictureBox) MyContextMenuStrip.SourceControl;
				sub_list S = (sub_list) P.Parent;
				setUserName setUserName = new setUserName(S);
				setUserName.ShowDialog();
				}catch{}
			}
			//异步回调============================================
			private void _Timer_Tick(object sender, System.EventArgs e) {
				if(S_msg != null && S_ip!=null)
				{
				showMsg(S_msg,S_ip);
				S_msg=null;
				S_ip=null;
				}
			}
			private delegate void CrossThreadOperationControl();
			/// <summary>
			/// Called from background threads. It clears the list through Invoke, then adds one row
			/// per table entry through a separate Invoke. i counts only added rows, so the local
			/// machine's entry leaves no gap: row n sits at n × row height.
			/// </summary>
			public void displayList2() {
				CrossThreadOperationControl clearUser = delegate { LB_Panel2.Controls.Clear(); };
				LB_Panel2.Invoke(clearUser);
				int i = 0;
				foreach (DictionaryEntry de in Users_table) {
					// Copies the loop variable so each delegate captures its own entry.
					DictionaryEntry entry = de;
					CrossThreadOperationControl addUser = delegate {
					// Strips the sex tag for display; "PC1[女]" shows as "PC1" with the female
					// icon, and anything without "[女]" is shown as male.
					String name = entry.Value.ToString().Replace("[男]","").Replace("[女]","");
					String sssex2;
					if(entry.Value.ToString().IndexOf("[女]") >-1  )
					{sssex2 = "女";}else{sssex2 = "男";}
					
					// The local machine hears its own broadcasts, so its entry is skipped here.
					if(entry.Key.ToString().Trim() != System.Net.Dns.Resolve(System.Environment.MachineName).AddressList[0].ToString().Trim())
					{
					sub_list S = new sub_list(C_MainForm);
					S.Top = S.Height*i;
					S._Label_ip.Text = entry.Key.ToString();
					S._Label_name.Text = name;
					//返回用户名===========================================
					if(UserNameList != null)
					{
					// A local nickname, newest line first, overrides the broadcast name for this
					// IP.
					for (int j = 0; j <UserNameList.Length; j++) {
					String[] arr= System.Text.RegularExpressions.Regex.Split(UserNameList[(UserNameList.Length-1-j)].ToString(),"=:=");
					try{	
						if(arr[0].ToString() == entry.Key.ToString())
						{
						S._Label_name.Text = arr[1].ToString();
						break;
						}
					}catch{}
					}
					}
					//----------------------------------------------------
					if (sssex2 == "女") {
						S._PictureBox.BackgroundImage = C_MainForm.getImage(Resources.userMsg, 49, 0, 40, 48);
					} else {
						S._PictureBox.BackgroundImage = C_MainForm.getImage(Resources.userMsg, 1, 0, 40, 48);
					}					
					S._PictureBox.BackgroundImageLayout = ImageLayout.Zoom;
					// Double-click, hover and leave are wired on the row and on each child,
					// because mouse events on a child do not reach the parent.
					S.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.S_p_MouseDoubleClick);
					S._Label_ip.MouseDoubleClick +=new MouseEventHandler(this.S_p_MouseDoubleClick);
					S._Label_name.MouseDoubleClick +=new MouseEventHandler(this.S_p_MouseDoubleClick);
					S._PictureBox.MouseDoubleClick +=new MouseEventHandler(this.S_p_MouseDoubleClick);
					S._Label_name.MouseClick +=new MouseEventHandler(this._Label_name_MouseClick);
					S.MouseEnter += new EventHandler(this.S_p_MouseEnter);
					S._Label_ip.MouseEnter +=new EventHandler(this.S_p_MouseEnter);
					S._Label_name.MouseEnter +=new EventHandler(this.S_p_MouseEnter);
					S._PictureBox.MouseEnter +=new EventHandler(this.S_p_MouseEnter);
					S.MouseLeave += new EventHandler(this.S_p_MouseLeave);
					S._Label_ip.MouseLeave +=new EventHandler(this.S_p_MouseLeave);
					S._Label_name.MouseLeave +=new EventHandler(this.S_p_MouseLeave);
					S._PictureBox.MouseLeave +=new EventHandler(this.S_p_MouseLeave);
					//允许文件拖动
					S._PictureBox.AllowDrop = true; 
					// Dropping files on the avatar sends them to that row's IP.
					S._PictureBox.DragOver += new DragEventHandler(this._PictureBox_DragOver0);
		            S._PictureBox.DragDrop += new DragEventHandler(this._PictureBox_DragDrop0);
		            //===============================
					LB_Panel2.Controls.Add(S);
					i++;
					}
					};
					LB_Panel2.Invoke(addUser);
				}
			}
			 //文件拖动事件
			private void _PictureBox_DragOver0(object sender, DragEventArgs e) { e.Effect = DragDropEffects.All; }
			/// <summary>
			/// The sender must be a PictureBox_AllowDrop whose parent is the sub_list row. Each
			/// dropped path gets its own StartSend thread, so several files are sent in parallel.
			/// </summary>
			private void _PictureBox_DragDrop0(object sender, DragEventArgs e) {
				PictureBox_AllowDrop PictureBox2 = (PictureBox_AllowDrop) sender;
				object obj = e.Data.GetData(DataFormats.FileDrop);
				string[] strFilePath = ((string[]) obj);
				for (int i = 0; i < strFilePath.Length; i++) {
					string thisSourceDir = strFilePath[i].ToString();
					Thread T = new Thread(new ParameterizedThreadStart(StartSend));
					ArrayList MyArrayList = new ArrayList();
					MyArrayList.Add(thisSourceDir);
					MyArrayList.Add((sub_list)PictureBox2.Parent);
					T.IsBackground=false;
					T.Start(MyArrayList);
				}
			}
			private void S_p_MouseLeave(object sender, System.EventArgs e) {
				sub_list P = null;
				// Resolves the row whether the event came from the sub_list itself or from one of
				// its children.
				if(!sender.GetType().Equals(typeof(sub_list)))
				{P = (sub_list) ((Control) sender).Parent;
				}else{P = (sub_list) sender;}
				P.BackColor = ColorTranslator.FromHtml("#DBF1D4");
			}
			private void S_p_MouseEnter(object sender, System.EventArgs e) {
				sub_list P = null;
				if(!sender.GetType().Equals(typeof(sub_list)))
				{P = (sub_list) ((Control) sender).Parent;}
				else{P = (sub_list) sender;}
				P.BackColor = ColorTranslator.FromHtml("#BADDAE");
			}
			/// <summary>
			/// Keeps at most one chat window per IP: an existing MSG for this IP is focused,
			/// otherwise a new one is opened and registered in MSG_List.
			/// </summary>
			private void S_p_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e) {
				sub_list P = null;
				if(!sender.GetType().Equals(typeof(sub_list)))
				{P = (sub_list) ((Control) sender).Parent;}
				else{P = (sub_list) sender;}
				
				for(int i = 0;i<C_MainForm.MSG_List.Count;i++)
				{
				MSG MSG1 = (MSG) C_MainForm.MSG_List[i];
				if(MSG1.C_IP == P._Label_ip.Text.ToString())
				{
				MSG1.Focus();
				return;
				}
				}
				
				MSG NewMSG = new MSG(C_MainForm,P._Label_ip.Text.ToString());
				NewMSG.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this._MSG_FormClosing);
				NewMSG.Show();
				NewMSG.Focus();
				C_MainForm.MSG_List.Add(NewMSG);
			}
			/// <summary>
			/// Unregisters the closing window, so the next message or double-click for that IP
			/// opens a new one.
			/// </summary>
			private void _MSG_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
				MSG M = (MSG) sender;
				for(int i = 0;i<C_MainForm.MSG_List.Count;i++)
				{
				MSG MSG1 = (MSG) C_MainForm.MSG_List[i];
				if(MSG1.Equals(M))
				{
				C_MainForm.MSG_List.Remove(MSG1);
				return;
				}
				}
			}
			//多线程的概念寄存器服务监听============
			public void getMsg() {
				Thread T = new Thread(new ThreadStart(ReceiveNews));
				T.IsBackground=true;
				T.Start();
			}
			/// <summary>
			/// Chat listener on TCP 7991. It binds to the first resolved local address, not to all
			/// interfaces. A bind failure is shown in a message box and the thread ends. Each
			/// accepted connection gets its own background thread.
			/// </summary>
			public void ReceiveNews() {
				Socket Listener =null;
				try {
					//IP地址，端口
					Listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
					IPEndPoint IEP = new IPEndPoint(Dns.Resolve(System.Environment.MachineName).AddressList[0], 7991);
					Listener.Bind(IEP);
					//监听端口
					Listener.Listen(1024);
				} catch (Exception e) {
					MessageBox.Show(e.Message);//发生错误，捕获并提醒
					return;
				}
				while (true) {
					try {
						Socket PackConnector = Listener.Accept();
						//开辟一个新的线程来处理每到来的临时消息 
						if (PackConnector != null) {
							Thread Th = new Thread(new ParameterizedThreadStart(OneThreadDo));
							Th.IsBackground = true;
							Th.Start(PackConnector);
						}
					} catch {}
				}
			}	
			/// <summary>
			/// 线程方法
			/// 接收临消息，并显示
			/// </summary>
			/// <param name="value">value参数必须传入Socket对象</param>
			public void OneThreadDo(object value) {
				// Reads until "##END##" appears or the peer closes. "hi##END##" yields "hi", and
				// anything after the marker is dropped. Probe messages containing "@isonline@" are
				// discarded; other text goes to S_msg/S_ip for the timer.
				Socket PackConnector = (Socket) value;
				IPEndPoint IPEP = (IPEndPoint) PackConnector.RemoteEndPoint;
				byte[] bytes = new byte[1024];
				char[] chars = new char[Encoding.Default.GetMaxCharCount(bytes.Length)];
				// The Decoder keeps state between reads, so a multi-byte character split across
				// two Receive calls still decodes correctly.
				Decoder _Decoder = Encoding.Default.GetDecoder(); //一个字符可能被两次读取分开
				string MSG = "";
				int i = 0;
				string msg2 = "";
				try {
				   for (i = 0; ((i = PackConnector.Receive(bytes)) != 0)&&PackConnector.Connected; Thread.Sleep(8)) {
					   // Adds the newly decoded chunk to the text collected so far before
					   // searching for the end marker.
					   msg2 = MSG + new string(chars, 0, _Decoder.GetChars(bytes, 0, i, chars, 0));
					   if (msg2.IndexOf("##END##") > -1) {
						   MSG = msg2.Substring(0, msg2.IndexOf("##END##"));
						   break;
					   } else {
						   MSG = msg2;
				}
				}
				} catch {return;}
				if (MSG.IndexOf("@isonline@") >-1) {
					
				} else {
				
				// S_msg is written before S_ip, and the timer acts only once both are set.
				S_msg = MSG;
				S_ip = IPEP.Address.ToString();
				
				PackConnector.Close();
				}
			}
			public void receiveFile(Socket Mchat, string fileName,IPEndPoint ep, Byte[] buff,ref int len,ref string msg) {
				// The extension is taken from msg's last '.', so "a.txt" gives ".txt". A msg with
				// no '.' makes Substring(-1) throw.
				string fileend = msg.Substring(msg.LastIndexOf('.')); //截取所发送来文件的后缀名
				FileStream fs = new FileStream(fileName + fileend, FileMode.OpenOrCreate, FileAccess.Write);
			
				while ((len = Mchat.Receive(buff)) != 0) {
					msg = Encoding.Default.GetString(buff, 0, len);
					// Only a chunk that starts with "##END##" ends the loop; a marker inside a
					// chunk would be written as file data.
					if (msg.IndexOf("##END##") == 0) {
						break;
					}
					fs.Write(buff, 0, len);
				}
				fs.Close();
			}
			
			/// <summary>
			/// Adds the text to the open window for this IP, or opens, registers and fills a new
			/// one.
			/// </summary>
			public void showMsg(String msg, string ip) {
			for(int i = 0;i<C_MainForm.MSG_List.Count;i++)
			{
			MSG MSG1 = (MSG) C_MainForm.MSG_List[i];
			if(MSG1.C_IP == ip)
			{
			MSG1.Focus();
			MSG1.setMsg(msg);
			return;
			}
			}
			MSG NewMSG = new MSG(C_MainForm,ip);
				NewMSG.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this._MSG_FormClosing);
				NewMSG.Show();
				NewMSG.Focus();
				NewMSG.setMsg(msg);
				C_MainForm.MSG_List.Add(NewMSG);
			}
			
			
			#region "检测局域网内其他同服务的计算机"
			//广播的方式检测局域网内的主机是否存在
			public void getUserMsg() {
				Thread T = new Thread(new ThreadStart(getUserMsg2));
				T.IsBackground=true;
				T.Start();
			}
			private void getUserMsg2() {
				try {
				UdpClient uc = new UdpClient(7990);
				IPEndPoint receive = new IPEndPoint(IPAddress.Any, 7990);
				byte[] buff = new byte[150]; //定义缓冲区
				while (true) {
					buff = uc.Receive(ref receive);   //接收信息，因为区域网，只接受广播地址段的消息。
					string s1 = Encoding.Default.GetString(buff);
					string s2 = s1.Substring(0, 5);
					string s3 = s1.Substring(5);
					if (s2 == "USER#") {
						try {

							string[] s4 = s3.Split(':');
							string sname = s4[0].ToString();
							string sip = s4[1].ToString();
							bool F = true;
							

							// Same IP with a new name: the entry is removed and re-added. Same IP
							// and name: nothing changes. Breaking right after Remove avoids
							// continuing an enumeration of a modified table.
							foreach (DictionaryEntry de in Users_table) {
								if (de.Key.ToString() == sip) {
									if (de.Value.ToString() != sname) {
										Users_table.Remove(de.Key);
									} else {
										F = false;
									}
									break;
								}
							}

							if (F == true) {
								// The list is redrawn only when an entry is new or renamed, not on
								// every repeated broadcast.
								Users_table.Add(sip, sname);
								displayList2();
							}
						}
						catch {}
					}
					Thread.Sleep(100);
				}
				}catch{} 
			}
			/// <summary>
			/// Starts two loops: the 3-second presence broadcaster and the online checker.
			/// </summary>
			public void sendMyUserMsg() {
				Thread Thread0 = new Thread(new ThreadStart(sendMyUserMsg2));
				Thread0.IsBackground = true;
				Thread0.Start();
				
				Thread Thread1 = new Thread(new ThreadStart(checkeUserIdOnLine));
				Thread1.IsBackground = true;
				Thread1.Start();
			}
			private void sendMyUserMsg2() {
				while (true) {
					try {
					string localip2 = System.Net.Dns.Resolve(System.Environment.MachineName).AddressList[0].ToString();
					string broadcastip = localip2.Substring(0, localip2.LastIndexOf('.') + 1) + "255";
					UdpClient ucSend = new UdpClient();
					ucSend.EnableBroadcast = true;
					IPEndPoint iep2 = new IPEndPoint(IPAddress.Parse(broadcastip), 7990);
					string sendname = System.Net.Dns.GetHostName();
				// The name sent is the newest nickname line for this IP, falling back to the host
				// name.
				if(UserNameList != null)
				{
				for (int i = 0; i <UserNameList.Length; i++) {
				String[] arr= System.Text.RegularExpressions.Regex.Split(UserNameList[(UserNameList.Length-1-i)].ToString(),"=:=");
				try{
					if(arr[0].ToString() == localip2)
					{
					sendname = arr[1].ToString();
					break;
					}
				}catch{}
				}
				}

					// Receivers key Users_table by the part after ':', so this address must match
					// what peers can reach on 7991 and 7992.
					string sendmsg = "USER#" + sendname+"["+sex+"]"+":" + System.Net.Dns.Resolve(System.Environment.MachineName).AddressList[0].ToString();
					byte[] data = Encoding.Default.GetBytes(sendmsg);
					ucSend.Send(data, data.Length, iep2);
					}catch{}
					// Broadcasts every 3 seconds, whether or not the send succeeded.
					Thread.Sleep(3000);
				}
			}
			/// <summary>
			/// 检测用户是否断开
			/// </summary>
			private void checkeUserIdOnLine() {
				// Probes every known peer by connecting to 7991 and sending "@isonline@##END##";
				// any failure removes the peer and redraws the list. Peers are probed 500 ms
				// apart, with 3 seconds between rounds.
				while (true) {
					try {
					// Iterates a copy, so removing from Users_table inside the loop does not break
					// the enumeration.
					foreach (DictionaryEntry de in new Hashtable(Users_table)) {
							try {
							string localip = System.Net.Dns.Resolve(System.Environment.MachineName).AddressList[0].ToString();
							Socket Msocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
							IPEndPoint send = new IPEndPoint(IPAddress.Parse(de.Key.ToString()), 7991);
							Msocket.Connect(send);
							Msocket.Send(Encoding.Default.GetBytes("@isonline@"+"##END##"));
							Msocket.Close();
						}
						catch {
							Users_table.Remove(de.Key);
							displayList2();
						}
						Thread.Sleep(500);
					}
				} catch {}
				Thread.Sleep(3000);
				}
			}
			#endregion 检测局域网内其他同服务的计算机
}
}
