/*
 * Shows one header's observations, read-only. On load it selects the parent's Observations rows
 * whose HeaderIndex equals the index passed in, sorted by Posistion and then ObservationIndex. For
 * each row that is not deleted it fills one list row with number, position, code, generated text
 * and severity, using the code definitions in the parent's DsObs. Finished only closes the form.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Lorvolia
{
	/// <summary>
	/// Summary description for frmObservationView.
	/// </summary>
	/// 
	public class FrmObservationView : Form
	{
		private ColumnHeader _code;
		private Button _cbFinished;
		private ColumnHeader _grade;
		/// <summary>
		/// Header index used as the HeaderIndex filter when the list is filled; it is fixed at
		/// construction.
		/// </summary>
		private readonly int _index;
		private ListView _lvObservations;
		private ColumnHeader _no;
		private ColumnHeader _observation;
		private ColumnHeader _position;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private readonly System.ComponentModel.Container _components = null;
		/// <summary>
		/// Parent form whose DsMain supplies the observation rows and whose DsObs supplies the
		/// Codes table used for the text and the default severity.
		/// </summary>
		private readonly FrmMain _cParent;

		public FrmObservationView(FrmMain cParent, int index)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_cParent = cParent;
			_index = index;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_components != null)
				{
					_components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._lvObservations = new System.Windows.Forms.ListView();
			this._no = new System.Windows.Forms.ColumnHeader();
			this._position = new System.Windows.Forms.ColumnHeader();
			this._code = new System.Windows.Forms.ColumnHeader();
			this._observation = new System.Windows.Forms.ColumnHeader();
			this._grade = new System.Windows.Forms.ColumnHeader();
			this._cbFinished = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvObservations
			// 
			this._lvObservations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._no,
            this._position,
            this._code,
            this._observation,
            this._grade});
			this._lvObservations.FullRowSelect = true;
			this._lvObservations.GridLines = true;
			this._lvObservations.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._lvObservations.HideSelection = false;
			this._lvObservations.Location = new System.Drawing.Point(0, 0);
			this._lvObservations.MultiSelect = false;
			this._lvObservations.Name = "_lvObservations";
			this._lvObservations.Size = new System.Drawing.Size(712, 232);
			this._lvObservations.TabIndex = 2;
			this._lvObservations.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this._no.Text = "No";
			this._no.Width = 52;
			// 
			// columnHeader2
			// 
			this._position.Text = "Position";
			this._position.Width = 67;
			// 
			// columnHeader3
			// 
			this._code.Text = "Code";
			this._code.Width = 47;
			// 
			// columnHeader4
			// 
			this._observation.Text = "Observation";
			this._observation.Width = 481;
			// 
			// columnHeader5
			// 
			this._grade.Text = "Severity";
			this._grade.Width = 46;
			// 
			// cbFinished
			// 
			this._cbFinished.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbFinished.Location = new System.Drawing.Point(624, 248);
			this._cbFinished.Name = "_cbFinished";
			this._cbFinished.TabIndex = 3;
			this._cbFinished.Text = "&Finished";
			this._cbFinished.Click += new System.EventHandler(this.cbFinished_Click);
			// 
			// frmObservationView
			// 
			this.AcceptButton = this._cbFinished;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(712, 278);
			this.Controls.Add(this._cbFinished);
			this.Controls.Add(this._lvObservations);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "FrmObservationView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Observation Viewer";
			this.Load += new System.EventHandler(this.frmObservationView_Load);
			this.ResumeLayout(false);

		}

		private void cbFinished_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void frmObservationView_Load(object sender, EventArgs e)
		{
			try
			{
				// The index is joined into the filter text, so index 7 gives "HeaderIndex = 7".
				// The sort string orders by Posistion ascending, with ties broken by
				// ObservationIndex.
				foreach (DataRow dr in _cParent.DsMain.Tables["Observations"].Select("HeaderIndex = " +
					_index, "Posistion ASC,ObservationIndex"))
				{
					// Rows marked Deleted stay in the table until changes are accepted, so they
					// are skipped here.
					if (dr.RowState != DataRowState.Deleted)
					{
						// Per-subitem styling is turned off so that the missing-code notice below
						// can be drawn in red.
						var lvItem = new ListViewItem(dr["ObservationIndex"].ToString()) {UseItemStyleForSubItems = false};
						lvItem.SubItems.Add(dr["Posistion"].ToString());
						lvItem.SubItems.Add(dr["Code"].ToString());
						// Find looks the code up by primary key and passes null when the Codes
						// table has no such code.
						string observation = ObservationCode.GenerateObservation(dr,
							_cParent.DsObs.Tables["Codes"].Rows.Find(dr["Code"].ToString()), true);
						if (observation != "")
						{
							lvItem.SubItems.Add(observation);
							// A stored ComputedGrade is shown if there is one; otherwise the
							// default Grade of the code definition is used.
							if (dr["ComputedGrade"] != System.DBNull.Value)
								lvItem.SubItems.Add(dr["ComputedGrade"].ToString());
							else
								lvItem.SubItems.Add(
									_cParent.DsObs.Tables["Codes"].Rows.Find(dr["Code"].ToString())["Grade"].ToString());
						}
						else
						{
							// An empty result gets a red notice in the Observation column and no
							// severity value.
							observation = "Code Does Not Exist! -- Add this code (observation editor) or double click to edit";
							lvItem.SubItems.Add(observation, System.Drawing.Color.Red, lvItem.BackColor, lvItem.Font);
						}
						_lvObservations.Items.Add(lvItem);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, such as a missing table or column, ends the fill and is reported;
				// rows added before it stay in the list.
				MessageBox.Show("It was not possible to process Observation information : " + ex.Message);
			}
		}
	}
}
