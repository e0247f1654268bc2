/*
 * Shows a project's site plan image next to a list of header rows from the owner form's "Headers"
 * table, and lets the user drag a row onto the image to plot it as a PipeLine. Each plotted line
 * writes its start and end coordinates, colours and OnPlan flag back into that row, found by its
 * header number. After each change, UpdateImage draws every line onto a copy of the unscaled plan
 * and saves it through DataManager. Zoom buttons replace only the displayed image and then ask
 * every PipeLine to re-map itself to the new surface. Each time the form is activated, the list
 * and all lines are rebuilt from the table. Owner must be a FrmMain.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LorvoliaUtils;


namespace Lorvolia
{
	//
	// Site Plan Form Class
	//
	public class FrmSiteMap : System.Windows.Forms.Form
	{
		/// <summary>
		/// PipeLine objects for the headers currently plotted. Created in frmSiteMap_Load and
		/// rebuilt by frmSiteMap_Activated; names match list item text.
		/// </summary>
		private System.Collections.ArrayList _alPipes;
		/// <summary>
		/// True while a plan image is shown; zoom, drag-and-drop and export do nothing without it.
		/// </summary>
		private bool _bImage; 
		/// <summary>
		/// Plan as loaded at full size. Zooming never touches it; UpdateImage renders onto a copy
		/// of it.
		/// </summary>
		private System.Drawing.Bitmap _bmpOriginal;
		private System.Windows.Forms.Button _cbClear;
		private System.Windows.Forms.Button _cbDelete;
		private System.Windows.Forms.Button _cbExport;
		private System.Windows.Forms.Button _cbOk;
		private System.Windows.Forms.Button _cbOpen;
		private System.Windows.Forms.Button _cbZoomFit;
		private System.Windows.Forms.Button _cbZoomIn;
		private System.Windows.Forms.Button _cbZoomOut;
		private System.Windows.Forms.ColumnHeader _columnHeader1;
		private System.Windows.Forms.ColumnHeader _columnHeader2;
		private System.Windows.Forms.ColumnHeader _columnHeader3;
		private System.Windows.Forms.ColumnHeader _columnHeader4;
		private System.Windows.Forms.ColumnHeader _columnHeader5;
		private System.Windows.Forms.ColumnHeader _columnHeader6;
		private System.Windows.Forms.ColumnHeader _columnHeader7;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu _contextMenu1;
		private System.Windows.Forms.GroupBox _groupBox1;
		private System.Windows.Forms.Label _label2;
		/// <summary>
		/// Node position reported by the last right-click on a line, later used by the Add Node and
		/// Remove Node menu items.
		/// </summary>
		private int _lastNodePos;
		private System.Windows.Forms.ListView _lvHeaders;
		private System.Windows.Forms.ContextMenu _menuCon;
		private System.Windows.Forms.MenuItem _menuItemCool;
		private System.Windows.Forms.MenuItem _menuItemPipe;
		private System.Windows.Forms.MenuItem _menuItemRevmoe;
		private System.Windows.Forms.MenuItem _menuItemText;
		private System.Windows.Forms.MenuItem _mnuItemAdd;
		private System.Windows.Forms.MenuItem _mnuItemCOlour;
		private System.Windows.Forms.MenuItem _mnuItemPipeColour;
		private System.Windows.Forms.MenuItem _mnuItemRemove;
		private System.Windows.Forms.MenuItem _mnuItemTextColour;
		private System.Windows.Forms.MenuItem _mnuItemView;
		private System.Windows.Forms.MenuItem _mnuPipeRemove;
		private System.Windows.Forms.MenuItem _mnuView;
		/// <summary>
		/// Width of the picture box as last painted; Activated uses it to restore the previous zoom
		/// when the plan is reloaded.
		/// </summary>
		public int NLastWidth;
		private System.Windows.Forms.PictureBox _pbMap;
		private System.Windows.Forms.Panel _pnlControls;
		private System.Windows.Forms.Panel _pnlPlan;
		private System.Windows.Forms.ToolTip _toolTip1;

		/// <summary>
		/// GDI block copy, used by Grab to copy pixels from the form's device context into a
		/// bitmap.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern bool BitBlt(IntPtr hdcDest, //target device context
										int nXDest, //x target
										int nYDest, // y target
										int nWidth, //Width
										int nHeight, //Height
										IntPtr hdcSrc, //source device context
                                        int nXSrc, //source x
                                        int nYSrc, //source y
                                        int dwRop); //Raster Operation

		#region Constructor etc
		public FrmSiteMap()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Constructor etc

		#region Windows Form Designer generated code
		/// <summary>
		/// _pbMap uses AutoSize, so the picture box takes the size of whatever image is assigned
		/// and _pnlPlan (AutoScroll) scrolls it. SubItems index 6 of each list item is the
		/// "Plotted" column that other handlers read and write.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSiteMap));
			this._pnlControls = new System.Windows.Forms.Panel();
			this._lvHeaders = new System.Windows.Forms.ListView();
			this._columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this._contextMenu1 = new System.Windows.Forms.ContextMenu();
			this._menuItemCool = new System.Windows.Forms.MenuItem();
			this._menuItemText = new System.Windows.Forms.MenuItem();
			this._menuItemPipe = new System.Windows.Forms.MenuItem();
			this._menuItemRevmoe = new System.Windows.Forms.MenuItem();
			this._mnuItemView = new System.Windows.Forms.MenuItem();
			this._groupBox1 = new System.Windows.Forms.GroupBox();
			this._cbZoomFit = new System.Windows.Forms.Button();
			this._cbExport = new System.Windows.Forms.Button();
			this._cbZoomOut = new System.Windows.Forms.Button();
			this._cbZoomIn = new System.Windows.Forms.Button();
			this._label2 = new System.Windows.Forms.Label();
			this._cbDelete = new System.Windows.Forms.Button();
			this._cbOpen = new System.Windows.Forms.Button();
			this._cbClear = new System.Windows.Forms.Button();
			this._cbOk = new System.Windows.Forms.Button();
			this._pnlPlan = new System.Windows.Forms.Panel();
			this._pbMap = new System.Windows.Forms.PictureBox();
			this._toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._menuCon = new System.Windows.Forms.ContextMenu();
			this._mnuItemAdd = new System.Windows.Forms.MenuItem();
			this._mnuItemRemove = new System.Windows.Forms.MenuItem();
			this._mnuPipeRemove = new System.Windows.Forms.MenuItem();
			this._mnuItemCOlour = new System.Windows.Forms.MenuItem();
			this._mnuItemTextColour = new System.Windows.Forms.MenuItem();
			this._mnuItemPipeColour = new System.Windows.Forms.MenuItem();
			this._mnuView = new System.Windows.Forms.MenuItem();
			this._pnlControls.SuspendLayout();
			this._groupBox1.SuspendLayout();
			this._pnlPlan.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._pbMap)).BeginInit();
			this.SuspendLayout();
			// 
			// _pnlControls
			// 
			this._pnlControls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._pnlControls.BackColor = System.Drawing.SystemColors.ControlLight;
			this._pnlControls.Controls.AddRange(new System.Windows.Forms.Control[] {
                                        this._lvHeaders,
                                        this._groupBox1});
			this._pnlControls.Location = new System.Drawing.Point(8, 400);
			this._pnlControls.Name = "_pnlControls";
			this._pnlControls.Size = new System.Drawing.Size(776, 128);
			this._pnlControls.TabIndex = 0;
			// 
			// _lvHeaders
			// 
			this._lvHeaders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                        this._columnHeader1,
                                        this._columnHeader3,
                                        this._columnHeader2,
                                        this._columnHeader4,
                                        this._columnHeader6,
                                        this._columnHeader7,
                                        this._columnHeader5});
			this._lvHeaders.ContextMenu = this._contextMenu1;
			this._lvHeaders.FullRowSelect = true;
			this._lvHeaders.GridLines = true;
			this._lvHeaders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._lvHeaders.HideSelection = false;
			this._lvHeaders.Location = new System.Drawing.Point(8, 8);
			this._lvHeaders.MultiSelect = false;
			this._lvHeaders.Name = "_lvHeaders";
			this._lvHeaders.Size = new System.Drawing.Size(568, 112);
			this._lvHeaders.TabIndex = 1;
			this._lvHeaders.UseCompatibleStateImageBehavior = false;
			this._lvHeaders.View = System.Windows.Forms.View.Details;
			this._lvHeaders.SelectedIndexChanged += new System.EventHandler(this.lvHeaders_SelectedIndexChanged);
			this._lvHeaders.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView1_DragEnter);
			this._lvHeaders.DoubleClick += new System.EventHandler(this.lvHeaders_DoubleClick);
			this._lvHeaders.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseMove);
			// 
			// _columnHeader1
			// 
			this._columnHeader1.Text = "No";
			this._columnHeader1.Width = 34;
			// 
			// _columnHeader3
			// 
			this._columnHeader3.Text = "Start";
			this._columnHeader3.Width = 46;
			// 
			// _columnHeader2
			// 
			this._columnHeader2.Text = "Flow";
			// 
			// _columnHeader4
			// 
			this._columnHeader4.Text = "End";
			// 
			// _columnHeader6
			// 
			this._columnHeader6.Text = "Length";
			this._columnHeader6.Width = 54;
			// 
			// _columnHeader7
			// 
			this._columnHeader7.Text = "Road";
			this._columnHeader7.Width = 236;
			// 
			// _columnHeader5
			// 
			this._columnHeader5.Text = "Plotted";
			this._columnHeader5.Width = 69;
			// 
			// _contextMenu1
			// 
			this._contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                        this._menuItemCool,
                                        this._menuItemRevmoe,
                                        this._mnuItemView});
			// 
			// _menuItemCool
			// 
			this._menuItemCool.Index = 0;
			this._menuItemCool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                        this._menuItemText,
                                        this._menuItemPipe});
			this._menuItemCool.Text = "Colour";
			// 
			// _menuItemText
			// 
			this._menuItemText.Index = 0;
			this._menuItemText.Text = "Text";
			this._menuItemText.Click += new System.EventHandler(this.menuItemText_Click);
			// 
			// _menuItemPipe
			// 
			this._menuItemPipe.Index = 1;
			this._menuItemPipe.Text = "Pipe";
			this._menuItemPipe.Click += new System.EventHandler(this.menuItemPipe_Click);
			// 
			// _menuItemRevmoe
			// 
			this._menuItemRevmoe.Index = 1;
			this._menuItemRevmoe.Text = "Remove";
			this._menuItemRevmoe.Click += new System.EventHandler(this.menuItemRevmoe_Click);
			// 
			// _mnuItemView
			// 
			this._mnuItemView.Index = 2;
			this._mnuItemView.Text = "View";
			this._mnuItemView.Click += new System.EventHandler(this.mnuItemView_Click);
			// 
			// _groupBox1
			// 
			this._groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                        this._cbZoomFit,
                                        this._cbExport,
                                        this._cbZoomOut,
                                        this._cbZoomIn,
                                        this._label2,
                                        this._cbDelete,
                                        this._cbOpen,
                                        this._cbClear});
			this._groupBox1.Location = new System.Drawing.Point(584, 8);
			this._groupBox1.Name = "_groupBox1";
			this._groupBox1.Size = new System.Drawing.Size(184, 112);
			this._groupBox1.TabIndex = 2;
			this._groupBox1.TabStop = false;
			this._groupBox1.Text = "Image";
			// 
			// _cbZoomFit
			// 
			this._cbZoomFit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbZoomFit.Location = new System.Drawing.Point(136, 72);
			this._cbZoomFit.Name = "_cbZoomFit";
			this._cbZoomFit.Size = new System.Drawing.Size(32, 23);
			this._cbZoomFit.TabIndex = 6;
			this._cbZoomFit.Text = "Fit";
			this._cbZoomFit.Click += new System.EventHandler(this.cbZoomFit_Click);
			// 
			// _cbExport
			// 
			this._cbExport.Enabled = false;
			this._cbExport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbExport.Location = new System.Drawing.Point(96, 40);
			this._cbExport.Name = "_cbExport";
			this._cbExport.Size = new System.Drawing.Size(80, 23);
			this._cbExport.TabIndex = 3;
			this._cbExport.Text = "&Export";
			this._cbExport.Click += new System.EventHandler(this.cbExport_Click);
			// 
			// _cbZoomOut
			// 
			this._cbZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbZoomOut.Location = new System.Drawing.Point(96, 72);
			this._cbZoomOut.Name = "_cbZoomOut";
			this._cbZoomOut.Size = new System.Drawing.Size(32, 23);
			this._cbZoomOut.TabIndex = 5;
			this._cbZoomOut.Text = "-";
			this._cbZoomOut.Click += new System.EventHandler(this.cbZoomOut_Click);
			// 
			// _cbZoomIn
			// 
			this._cbZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbZoomIn.Location = new System.Drawing.Point(56, 72);
			this._cbZoomIn.Name = "_cbZoomIn";
			this._cbZoomIn.Size = new System.Drawing.Size(32, 23);
			this._cbZoomIn.TabIndex = 4;
			this._cbZoomIn.Text = "+";
			this._cbZoomIn.Click += new System.EventHandler(this.cbZoomIn_Click);
			// 
			// _label2
			// 
			this._label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label2.Location = new System.Drawing.Point(16, 80);
			this._label2.Name = "_label2";
			this._label2.Size = new System.Drawing.Size(40, 16);
			this._label2.TabIndex = 2;
			this._label2.Text = "Zoom";
			// 
			// _cbDelete
			// 
			this._cbDelete.Enabled = false;
			this._cbDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbDelete.Location = new System.Drawing.Point(96, 16);
			this._cbDelete.Name = "_cbDelete";
			this._cbDelete.Size = new System.Drawing.Size(80, 23);
			this._cbDelete.TabIndex = 1;
			this._cbDelete.Text = "&Delete";
			this._cbDelete.Click += new System.EventHandler(this.cbDelete_Click);
			// 
			// _cbOpen
			// 
			this._cbOpen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbOpen.Location = new System.Drawing.Point(8, 16);
			this._cbOpen.Name = "_cbOpen";
			this._cbOpen.Size = new System.Drawing.Size(80, 23);
			this._cbOpen.TabIndex = 0;
			this._cbOpen.Text = "O&pen";
			this._cbOpen.Click += new System.EventHandler(this.cbOpen_Click);
			// 
			// _cbClear
			// 
			this._cbClear.Enabled = false;
			this._cbClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbClear.Location = new System.Drawing.Point(8, 40);
			this._cbClear.Name = "_cbClear";
			this._cbClear.Size = new System.Drawing.Size(80, 23);
			this._cbClear.TabIndex = 2;
			this._cbClear.Text = "&Clear Tokens";
			this._cbClear.Click += new System.EventHandler(this.cbClear_Click);
			// 
			// _cbOk
			// 
			this._cbOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbOk.Location = new System.Drawing.Point(696, 536);
			this._cbOk.Name = "_cbOk";
			this._cbOk.Size = new System.Drawing.Size(75, 23);
			this._cbOk.TabIndex = 2;
			this._cbOk.Text = "&Ok";
			this._cbOk.Click += new System.EventHandler(this.cbOk_Click);
			// 
			// _pnlPlan
			// 
			this._pnlPlan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._pnlPlan.AutoScroll = true;
			this._pnlPlan.Controls.AddRange(new System.Windows.Forms.Control[] {
                                        this._pbMap});
			this._pnlPlan.Location = new System.Drawing.Point(8, 16);
			this._pnlPlan.Name = "_pnlPlan";
			this._pnlPlan.Size = new System.Drawing.Size(776, 376);
			this._pnlPlan.TabIndex = 3;
			// 
			// _pbMap
			// 
			this._pbMap.Location = new System.Drawing.Point(-12, -15);
			this._pbMap.Name = "_pbMap";
			this._pbMap.Size = new System.Drawing.Size(1600, 1375);
			this._pbMap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this._pbMap.TabIndex = 0;
			this._pbMap.TabStop = false;
			this._pbMap.DragDrop += new System.Windows.Forms.DragEventHandler(this.pbMap_DragDrop);
			this._pbMap.DragEnter += new System.Windows.Forms.DragEventHandler(this.pbMap_DragEnter);
			this._pbMap.Paint += new System.Windows.Forms.PaintEventHandler(this.pbMap_Paint);
			this._pbMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbMap_MouseDown);
			// 
			// _menuCon
			// 
			this._menuCon.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                        this._mnuItemAdd,
                                        this._mnuItemRemove,
                                        this._mnuPipeRemove,
                                        this._mnuItemCOlour,
                                        this._mnuView});
			// 
			// _mnuItemAdd
			// 
			this._mnuItemAdd.Index = 0;
			this._mnuItemAdd.Text = "Add Node";
			this._mnuItemAdd.Click += new System.EventHandler(this.mnuItemAdd_Click);
			// 
			// _mnuItemRemove
			// 
			this._mnuItemRemove.Index = 1;
			this._mnuItemRemove.Text = "Remove Node";
			this._mnuItemRemove.Click += new System.EventHandler(this.mnuItemRemove_Click);
			// 
			// _mnuPipeRemove
			// 
			this._mnuPipeRemove.Index = 2;
			this._mnuPipeRemove.Text = "Remove Line";
			this._mnuPipeRemove.Click += new System.EventHandler(this.menuItemRevmoe_Click);
			// 
			// _mnuItemCOlour
			// 
			this._mnuItemCOlour.Index = 3;
			this._mnuItemCOlour.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                        this._mnuItemTextColour,
                                        this._mnuItemPipeColour});
			this._mnuItemCOlour.Text = "Colour";
			// 
			// _mnuItemTextColour
			// 
			this._mnuItemTextColour.Index = 0;
			this._mnuItemTextColour.Text = "Text";
			this._mnuItemTextColour.Click += new System.EventHandler(this.menuItemText_Click);
			// 
			// _mnuItemPipeColour
			// 
			this._mnuItemPipeColour.Index = 1;
			this._mnuItemPipeColour.Text = "Pipe";
			this._mnuItemPipeColour.Click += new System.EventHandler(this.menuItemPipe_Click);
			// 
			// _mnuView
			// 
			this._mnuView.Index = 4;
			this._mnuView.Text = "View";
			this._mnuView.Click += new System.EventHandler(this.mnuItemView_Click);
			// 
			// FrmSiteMap
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                        this._pnlPlan,
                                        this._cbOk,
                                        this._pnlControls});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "FrmSiteMap";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Site Plan";
			this.Activated += new System.EventHandler(this.frmSiteMap_Activated);
			this.Load += new System.EventHandler(this.frmSiteMap_Load);
			this._pnlControls.ResumeLayout(false);
			this._groupBox1.ResumeLayout(false);
			this._pnlPlan.ResumeLayout(false);
			this._pnlPlan.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._pbMap)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion Windows Form Designer generated code

		#region General
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		private void frmSiteMap_Load(object sender, System.EventArgs e)
		{
		    // Wires things up initially.
			_pbMap.AllowDrop = true;
			// Keeps the picture box behind any other controls in the plan panel.
			_pbMap.SendToBack();
			// Must exist before Activated or any zoom handler walks the pipe list.
			_alPipes = new System.Collections.ArrayList();
		}
		#endregion General

		#region Toolbar Buttons
		/// <summary>
		/// Lets the user pick an image file. On any failure while loading or saving, it shows the
		/// error, disables the image buttons and falls back to the plan already stored for the
		/// project.
		/// </summary>
		private void cbOpen_Click(object sender, System.EventArgs e)
		{
			using (OpenFileDialog openFile = new OpenFileDialog())
			{
				openFile.Title = "Select Image File";
				openFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
				openFile.Filter = "Image Files (*.jpg; *.jpeg; *.gif; *.bmp; *.png)|*.jpg; *.jpeg; *.gif; *.bmp; *.png";
				openFile.RestoreDirectory = true;

				if (openFile.ShowDialog() == DialogResult.OK)
				{
					try
					{
						LoadAndProcessImage(openFile.FileName);
					}
					catch (Exception ex)
					{
						MessageBox.Show("There was a problem opening the image.\nDetails: " + ex.Message);
						DisableImageFeatures();     // Reset image-related features
						ReloadPreviousImage();      // Restore previous image if any
					}
				}
			}
		}
		/// <summary>
		/// Loads the file only if ImageUtil judges its in-memory size below 52428800 (50 × 1024 ×
		/// 1024); otherwise it only shows a message.
		/// </summary>
		private void LoadAndProcessImage(string filePath)
		{
			if (ImageUtil.ImageInMemorySizeIsSmallerThan(filePath, 52428800))
			{
				if (_bmpOriginal != null)
				{
					// The old plan is released before being replaced, so nothing else may still
					// use it.
					_bmpOriginal.Dispose();  // Dispose the previous image if it exists
				}

				using (Bitmap image = new Bitmap(filePath, false))
				{
					// Only the bitmap returned by CorrectExifOrientation is kept; the one read
					// from the file is disposed when the using block ends.
					_bmpOriginal = ImageUtil.CorrectExifOrientation(image);
				}

				_pbMap.Image = _bmpOriginal;
				// Set before EnableImageFeatures, because the Fit click it triggers does nothing
				// while _bImage is false.
				_bImage = true;

				EnableImageFeatures(); // Sets features dependent on loading image

				// The flag true stores the plain plan. A failed save throws, which cbOpen_Click
				// catches to reset and reload.
				if (!DataManager.UpdateProjectPlan(((FrmMain)Owner).ActivePrj, _bmpOriginal, true))
				{
					throw new InvalidOperationException("Failed to persist image to project database.");
				}
				// Writes the annotated copy (flag false) with any lines already plotted.
				UpdateImage();  // Update the project image with the original
			}
			else
			{
				MessageBox.Show("The selected image exceeds the allowed memory size limit. Please select a smaller image.");
			}
		}
		private void EnableImageFeatures()
		{
			_cbExport.Enabled = true;
			_cbDelete.Enabled = true;
			// Runs cbZoomFit_Click so a new image first appears scaled to the panel width.
			_cbZoomFit.PerformClick();
		}
		private void DisableImageFeatures()
		{
			_bImage = false;
			_cbExport.Enabled = false;
			_cbDelete.Enabled = false;
		}
		/// <summary>
		/// Reads errors are swallowed. If nothing comes back, the image buttons stay disabled and
		/// _bImage stays false.
		/// </summary>
		private void ReloadPreviousImage()
		{
			try
			{
				_bmpOriginal = DataManager.GetProjectPlan(((FrmMain)Owner).ActivePrj, true);
			}
			catch { }
			if (_bmpOriginal != null)
			{
				_pbMap.Image = _bmpOriginal;
				_bImage = true;
				EnableImageFeatures();
			}
		}
		private void cbZoomFit_Click(object sender, System.EventArgs e)
		{
			if (_bImage)
			{
				// Scales the currently displayed image to the panel width less 20, keeping
				// proportions. For example, a 776-wide panel gives a 756-pixel-wide image.
				_pbMap.Image = ImageResize.ConstrainProportions(_pbMap.Image, (_pnlPlan.Width - 20), ImageResize.Dimensions.Width);
				RedrawPipes();
			}
		}
		/// <summary>
		/// Called after every change of displayed image size so each line is repositioned on the
		/// rescaled surface.
		/// </summary>
		private void RedrawPipes()
		{
			foreach (PipeLine pl in _alPipes)
			{
				pl.ContextToSurface();
			}
		}
		private void cbZoomIn_Click(object sender, System.EventArgs e)
		{
			if (_bImage)
			{
				// Each click grows the displayed image by 10%, for example 756 to about 832 pixels
				// wide.
				_pbMap.Image = ImageResize.ScaleByPercent(_pbMap.Image, 110);
				RedrawPipes();
			}
		}
		private void cbZoomOut_Click(object sender, System.EventArgs e)
		{
			// Zooming out stops once the image is no wider than the panel. For example, with a 776
			// panel an 800-wide image shrinks to 720, and further clicks are ignored.
			if (_bImage && (_pbMap.Image.Width > _pnlPlan.Width))
			{
				_pbMap.Image = ImageResize.ScaleByPercent(_pbMap.Image, 90);
				RedrawPipes();
			}
			
		}
		#endregion Toolbar Buttons

		#region Activation / Drag
		//Major hit: occurs whenever the form is selected.
		private void frmSiteMap_Activated(object sender, System.EventArgs e)
		{
			// Runs on every activation. It discards all lines and list items and rebuilds them
			// from the Headers table, but it loads the plan from storage only when no plan is held
			// yet.
			FrmMain f = (FrmMain)Owner;
			_lvHeaders.Items.Clear();

			for (int r = 0; r < _alPipes.Count; r++)
			{
				((PipeLine)_alPipes[r]).Kill();
			}

			_alPipes.Clear();
			if (_bmpOriginal == null)
			{
				try
				{
					_bmpOriginal = DataManager.GetProjectPlan(f.ActivePrj, true);
				}
				catch { }

				if (_bmpOriginal != null)
				{
					_pbMap.Image = _bmpOriginal;
					_bImage = true;
					// A recorded width restores the earlier zoom; otherwise the image is fitted to
					// the panel.
					if (NLastWidth > 0)
					{
						_pbMap.Image = ImageResize.ConstrainProportions(_pbMap.Image, NLastWidth, ImageResize.Dimensions.Width);
					}
					else
					{
						_cbZoomFit.PerformClick();
					}
					_cbDelete.Enabled = true;
					_cbExport.Enabled = true;

				}
				else
				{
					_bImage = false;
					_cbDelete.Enabled = false;
					_cbExport.Enabled = false;

				}
			}

			foreach (System.Data.DataRow dr in f.DsMain.Tables["Headers"].Rows)
			{
				// Fields of a deleted DataRow cannot be read, so such rows are skipped.
				if (dr.RowState != DataRowState.Deleted)
				{
					ListViewItem lvi = new ListViewItem(dr["HeaderIndex"].ToString());
					// Lets the Plotted cell keep its own colour instead of the row's.
					lvi.UseItemStyleForSubItems = false;
					lvi.SubItems.Add(dr["StartRef"].ToString());
					// The Flow value "start" shows as "<<<" and "end" as ">>>"; any other value
					// leaves the cell blank.
					if (dr["Flow"].ToString() == "start")
					{
						lvi.SubItems.Add("<<<");
					}
					else if (dr["Flow"].ToString() == "end")
					{
						lvi.SubItems.Add(">>>");
					}
					else
					{
						lvi.SubItems.Add("");
					}
					lvi.SubItems.Add(dr["EndRef"].ToString());
					lvi.SubItems.Add(dr["Length"].ToString());
					lvi.SubItems.Add(dr["Road"].ToString());
                    
					try
					{
						// Colour is stored as an ARGB int. A null or wrong-typed value throws here
						// and the default text colour is kept.
						lvi.ForeColor = Color.FromArgb((int)dr["Colour"]);
					}
					catch { }
					// Stays false if OnPlan is unset or any stored coordinate or colour fails to
					// convert; the row is then listed as not plotted.
					bool bOnPlan = false;
					try
					{
                        // If the node has already been mapped onto the plan, then add it to the pipeline
                        // and change the active flag.                      
						if ((bool)dr["OnPlan"])
						{
							// Recreates the line from the coordinates saved by earlier drops and
							// updates.
							PipeLine pl = new PipeLine((double)dr["PlanStartX"], (double)dr["PlanStarty"],
                                (double)dr["PlanEndX"], (double)dr["PlanEndY"],
								Color.FromArgb((int)dr["Colour"]), _pbMap,
								dr["StartRef"].ToString(), dr["EndRef"].ToString(),
								dr["HeaderIndex"].ToString(), f.ActiveProject.StrLocation);
							try
							{
								pl.CText = Color.FromArgb((int)dr["ColourText"]);
							}
							catch
							{
								pl.CText = Color.Black;
							}
							// The same three handlers are wired here and in pbMap_DragDrop, so
							// restored and new lines behave alike.
							pl.Updated += new PipeLine.Update(pl_Updated);
							pl.Clicked += new PipeLine.Click(pl_Clicked);
							pl.RClicked += new PipeLine.RightClick(pl_RClicked);

							_alPipes.Add(pl);
							bOnPlan = true;
							_cbClear.Enabled = true;
						}
					}
					catch { }
					if (bOnPlan)
					{
						lvi.SubItems.Add("True",Color.DarkBlue, lvi.BackColor, lvi.Font);
					}
					else
					{
						lvi.SubItems.Add("False",Color.DarkRed, lvi.BackColor, lvi.Font);
					}
					_lvHeaders.Items.Add(lvi);
				}
			}
		}
		
		/// <summary>
		/// The list accepts only text drags, which is what listView1_MouseMove sends.
		/// </summary>
		private void listView1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.Text))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}
        
		
		/// <summary>
		/// Starts dragging the selected header number with the left button, but only when a plan is
		/// shown and no line with that name exists yet. This keeps at most one line per header.
		/// </summary>
		private void listView1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((_lvHeaders.SelectedItems.Count > 0) && (e.Button == System.Windows.Forms.MouseButtons.Left) && (_bImage))
			{
				bool bAdd = true;
				foreach (PipeLine pl in _alPipes)
				{
					if (pl.Name == _lvHeaders.SelectedItems[0].Text)
					{
						bAdd = false;
						break;
					}
				}
				if (bAdd)
				{
					_lvHeaders.DoDragDrop(_lvHeaders.SelectedItems[0].Text, DragDropEffects.Copy | DragDropEffects.Move);
				}
			}
		}
		
		
		private void pbMap_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.Text))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Plots the selected header at the drop point. The event's screen coordinates are
		/// converted to picture-box coordinates, and the new colour and coordinates are written to
		/// the row found by header number.
		/// </summary>
		private void pbMap_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if ((_lvHeaders.SelectedItems.Count > 0) && (_bImage))
			{
				FrmMain f = (FrmMain)Owner;
				string strH = e.Data.GetData(DataFormats.Text).ToString();

				_lvHeaders.SelectedItems[0].ForeColor = Color.DarkBlue;
				_lvHeaders.SelectedItems[0].SubItems[6].Text = "True";
				_lvHeaders.SelectedItems[0].SubItems[6].ForeColor = Color.DarkBlue;
                
				Point localClientPoint = _pbMap.PointToClient(new Point(e.X, e.Y));

				PipeLine pl = new PipeLine(localClientPoint.X, localClientPoint.Y, Color.DarkBlue, _pbMap,
					_lvHeaders.SelectedItems[0].SubItems[1].Text, _lvHeaders.SelectedItems[0].SubItems[3].Text,
					strH, f.ActiveProject.StrLocation);
				pl.Updated += new PipeLine.Update(pl_Updated);
				pl.Clicked += new PipeLine.Click(pl_Clicked);
				pl.RClicked += new PipeLine.RightClick(pl_RClicked);
				
				f.DsMain.Tables["Headers"].Rows.Find(_lvHeaders.SelectedItems[0].Text)["OnPlan"] = true;
				f.DsMain.Tables["Headers"].Rows.Find(_lvHeaders.SelectedItems[0].Text)["Colour"] = _lvHeaders.SelectedItems[0].ForeColor.ToArgb();
				_alPipes.Add(pl);
				double x = 0.0, y = 0.0;
				// Coordinates are read back from the PipeLine rather than taken from the drop
				// point, so the stored values are in whatever form PipeLine reports.
				pl.GetStartXy(ref x, ref y);
				f.DsMain.Tables["Headers"].Rows.Find(_lvHeaders.SelectedItems[0].Text)["PlanStartX"] = x;
				f.DsMain.Tables["Headers"].Rows.Find(_lvHeaders.SelectedItems[0].Text)["PlanStartY"] = y;
				pl.GetEndXy(ref x, ref y);
				f.DsMain.Tables["Headers"].Rows.Find(_lvHeaders.SelectedItems[0].Text)["PlanEndX"] = x;
				f.DsMain.Tables["Headers"].Rows.Find(_lvHeaders.SelectedItems[0].Text)["PlanEndY"] = y;
				f.UpdateMain(3, 1000);
				UpdateImage();
				_cbClear.Enabled = true;
			}
		}
		// Renders all lines onto a copy of the original plan and saves that copy to the project.
		private void UpdateImage()
		{
			FrmMain f = (FrmMain)Owner;
			if (_bmpOriginal == null)
				return;
	 		Bitmap tempBitmap = new Bitmap(_bmpOriginal, _bmpOriginal.Width, _bmpOriginal.Height);

			Graphics graphics = Graphics.FromImage(tempBitmap);

			foreach(PipeLine pl in _alPipes)
			{
				pl.RenderOnGraphics(graphics, tempBitmap.Size);
			}
			DataManager.UpdateProjectPlan(f.ActivePrj, tempBitmap, false);
			tempBitmap.Dispose();
			GC.Collect();
		}
		#endregion Activation / Drag

		#region Printing
		/// <summary>
		/// Copies a block of the form's client area, starting at its top-left corner and sized like
		/// the displayed image, into a new bitmap that the caller owns.
		/// </summary>
		private Image Grab()
		{
			Graphics formGraphics;
			formGraphics = this.CreateGraphics();
			Bitmap printscreen = new Bitmap(_pbMap.Image.Width, _pbMap.Image.Height, formGraphics);
			Graphics templateGraphics = Graphics.FromImage(printscreen);
			IntPtr dc1 = formGraphics.GetHdc();
			IntPtr dc2 = templateGraphics.GetHdc();

			// Both device contexts are released right after the copy; neither Graphics can be
			// drawn on while its HDC is held.
			BitBlt(dc2, 0, 0, _pbMap.Image.Width, _pbMap.Image.Height, dc1, 0, 0, (int)CopyPixelOperation.SourceCopy);

			formGraphics.ReleaseHdc(dc1);
			templateGraphics.ReleaseHdc(dc2);

			return printscreen;
		}

		/// <summary>
		/// Saves the stored plan as a BMP file, preferring the annotated copy. The chosen folder is
		/// remembered under the "image" key for the next export.
		/// </summary>
		private void cbExport_Click(object sender, System.EventArgs e)
		{
			// Export the updated image.        
			FrmMain f = (FrmMain)Owner;
			if ((_pbMap != null) && (_bImage))
			{
				SaveFileDialog saveFile = new SaveFileDialog();
				try
				{
					saveFile.DefaultExt = "*.bmp";
					saveFile.Filter = "Bmp Image File |*.bmp";
					saveFile.InitialDirectory = SaveLocation.SaveFolder("image");
					saveFile.FileName = "exported.bmp";
					saveFile.RestoreDirectory = true;
					if (saveFile.ShowDialog(this) == DialogResult.OK)
					{
						// The annotated copy is preferred. The plain plan is saved only when no
						// annotated copy exists and a plan is loaded. The plan files hold
						// compressed image bytes, so they are read back and saved as a bitmap.
						if (File.Exists(f.ActiveProject.StrLocation + "\\image\\updatedplan.bmp"))
						{
							DataManager.GetProjectPlan(f.ActiveProject, false).Save(saveFile.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
						}
						else if (_bmpOriginal != null)
						{
							DataManager.GetProjectPlan(f.ActiveProject, true).Save(saveFile.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
						}
						SaveLocation.UpdateSavePath("image", saveFile.FileName);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}
		#endregion Printing

		#region Image Painting
		/// <summary>
		/// Asks a control to paint itself, including its non-client area and children, into a
		/// Graphics by sending WM_PRINT with that Graphics' device context.
		/// </summary>
		public class ControlPainter
		{
			[DllImport("USER32.DLL")]
			private static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, int lParam);
			private const int WmPrint = 0x0317;
			private const int PrfClient = 0x00000004;
			private const int PrfChildren = 0x00000010;
			private const int PrfNonClient = 0x00000002;
			private const int CombinedPrintflags = PrfNonClient | PrfClient | PrfChildren;
			
			public static void PaintControl(Graphics graphics, Control control)
			{
				IntPtr target = control.Handle;
				// The HDC is held only for the duration of the message and released before the
				// Graphics is used again.
				IntPtr dc = graphics.GetHdc();
				SendMessage(target, WmPrint, dc, CombinedPrintflags);
				graphics.ReleaseHdc(dc);
			}
		}

		private void pbMap_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				// Since the picture box auto-sizes, this records the displayed image width after
				// each zoom.
				NLastWidth = _pbMap.Width;
			}
			catch { }
		}
		#endregion Image Painting

		//A new point is now on the line we can adjust so update everything
		private void pl_Updated(object me, double startx, double starty, double endx, double endy)
		{
			// Raised by a PipeLine when its points change. It copies the new ends into the row
			// named after the line and then re-renders the saved copy.
			string str = ((PipeLine)me).Name;
			FrmMain f = (FrmMain)Owner;
			f.DsMain.Tables["Headers"].Rows.Find(str)["PlanStartX"] = startx;
			f.DsMain.Tables["Headers"].Rows.Find(str)["PlanStartY"] = starty;
			f.DsMain.Tables["Headers"].Rows.Find(str)["PlanEndX"] = endx;
			f.DsMain.Tables["Headers"].Rows.Find(str)["PlanEndY"] = endy;
			UpdateImage();  //Always do this whenever anything changes.
		}
		#region Pipe,Text Left Buttons
		// Change the colour of the text markers and line depending on what the left button selects 
		// as a result of a right click on the mouse.
		private void menuItemText_Click(object sender, System.EventArgs e)
		{
			// Applies only to rows whose Plotted cell reads "true", that is, rows with a line on
			// the plan.
			if ((_lvHeaders.SelectedItems.Count > 0) && (_lvHeaders.SelectedItems[0].SubItems[6].Text.ToLower() == "true"))
			{
				string str = _lvHeaders.SelectedItems[0].Text;
				int nIndex = _lvHeaders.SelectedItems[0].Index;
				// The palette opens at the list's top-left corner, in screen coordinates.
				Point pnt = new Point(_lvHeaders.Left, _lvHeaders.Top);
				pnt = this.PointToScreen(pnt);
				ColorPaletteDialog colPD = new ColorPaletteDialog(pnt.X, pnt.Y);
				colPD.ShowDialog();
				if (colPD.DialogResult == DialogResult.OK)
				{
					foreach (PipeLine pl in _alPipes)
					{
						if (pl.Name == str)
						{
							pl.CText = colPD.Color;
							_pbMap.Invalidate();
							// Reselects the row so that SelectedItems[0] on the next lines refers
							// to it.
							_lvHeaders.Items[nIndex].Selected = true;
							FrmMain f = (FrmMain)Owner;
							f.DsMain.Tables["Headers"].Rows.Find(_lvHeaders.SelectedItems[0].Text)["ColourText"] = colPD.Color.ToArgb();
							f.UpdateMain(3, 1000);
							UpdateImage();
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Changes the line colour and also the list row's text colour, both stored in the same
		/// Colour column that drag-and-drop writes.
		/// </summary>
		private void menuItemPipe_Click(object sender, System.EventArgs e)
		{
			if ((_lvHeaders.SelectedItems.Count > 0) && (_lvHeaders.SelectedItems[0].SubItems[6].Text.ToLower() == "true"))
			{
				string str = _lvHeaders.SelectedItems[0].Text;
				int nIndex = _lvHeaders.SelectedItems[0].Index;
				Point pnt= new Point(_lvHeaders.Left, _lvHeaders.Top);
				pnt = this.PointToScreen(pnt);
				ColorPaletteDialog colPD = new ColorPaletteDialog(pnt.X, pnt.Y);
				colPD.ShowDialog();
				if (colPD.DialogResult == DialogResult.OK)
				{
					foreach (PipeLine pl in _alPipes)
					{
						if (pl.Name == str)
						{
							pl.Cl = colPD.Color;
							_pbMap.Invalidate();
							_lvHeaders.Items[nIndex].Selected = true;
							_lvHeaders.Items[nIndex].ForeColor = colPD.Color;
							FrmMain f = (FrmMain)Owner;
							f.DsMain.Tables["Headers"].Rows.Find(_lvHeaders.SelectedItems[0].Text)["Colour"] = colPD.Color.ToArgb();
							f.UpdateMain(3, 1000);
							UpdateImage();
							break;
						}
					}
				}
			}
		}
		#endregion Pipe,Text Left Buttons

		#region Removes
		/// <summary>
		/// Shared by the list menu's Remove and the plan menu's Remove Line. It drops the first
		/// line with the selected name and marks the row OnPlan false, even if no line matched.
		/// </summary>
		private void menuItemRevmoe_Click(object sender, System.EventArgs e)
		{
			if (_lvHeaders.SelectedItems.Count > 0)
			{
				for (int u = 0; u < _alPipes.Count; u++)
				{
					if (((PipeLine)_alPipes[u]).Name == _lvHeaders.SelectedItems[0].Text)
					{
						((PipeLine)_alPipes[u]).Kill();
						((PipeLine)_alPipes[u]).Erase();
						_alPipes.RemoveAt(u);
						break;
					}
				}
				_pbMap.Invalidate();
				FrmMain f = (FrmMain)Owner;
				f.DsMain.Tables["Headers"].Rows.Find(_lvHeaders.SelectedItems[0].Text)["OnPlan"] = false;
				f.UpdateMain(3, 1000);
				UpdateImage();
				_lvHeaders.SelectedItems[0].SubItems[6].Text = "False";
				_lvHeaders.SelectedItems[0].SubItems[6].ForeColor = Color.DarkRed;
				// Clear Tokens is only useful while at least one line exists.
				if (_alPipes.Count < 1)
				{
					_cbClear.Enabled = false;
				}
			}			
		}
		/// <summary>
		/// Removes every line, sets OnPlan false for each one's row, saves once and marks every
		/// list row as not plotted.
		/// </summary>
		private void cbClear_Click(object sender, System.EventArgs e)
		{
			FrmMain f = (FrmMain)Owner;
			for (int i = 0; i < _alPipes.Count; i++)
			{
				((PipeLine)_alPipes[i]).Kill();
				((PipeLine)_alPipes[i]).Erase();
				f.DsMain.Tables["Headers"].Rows.Find(((PipeLine)_alPipes[i]).Name)["OnPlan"] = false;
			}
			_alPipes.Clear();
			f.UpdateMain(3, 1000);
			UpdateImage();
			_pbMap.Invalidate();
			_cbClear.Enabled = false;
			foreach (ListViewItem row in _lvHeaders.Items)
			{
				row.SubItems[6].Text = "False";
				row.SubItems[6].ForeColor = Color.DarkRed;
			}
		}

		//Delete entire image file.
		private void cbDelete_Click(object sender, System.EventArgs e)
		{
			// After confirmation it clears all lines, shows a blank bitmap the size of the panel
			// and removes both stored plans, plain and annotated.
			if(MessageBox.Show("Deleting this image will also remove any tokens.\n\nAre sure this is what you wish to do?","Delet Image?",MessageBoxButtons.YesNo) == DialogResult.Yes) 
			{
				FrmMain f = (FrmMain)Owner;
				_cbClear.PerformClick();
				_pbMap.Image = new Bitmap(_pnlPlan.Width, _pnlPlan.Height);
				_bmpOriginal.Dispose();
				_bmpOriginal = null;
				_bImage = false;
				DataManager.UpdateProjectPlan(f.ActivePrj, null, true);   //Data duplicated so remove from both
				DataManager.UpdateProjectPlan(f.ActivePrj, null, false);
				_cbDelete.Enabled = false;
				_cbClear.Enabled = false;
				_cbExport.Enabled = false;
			}
		}
		#endregion Removes

		
		// End the modal dialog
		private void cbOk_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		// If a node is selected, it's highlighted.
		private void lvHeaders_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the line named by the selected row is highlighted. With nothing selected,
			// highlights are left as they were and the plan is just repainted.
			if (_lvHeaders.SelectedItems.Count > 0)
			{
				foreach (PipeLine pl in _alPipes)
				{
					if (pl.Name == _lvHeaders.SelectedItems[0].Text)
					{
						pl.BHighLight = true;
					}
					else
					{
						pl.BHighLight = false;
					}
				}
			}

			_pbMap.Invalidate();
        }
        
        private void pbMap_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

		// If we click on a token, then highlight that node.
		private void pl_Clicked(object sender)
		{
			foreach(ListViewItem v in _lvHeaders.Items)
			{
				if (v.Text == ((PipeLine)sender).Name)
				{
					v.Selected = true;
					((PipeLine)sender).BHighLight = true;
					break;
				}
			}
		}

		/// <summary>
		/// Inserts a node into the selected line at the position recorded by the last right-click.
		/// </summary>
		private void mnuItemAdd_Click(object sender, System.EventArgs e)
		{
			if (_lvHeaders.SelectedItems.Count > 0)
			{
				foreach(PipeLine pl in _alPipes)
				{
					if (pl.Name == _lvHeaders.SelectedItems[0].Text)
					{
						pl.AddNode(_lastNodePos);
					}
				}
			}
		}

		private void mnuItemRemove_Click(object sender, System.EventArgs e)
		{
			if (_lvHeaders.SelectedItems.Count > 0)
			{
				foreach(PipeLine pl in _alPipes)
				{
					if (pl.Name == _lvHeaders.SelectedItems[0].Text)
					{
						pl.RemoveNode(_lastNodePos);
					}
				}
			}
		}

		// A node has received a right-click, so bring up the context menu.
		private void pl_RClicked(object sender, System.Drawing.Point pnt, int pos)
		{
			foreach(ListViewItem v in _lvHeaders.Items)
			{
				if (v.Text == ((PipeLine)sender).Name)
				{
					v.Selected = true;
					((PipeLine)sender).BHighLight = true;
					break;
				}
            }

			if (pos < 1)
			{
				_menuCon.MenuItems[1].Enabled = false;
			}
			else
			{
				_menuCon.MenuItems[1].Enabled = true;
			}
			_lastNodePos = pos;
			_menuCon.Show(_pbMap, _pbMap.PointToClient(pnt));
		}

		/// <summary>
		/// Opens the observation view for the selected header. Its list text is converted with
		/// Convert.ToInt32, which throws if the text is not a whole number.
		/// </summary>
		private void mnuItemView_Click(object sender, System.EventArgs e)
		{
			if (_lvHeaders.SelectedItems.Count > 0)
			{
				FrmObservationView frm = new FrmObservationView((FrmMain)Owner, Convert.ToInt32(_lvHeaders.SelectedItems[0].Text));
				frm.ShowDialog();
			}
		}

		/// <summary>
		/// Double-clicking a row does the same as the View menu item.
		/// </summary>
		private void lvHeaders_DoubleClick(object sender, System.EventArgs e)
		{
			_mnuItemView.PerformClick();
		}
	}
}
