/*
 * Shows a site plan image and lets the user overlay one PipeLine per row of the owner's "Headers"
 * table by dragging a row from the list onto the picture. The owner must be a frmMain, because
 * every handler casts Owner to it to reach ActivePrj and dsMain. Each activation discards the
 * pipelines and list items and rebuilds them from the dataset. Moving, recolouring or removing a
 * pipeline writes back to its Headers row and calls the owner's UpdateMain. UpdateImage then
 * renders all pipelines onto a copy of bmpOriginal and stores it through DataManager, while bImage
 * gates zooming, dragging and exporting.
 */
namespace Lorvolia
{

	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.Runtime.InteropServices;
	using Microsoft.Win32;
	using System.IO;
	

	public class frmSiteMap : System.Windows.Forms.Form
	{

		#region Windows Form Designer generated code

		/// <summary>
		/// GDI block copy used by Grab to copy pixels from the form's device context into a bitmap.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

		/// <summary>
		/// Makes a control draw itself into a Graphics by sending it WM_PRINT with that Graphics'
		/// device context as the target.
		/// </summary>
		public class ControlPainter
		{
			private const int WM_PRINT = 0x317;
			private const int PRF_CLIENT = 0x4;
			private const int PRF_CHILDREN = 0x10;
			private const int PRF_NON_CLIENT = 0x2;
			/// <summary>
			/// Asks for the client area, the non-client area and child windows together: 0x4 | 0x2
			/// | 0x10 = 0x16.
			/// </summary>
			private const int COMBINED_PRINTFLAGS = PRF_CLIENT | PRF_NON_CLIENT | PRF_CHILDREN;

			[DllImport("USER32.DLL")]
			private static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, int lParam);

			public static void PaintControl(Graphics graphics, Control control)
			{
				IntPtr hWnd = control.Handle;
				// The device context is released right after the message, because the Graphics
				// cannot be used for drawing while its HDC is held.
				IntPtr hdcTarget = graphics.GetHdc();
				SendMessage(hWnd, WM_PRINT, hdcTarget, COMBINED_PRINTFLAGS);
				graphics.ReleaseHdc(hdcTarget);
			}
		}

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel pnlPlan;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.PictureBox pbMap;
		private System.Windows.Forms.Panel pnlControls;
		private System.Windows.Forms.Button cbDelete;
		private System.Windows.Forms.Button cbOpen;
		private System.Windows.Forms.Button cbClear;
		private System.Windows.Forms.ListView lvHeaders;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.Button cbZoomOut;
		private System.Windows.Forms.Button cbZoomIn;
		private System.Windows.Forms.Button cbExport;
		private System.Windows.Forms.Button cbZoomFit;
		private System.Windows.Forms.Button cbOk;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItemCool;
		private System.Windows.Forms.MenuItem menuItemText;
		private System.Windows.Forms.MenuItem menuItemPipe;
		private System.Windows.Forms.MenuItem menuItemRevmoe;
		private System.Windows.Forms.ContextMenu menuCon;
		private System.Windows.Forms.MenuItem mnuItemAdd;
		private System.Windows.Forms.MenuItem mnuItemRemove;
		private System.Windows.Forms.MenuItem mnuPipeRemove;
		private System.Windows.Forms.MenuItem mnuItemCOlour;
		private System.Windows.Forms.MenuItem mnuItemTextColour;
		private System.Windows.Forms.MenuItem mnuItemPipeColour;
		private System.Windows.Forms.MenuItem mnuItemView;
		private System.Windows.Forms.MenuItem mnuView;

		/// <summary>
		/// Full-size base image loaded from a file or from the project; pipelines are drawn onto
		/// copies of it, and zooming replaces only the picture box image.
		/// </summary>
		private System.Drawing.Bitmap bmpOriginal=null;
		/// <summary>
		/// Picture box width recorded on each paint; on activation a positive value is used instead
		/// of fit-to-width when the plan is reloaded.
		/// </summary>
		public int nLastWidth=0;
		/// <summary>
		/// True while a plan image is shown; zoom, drag-to-plot and export do nothing when it is
		/// false.
		/// </summary>
		private bool bImage=false;
		/// <summary>
		/// Pipelines currently on the plan, matched to list rows by Name; it is created in the Load
		/// handler, which runs before the first activation.
		/// </summary>
		private System.Collections.ArrayList alPipes;

		public frmSiteMap()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container holds the tooltip, so disposing it releases that component.
			if (components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmSiteMap));
			this.pnlControls = new System.Windows.Forms.Panel();
			this.lvHeaders = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItemCool = new System.Windows.Forms.MenuItem();
			this.menuItemText = new System.Windows.Forms.MenuItem();
			this.menuItemPipe = new System.Windows.Forms.MenuItem();
			this.menuItemRevmoe = new System.Windows.Forms.MenuItem();
			this.mnuItemView = new System.Windows.Forms.MenuItem();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbZoomFit = new System.Windows.Forms.Button();
			this.cbExport = new System.Windows.Forms.Button();
			this.cbZoomOut = new System.Windows.Forms.Button();
			this.cbZoomIn = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.cbDelete = new System.Windows.Forms.Button();
			this.cbOpen = new System.Windows.Forms.Button();
			this.cbClear = new System.Windows.Forms.Button();
			this.cbOk = new System.Windows.Forms.Button();
			this.pnlPlan = new System.Windows.Forms.Panel();
			this.pbMap = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.menuCon = new System.Windows.Forms.ContextMenu();
			this.mnuItemAdd = new System.Windows.Forms.MenuItem();
			this.mnuItemRemove = new System.Windows.Forms.MenuItem();
			this.mnuPipeRemove = new System.Windows.Forms.MenuItem();
			this.mnuItemCOlour = new System.Windows.Forms.MenuItem();
			this.mnuItemTextColour = new System.Windows.Forms.MenuItem();
			this.mnuItemPipeColour = new System.Windows.Forms.MenuItem();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.pnlControls.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.pnlPlan.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.pnlControls.BackColor = System.Drawing.SystemColors.ControlLight;
			this.pnlControls.Controls.Add(this.lvHeaders);
			this.pnlControls.Controls.Add(this.groupBox1);
			this.pnlControls.Location = new System.Drawing.Point(8, 400);
			this.pnlControls.Name = "pnlControls";
			this.pnlControls.Size = new System.Drawing.Size(776, 128);
			this.pnlControls.TabIndex = 0;
			// 
			// lvHeaders
			// 
			this.lvHeaders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader1,
																						 this.columnHeader3,
																						 this.columnHeader2,
																						 this.columnHeader4,
																						 this.columnHeader6,
																						 this.columnHeader7,
																						 this.columnHeader5});
			this.lvHeaders.ContextMenu = this.contextMenu1;
			this.lvHeaders.FullRowSelect = true;
			this.lvHeaders.GridLines = true;
			this.lvHeaders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvHeaders.HideSelection = false;
			this.lvHeaders.Location = new System.Drawing.Point(8, 8);
			this.lvHeaders.MultiSelect = false;
			this.lvHeaders.Name = "lvHeaders";
			this.lvHeaders.Size = new System.Drawing.Size(568, 112);
			this.lvHeaders.TabIndex = 1;
			this.lvHeaders.View = System.Windows.Forms.View.Details;
			this.lvHeaders.SelectedIndexChanged += new System.EventHandler(this.lvHeaders_SelectedIndexChanged);
			this.lvHeaders.DoubleClick += new System.EventHandler(this.lvHeaders_DoubleClick);
			this.lvHeaders.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView1_DragEnter);
			this.lvHeaders.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseMove);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "No";
			this.columnHeader1.Width = 34;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Start";
			this.columnHeader3.Width = 46;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Flow";
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "End";
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Length";
			this.columnHeader6.Width = 54;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Road";
			this.columnHeader7.Width = 236;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Plotted";
			this.columnHeader5.Width = 69;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemCool,
																						 this.menuItemRevmoe,
																						 this.mnuItemView});
			// 
			// menuItemCool
			// 
			this.menuItemCool.Index = 0;
			this.menuItemCool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItemText,
																						  this.menuItemPipe});
			this.menuItemCool.Text = "Colour";
			// 
			// menuItemText
			// 
			this.menuItemText.Index = 0;
			this.menuItemText.Text = "Text";
			this.menuItemText.Click += new System.EventHandler(this.menuItemText_Click);
			// 
			// menuItemPipe
			// 
			this.menuItemPipe.Index = 1;
			this.menuItemPipe.Text = "Pipe";
			this.menuItemPipe.Click += new System.EventHandler(this.menuItemPipe_Click);
			// 
			// menuItemRevmoe
			// 
			this.menuItemRevmoe.Index = 1;
			this.menuItemRevmoe.Text = "Remove";
			this.menuItemRevmoe.Click += new System.EventHandler(this.menuItemRevmoe_Click);
			// 
			// mnuItemView
			// 
			this.mnuItemView.Index = 2;
			this.mnuItemView.Text = "View";
			this.mnuItemView.Click += new System.EventHandler(this.mnuItemView_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.cbZoomFit,
																					this.cbExport,
																					this.cbZoomOut,
																					this.cbZoomIn,
																					this.label2,
																					this.cbDelete,
																					this.cbOpen,
																					this.cbClear});
			this.groupBox1.Location = new System.Drawing.Point(584, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(184, 112);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Image";
			// 
			// cbZoomFit
			// 
			this.cbZoomFit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbZoomFit.Location = new System.Drawing.Point(136, 72);
			this.cbZoomFit.Name = "cbZoomFit";
			this.cbZoomFit.Size = new System.Drawing.Size(32, 23);
			this.cbZoomFit.TabIndex = 6;
			this.cbZoomFit.Text = "Fit";
			this.cbZoomFit.Click += new System.EventHandler(this.cbZoomFit_Click);
			// 
			// cbExport
			// 
			this.cbExport.Enabled = false;
			this.cbExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbExport.Location = new System.Drawing.Point(96, 40);
			this.cbExport.Name = "cbExport";
			this.cbExport.Size = new System.Drawing.Size(80, 23);
			this.cbExport.TabIndex = 3;
			this.cbExport.Text = "&Export";
			this.cbExport.Click += new System.EventHandler(this.cbExport_Click);
			// 
			// cbZoomOut
			// 
			this.cbZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbZoomOut.Location = new System.Drawing.Point(96, 72);
			this.cbZoomOut.Name = "cbZoomOut";
			this.cbZoomOut.Size = new System.Drawing.Size(32, 23);
			this.cbZoomOut.TabIndex = 5;
			this.cbZoomOut.Text = "-";
			this.cbZoomOut.Click += new System.EventHandler(this.cbZoomOut_Click);
			// 
			// cbZoomIn
			// 
			this.cbZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbZoomIn.Location = new System.Drawing.Point(56, 72);
			this.cbZoomIn.Name = "cbZoomIn";
			this.cbZoomIn.Size = new System.Drawing.Size(32, 23);
			this.cbZoomIn.TabIndex = 4;
			this.cbZoomIn.Text = "+";
			this.cbZoomIn.Click += new System.EventHandler(this.cbZoomIn_Click);
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label2.Location = new System.Drawing.Point(16, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Zoom";
			// 
			// cbDelete
			// 
			this.cbDelete.Enabled = false;
			this.cbDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbDelete.Location = new System.Drawing.Point(96, 16);
			this.cbDelete.Name = "cbDelete";
			this.cbDelete.Size = new System.Drawing.Size(80, 23);
			this.cbDelete.TabIndex = 1;
			this.cbDelete.Text = "&Delete";
			this.cbDelete.Click += new System.EventHandler(this.cbDelete_Click);
			// 
			// cbOpen
			// 
			this.cbOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbOpen.Location = new System.Drawing.Point(8, 16);
			this.cbOpen.Name = "cbOpen";
			this.cbOpen.Size = new System.Drawing.Size(80, 23);
			this.cbOpen.TabIndex = 0;
			this.cbOpen.Text = "O&pen";
			this.cbOpen.Click += new System.EventHandler(this.cbOpen_Click);
			// 
			// cbClear
			// 
			this.cbClear.Enabled = false;
			this.cbClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbClear.Location = new System.Drawing.Point(8, 40);
			this.cbClear.Name = "cbClear";
			this.cbClear.Size = new System.Drawing.Size(80, 23);
			this.cbClear.TabIndex = 2;
			this.cbClear.Text = "&Clear Tokens";
			this.cbClear.Click += new System.EventHandler(this.cbClear_Click);
			// 
			// cbOk
			// 
			this.cbOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cbOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbOk.Location = new System.Drawing.Point(696, 536);
			this.cbOk.Name = "cbOk";
			this.cbOk.TabIndex = 2;
			this.cbOk.Text = "&Ok";
			this.cbOk.Click += new System.EventHandler(this.cbOk_Click);
			// 
			// pnlPlan
			// 
			this.pnlPlan.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.pnlPlan.AutoScroll = true;
			this.pnlPlan.Controls.Add(this.pbMap);
			this.pnlPlan.Location = new System.Drawing.Point(8, 16);
			this.pnlPlan.Name = "pnlPlan";
			this.pnlPlan.Size = new System.Drawing.Size(776, 376);
			this.pnlPlan.TabIndex = 3;
			// 
			// pbMap
			// 
			this.pbMap.Location = new System.Drawing.Point(0, 0);
			this.pbMap.Name = "pbMap";
			this.pbMap.Size = new System.Drawing.Size(1600, 1375);
			this.pbMap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbMap.TabIndex = 0;
			this.pbMap.TabStop = false;
			this.pbMap.Paint += new System.Windows.Forms.PaintEventHandler(this.pbMap_Paint);
			this.pbMap.DragDrop += new System.Windows.Forms.DragEventHandler(this.pbMap_DragDrop);
			this.pbMap.DragEnter += new System.Windows.Forms.DragEventHandler(this.pbMap_DragEnter);
			this.pbMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbMap_MouseDown);
			// 
			// menuCon
			// 
			this.menuCon.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuItemAdd,
																					this.mnuItemRemove,
																					this.mnuPipeRemove,
																					this.mnuItemCOlour,
																					this.mnuView});
			// 
			// mnuItemAdd
			// 
			this.mnuItemAdd.Index = 0;
			this.mnuItemAdd.Text = "Add Node";
			this.mnuItemAdd.Click += new System.EventHandler(this.mnuItemAdd_Click);
			// 
			// mnuItemRemove
			// 
			this.mnuItemRemove.Index = 1;
			this.mnuItemRemove.Text = "Remove Node";
			this.mnuItemRemove.Click += new System.EventHandler(this.mnuItemRemove_Click);
			// 
			// mnuPipeRemove
			// 
			this.mnuPipeRemove.Index = 2;
			this.mnuPipeRemove.Text = "Remove Line";
			this.mnuPipeRemove.Click += new System.EventHandler(this.menuItemRevmoe_Click);
			// 
			// mnuItemCOlour
			// 
			this.mnuItemCOlour.Index = 3;
			this.mnuItemCOlour.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.mnuItemTextColour,
																						  this.mnuItemPipeColour});
			this.mnuItemCOlour.Text = "Colour";
			// 
			// mnuItemTextColour
			// 
			this.mnuItemTextColour.Index = 0;
			this.mnuItemTextColour.Text = "Text";
			this.mnuItemTextColour.Click += new System.EventHandler(this.menuItemText_Click);
			// 
			// mnuItemPipeColour
			// 
			this.mnuItemPipeColour.Index = 1;
			this.mnuItemPipeColour.Text = "Pipe";
			this.mnuItemPipeColour.Click += new System.EventHandler(this.menuItemPipe_Click);
			// 
			// mnuView
			// 
			this.mnuView.Index = 4;
			this.mnuView.Text = "View";
			this.mnuView.Click += new System.EventHandler(this.mnuItemView_Click);
			// 
			// frmSiteMap
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlPlan,
																		  this.cbOk,
																		  this.pnlControls});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "frmSiteMap";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Site Plan";
			this.Load += new System.EventHandler(this.frmSiteMap_Load);
			this.Activated += new System.EventHandler(this.frmSiteMap_Activated);
			this.pnlControls.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.pnlPlan.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void frmSiteMap_Load(object sender, System.EventArgs e)
		{
			// Dropping onto the map is enabled here, since pbMap_DragEnter and pbMap_DragDrop only
			// fire when AllowDrop is set.
			pbMap.AllowDrop=true;
			pbMap.SendToBack();	
			alPipes=new ArrayList();
		}

		private void cbOpen_Click(object sender, System.EventArgs e)
		{
			frmMain frmM=(frmMain)this.Owner;
			System.Windows.Forms.OpenFileDialog ofd=new OpenFileDialog();
			ofd.Title="Select Image File";
			ofd.InitialDirectory=System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			ofd.Filter="Image Files(*.jpg; *.jpeg; *.gif; *.bmp; *.png)|*.jpg; *.jpeg; *.gif; *.bmp; *.png";
			if(ofd.ShowDialog()==DialogResult.OK)
			{
				try
				{
					// Releases the previous bitmap before replacing it, since a Bitmap built from
					// a file keeps resources until disposed.
					if(bmpOriginal!=null)
						bmpOriginal.Dispose();

					bmpOriginal=new Bitmap(ofd.FileName,false);
					pbMap.Image=bmpOriginal;
					bImage=true;
					cbExport.Enabled=true;
					cbDelete.Enabled=true;
					// Runs only after bImage is true, because the fit handler ignores clicks while
					// no image is flagged.
					cbZoomFit.PerformClick();
					
					try
					{
						// A false return is turned into an exception, so both failure kinds lead
						// to the outer catch and its generic message.
						if(!DataManager.UpdateProjectPlan(frmM.ActivePrj,bmpOriginal,true))
							throw new Exception();
					}
					catch(Exception exp)
					{
						throw new Exception("Failed to persist image to project database : "+exp.Message);
					}
					
					// Re-renders any existing pipelines onto the new base image and stores that
					// copy.
					UpdateImage();
					
				}
				catch
				{
					// On any failure the buttons are disabled and the plan stored in the project
					// is requested; if one comes back, the earlier state is restored and fit to
					// width.
					MessageBox.Show("There was a problem with the image.\nCould be corrupt or non supported file.");
					bImage=false;
					cbExport.Enabled=false;
					cbDelete.Enabled=false;
					try
					{		
						bmpOriginal=DataManager.GetProjectPlan(frmM.ActivePrj,true);
					}
					catch{}
					if(bmpOriginal!=null)
					{
						pbMap.Image=bmpOriginal;
						bImage=true;
						cbExport.Enabled=true;
						cbDelete.Enabled=true;
						cbZoomFit.PerformClick();
					}
				}
			}
		}

		private void cbZoomFit_Click(object sender, System.EventArgs e)
		{
			if(bImage)
			{
				// Rescales the displayed image by width to the panel width minus 20, e.g. a 776
				// panel gives a 756-wide image, and then lets the pipelines re-map to it.
				pbMap.Image=ImageResize.ConstrainProportions(pbMap.Image, pnlPlan.Width-20, ImageResize.Dimensions.Width);
				RedrawPipes();
			}
		}

		private void RedrawPipes()
		{
			// Called after every size change of the displayed image so each pipeline recomputes
			// its position against the new picture.
			foreach(PipeLine pl in alPipes)
				pl.ContextToSurface();
		}

		private void cbZoomIn_Click(object sender, System.EventArgs e)
		{
			if(bImage)
			{
				// Each step rescales the already-scaled image, so steps compound: two zoom-ins
				// give 121% of the starting size.
				pbMap.Image=ImageResize.ScaleByPercent(pbMap.Image, 110);
				RedrawPipes();
			}
			
		}

		private void cbZoomOut_Click(object sender, System.EventArgs e)
		{
			if(bImage)
			{
				// Zooming out stops once the image is no wider than the panel: an 800 image in a
				// 776 panel becomes 720, and the next press does nothing.
				if(pbMap.Image.Width>this.pnlPlan.Width)
				{
					pbMap.Image=ImageResize.ScaleByPercent(pbMap.Image, 90);
					RedrawPipes();
				}
			}
		}

		private void frmSiteMap_Activated(object sender, System.EventArgs e)
		{
			frmMain frmM=(frmMain)this.Owner;
			lvHeaders.Items.Clear();
			
			// Every activation kills all pipelines and refills the list, so changes made in other
			// forms show up here.
			for(int i=0;i<alPipes.Count;i++)
				((PipeLine)alPipes[i]).Kill();
			alPipes.Clear();	

			// The plan is fetched only when none is held, so an image already open is kept across
			// activations.
			if(bmpOriginal==null)
			{
				try
				{		
					bmpOriginal=DataManager.GetProjectPlan(frmM.ActivePrj,true);
				}
				catch{}
				if(bmpOriginal!=null)
				{
					pbMap.Image=bmpOriginal;
					bImage=true;
					
					// A width from an earlier paint takes precedence over fitting to the panel.
					if(nLastWidth>0)
						pbMap.Image=ImageResize.ConstrainProportions(pbMap.Image,nLastWidth, ImageResize.Dimensions.Width);
					else
					cbZoomFit.PerformClick();
						
					cbDelete.Enabled=true;
					cbExport.Enabled=true;
				}
				else
				{
					bImage=false;
					cbDelete.Enabled=false;
					cbExport.Enabled=false;
				}
			}

			// Deleted rows are skipped because reading a field of a deleted DataRow throws.
			foreach(System.Data.DataRow dr in frmM.dsMain.Tables["Headers"].Rows)
				if(dr.RowState!=DataRowState.Deleted)
				{
					ListViewItem lvi=new ListViewItem(dr["HeaderIndex"].ToString());
					// Turned off so the Plotted sub-item can carry its own colour.
					lvi.UseItemStyleForSubItems=false;
					lvi.SubItems.Add(dr["StartRef"].ToString());
					// The Flow text "start" shows as "<<<", "end" shows as ">>>", and any other
					// value shows as blank.
					if(dr["Flow"].ToString()=="start") lvi.SubItems.Add("<<<");
					else if(dr["Flow"].ToString()=="end") lvi.SubItems.Add(">>>");
					else lvi.SubItems.Add("");
					lvi.SubItems.Add(dr["EndRef"].ToString());
					lvi.SubItems.Add(dr["Length"].ToString());
					lvi.SubItems.Add(dr["Road"].ToString());
					try
					{
						// A missing or non-integer Colour makes the cast throw, and the row keeps
						// the default colour.
						lvi.ForeColor=System.Drawing.Color.FromArgb((int)dr["Colour"]);
					}
					catch{}
									
					bool bOnPlan=false;
					// A pipeline is built only when OnPlan is true and all four coordinates and
					// Colour can be read; any failed cast leaves the row marked not plotted.
					try
					{
						if((bool)dr["OnPlan"])
						{
							PipeLine plLine=new PipeLine((double)dr["PlanStartX"],(double)dr["PlanStarty"],(double)dr["PlanEndX"],(double)dr["PlanEndY"],System.Drawing.Color.FromArgb((int)dr["Colour"]),pbMap, dr["StartRef"].ToString(), dr["EndRef"].ToString(), dr["HeaderIndex"].ToString(), frmM.ActivePrj.strLocation);
							try
							{
								plLine.cText=System.Drawing.Color.FromArgb((int)dr["ColourText"]);
							}
							catch
							{
								// Rows without a usable ColourText get black text.
								plLine.cText=Color.Black;
							}
							plLine.Updated+=new PipeLine.Update(this.pl_Updated);
							plLine.Clicked+=new PipeLine.Click(this.pl_Clicked);
							plLine.RClicked+=new PipeLine.RightClick(this.pl_RClicked);
							alPipes.Add(plLine);
							bOnPlan=true;
							cbClear.Enabled=true;
						}
					}
					catch{}
										
					// Sub-item 6 (No, Start, Flow, End, Length, Road, Plotted) is the column the
					// other handlers read and update.
					if(bOnPlan)
						lvi.SubItems.Add("True", System.Drawing.Color.DarkBlue, lvi.BackColor, lvi.Font);
					else
						lvi.SubItems.Add("False", System.Drawing.Color.DarkRed, lvi.BackColor, lvi.Font);

					lvHeaders.Items.Add(lvi);
				}
		}

		private void listView1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(DataFormats.Text))
				e.Effect=DragDropEffects.Copy;
			else
				e.Effect=DragDropEffects.None;	
		}

		private void listView1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A drag starts only with the left button held, a row selected and an image shown.
			if((lvHeaders.SelectedItems.Count>0)&&(e.Button==System.Windows.Forms.MouseButtons.Left)&&bImage)
			{
				bool bCanDrag=true;

				// Headers that already have a pipeline cannot be dragged again, so each header
				// gets at most one pipeline this way.
				foreach(PipeLine plLine in alPipes)
					if(plLine.Name==lvHeaders.SelectedItems[0].Text)
					{
						bCanDrag=false;
						break;
					}
				if(bCanDrag)
					lvHeaders.DoDragDrop(lvHeaders.SelectedItems[0].Text, DragDropEffects.Copy | DragDropEffects.Move);
			}
		}

		private void pbMap_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(DataFormats.Text))
				e.Effect=DragDropEffects.Copy;
			else
				e.Effect=DragDropEffects.None;
		}

		private void pbMap_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{	
			// The drop relies on the list selection for the start and end references, so it is
			// ignored when nothing is selected.
			if((lvHeaders.SelectedItems.Count>0)&&bImage)
			{
				frmMain frmMain=(frmMain)this.Owner;
				string strText=e.Data.GetData(DataFormats.Text).ToString();
					
				#region Update the ListView
				lvHeaders.SelectedItems[0].ForeColor=Color.DarkBlue;
				lvHeaders.SelectedItems[0].SubItems[6].Text="True";
				lvHeaders.SelectedItems[0].SubItems[6].ForeColor=Color.DarkBlue;
				#endregion

				#region Create and add a PipeLine

				// The drop coordinates are in screen space and are converted to picture box client
				// space.
				Point ptPointLocated=pbMap.PointToClient(new Point(e.X, e.Y));
				PipeLine pl=new PipeLine(ptPointLocated.X,ptPointLocated.Y, Color.DarkBlue, pbMap, lvHeaders.SelectedItems[0].SubItems[1].Text, lvHeaders.SelectedItems[0].SubItems[3].Text, strText, frmMain.ActivePrj.strLocation);
				pl.Updated+=new PipeLine.Update(this.pl_Updated);
				pl.Clicked+=new PipeLine.Click(this.pl_Clicked);
				pl.RClicked+=new PipeLine.RightClick(this.pl_RClicked);
				// Rows.Find needs Headers to have a primary key that matches the list's first
				// column text.
				frmMain.dsMain.Tables["Headers"].Rows.Find(lvHeaders.SelectedItems[0].Text)["OnPlan"]=true;
				// The colour stored is the DarkBlue set on the row just above.
				frmMain.dsMain.Tables["Headers"].Rows.Find(lvHeaders.SelectedItems[0].Text)["Colour"]=lvHeaders.SelectedItems[0].ForeColor.ToArgb();
				alPipes.Add(pl);
				double x=0.0,y=0.0;
				// The same x and y variables are reused, first for the start point and then for
				// the end point.
				pl.GetStartXY(ref x,ref y);
				frmMain.dsMain.Tables["Headers"].Rows.Find(lvHeaders.SelectedItems[0].Text)["PlanStartX"]=x;
				frmMain.dsMain.Tables["Headers"].Rows.Find(lvHeaders.SelectedItems[0].Text)["PlanStartY"]=y;
				pl.GetEndXY(ref x,ref y);
				frmMain.dsMain.Tables["Headers"].Rows.Find(lvHeaders.SelectedItems[0].Text)["PlanEndX"]=x;
				frmMain.dsMain.Tables["Headers"].Rows.Find(lvHeaders.SelectedItems[0].Text)["PlanEndY"]=y;
				frmMain.UpdateMain();
				#endregion
				
				UpdateImage();
				cbClear.Enabled=true;
			}
		}

		private void UpdateImage()
		{
			frmMain frmMain=(frmMain)this.Owner;
			if(bmpOriginal==null)
				return;
			// Copies the base plan at its full size, so pipelines are rendered at original
			// resolution whatever the current zoom.
			Bitmap bmp=new Bitmap(this.bmpOriginal, bmpOriginal.Width, bmpOriginal.Height);
			Graphics g=Graphics.FromImage(bmp);
			foreach(PipeLine pl in alPipes)
				pl.RenderOnGraphics(g, bmp.Size);
			// Stored with the false flag, unlike the base image, which cbOpen_Click stores with
			// true.
			DataManager.UpdateProjectPlan(frmMain.ActivePrj, bmp, false);
			bmp.Dispose();
			// Forces a collection after disposing the full-size copy so its memory is reclaimed at
			// once.
			System.GC.Collect();
		}

		private System.Drawing.Image Grab()
		{
			Graphics srcDesktop=this.CreateGraphics();
			// The target bitmap matches the displayed image size and is created compatible with
			// the form's Graphics.
			Image img=new Bitmap(pbMap.Image.Width, pbMap.Image.Height, srcDesktop);
			Graphics destImg=Graphics.FromImage(img);
			IntPtr hSrcDc=srcDesktop.GetHdc(), hDestImgDc=destImg.GetHdc();
			// Copies from the form's client origin (0,0) using the SRCCOPY raster operation.
			BitBlt(hDestImgDc, 0,0, pbMap.Image.Width, pbMap.Image.Height, hSrcDc, 0, 0, 0x00CC0020/*SRCCOPY*/);
			srcDesktop.ReleaseHdc(hSrcDc);
			destImg.ReleaseHdc(hDestImgDc);
			return img;
		}

		private void cbExport_Click(object sender, System.EventArgs e)
		{
			frmMain frmM=(frmMain)this.Owner;
			if((pbMap!=null)&&bImage)
			{
				SaveFileDialog sfd = new SaveFileDialog();

				try
				{
					sfd.DefaultExt = "*.bmp";
					sfd.Filter = "Bmp Image File |*.bmp";
					sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					sfd.FileName="exported.bmp";
					if(sfd.ShowDialog(this)==DialogResult.OK)
					{
						// Exports the rendered copy when it exists, otherwise the base plan file,
						// and overwrites any file already at the chosen path.
						if(File.Exists(frmM.ActivePrj.strLocation+"\\image\\updatedplan.bmp"))
							File.Copy(frmM.ActivePrj.strLocation+"\\image\\updatedplan.bmp", sfd.FileName, true);
						else if(bmpOriginal!=null)
							File.Copy(frmM.ActivePrj.strLocation+"\\image\\plan.bmp", sfd.FileName, true);
					}
				}
				catch(Exception exp)
				{
					// Any dialog or file copy error is reported to the user and not rethrown.
					MessageBox.Show(exp.Message);
				}	
			}
		}

		private void pbMap_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				// Records the picture box control width on every repaint for use at the next
				// activation.
				nLastWidth=pbMap.Width;
			}
			catch{}
		}

		private void pl_Updated(object me, double startx, double starty, double endx, double endy)
		{
			// The pipeline's Name is the header number, which is also the key used with Rows.Find.
			string strHeader=((PipeLine)me).Name;
			frmMain frmM=(frmMain)this.Owner;
			frmM.dsMain.Tables["Headers"].Rows.Find(strHeader)["PlanStartX"]=startx;
			frmM.dsMain.Tables["Headers"].Rows.Find(strHeader)["PlanStartY"]=starty;
			frmM.dsMain.Tables["Headers"].Rows.Find(strHeader)["PlanEndX"]=endx;
			frmM.dsMain.Tables["Headers"].Rows.Find(strHeader)["PlanEndY"]=endy;
			// The owner is told about the change before the plan image is re-rendered and stored.
			frmM.UpdateMain();
			UpdateImage();
		}

		
		private void menuItemText_Click(object sender, System.EventArgs e)
		{
			// Only rows whose Plotted column reads true, in any case, have a pipeline to recolour.
			if(lvHeaders.SelectedItems.Count>0&&lvHeaders.SelectedItems[0].SubItems[6].Text.ToLower()=="true")
			{
				string name=lvHeaders.SelectedItems[0].Text;
				int idx=lvHeaders.SelectedItems[0].Index;
				Point ptP=new Point(lvHeaders.Left, lvHeaders.Top);
				ptP=this.PointToScreen(ptP);
				// The palette dialog opens at the list's top-left corner in screen coordinates.
				ColorPaletteDialog cpd=new ColorPaletteDialog(ptP.X, ptP.Y);
				cpd.ShowDialog();
				if(cpd.DialogResult==DialogResult.OK)
				{
					foreach(PipeLine pl in alPipes)
						if(pl.Name==name)
						{
							pl.cText=cpd.Color;
							pbMap.Invalidate();
							// Reselects the row by its saved index so the following lookup of
							// SelectedItems[0] refers to the same header.
							lvHeaders.Items[idx].Selected=true;
							frmMain frmM=(frmMain)this.Owner;
							frmM.dsMain.Tables["Headers"].Rows.Find(lvHeaders.SelectedItems[0].Text)["ColourText"]=cpd.Color.ToArgb();
							frmM.UpdateMain();
							UpdateImage();
							break;
						}
				}
			}
		}

		private void menuItemPipe_Click(object sender, System.EventArgs e)
		{
			// Same flow as the text colour handler, but it also recolours the list row and stores
			// the Colour field.
			if(lvHeaders.SelectedItems.Count>0&&lvHeaders.SelectedItems[0].SubItems[6].Text.ToLower()=="true")
			{			
				string name=lvHeaders.SelectedItems[0].Text;
				int idx=lvHeaders.SelectedItems[0].Index;
				Point ptP=new Point(lvHeaders.Left, lvHeaders.Top);
				ptP=this.PointToScreen(ptP);
				ColorPaletteDialog cpd=new ColorPaletteDialog(ptP.X, ptP.Y);
				cpd.ShowDialog();
				if(cpd.DialogResult==DialogResult.OK)
				{
					foreach(PipeLine pl in alPipes)
						if(pl.Name==name)
						{
							pl.cl=cpd.Color;
							pbMap.Invalidate();
							lvHeaders.Items[idx].Selected=true;
							lvHeaders.Items[idx].ForeColor=cpd.Color;
							frmMain frmM=(frmMain)this.Owner;
							frmM.dsMain.Tables["Headers"].Rows.Find(lvHeaders.SelectedItems[0].Text)["Colour"]=cpd.Color.ToArgb();
							frmM.UpdateMain();
							UpdateImage();
							break;
						}
				}
			}
		}

		/// <summary>
		/// Shared by the list menu's Remove and the map menu's Remove Line; only the first pipeline
		/// with a matching name is removed.
		/// </summary>
		private void menuItemRevmoe_Click(object sender, System.EventArgs e)
		{
			if(lvHeaders.SelectedItems.Count>0)
			{
				for(int i=0; i<alPipes.Count;i++)
					if(((PipeLine)alPipes[i]).Name==lvHeaders.SelectedItems[0].Text)
					{
						((PipeLine)alPipes[i]).Kill();
						((PipeLine)alPipes[i]).Erase();
						alPipes.RemoveAt(i);
						break;
					}

				// OnPlan is cleared and the list row marked False even when no matching pipeline
				// was found.
				pbMap.Invalidate();
				frmMain frmM=(frmMain)this.Owner;
				frmM.dsMain.Tables["Headers"].Rows.Find(lvHeaders.SelectedItems[0].Text)["OnPlan"]=false;
				frmM.UpdateMain();
				UpdateImage();
				lvHeaders.SelectedItems[0].SubItems[6].Text="False";
				lvHeaders.SelectedItems[0].SubItems[6].ForeColor=Color.DarkRed;

				if(alPipes.Count<1)
					cbClear.Enabled=false;
			}
		}

		private void cbClear_Click(object sender, System.EventArgs e)
		{
			frmMain frmM=(frmMain)this.Owner;
			// Each pipeline's OnPlan field is cleared one by one, then the owner is updated and
			// the image re-rendered once.
			for(int i=0; i<alPipes.Count;i++)
			{
				((PipeLine)alPipes[i]).Kill();
				((PipeLine)alPipes[i]).Erase();
				frmM.dsMain.Tables["Headers"].Rows.Find(((PipeLine)alPipes[i]).Name)["OnPlan"]=false;
			}

			alPipes.Clear();
			frmM.UpdateMain();
			UpdateImage();
			pbMap.Invalidate();
			cbClear.Enabled=false;

			// Only the Plotted column is reset; each row's fore colour is left as it was.
			foreach(ListViewItem lvi in lvHeaders.Items)
			{
				lvi.SubItems[6].Text="False";
				lvi.SubItems[6].ForeColor=Color.DarkRed;
			}	
		}

		private void cbDelete_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("Deleting this image will also remove any tokens.\n\nAre sure this is what you wish to do?", "Delet Image?", MessageBoxButtons.YesNo)==DialogResult.Yes)
			{
				frmMain frmM=(frmMain)this.Owner;
				// Tokens are cleared first, while bmpOriginal still exists, so their OnPlan fields
				// are cleared and a clean copy is rendered.
				cbClear.PerformClick();
				// A blank bitmap the size of the panel replaces the displayed plan.
				pbMap.Image=new Bitmap(pnlPlan.Width, pnlPlan.Height);
				bmpOriginal.Dispose();
				bmpOriginal=null;
				bImage=false;
				// Both stored images, the base plan (true) and the rendered copy (false), are
				// cleared with null.
				DataManager.UpdateProjectPlan(frmM.ActivePrj,null,true);
				DataManager.UpdateProjectPlan(frmM.ActivePrj,null,false);
				cbDelete.Enabled=false;
				cbClear.Enabled=false;
				cbExport.Enabled=false;
			}
		}

		private void cbOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void lvHeaders_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Highlights only the pipeline matching the selected row and clears the highlight on
			// the rest.
			if(lvHeaders.SelectedItems.Count>0)
			{
				foreach(PipeLine pl in alPipes)
					if(pl.Name==lvHeaders.SelectedItems[0].Text)
						pl.bHighLight=true;
					else
						pl.bHighLight=false;
			}
			// Repaints even with no selection so any highlight change shows.
			pbMap.Invalidate();
		}

		private void pbMap_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void pl_Clicked(object sender)
		{		
			// Selecting the matching row also fires lvHeaders_SelectedIndexChanged, which updates
			// highlights for all pipelines.
			foreach(ListViewItem lvi in lvHeaders.Items)
				if(lvi.Text==((PipeLine)sender).Name)
				{
					lvi.Selected=true;
					((PipeLine)sender).bHighLight=true;
					break;
				}
		}

		private void mnuItemAdd_Click(object sender, System.EventArgs e)
		{
			if(lvHeaders.SelectedItems.Count>0)
			{
				// Adds a node at the position saved by pl_RClicked from the last right-click.
				foreach(PipeLine pl in alPipes)
					if(pl.Name==lvHeaders.SelectedItems[0].Text)
						pl.AddNode(lastNodePos);
			}
		}

		private void mnuItemRemove_Click(object sender, System.EventArgs e)
		{
			if(lvHeaders.SelectedItems.Count>0)
			{
				foreach(PipeLine pl in alPipes)
					if(pl.Name==lvHeaders.SelectedItems[0].Text)
						pl.RemoveNode(lastNodePos);
			}
		}

		/// <summary>
		/// pnt is in screen coordinates and is converted to picture box space to place the menu.
		/// </summary>
		private void pl_RClicked(object sender, Point pnt, int pos)
		{
			foreach(ListViewItem lvi in lvHeaders.Items)
				if(lvi.Text==((PipeLine)sender).Name)
				{
					lvi.Selected=true;
					((PipeLine)sender).bHighLight=true;
					break;
				}	
			// Item 1 is Remove Node; it is disabled when pos is below 1.
			if(pos<1)
				this.menuCon.MenuItems[1].Enabled=false;
			else
				this.menuCon.MenuItems[1].Enabled=true;
			lastNodePos=pos;
			menuCon.Show(this.pbMap, this.pbMap.PointToClient(pnt));
		}

		/// <summary>
		/// Used for storing the Last Right-Clicked node position
		/// </summary>
		private int lastNodePos=0;
		
		private void mnuItemView_Click(object sender, System.EventArgs e)
		{
			if(lvHeaders.SelectedItems.Count>0)
			{
				// The row text is parsed as an integer header number, so non-numeric text makes
				// Convert.ToInt32 throw.
				frmObservationView frmObs=new frmObservationView((frmMain)this.Owner,Convert.ToInt32(lvHeaders.SelectedItems[0].Text));
				frmObs.ShowDialog();
			}
		}

		private void lvHeaders_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click reuses the list menu's View action.
			this.mnuItemView.PerformClick();
		}

	}
}
