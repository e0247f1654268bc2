/*
 * A touch-oriented window that works alongside FrmMain. It hosts the video control and the section
 * and observation list views that the parent hands in, and passes most button presses back to the
 * parent. Four panels share one area, and every switch goes through ClearPanels, so the visible
 * panel decides what Delete and Edit act on. The Add methods re-invoke themselves on the UI
 * thread, so they can be called from other threads. A clone of the last shown capture is kept in
 * _lastCapture and saved to the new observation after Capture Observation. A user close only hides
 * the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using velteDor;
using Clifton.Core.ExtensionMethods;
using System.Threading;

namespace Lorvolia
{
	public partial class FrmTouch : Form
	{
		/// <summary>
		/// Owner form; project, section, observation, overlay and report actions are all delegated
		/// to it.
		/// </summary>
		private FrmMain _parent;
		private ListView _lvHeaders;
		private ListView _lvObservations;
		private TabControl _tabObservations;
		private LargeVideo _videoControl;
		private string _primaryText;
		private string _secondaryText;
		private bool _imageAlreadyCaptured;
		/// <summary>
		/// Clone made by SetObservationImage; it is kept apart from pbObs.Image, so disposing the
		/// picture in ClearObservationImage leaves it intact.
		/// </summary>
		private Bitmap _lastCapture;
		/// <summary>
		/// While true, ClearObservationImage returns at once; it is set only for the span of
		/// button8_Click so the captured picture survives the observation dialog.
		/// </summary>
		private bool _blockObsImageClear;

		/// <summary>
		/// Tab index recorded from the video control at Exit Touch; it reads 1 until the first
		/// exit.
		/// </summary>
		public int LastMediaTab { get { return _lastMediaTab; } }
		public LargeVideo MediaControl { get { return _videoControl; } }

		/// <summary>
		/// Both setters rebuild the status label as primary + " " + secondary, and a null part
		/// becomes empty text, e.g. "Project A" with null gives "Project A ".
		/// </summary>
		public string DisplayTextPrimary
		{
			get => _primaryText;
			set
			{
				_primaryText = value;
				lblStatus.Text = _primaryText + " " + _secondaryText;
			}
		}

		public string DisplayTextSecondary
		{
			get => _secondaryText;
			set
			{
				_secondaryText = value;
				lblStatus.Text = _primaryText + " " + _secondaryText;
			}
		}

		public string DisplayCaptureText
		{
			get => lblCaptureInfo.Text;
			set
			{
				lblCaptureInfo.Text = value;
			}
		}

		int _lastMediaTab = 1;

		/// <summary>
		/// When the parent reports IsZendefen, the form takes the parent's bounds as a borderless,
		/// non-topmost normal window and the parent is minimised; otherwise the designer's
		/// maximised, topmost settings stay.
		/// </summary>
		public FrmTouch(FrmMain parent)
		{
			InitializeComponent();
			_parent = parent;

			if (_parent.IsZendefen)
			{
				this.TopMost = false;
				this.Left = _parent.Left;
				this.Top = _parent.Top; 
				this.Height = _parent.Height; 
				this.Width = _parent.Width;
				this.WindowState = FormWindowState.Normal;
				this.FormBorderStyle = FormBorderStyle.None;
				this.BringToTop();
				_parent.WindowState = FormWindowState.Minimized;
			}
		}

		/// <summary>
		/// A minimised window is restored first, then TopMost is set and put back to its earlier
		/// value, which raises the window without changing its lasting topmost setting.
		/// </summary>
		public void BringToTop()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new Action(this.BringToTop));
				return;
			}

			if (this.WindowState == FormWindowState.Minimized)
			{
				this.WindowState = FormWindowState.Normal;
			}

			//set the window to TopMost and then unset it, to bring to front.
			var top = this.TopMost;
			this.TopMost = true;
			this.TopMost = top;
		}

		/// <summary>
		/// Each call adds one more FinishSurvey subscription, so adding the same control twice
		/// would call the parent's CompleteSurvey twice per event.
		/// </summary>
		public void AddVideoSurface(LargeVideo video)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => { this.AddVideoSurface(video); }));
				return;
			}

			this._videoControl = video;
			pnlVideo.Controls.Add(this._videoControl);
			this._videoControl.Dock = DockStyle.Fill;
			this._videoControl.MaximumSize = new Size(5000, 2600);

			this._videoControl.FinishSurvey += _videoControl_FinishSurvey;

			BringToTop();
		}

		private void _videoControl_FinishSurvey(string param1)
		{
			CompleteSurvey();
		}

		/// <summary>
		/// Sets a 12-point font in the list's current family on the list, its items and its
		/// subitems. The item loop sits inside the column loop, so with zero columns only the
		/// list's own font changes.
		/// </summary>
		public void AddObservations(ListView lvObservations)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => { this.AddObservations(lvObservations); }));
				return;
			}

			this._lvObservations = lvObservations;
			pnlObservations.Controls.Add(this._lvObservations);
			this._lvObservations.Dock = DockStyle.Fill;
			this._lvObservations.Activation = ItemActivation.OneClick;
			this._lvObservations.Font = new Font(this._lvObservations.Font.Name, 12, FontStyle.Regular, GraphicsUnit.Point);
			foreach (ColumnHeader ch in this._lvObservations.Columns)
			{
				ch.ListView.Font = new Font(this._lvObservations.Font.Name, 12, FontStyle.Regular, GraphicsUnit.Point);
				foreach (ListViewItem item in ch.ListView.Items)
				{
					item.Font = new Font(this._lvObservations.Font.Name, 12, FontStyle.Regular, GraphicsUnit.Point);
					foreach (ListViewItem.ListViewSubItem subitem in item.SubItems)
					{
						subitem.Font = new Font(this._lvObservations.Font.Name, 12, FontStyle.Regular, GraphicsUnit.Point);
					}
				}
			}
			AutoResizeColumns(_lvObservations);
		}

		/// <summary>
		/// Columns are first fitted to content, then widened to the header text plus 10 pixels. For
		/// example, a header measuring 60 gives 70: content width 50 becomes 70, content width 90
		/// stays 90. A column titled "No" is set to width 0.
		/// </summary>
		public static void AutoResizeColumns(ListView lv)
		{
			lv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
			var cols = lv.Columns;		
			for (int i = 0; i < cols.Count; i++)
			{
				if (cols[i].Text == "No")
				{
					cols[i].Width = 0; // hide column.
				}
				else
				{
					int colWidth = TextRenderer.MeasureText(cols[i].Text, lv.Font).Width + 10; // add little padding
					if (colWidth > cols[i].Width)
					{
						cols[i].Width = colWidth; // resize the colomn if header width longer than previous width.
					}
				}
			}
		}

		/// <summary>
		/// Same as AddObservations for the section list, except item activation is left as the list
		/// already had it.
		/// </summary>
		public void AddHeaders(ListView lvHeaders)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(() => { this.AddHeaders(lvHeaders); }));
				return;
			}

			this._lvHeaders = lvHeaders;
			pnlHeaders.Controls.Add(this._lvHeaders);
			this._lvHeaders.Dock = DockStyle.Fill;
			this._lvHeaders.Font = new Font(this._lvHeaders.Font.Name, 12, FontStyle.Regular, GraphicsUnit.Point);
			foreach (ColumnHeader ch in this._lvHeaders.Columns)
			{
				ch.ListView.Font = new Font(this._lvHeaders.Font.Name, 12, FontStyle.Regular, GraphicsUnit.Point);
				foreach (ListViewItem item in ch.ListView.Items)
				{
					item.Font = new Font(this._lvHeaders.Font.Name, 12, FontStyle.Regular, GraphicsUnit.Point);
					foreach (ListViewItem.ListViewSubItem subitem in item.SubItems)
					{
						subitem.Font = new Font(this._lvHeaders.Font.Name, 12, FontStyle.Regular, GraphicsUnit.Point);
					}
				}
			}
			AutoResizeColumns(_lvHeaders);
		}

		public void AddImageCapture(GroupBox grpImg)
		{
		}

		/// <summary>
		/// The parent's task is not awaited, so BringToTop runs before the new-project flow
		/// completes.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			_parent.NewProjectAsync(false).ConfigureAwait(false);
			BringToTop();
		}

		/// <summary>
		/// Handler for the New Section button (butNewHeader).
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			_parent.NewHeader(-1);
			this.BringToTop();
		}

		/// <summary>
		/// Edit takes New Section's colour, signalling that Edit and Delete now act on sections;
		/// columns are re-fitted on each show.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			this.ClearPanels();
			AutoResizeColumns(_lvHeaders);
			pnlHeaders.Show();
			butDelete.Enabled = true;
			butEdit.Enabled = true;
			butEdit.BackColor = butNewHeader.BackColor;
			BringToTop();
		}

		private void button4_Click(object sender, EventArgs e)
		{
			this.ClearPanels();
			pnlObservations.Show();
			butDelete.Enabled = true;
			butEdit.Enabled = true;
			butEdit.BackColor = butNewObservation.BackColor;
			BringToTop();
		}

		/// <summary>
		/// Delete and Edit stay disabled, as ClearPanels left them.
		/// </summary>
		private void button7_Click(object sender, EventArgs e)
		{
			this.ClearPanels();
			pnlVideo.Show();
		}

		private async void button6_Click(object sender, EventArgs e)
		{
			await _parent.OpenProjectAsync();
			BringToTop();
		}

		private void button5_Click(object sender, EventArgs e)
		{
			_parent.FullPdfReport();
			BringToTop();
		}

		/// <summary>
		/// Panels are shifted 140 pixels for the entry dialog, and image clearing is blocked until
		/// NewObEx returns. Then any _lastCapture is saved with the current media position at the
		/// parent's LastNewObserationIndex, and the panels return to full size.
		/// </summary>
		private async void button8_Click(object sender, EventArgs e)
		{
			ResizeForObservationInput();
			_parent.CaptureImage();
			_blockObsImageClear = true;
			ShowVideoPanel();
			toolTip1.IsBalloon = true;

			await _parent.NewObEx(null, -1, true, this.Left, this.Top);
			if (_lastCapture != null)
			{
				_parent.SaveImageToObservation(_lastCapture, -1, _videoControl.GetMediaPosition(), _parent.LastNewObserationIndex);
			}
			ResizeForObservationInputClosed();
			ShowVideoPanel();
			_blockObsImageClear = false;
			BringToTop();
		}

		/// <summary>
		/// Delete starts disabled until a list or image panel is shown.
		/// </summary>
		private void FrmTouch_Load(object sender, EventArgs e)
		{
			this.butDelete.Enabled = false;
		}

		/// <summary>
		/// Shows the image without touching _lastCapture.
		/// </summary>
		public void DisplayObservationImage(Image obsBmp)
		{
			this.ClearPanels();
			pbObs.Image = obsBmp;
			pbObs.SizeMode = PictureBoxSizeMode.Zoom;			
			pnlObsImage.Show();
		}

		/// <summary>
		/// DoEvents lets the picture paint. If the image panel was hidden, it is shown for one
		/// second on the UI thread before the video returns; if it was already visible, it stays.
		/// </summary>
		public void SetObservationImage(Image obsBmp)
		{
			pbObs.Image = obsBmp;
            _lastCapture = (Bitmap)obsBmp.Clone();
			pbObs.SizeMode = PictureBoxSizeMode.Zoom;
			Application.DoEvents();

			if (!pnlObsImage.Visible)
			{
				ShowImagePanel();
				Application.DoEvents();
				Thread.Sleep(1000);
				ShowVideoPanel();
			}
		}

		/// <summary>
		/// Replaces only the picture: no clone and no panel change.
		/// </summary>
		public void SetObservationImageSilent(Image obsBmp)
		{
			pbObs.Image = obsBmp;
			pbObs.SizeMode = PictureBoxSizeMode.Zoom;
		}

		/// <summary>
		/// Does nothing during a capture or when no picture is set; otherwise the picture is
		/// disposed and Delete disabled.
		/// </summary>
		public void ClearObservationImage()
		{
			if (_blockObsImageClear)
			{
				return;
			}

			if (pbObs.Image == null)
			{
				return;
			}

			pbObs.Image.Dispose();
			pbObs.Image = null;
			butDelete.Enabled = false;
		}

		/// <summary>
		/// Enables Delete, which then removes the image through the parent.
		/// </summary>
		public void ShowImagePanel()
		{
			this.ClearPanels();
			pnlObsImage.Show();
			this.butDelete.Enabled = true;
		}

		public void ShowVideoPanel()
		{
			this.ClearPanels();
			pnlVideo.Show();
		}

		public void DisplayObservations()
		{
			this.ClearPanels();
			pnlObservations.Show();
			butDelete.Enabled = true;
			butEdit.Enabled = true;
			this.butEdit.BackColor = butNewObservation.BackColor;
		}

		/// <summary>
		/// Leaves one visible panel at most; callers must re-enable Delete and Edit. Edit takes
		/// Exit Touch's colour as its neutral colour.
		/// </summary>
		private void ClearPanels()
		{
			pnlObservations.Hide();
			pnlHeaders.Hide();
			pnlObsImage.Hide();
			pnlVideo.Hide();
			butDelete.Enabled = false;
			butEdit.Enabled = false;
			this.butEdit.BackColor = butExitTouch.BackColor;
		}

		/// <summary>
		/// Unlike Capture Observation, this neither resizes panels nor saves an image.
		/// </summary>
		private async void butNewObservation_Click(object sender, EventArgs e)
		{
			await _parent.NewObEx(null, -1, true, this.Left, this.Top);
		}

		/// <summary>
		/// Checks panels in the order sections, observations, image; with only the video showing
		/// nothing happens. After any delete the parent is minimised.
		/// </summary>
		private void butDelete_Click(object sender, EventArgs e)
		{
			if (pnlHeaders.Visible)
			{
				_parent.DeleteHeader(false);
				_parent.WindowState = FormWindowState.Minimized;
			}
			else if (pnlObservations.Visible)
			{
				_parent.DeleteObservation();
				_parent.WindowState = FormWindowState.Minimized;
			}
			else if(pnlObsImage.Visible)
			{
				_parent.DeleteObsImage();
				_parent.WindowState = FormWindowState.Minimized;
			}
		}

		/// <summary>
		/// Each call shifts by another 140 pixels. The paired close method restores the bounds from
		/// the section panel rather than undoing the shift, e.g. left 189 and width 921 become 329
		/// and 781, then return to the section panel's values.
		/// </summary>
		public void ResizeForObservationInput()
		{
			this.pnlVideo.Width -= 140;
			this.pnlVideo.Left += 140;

			this.pnlObsImage.Width -= 140;
			this.pnlObsImage.Left += 140;
		}

		public void ResizeForObservationInputClosed()
		{
			this.pnlVideo.Left = this.pnlHeaders.Left;
			this.pnlVideo.Width = this.pnlHeaders.Width;

			this.pnlObsImage.Left = this.pnlHeaders.Left;
			this.pnlObsImage.Width = this.pnlHeaders.Width;
		}

		public void CompleteSurvey()
		{
			this._parent.CompleteSurvey();
		}

		private void butEditProject_Click(object sender, EventArgs e)
		{
			this._parent.ShowProjectManager();
		}

		private void button9_Click(object sender, EventArgs e)
		{
			this._parent.ShowContractorManager();
		}

		private void lblCaptureInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (pbObs.Image != null)
			{
				this.ShowImagePanel();
			}
		}

		/// <summary>
		/// Only the section and observation panels have an edit action.
		/// </summary>
		private void butEdit_Click(object sender, EventArgs e)
		{		
			if (pnlHeaders.Visible)
			{
				_parent.EditHeader();
			}
			else if (pnlObservations.Visible)
			{
				_parent.EditObservation();
			}
		}

		/// <summary>
		/// Refused while the video control is Active. Otherwise the tab is recorded, the control's
		/// three release methods run, and the form hides behind the raised parent, ready to be
		/// shown again.
		/// </summary>
		private void butExitTouch_Click(object sender, EventArgs e)
		{
			if (_videoControl.Active)
			{
				MessageBox.Show("You cannot close the touch interface until (playback/capture/save-discard) has been completed.");
				return;
			}

			_lastMediaTab = _videoControl.ActiveTab;
			_videoControl.CaptureRelease();
            _videoControl.VideoRelease();
			_videoControl.VlcRelease();

			_parent.BringToTop();
			this.Hide();
		}

		/// <summary>
		/// A user close becomes a hide, so the form and its hosted controls survive; other close
		/// reasons proceed.
		/// </summary>
		private void FrmTouch_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}

		/// <summary>
		/// Overlay and capture are stopped before the modal dialog and restarted after it. An
		/// exception in any step hides the dialog and skips the remaining restarts.
		/// </summary>
		private void cbOverlay_Click(object sender, EventArgs e)
		{
			if (_videoControl.Active)
			{
				MessageBox.Show("You cannot change overlay settings whilst recording.");
				return;
			}

			FrmVideoOverlay frmVideoOverlay = new FrmVideoOverlay(_parent.DataPath, _parent.IsZendefen);
		
			try
			{			
				_parent.StopOverlay();
				_videoControl.CaptureRelease();
				frmVideoOverlay.ShowDialog(this);
				_videoControl.RestartCapture();
				_videoControl.RefreshCapture();
				_parent.StartOverlay();
			}
			catch (Exception)
			{
				frmVideoOverlay.Hide();
			}
		}

        /// <summary>
        /// TopMost is dropped while the parent builds the report so other windows can rise above
        /// this form, then set to true whatever its earlier value.
        /// </summary>
        private void butReport_Click(object sender, EventArgs e)
        {
			TopMost = false;
			_parent.FullPdfReport();
			TopMost = true;
		}
    }
}
