/*
 * Shows, read-only, the observations that belong to one header, taken from the parent form's main
 * data set. The constructor stores the parent and the header index, and the Load handler then
 * reads the matching rows in position order. It builds each row's text and grade from the matching
 * entry in the parent's code table. Rows whose text comes back empty are shown in red as unknown
 * codes. The Finished button, which is also the accept button, closes the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Lorvolia
{
	/// <summary>
	/// Summary description for frmObservationView.
	/// </summary>
	public class frmObservationView : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView lvObservations;
		private System.Windows.Forms.ColumnHeader No;
		private System.Windows.Forms.ColumnHeader Position;
		private System.Windows.Forms.ColumnHeader Code;
		private System.Windows.Forms.ColumnHeader Observation;
		private System.Windows.Forms.ColumnHeader Grade;
		private System.Windows.Forms.Button cbFinished;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Parent form whose dsMain and dsObs data sets supply the rows and code definitions read
		/// in the Load handler.
		/// </summary>
		frmMain cParent;
		/// <summary>
		/// Header index used as the filter value, e.g. 3 gives the filter "HeaderIndex = 3".
		/// </summary>
		int index=0;

		public frmObservationView(frmMain cParent,int index)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.cParent=cParent;
			this.index=index;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvObservations = new System.Windows.Forms.ListView();
			this.No = new System.Windows.Forms.ColumnHeader();
			this.Position = new System.Windows.Forms.ColumnHeader();
			this.Code = new System.Windows.Forms.ColumnHeader();
			this.Observation = new System.Windows.Forms.ColumnHeader();
			this.Grade = new System.Windows.Forms.ColumnHeader();
			this.cbFinished = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvObservations
			// 
			this.lvObservations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.No,
																							  this.Position,
																							  this.Code,
																							  this.Observation,
																							  this.Grade});
			this.lvObservations.FullRowSelect = true;
			this.lvObservations.GridLines = true;
			this.lvObservations.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvObservations.HideSelection = false;
			this.lvObservations.Location = new System.Drawing.Point(0, 0);
			this.lvObservations.MultiSelect = false;
			this.lvObservations.Name = "lvObservations";
			this.lvObservations.Size = new System.Drawing.Size(712, 232);
			this.lvObservations.TabIndex = 2;
			this.lvObservations.View = System.Windows.Forms.View.Details;
			// 
			// No
			// 
			this.No.Text = "No";
			this.No.Width = 52;
			// 
			// Position
			// 
			this.Position.Text = "Position";
			this.Position.Width = 67;
			// 
			// Code
			// 
			this.Code.Text = "Code";
			this.Code.Width = 47;
			// 
			// Observation
			// 
			this.Observation.Text = "Observation";
			this.Observation.Width = 481;
			// 
			// Grade
			// 
			this.Grade.Text = "Grade";
			this.Grade.Width = 46;
			// 
			// cbFinished
			// 
			this.cbFinished.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbFinished.Location = new System.Drawing.Point(624, 248);
			this.cbFinished.Name = "cbFinished";
			this.cbFinished.TabIndex = 3;
			this.cbFinished.Text = "&Finished";
			this.cbFinished.Click += new System.EventHandler(this.cbFinished_Click);
			// 
			// frmObservationView
			// 
			this.AcceptButton = this.cbFinished;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(712, 278);
			this.Controls.Add(this.cbFinished);
			this.Controls.Add(this.lvObservations);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmObservationView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Observation Viewer";
			this.Load += new System.EventHandler(this.frmObservationView_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void cbFinished_Click(object sender, System.EventArgs e)
		{
			this.Close();		
		}

		private void frmObservationView_Load(object sender, System.EventArgs e)
		{
			#region Error Handler
			try
			{
				ListViewItem lvItems;
				string Data;
				
				// Sorts by the column named Posistion, then by ObservationIndex, so rows at the
				// same position keep their index order.
				foreach (DataRow dr in cParent.dsMain.Tables["Observations"].Select("HeaderIndex = " +index,
					"Posistion ASC,ObservationIndex"))
				{
					if (dr.RowState!=DataRowState.Deleted)
					{
						lvItems=new ListViewItem(dr["ObservationIndex"].ToString());
						// Needed so the red colour given to the text sub-item below shows instead
						// of the item's own style.
						lvItems.UseItemStyleForSubItems=false;
						lvItems.SubItems.Add(dr["Posistion"].ToString());
						lvItems.SubItems.Add(dr["Code"].ToString());
						// Finds the code by key in the code table and passes the found row to the
						// generator, together with the observation row.
						Data=Utils.GenerateObservation(dr,cParent.dsObs.Tables["Codes"].Rows.Find(dr["Code"].ToString()));
						// An empty result is treated as an unknown code.
						if (Data!="")
						{
							lvItems.SubItems.Add(Data);
							lvItems.SubItems.Add(cParent.dsObs.Tables["Codes"].Rows.Find(dr["Code"].ToString())["Grade"].ToString()); 
						}
						else
						{
							Data="Code Does Not Exist! -- Add this code (observation editor) or double click to edit";
							// The grade column stays empty for an unknown code.
							lvItems.SubItems.Add(Data,System.Drawing.Color.Red,lvItems.BackColor,lvItems.Font);
						}
						lvObservations.Items.Add(lvItems);
					}
				}
			}
			catch (Exception err)
			{
				// Rows added before the failure stay in the list.
				MessageBox.Show("It was not possible to process Observation information : "+err.Message);	
			}			
			#endregion
		}
	}
}
