/*
 * Shows one file entry as a 261x31 row with an icon, a name, a size label and three picture
 * buttons, all cut from the dw sprite sheet. The buttons open the file, open its folder, or remove
 * the entry. Clicking a row highlights it and clears the background of its siblings. Removal
 * either goes through the yes confirmation dialog or, once the static showForm flag is set, runs
 * at once using the remembered delFile choice. Either way the row is hidden and disposed, its
 * record is dropped from listXml through write.delXmlItmes, and the remaining sibling rows are
 * restacked by their index.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;


using System.IO;
using System.Diagnostics;   

using static aIE.items;

namespace aIE {
	public class itmesOld : System.Windows.Forms.UserControl {

		
		private System.Drawing.Color changeItemsCler;
		private System.Drawing.Image _image;
		private System.Drawing.Color  mouseEnterCler;
		private System.Drawing.Color  mouseLeaveCler;
		private System.Drawing.Image img;
		
		
		/// <summary>
		/// Static, so shared by every row: the yes dialog's check boxes set these, and
		/// pictureBox3_Click reads them to decide whether to skip the dialog and whether to delete
		/// the file on disk.
		/// </summary>
		public static bool delFile=false;
		public static bool showForm =false;
		private bool downTF = false;

		
		private string _fileName = String.Empty;		
		
		/// <summary>
		/// Built from the process working directory, so the XML location depends on where the
		/// program was started from.
		/// </summary>
		public string listXml   = Directory.GetCurrentDirectory() + "\\" + "downinfo"+"\\"+"downlist.xml";        
		private string saveDirXML = Directory.GetCurrentDirectory() + "\\" + "downinfo"+"\\"+"save.xml";		
		private string downDir = Directory.GetCurrentDirectory() + "\\" + "downinfo";
		
		private string _openDir = String.Empty;
		private string _openFile = String.Empty;
		
        private System.Windows.Forms.PictureBox filePic;
        private System.Windows.Forms.Label fileName;
		private System.Windows.Forms.ToolTip toolTip1;

		private System.Windows.Forms.PictureBox openFile;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label kb;
		private System.ComponentModel.IContainer components = null;
		public itmesOld() {
			InitializeComponent();

			// Each button image is a rectangle copied out of the sprite sheet; the delete button's
			// normal frame is the 23x26 block at (0,552), and the hover and pressed frames sit at
			// x=23 and x=46.
			openFile.Image		= getImage(aIE.Properties.Resources.dw , 19 , 534 , 15 , 15);			
			pictureBox3.Image	= getImage(aIE.Properties.Resources.dw , 0, 552, 23, 26);		
			pictureBox2.Image	= getImage(aIE.Properties.Resources.dw , 0, 535, 15, 14);
			this.BackColor  =  Color.FromArgb(250, 241, 242);//default

			// InitializeComponent also wires the fileName and kb labels to these handlers, so a
			// click on the text selects the row as well.
			this.MouseEnter+=new EventHandler(itmesOld_MouseEnter);
			this.MouseLeave+=new EventHandler(itmesOld_MouseLeave);
			this.MouseDown +=new MouseEventHandler(itmesOld_MouseDown);
		}

		/// <summary>
		/// Walks every control in the parent and casts each to itmesOld, so the parent must hold
		/// only rows of this type or the cast throws; the clicked row gets a 262x31 highlight strip
		/// and every other row loses its background.
		/// </summary>
		private void itmesOld_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {			
			downTF = false;
			foreach(Control _c in this.Parent.Controls) {
				if(this == (itmesOld)_c ) {
					((itmesOld)_c).BackgroundImage = getImage(aIE.Properties.Resources.dw , 0, 462, 262, 31);
					downTF = true;
				}
				else {	
					((itmesOld)_c).BackgroundImage = null; 
				}		
			}
		}

		private void itmesOld_MouseLeave(object sender, EventArgs e) {
		}
		private void itmesOld_MouseEnter(object sender, EventArgs e) {
		}
		
		
		
		//不选Itmes颜色为
		public System.Drawing.Color ChangeItemsCler {
			set {
				this.changeItemsCler = value;
			}
			get {
				return changeItemsCler;
			}
		}
		/// <summary>
		/// Setting Image also shows it in filePic; Img below is stored separately and is the icon
		/// the confirmation dialog shows.
		/// </summary>
		public System.Drawing.Image Image {
			set {
				//设置不同字符所有显示的图标.
				_image = value;
				filePic.Image = value;
				
			}
			get {
				return _image;
			}
		}
		//鼠标移动颜色
		public System.Drawing.Color MouseEnterCler {
			set {
				this.mouseEnterCler = value;
			}
			get {
				return mouseEnterCler;
			}
		}
		//鼠标移动颜色
		public System.Drawing.Color MouseLeaveCler {
			set {
				this.mouseLeaveCler = value;
			}
			get {
				return mouseLeaveCler;
			}
		}	
		//设定fileName信息
		public String fileInfo {
			set {
				fileName.Text = value;
			}
		}
		public String kbInfo {
			set {
				kb.Text = value;
			} 
		}
		/// <summary>
		/// The tooltip is attached to the row itself, not to its child controls.
		/// </summary>
		public String tipsInfo {
			set {
				toolTip1.SetToolTip(this, value);
			} 
		}


        public string FileName {
			get {
				return _fileName;
			}
			set {
				_fileName = value;
			}
		}
		public string OpenDir {
			
			set {
				_openDir = value;
			}
			get {
				return _openDir;
			}
		}
		public Image Img {			
			set {
				img = value;
			}
			get {
				return this.img;
			}
		}
		public System.String OpenFile {
		
			set {
				_openFile = value;
			}
			get {
				return _openFile;
			}
		}


        /// <summary>
        /// Hands OpenFile to the shell to open; any failure, such as an empty path or a missing
        /// file, is swallowed with no message.
        /// </summary>
        private void openFile_Click(object sender, System.EventArgs e) {            
			try {
				System.Diagnostics.Process p = new Process();
				p.StartInfo.LoadUserProfile = true;
				p.StartInfo.FileName = OpenFile;
				p.Start();
			}catch{}
        }

        /// <summary>
        /// Opens Explorer on OpenDir; errors are swallowed here too.
        /// </summary>
        private void pictureBox2_Click(object sender, System.EventArgs e) {
			try {
				string Dir = OpenDir;

				System.Diagnostics.Process.Start("explorer.exe",Dir);
			}catch {}
		}

        private void filePic_Click(object sender, System.EventArgs e) {
			openFile_Click(null,null);
		}
  
		private void pictureBox3_Click(object sender, System.EventArgs e) {	
			// showForm true means a user earlier ticked the dialog's don't-show-again box, so the
			// entry is removed directly and the file is deleted only if delFile was ticked at that
			// time.
			if(showForm) {
				try {
					if(delFile) {
						if(File.Exists(OpenFile)) File.Delete(OpenFile);
					}
					// The parent is taken before Dispose, because once the row is disposed it is
					// no longer part of the parent.
					Panel parentP = (Panel) this.Parent;
					
					this.Hide();					
					// Disposed before the restack, as in the dialog, so its place closes up.
					this.Dispose();
					write.delXmlItmes(listXml, this.FileName);					
					// Each remaining row i is placed at Height*i minus the scroll offset; with
					// 31-pixel rows and a scroll of 40, the row at index 2 lands at 62-40=22.
					for(int i=0;i<parentP.Controls.Count;i++) {
						((itmesOld) parentP.Controls[i]).Top = ((itmesOld) parentP.Controls[i]).Height*i-parentP.VerticalScroll.Value;												
					}
				}catch(Exception ex){ MessageBox.Show("删除失败：" + ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning); }												
			}
			else {
				yes y = new aIE.yes(this);
				y.ShowDialog();			
			}
		}
		//得到图片的一部分
		public Bitmap 	getImage(Bitmap _Bitmap, int x, int y, int width, int height) {
			Bitmap sourceImage = _Bitmap;

			Bitmap newImage = new Bitmap(width, height);
			// 从一个 Image 对象创建新 Graphics 对象。
			using (Graphics g = Graphics.FromImage(newImage))
			{
				//新图片显示矩形
				Rectangle DestRect	 = new Rectangle(0, 0, width, height);
				//原始矩形大小坐标
				Rectangle SourceRect = new Rectangle(x, y, width, height);
				//以d原始大小坐标重新定义位置显示到新图片中
				g.DrawImage(sourceImage,DestRect, SourceRect, GraphicsUnit.Pixel);
				//清理资源
			}
			return newImage;
		}


		/// <summary>
		/// Hover, leave and press swap between three 23-pixel-wide frames in the same sprite row.
		/// </summary>
		private void pictureBox3_MouseEnter(object sender, System.EventArgs e) {
			pictureBox3.Image	= getImage(aIE.Properties.Resources.dw , 23, 552, 23, 26);		
		}

		private void pictureBox3_MouseLeave(object sender, System.EventArgs e) {
			pictureBox3.Image	= getImage(aIE.Properties.Resources.dw , 0, 552, 23, 26);		

		}

		private void pictureBox3_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			pictureBox3.Image	= getImage(aIE.Properties.Resources.dw , 46, 552, 23, 26);			
			
		}

		#region 组件设计器生成的代码

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
            this.fileName = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.openFile = new System.Windows.Forms.PictureBox();
            this.kb = new System.Windows.Forms.Label();
			this.filePic = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.openFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filePic)).BeginInit();
			this.SuspendLayout();
			// 
			// fileName
			// 
			this.fileName.AutoEllipsis = true;
			this.fileName.Location = new System.Drawing.Point(25, 7);
			this.fileName.Name = "fileName";
            this.fileName.Size = new System.Drawing.Size(131, 16);
			this.fileName.TabIndex = 1;
			this.fileName.MouseLeave += new System.EventHandler(itmesOld_MouseLeave);
			this.fileName.MouseDown += new System.Windows.Forms.MouseEventHandler(itmesOld_MouseDown);
			this.fileName.MouseEnter += new EventHandler(itmesOld_MouseEnter);
			// 
			// pictureBox3
			// 
			this.pictureBox3.Location = new System.Drawing.Point(238, 8);
			this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(15, 14);
			this.pictureBox3.TabIndex = 4;
			this.pictureBox3.TabStop = false;
			this.toolTip1.SetToolTip(this.pictureBox3,"删除文件");
			this.pictureBox3.MouseLeave += new System.EventHandler(this.pictureBox3_MouseLeave);
			this.pictureBox3.Click 		+= new System.EventHandler(this.pictureBox3_Click);
			this.pictureBox3.MouseDown	+= new System.Windows.Forms.MouseEventHandler(this.pictureBox3_MouseDown);
			this.pictureBox3.MouseEnter += new System.EventHandler(this.pictureBox3_MouseEnter);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Location = new System.Drawing.Point(218, 8);
			this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(15, 14);
			this.pictureBox2.TabIndex = 3;
			this.pictureBox2.TabStop = false;
			this.toolTip1.SetToolTip(this.pictureBox2,"打开文件夹");
			this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
			// 
			// openFile
			// 
			this.openFile.Location = new System.Drawing.Point(197, 8);
			this.openFile.Name = "openFile";
			this.openFile.Size = new System.Drawing.Size(15, 15);
			this.openFile.TabIndex = 2;
			this.openFile.TabStop = false;
			this.toolTip1.SetToolTip(this.openFile,"打开文件");
			this.openFile.Click += new System.EventHandler(this.openFile_Click);
			// 
			// kb
			// 
            this.kb.AutoSize = true;
			this.kb.ForeColor = System.Drawing.SystemColors.ButtonFace;

			this.kb.Location = new System.Drawing.Point(160,9);
			this.kb.Name = "kb";
            this.kb.Size = new System.Drawing.Size(0, 12);			
			this.kb.TabIndex = 5;
            this.kb.MouseLeave  += new System.EventHandler(itmesOld_MouseLeave);
			this.kb.MouseDown   += new System.Windows.Forms.MouseEventHandler(itmesOld_MouseDown);
			this.kb.MouseEnter  +=new EventHandler(itmesOld_MouseEnter);
			// 
			// filePic
			// 
			this.filePic.Location = new System.Drawing.Point(5, 7);
			this.filePic.Name = "filePic";
			this.filePic.Size = new System.Drawing.Size(16, 16);
			this.filePic.TabIndex = 0;
			this.filePic.TabStop = false;
			this.filePic.Click += new System.EventHandler(this.filePic_Click);			
			// 
            // itmesOld
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kb);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.openFile);
			this.Controls.Add(this.fileName);
			this.Controls.Add(this.filePic);
			this.Name = "itmesOld";
            this.Size = new System.Drawing.Size(261, 31);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.openFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filePic)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}

	/// <summary>
	/// Modal confirmation dialog bound to a single row; it removes that row and writes the user's
	/// choices into the static flags on itmesOld.
	/// </summary>
	public class yes : System.Windows.Forms.Form{
		private itmesOld it;
		private bool check;
 
		private System.Windows.Forms.CheckBox ck;
		private System.Windows.Forms.CheckBox yn;
		private String _fileName = string.Empty;
		
 
		 
		public yes(itmesOld _it) {
			it = _it;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;

			this.ShowInTaskbar = false;  
			this.MinimizeBox   = false;   
			this.MaximizeBox   = false; 
			// Caps the dialog at 300x130 pixels.
			this.MaximumSize	  = new Size(300,130);
			
			this.StartPosition = FormStartPosition.CenterParent;
			
			this.Load +=new EventHandler(yes_Load);
		}

		public bool Check {
			set {
				this.check   = value;
			}
			get {
				return check;
			}
		}

	 
		/// <summary>
		/// Controls are built on Load, after the form has its width, so the buttons can be placed
		/// from the right edge: OK sits 95 pixels in from the right edge and Cancel 15. Cancel is
		/// given the initial focus.
		/// </summary>
		internal  void  yes_Load(object sender , EventArgs e) {
			PictureBox pb  = new PictureBox();
			pb.Image = it.Img;
			pb.Width = pb.Height = 32;
			
			pb.Top   = 10;
			pb.Left  = 15;
			this.Controls.Add(pb);

			Label lb = new Label();
			lb.Text ="你确定要删除所选定的任务吗？";
			lb.AutoSize = true;
			lb.Top = 10;
			lb.Left = 62;
			this.Controls.Add(lb);

			ck = new CheckBox();
			ck.AutoSize= true;
			ck.Checked = false;
			ck.Text    = "删除任务及文件";
			ck.Top 	   =   lb.Bottom  +8;
			ck.CheckedChanged += new EventHandler(ck_CheckedChanged);
			ck.Left	   = lb.Left;
			this.Controls.Add(ck);

			yn = new CheckBox();
			yn.AutoSize = true;
			yn.Checked = false;
			yn.Text    = "不再显示";
			yn.Top 	   =  ck.Bottom  +2;
			yn.CheckedChanged += new EventHandler(yn_CheckedChanged);
			yn.Left	   = lb.Left;
			this.Controls.Add(yn);
					
			Button bt1 = new Button();
			
			bt1.Text = "确定";			
			bt1.Top  = ck.Bottom + 18;
			bt1.Left = this.Width -bt1.Width - 95;
			bt1.Click+=new EventHandler(bt_Click);
			this.Controls.Add(bt1);

			Button bt2 = new Button();
			
			bt2.Text = "取消";			
			bt2.Top  = ck.Bottom + 18;
			bt2.Left = this.Width -bt2.Width - 15;
			bt2.Click+=new EventHandler(_bt_Click);
			this.Controls.Add(bt2);

			this.AcceptButton	= bt1;
			this.CancelButton	= bt2;
			bt2.Select();
		}

		/// <summary>
		/// Updates the shared flag as soon as the box changes, so it stays set even if the dialog
		/// is then cancelled.
		/// </summary>
		private void yn_CheckedChanged(object sender, EventArgs e) {
			if(yn.Checked) itmesOld.showForm = true;
			else {
				itmesOld.showForm = false;
			}
		}
		

		/// <summary>
		/// Also remembered statically, so later direct removals reuse this choice.
		/// </summary>
		private void ck_CheckedChanged(object sender, EventArgs e) {
			if(ck.Checked) {
				itmesOld.delFile =true;
			}
			else {
				itmesOld.delFile =false;
			}
		}

		

		public String FileName {
			set {
				_fileName = value;
			}
			get {
				return _fileName;
			}
		}
		private void _bt_Click(object sender, EventArgs e) {
			Close();
		}
		/// <summary>
		/// Follows the same removal order as the direct path, except the file is deleted after the
		/// restack and only when ck is ticked; any exception shows a warning and closes the dialog.
		/// </summary>
		private void bt_Click(object sender, EventArgs e) {
			try {
				Panel parentP = (Panel) it.Parent;
			
				it.Hide();
				it.Dispose();
				
				write.delXmlItmes(it.listXml, it.FileName);
			
				this.Hide();
				
				for(int i=0;i<parentP.Controls.Count;i++) {
					((itmesOld) parentP.Controls[i]).Top = ((itmesOld) parentP.Controls[i]).Height*i-parentP.VerticalScroll.Value;											
				}
				if(ck.Checked) {//删除文件
					if(File.Exists(it.OpenFile)) File.Delete(it.OpenFile);
				}
				// Close ends the modal loop: after Hide alone Mono leaves the other windows disabled.
				this.Close(); this.Dispose();
			}catch(Exception ex){ MessageBox.Show("删除失败：" + ex.Message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning); this.Close(); }
		}		 
	}  
}
