/*
 * A settings dialog for video overlays. On Load it copies the application settings and any saved
 * logo file into its controls. On Done it writes every control back into the settings, saves the
 * logo as PNG and persists the settings. Three context menus insert {Field} tokens into the
 * overlay, clapper-board and observation text boxes, all through headerFieldsClick. The
 * overlay-fields menu also records which text box opened it in menuSource, and headerFieldsClick
 * falls back to that when a nested item's menu reports no TextBox source.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using LorvoliaUtils;

namespace Lorvolia
{
	public partial class FrmVideoOverlay : Form
	{
		/// <summary>
		/// Folder that holds overlay-logo.png, read on Load and written by Done.
		/// </summary>
		string _dataPath;
		/// <summary>
		/// Set only when contextMenuOverlayFields opens, so it names the top or bottom row text box
		/// last right-clicked.
		/// </summary>
		Control menuSource;

		public FrmVideoOverlay(string dataPath, bool IsZendefen)
		{
			InitializeComponent();
			_dataPath = dataPath;
			// When this flag is true, the logo checkbox and panel are disabled, so the user cannot
			// change the logo here.
			if(IsZendefen)
			{
				cBoxIncludeLogo.Enabled = false;
				pnlLogo.Enabled = false;
			}
		}

		private void _cbBrowse_Click(object sender, System.EventArgs e)
		{
			using(OpenFileDialog fd = new OpenFileDialog())
			{
				fd.Title = "Select Image File";
				fd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
				fd.Filter = "Image Files (*.bmp;*.jpg;*.jpeg;*.gif;*.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
				fd.RestoreDirectory = true;
				if(fd.ShowDialog() == DialogResult.OK)
				{
					try
					{
						using(Bitmap bmp = new Bitmap(fd.FileName))
						{

							Bitmap resizedBitmap = ImageUtil.ProcessImage(fd.FileName);

							// Keeps the image only if ImageUtil reports it under 50 * 1024 * 1024
							// = 52,428,800 bytes in memory; otherwise the previous logo stays
							// shown.
							if (ImageUtil.ImageInMemorySizeIsSmallerThan(resizedBitmap, 50 * 1024 * 1024))  
							{
								_pbLogo.Image = resizedBitmap;
							}
							else
							{
								MessageBox.Show("The processed image exceeds the allowed memory size limit.");
							}
						}
					}
					catch (Exception ex)
					{
						// Any failure to read or process the file is reported and leaves the
						// current logo unchanged.
						MessageBox.Show("An error occurred while trying to open the image:\n" + ex.Message);
					}
				}
			}
		}

		void headerFieldsClick(object sender, EventArgs e)
		{
			// Walks up from the clicked item to its ContextMenuStrip. An item's Owner gives its
			// menu, and a submenu's OwnerItem gives the item it hangs from, so an item under
			// Headers climbs Headers menu → Headers item → contextMenuOverlayFields.
			object parent = sender;
			while(parent.GetType() != typeof(ContextMenuStrip))
			{
				if(parent.GetType() == typeof(ToolStripDropDownMenu))
				{
					parent = ((ToolStripDropDownMenu)parent).OwnerItem;
				}
				else
				{
					parent = ((ToolStripItem)parent).Owner;
				}
			}

			TextBox tb = ((ContextMenuStrip)parent).SourceControl as TextBox;

			// Falls back to the text box captured in contextMenuOverlayFields_Opening when the
			// strip has no TextBox source.
			if(tb==null)
			{
				tb = (TextBox)menuSource;
			}

			int selStart = tb.SelectionStart;
			tb.Text = tb.Text.Insert(tb.SelectionStart, "{" + ((ToolStripItem)sender).Text +"}");
			// Adds the token length to the saved start so the caret ends past the token: caret at
			// 4 with Date inserts six-character {Date} and lands at 10.
			tb.SelectionStart = selStart+tb.SelectionStart + ("{" + ((ToolStripItem)sender).Text +"}").Length;
			tb.SelectionLength = 0;
		}

		private void FrmVideoOverlay_Load(object sender, EventArgs e)
		{
			cBoxEnableVideoOverlay.Checked = Properties.Settings.Default.voEnabled;
			cBoxIncludeLogo.Checked = Properties.Settings.Default.voIncludeLogo;


			cbClapperBoardOne.Checked = Properties.Settings.Default.voClapperOneEnabled;
			cbClapperBoardTwo.Checked = Properties.Settings.Default.voClapperTwoEnabled;
			cbOverlayObservations.Checked = Properties.Settings.Default.voObservationsOnSave;

			if(File.Exists(Path.Combine(_dataPath, "overlay-logo.png")))
			{
				// Copies the file into memory and clones it into a new Bitmap, so the image
				// outlives the stream and the file is not held open.
				using(MemoryStream ms = new MemoryStream(File.ReadAllBytes(Path.Combine(_dataPath, "overlay-logo.png"))))
				{
					using(System.Drawing.Image img = System.Drawing.Image.FromStream(ms))
					{
						_pbLogo.Image = new Bitmap(img);
					}
				}
			}

			tbObservations.Text = Properties.Settings.Default.voObservationsText;
			tbClapperOne.Text = Properties.Settings.Default.voClapperOneText;
			tbClapperTwo.Text = Properties.Settings.Default.voClapperTwoText;
			numLogoAlpha.Value = Properties.Settings.Default.voLogoAlpha;
			numClapperOneDuration.Value = Properties.Settings.Default.voClapperOneDisplaySeconds;
			numClapperTwoDuration.Value = Properties.Settings.Default.voClapperTwoDisplaySeconds;
			numObservationsDuration.Value = Properties.Settings.Default.voObservationsDisplaySeconds;

			cBoxTopRowOverlayEnabled.Checked = Properties.Settings.Default.voTopOverlayEnabled;
			cBoxBottomRowOverlayEnabled.Checked = Properties.Settings.Default.voBottomOverlayEnabled;
			tbBottomRowOverlay.Text = Properties.Settings.Default.voBottomOverlayText;
			tbTopRowOverlay.Text = Properties.Settings.Default.voTopOverlayText;

			// Setting Checked above raises CheckedChanged only if the value changes, so the tab
			// enable state is set here explicitly.
			tabCrtlOverlay.Enabled = cBoxEnableVideoOverlay.Checked;
		}

		private void butOK_Click(object sender, EventArgs e)
		{
			Properties.Settings.Default.voEnabled = cBoxEnableVideoOverlay.Checked;
			Properties.Settings.Default.voIncludeLogo = cBoxIncludeLogo.Checked;

			Properties.Settings.Default.voClapperOneEnabled = cbClapperBoardOne.Checked;
			Properties.Settings.Default.voClapperTwoEnabled = cbClapperBoardTwo.Checked;
			Properties.Settings.Default.voObservationsOnSave = cbOverlayObservations.Checked;

			if(_pbLogo.Image!=null)
			{
				try
				{
					using(Bitmap bmp = new Bitmap(_pbLogo.Image))
					{
						// The saved logo is scaled with ImageUtil.CalculateResizeToFit against a
						// 400×400 box before writing.
						Size resizeToSize = ImageUtil.CalculateResizeToFit(bmp.Size, new Size(400, 400));
						using(Bitmap bitmapResize = new Bitmap(bmp, resizeToSize))
						{
							bitmapResize.Save(Path.Combine(_dataPath, "overlay-logo.png"), ImageFormat.Png);
						}
					}
				}
				catch(Exception)
				{
					// A failed logo save is reported, but the remaining settings are still stored
					// and saved below.
					MessageBox.Show("It was not possible to save the image.");
				}
			}

			Properties.Settings.Default.voObservationsText = tbObservations.Text;
			Properties.Settings.Default.voClapperOneText = tbClapperOne.Text;
			Properties.Settings.Default.voClapperTwoText = tbClapperTwo.Text;
			// The casts keep the NumericUpDown limits: 0–255 for logo opacity, 0–10 seconds for
			// the durations.
			Properties.Settings.Default.voLogoAlpha = (int)numLogoAlpha.Value;
			Properties.Settings.Default.voClapperOneDisplaySeconds = (int)numClapperOneDuration.Value;
			Properties.Settings.Default.voClapperTwoDisplaySeconds = (int)numClapperTwoDuration.Value;
			Properties.Settings.Default.voObservationsDisplaySeconds = (int)numObservationsDuration.Value;

			Properties.Settings.Default.voTopOverlayEnabled = cBoxTopRowOverlayEnabled.Checked;
			Properties.Settings.Default.voBottomOverlayEnabled = cBoxBottomRowOverlayEnabled.Checked;
			Properties.Settings.Default.voBottomOverlayText = tbBottomRowOverlay.Text;
			Properties.Settings.Default.voTopOverlayText = tbTopRowOverlay.Text;

			Properties.Settings.Default.Save();
			this.Close();
		}

		private void cBoxEnableVideoOverlay_CheckedChanged(object sender, EventArgs e)
		{
			tabCrtlOverlay.Enabled = cBoxEnableVideoOverlay.Checked;
		}

		private void contextMenuOverlayFields_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//https://stackoverflow.com/questions/13431885/get-contextmenustrip-handle-on-the-open-event
			menuSource = ((ContextMenuStrip)sender).SourceControl;
		}
	}
}
