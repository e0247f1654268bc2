/*
 * Manages a list of contractors in a modal dialog. On load the list comes from DataManager and is
 * bound to the list box, and each selection copies one Utils.Contractor into the detail fields.
 * Typing, and picking or deleting the logo or certificate image, write straight into that active
 * contractor. Add and Remove go to DataManager at once and then refresh the binding, while other
 * edits wait for Ok to run UpdateRecords. The dialog keeps at least one contractor: Ok refuses an
 * empty list and Remove refuses to delete the last one.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using LorvoliaUtils;

namespace Lorvolia
{
	/// <summary>
	/// Dialog over the contractor list in _alContractors. Edits go straight into the shown
	/// contractor and set its BDirty flag, and dirty records are written back only when Ok is
	/// pressed.
	/// </summary>
	public class FrmContractManager : Form
	{
		#region Members

		/// <summary>
		/// The contractor whose details are on screen. The text and image handlers write into it.
		/// </summary>
		private Utils.Contractor		_activeCnt;
		/// <summary>
		/// Holds the Utils.Contractor objects and, once bound, is the list box's DataSource, so
		/// each add or removal is followed by a Refresh of BindingContext[_alContractors] to update
		/// the list box.
		/// </summary>
		private ArrayList				_alContractors;
		/// <summary>
		/// While true, any_TextChanged ignores changes, so filling the fields from code does not
		/// mark a contractor dirty.
		/// </summary>
		private bool					_bDetailsLock;
		private Button					_cbAdd;
		private Button					_cbBrowse;
		private Button					_cbCancel;
		private Button					_cbLogoDelete;
		private Button					_cbOk;
		private Button					_cbRemove;
		private readonly Container		_components;
		private GroupBox				_groupBox1;
		private GroupBox				_groupBox2;
		private Label					_label1;
		private Label					_label10;
		private Label					_label11;
		private Label					_label12;
		private Label					_label13;
		private Label					_label14;
		private Label					_label5;
		private Label					_label6;
		private Label					_label7;
		private Label					_label8;
		private Label					_label9;
		private ListBox					_lbContractors;
		private PictureBox				_pbLogo;
		private TextBox					_tbCert;
		private TextBox					_tbContact;
		private TextBox					_tbEmail;
		private TextBox					_tbLocation;
		private TextBox					_tbName;
		private TextBox					_tbState;
		private TextBox					_tbSurveyor;
		private TextBox					_tbTelephone;
		private TextBox					_tbTown;
		private Label label1;
		private Button _cbDeleteCertificate;
		private Button _cbBrowseCertificate;
		private PictureBox _pBoxCertificate;

		/// <summary>
		/// True until the list box is bound to _alContractors. The first add binds the list, and
		/// later adds only refresh it.
		/// </summary>
		private bool					_bArrayRaw = true;
		private TextBox tbWeb;
		private Label label2;
		private TextBox _tbZip;

		#endregion

		#region Constructors

		public FrmContractManager()
		{
			InitializeComponent();

			// Starts empty; frmContractManager_Load passes this list by ref to
			// DataManager.GetContractorCount, which fills it.
			_alContractors = new ArrayList();
		}

		#endregion

		#region Methods

		#region Private

		/// <summary>
		/// Disposes _components only when disposing is true, then lets the base Form release its
		/// own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (_components != null)
				{
					_components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Every detail text box except _tbName is wired to any_TextChanged; _tbName is read-only
		/// because a name is only ever entered through Add. Enter triggers Ok through AcceptButton,
		/// and Cancel closes with DialogResult.Cancel without saving anything.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager( typeof( FrmContractManager ) );
			this._groupBox1 = new GroupBox();
			this._lbContractors = new ListBox();
			this._cbRemove = new Button();
			this._cbAdd = new Button();
			this._cbOk = new Button();
			this._cbCancel = new Button();
			this._groupBox2 = new GroupBox();
			this.label1 = new Label();
			this._cbDeleteCertificate = new Button();
			this._cbBrowseCertificate = new Button();
			this._pBoxCertificate = new PictureBox();
			this._tbCert = new TextBox();
			this._tbEmail = new TextBox();
			this._tbSurveyor = new TextBox();
			this._tbTelephone = new TextBox();
			this._tbZip = new TextBox();
			this._tbState = new TextBox();
			this._tbTown = new TextBox();
			this._tbLocation = new TextBox();
			this._tbContact = new TextBox();
			this._tbName = new TextBox();
			this._label14 = new Label();
			this._label13 = new Label();
			this._label12 = new Label();
			this._label11 = new Label();
			this._label10 = new Label();
			this._label9 = new Label();
			this._label8 = new Label();
			this._label7 = new Label();
			this._label6 = new Label();
			this._label5 = new Label();
			this._cbLogoDelete = new Button();
			this._cbBrowse = new Button();
			this._label1 = new Label();
			this._pbLogo = new PictureBox();
			this.tbWeb = new TextBox();
			this.label2 = new Label();
			this._groupBox1.SuspendLayout();
			this._groupBox2.SuspendLayout();
			( ( ISupportInitialize )this._pBoxCertificate ).BeginInit();
			( ( ISupportInitialize )this._pbLogo ).BeginInit();
			this.SuspendLayout();
			//
			// _groupBox1
			//
			this._groupBox1.Controls.Add( this._lbContractors );
			this._groupBox1.Controls.Add( this._cbRemove );
			this._groupBox1.Controls.Add( this._cbAdd );
			this._groupBox1.FlatStyle = FlatStyle.System;
			this._groupBox1.Location = new Point( 16, 8 );
			this._groupBox1.Name = "_groupBox1";
			this._groupBox1.Size = new Size( 200, 272 );
			this._groupBox1.TabIndex = 0;
			this._groupBox1.TabStop = false;
			this._groupBox1.Text = "Contractors by Name";
			//
			// _lbContractors
			//
			this._lbContractors.Location = new Point( 8, 16 );
			this._lbContractors.Name = "_lbContractors";
			this._lbContractors.Size = new Size( 184, 212 );
			this._lbContractors.TabIndex = 3;
			this._lbContractors.SelectedIndexChanged += new EventHandler( this.lbContractors_SelectedIndexChanged );
			//
			// _cbRemove
			//
			this._cbRemove.FlatStyle = FlatStyle.System;
			this._cbRemove.Location = new Point( 112, 232 );
			this._cbRemove.Name = "_cbRemove";
			this._cbRemove.Size = new Size( 75, 23 );
			this._cbRemove.TabIndex = 2;
			this._cbRemove.Text = "&Remove";
			this._cbRemove.Click += new EventHandler( this.cbRemove_Click );
			//
			// _cbAdd
			//
			this._cbAdd.FlatStyle = FlatStyle.System;
			this._cbAdd.Location = new Point( 16, 232 );
			this._cbAdd.Name = "_cbAdd";
			this._cbAdd.Size = new Size( 75, 23 );
			this._cbAdd.TabIndex = 1;
			this._cbAdd.Text = "&Add";
			this._cbAdd.Click += new EventHandler( this.cbAdd_Click );
			//
			// _cbOk
			//
			this._cbOk.FlatStyle = FlatStyle.System;
			this._cbOk.Location = new Point( 510, 422 );
			this._cbOk.Name = "_cbOk";
			this._cbOk.Size = new Size( 75, 23 );
			this._cbOk.TabIndex = 1;
			this._cbOk.Text = "&Ok";
			this._cbOk.Click += new EventHandler( this.cbOk_Click );
			//
			// _cbCancel
			//
			this._cbCancel.DialogResult = DialogResult.Cancel;
			this._cbCancel.FlatStyle = FlatStyle.System;
			this._cbCancel.Location = new Point( 598, 422 );
			this._cbCancel.Name = "_cbCancel";
			this._cbCancel.Size = new Size( 75, 23 );
			this._cbCancel.TabIndex = 2;
			this._cbCancel.Text = "&Cancel";
			//
			// _groupBox2
			//
			this._groupBox2.Controls.Add( this.tbWeb );
			this._groupBox2.Controls.Add( this.label2 );
			this._groupBox2.Controls.Add( this.label1 );
			this._groupBox2.Controls.Add( this._cbDeleteCertificate );
			this._groupBox2.Controls.Add( this._cbBrowseCertificate );
			this._groupBox2.Controls.Add( this._pBoxCertificate );
			this._groupBox2.Controls.Add( this._tbCert );
			this._groupBox2.Controls.Add( this._tbEmail );
			this._groupBox2.Controls.Add( this._tbSurveyor );
			this._groupBox2.Controls.Add( this._tbTelephone );
			this._groupBox2.Controls.Add( this._tbZip );
			this._groupBox2.Controls.Add( this._tbState );
			this._groupBox2.Controls.Add( this._tbTown );
			this._groupBox2.Controls.Add( this._tbLocation );
			this._groupBox2.Controls.Add( this._tbContact );
			this._groupBox2.Controls.Add( this._tbName );
			this._groupBox2.Controls.Add( this._label14 );
			this._groupBox2.Controls.Add( this._label13 );
			this._groupBox2.Controls.Add( this._label12 );
			this._groupBox2.Controls.Add( this._label11 );
			this._groupBox2.Controls.Add( this._label10 );
			this._groupBox2.Controls.Add( this._label9 );
			this._groupBox2.Controls.Add( this._label8 );
			this._groupBox2.Controls.Add( this._label7 );
			this._groupBox2.Controls.Add( this._label6 );
			this._groupBox2.Controls.Add( this._label5 );
			this._groupBox2.FlatStyle = FlatStyle.System;
			this._groupBox2.Location = new Point( 224, 8 );
			this._groupBox2.Name = "_groupBox2";
			this._groupBox2.Size = new Size( 451, 379 );
			this._groupBox2.TabIndex = 3;
			this._groupBox2.TabStop = false;
			this._groupBox2.Text = "Contractor Details";
			//
			// label1
			//
			this.label1.FlatStyle = FlatStyle.System;
			this.label1.Location = new Point( 147, 317 );
			this.label1.Name = "label1";
			this.label1.Size = new Size( 100, 23 );
			this.label1.TabIndex = 46;
			this.label1.Text = "Certificate Image";
			//
			// _cbDeleteCertificate
			//
			this._cbDeleteCertificate.FlatStyle = FlatStyle.System;
			this._cbDeleteCertificate.Location = new Point( 253, 349 );
			this._cbDeleteCertificate.Name = "_cbDeleteCertificate";
			this._cbDeleteCertificate.Size = new Size( 75, 23 );
			this._cbDeleteCertificate.TabIndex = 45;
			this._cbDeleteCertificate.Text = "&Delete";
			this._cbDeleteCertificate.Click += new EventHandler( this._cbDeleteCertificate_Click );
			//
			// _cbBrowseCertificate
			//
			this._cbBrowseCertificate.FlatStyle = FlatStyle.System;
			this._cbBrowseCertificate.Location = new Point( 253, 317 );
			this._cbBrowseCertificate.Name = "_cbBrowseCertificate";
			this._cbBrowseCertificate.Size = new Size( 75, 23 );
			this._cbBrowseCertificate.TabIndex = 44;
			this._cbBrowseCertificate.Text = "&Browse";
			this._cbBrowseCertificate.Click += new EventHandler( this._cbBrowseCertificate_Click );
			//
			// _pBoxCertificate
			//
			this._pBoxCertificate.Location = new Point( 334, 215 );
			this._pBoxCertificate.Name = "_pBoxCertificate";
			this._pBoxCertificate.Size = new Size( 117, 158 );
			this._pBoxCertificate.SizeMode = PictureBoxSizeMode.Zoom;
			this._pBoxCertificate.TabIndex = 43;
			this._pBoxCertificate.TabStop = false;
			//
			// _tbCert
			//
			this._tbCert.Location = new Point( 104, 267 );
			this._tbCert.MaxLength = 40;
			this._tbCert.Name = "_tbCert";
			this._tbCert.Size = new Size( 224, 20 );
			this._tbCert.TabIndex = 9;
			this._tbCert.TextChanged += new EventHandler( this.any_TextChanged );
			//
			// _tbEmail
			//
			this._tbEmail.Location = new Point( 104, 192 );
			this._tbEmail.MaxLength = 50;
			this._tbEmail.Name = "_tbEmail";
			this._tbEmail.Size = new Size( 224, 20 );
			this._tbEmail.TabIndex = 6;
			this._tbEmail.TextChanged += new EventHandler( this.any_TextChanged );
			//
			// _tbSurveyor
			//
			this._tbSurveyor.Location = new Point( 104, 241 );
			this._tbSurveyor.MaxLength = 50;
			this._tbSurveyor.Name = "_tbSurveyor";
			this._tbSurveyor.Size = new Size( 224, 20 );
			this._tbSurveyor.TabIndex = 8;
			this._tbSurveyor.TextChanged += new EventHandler( this.any_TextChanged );
			//
			// _tbTelephone
			//
			this._tbTelephone.Location = new Point( 104, 168 );
			this._tbTelephone.MaxLength = 50;
			this._tbTelephone.Name = "_tbTelephone";
			this._tbTelephone.Size = new Size( 224, 20 );
			this._tbTelephone.TabIndex = 5;
			this._tbTelephone.TextChanged += new EventHandler( this.any_TextChanged );
			//
			// _tbZip
			//
			this._tbZip.Location = new Point( 104, 144 );
			this._tbZip.MaxLength = 50;
			this._tbZip.Name = "_tbZip";
			this._tbZip.Size = new Size( 224, 20 );
			this._tbZip.TabIndex = 4;
			this._tbZip.TextChanged += new EventHandler( this.any_TextChanged );
			//
			// _tbState
			//
			this._tbState.Location = new Point( 104, 120 );
			this._tbState.MaxLength = 50;
			this._tbState.Name = "_tbState";
			this._tbState.Size = new Size( 224, 20 );
			this._tbState.TabIndex = 3;
			this._tbState.TextChanged += new EventHandler( this.any_TextChanged );
			//
			// _tbTown
			//
			this._tbTown.Location = new Point( 104, 96 );
			this._tbTown.MaxLength = 50;
			this._tbTown.Name = "_tbTown";
			this._tbTown.Size = new Size( 224, 20 );
			this._tbTown.TabIndex = 2;
			this._tbTown.TextChanged += new EventHandler( this.any_TextChanged );
			//
			// _tbLocation
			//
			this._tbLocation.Location = new Point( 104, 72 );
			this._tbLocation.MaxLength = 50;
			this._tbLocation.Name = "_tbLocation";
			this._tbLocation.Size = new Size( 224, 20 );
			this._tbLocation.TabIndex = 1;
			this._tbLocation.TextChanged += new EventHandler( this.any_TextChanged );
			//
			// _tbContact
			//
			this._tbContact.Location = new Point( 104, 48 );
			this._tbContact.MaxLength = 50;
			this._tbContact.Name = "_tbContact";
			this._tbContact.Size = new Size( 224, 20 );
			this._tbContact.TabIndex = 0;
			this._tbContact.TextChanged += new EventHandler( this.any_TextChanged );
			//
			// _tbName
			//
			this._tbName.Location = new Point( 104, 24 );
			this._tbName.MaxLength = 50;
			this._tbName.Name = "_tbName";
			this._tbName.ReadOnly = true;
			this._tbName.Size = new Size( 224, 20 );
			this._tbName.TabIndex = 2;
			this._tbName.TabStop = false;
			//
			// _label14
			//
			this._label14.FlatStyle = FlatStyle.System;
			this._label14.Location = new Point( 8, 144 );
			this._label14.Name = "_label14";
			this._label14.Size = new Size( 100, 23 );
			this._label14.TabIndex = 30;
			this._label14.Text = "Zip/Postcode";
			//
			// _label13
			//
			this._label13.FlatStyle = FlatStyle.System;
			this._label13.Location = new Point( 8, 72 );
			this._label13.Name = "_label13";
			this._label13.Size = new Size( 100, 23 );
			this._label13.TabIndex = 29;
			this._label13.Text = "Location";
			//
			// _label12
			//
			this._label12.FlatStyle = FlatStyle.System;
			this._label12.Location = new Point( 8, 263 );
			this._label12.Name = "_label12";
			this._label12.Size = new Size( 100, 28 );
			this._label12.TabIndex = 28;
			this._label12.Text = "Valid Certification Number";
			//
			// _label11
			//
			this._label11.FlatStyle = FlatStyle.System;
			this._label11.Location = new Point( 8, 241 );
			this._label11.Name = "_label11";
			this._label11.Size = new Size( 100, 23 );
			this._label11.TabIndex = 27;
			this._label11.Text = "Surveyor";
			this._label11.Click += new EventHandler( this.label11_Click );
			//
			// _label10
			//
			this._label10.FlatStyle = FlatStyle.System;
			this._label10.Location = new Point( 8, 120 );
			this._label10.Name = "_label10";
			this._label10.Size = new Size( 100, 23 );
			this._label10.TabIndex = 26;
			this._label10.Text = "State/Region";
			//
			// _label9
			//
			this._label9.FlatStyle = FlatStyle.System;
			this._label9.Location = new Point( 8, 168 );
			this._label9.Name = "_label9";
			this._label9.Size = new Size( 100, 23 );
			this._label9.TabIndex = 25;
			this._label9.Text = "Contact Number";
			//
			// _label8
			//
			this._label8.FlatStyle = FlatStyle.System;
			this._label8.Location = new Point( 8, 96 );
			this._label8.Name = "_label8";
			this._label8.Size = new Size( 100, 23 );
			this._label8.TabIndex = 24;
			this._label8.Text = "Town/City";
			//
			// _label7
			//
			this._label7.FlatStyle = FlatStyle.System;
			this._label7.Location = new Point( 8, 192 );
			this._label7.Name = "_label7";
			this._label7.Size = new Size( 100, 23 );
			this._label7.TabIndex = 23;
			this._label7.Text = "Email";
			//
			// _label6
			//
			this._label6.FlatStyle = FlatStyle.System;
			this._label6.Location = new Point( 8, 48 );
			this._label6.Name = "_label6";
			this._label6.Size = new Size( 100, 23 );
			this._label6.TabIndex = 22;
			this._label6.Text = "Contact";
			//
			// _label5
			//
			this._label5.FlatStyle = FlatStyle.System;
			this._label5.Location = new Point( 8, 24 );
			this._label5.Name = "_label5";
			this._label5.Size = new Size( 100, 23 );
			this._label5.TabIndex = 21;
			this._label5.Text = "Name";
			//
			// _cbLogoDelete
			//
			this._cbLogoDelete.FlatStyle = FlatStyle.System;
			this._cbLogoDelete.Location = new Point( 139, 364 );
			this._cbLogoDelete.Name = "_cbLogoDelete";
			this._cbLogoDelete.Size = new Size( 75, 23 );
			this._cbLogoDelete.TabIndex = 11;
			this._cbLogoDelete.Text = "&Delete";
			this._cbLogoDelete.Click += new EventHandler( this.cbLogoDelete_Click );
			//
			// _cbBrowse
			//
			this._cbBrowse.FlatStyle = FlatStyle.System;
			this._cbBrowse.Location = new Point( 43, 364 );
			this._cbBrowse.Name = "_cbBrowse";
			this._cbBrowse.Size = new Size( 75, 23 );
			this._cbBrowse.TabIndex = 10;
			this._cbBrowse.Text = "&Browse";
			this._cbBrowse.Click += new EventHandler( this.cbBrowse_Click );
			//
			// _label1
			//
			this._label1.FlatStyle = FlatStyle.System;
			this._label1.Location = new Point( 12, 366 );
			this._label1.Name = "_label1";
			this._label1.Size = new Size( 100, 23 );
			this._label1.TabIndex = 42;
			this._label1.Text = "Logo";
			//
			// _pbLogo
			//
			this._pbLogo.BackColor = SystemColors.Control;
			this._pbLogo.Location = new Point( 16, 286 );
			this._pbLogo.Name = "_pbLogo";
			this._pbLogo.Size = new Size( 198, 72 );
			this._pbLogo.SizeMode = PictureBoxSizeMode.Zoom;
			this._pbLogo.TabIndex = 4;
			this._pbLogo.TabStop = false;
			//
			// tbWeb
			//
			this.tbWeb.Location = new Point( 104, 215 );
			this.tbWeb.MaxLength = 50;
			this.tbWeb.Name = "tbWeb";
			this.tbWeb.Size = new Size( 224, 20 );
			this.tbWeb.TabIndex = 7;
			this.tbWeb.TextChanged += new EventHandler( this.any_TextChanged );
			//
			// label2
			//
			this.label2.FlatStyle = FlatStyle.System;
			this.label2.Location = new Point( 8, 215 );
			this.label2.Name = "label2";
			this.label2.Size = new Size( 100, 23 );
			this.label2.TabIndex = 48;
			this.label2.Text = "Web";
			//
			// FrmContractManager
			//
			this.AcceptButton = this._cbOk;
			this.AutoScaleBaseSize = new Size( 5, 13 );
			this.CancelButton = this._cbCancel;
			this.ClientSize = new Size( 680, 457 );
			this.Controls.Add( this._pbLogo );
			this.Controls.Add( this._groupBox2 );
			this.Controls.Add( this._cbCancel );
			this.Controls.Add( this._cbLogoDelete );
			this.Controls.Add( this._cbOk );
			this.Controls.Add( this._cbBrowse );
			this.Controls.Add( this._groupBox1 );
			this.Controls.Add( this._label1 );
			this.FormBorderStyle = FormBorderStyle.Fixed3D;
			this.HelpButton = true;
			this.Icon = ( Icon )resources.GetObject( "$this.Icon" );
			this.MaximizeBox = false;
			this.MaximumSize = new Size( 700, 500 );
			this.MinimumSize = new Size( 700, 500 );
			this.Name = "FrmContractManager";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Contractor Manager";
			this.TopMost = true;
			this.Load += new EventHandler( this.frmContractManager_Load );
			this._groupBox1.ResumeLayout( false );
			this._groupBox2.ResumeLayout( false );
			this._groupBox2.PerformLayout();
			( ( ISupportInitialize )this._pBoxCertificate ).EndInit();
			( ( ISupportInitialize )this._pbLogo ).EndInit();
			this.ResumeLayout( false );
		}

		#endregion

		/// <summary>
		/// Wired to _label11's Click event and has an empty body, so clicking that label has no
		/// effect.
		/// </summary>
		private void label11_Click( object sender, EventArgs e )
		{
		}

		#region Event Handlers

		private void frmContractManager_Load( object sender, EventArgs e )
		{
			// GetContractorCount fills _alContractors through the ref argument. With no
			// contractors, Cancel is disabled and the fields are cleared, and Ok refuses an empty
			// list.
			if ( DataManager.GetContractorCount( ref _alContractors ) < 1 )
			{
				_cbCancel.Enabled = false;
				ClearInput();
			}
			else
			{
				// Each contractor is shown by its strName member, with nIndex as the value;
				// binding selects the first item, and its details are then loaded by
				// lbContractors_SelectedIndexChanged.
				_lbContractors.DataSource = _alContractors;
				_lbContractors.DisplayMember = "strName";
				_lbContractors.ValueMember = "nIndex";

				// From now on cbAdd_Click only refreshes the CurrencyManager instead of binding
				// the list again.
				_bArrayRaw = false;
			}
		}

		private void cbOk_Click( object sender, EventArgs e )
		{
			// Check that we have at least one contractor added.
			if ( _lbContractors.Items.Count < 1 )
			{
				MessageBox.Show( "You must add at least one contractor before you continue." );
			}
			else
			{
				// Try to update any that are flagged dirty
				if ( !UpdateRecords() )
				{
					MessageBox.Show( "Some data was not persisted, no more information was provided." );
				}

				// Set even when some saves fail. Records that failed keep BDirty, so the next
				// UpdateRecords tries them again.
				DialogResult = DialogResult.OK;
				// The dialog is hidden, not disposed, so the caller can still read its state after
				// the result is set.
				Hide();
			}
		}

		private void cbAdd_Click( object sender, EventArgs e )
		{
			// The name prompt is placed at a point that Utils.AnchorPointFromControl works out
			// from the Add button.
			var pt = Utils.AnchorPointFromControl( _cbAdd );
			var frmGetValue = new FrmGetValue( "Please enter a contractor name", "New Contractor", pt.X, pt.Y );

			frmGetValue.ShowDialog();

			if ( frmGetValue.DialogResult == DialogResult.OK )
			{
				// The name is stored before anything is shown, and the store's return value
				// identifies the new record.
				var nIndex = DataManager.SetContractor( frmGetValue.StrVal );

				// SetContractor returns -1 when the contractor could not be stored. Any other
				// value becomes the item's nIndex.
				if ( nIndex != -1 )
				{
					// The new Contractor gets only its name and index here; its other details
					// start as the Contractor constructor leaves them.
					_alContractors.Add( new Utils.Contractor( frmGetValue.StrVal, nIndex ) );

					// After binding, appending to the ArrayList is not seen by the list box until
					// the CurrencyManager is refreshed; the first add, when the load found no
					// contractors, binds instead.
					if ( !_bArrayRaw )
					{
						((CurrencyManager)BindingContext[_alContractors]).Refresh();
					}
					else
					{
						_lbContractors.DataSource = _alContractors;
						_lbContractors.DisplayMember = "strName";
						_lbContractors.ValueMember = "nIndex";

						_bArrayRaw = false;
					}

					// Select the last index in the list.
					_lbContractors.SelectedIndex = _lbContractors.Items.Count - 1;

					// Binding already selects item 0, so setting it again raises no
					// SelectedIndexChanged. The details are loaded directly instead.
					if ( _lbContractors.SelectedIndex == 0 )
					{
						ContractorChange();
					}
				}
				else
				{
					MessageBox.Show( "The contractor was not added, an error occured." );
				}
			}
		}

		private void lbContractors_SelectedIndexChanged( object sender, EventArgs e )
		{
			// Every selection change, including those that cbAdd_Click and cbRemove_Click make
			// from code, reloads the detail fields.
			ContractorChange();
		}

		private void cbBrowse_Click( object sender, EventArgs e )
		{
			// Five image extensions are offered, and the empty InitialDirectory leaves the
			// starting folder to the dialog.
			var ofd = new OpenFileDialog
			{
				Title = "Select Image File",
				InitialDirectory = "",
				Filter = "Image Files (*.bmp)(*.jpg)(*.jpeg)(*.gif)(*.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.png;",
				RestoreDirectory = true
			};

			var dr = ofd.ShowDialog();

			if ( dr == DialogResult.OK )
			{
				try
				{
					// The limit is 50 × 1024 × 1024 = 52,428,800 bytes of in-memory image size.
					if ( ImageUtil.ImageInMemorySizeIsSmallerThan( ofd.FileName, 50.0 * 1024.0 * 1024.0 ) )
					{
						// An image from Image.FromFile keeps its file open for as long as the
						// image lives.
						_pbLogo.Image = Image.FromFile( ofd.FileName );
						// The contractor keeps the same Image instance that the picture box shows,
						// and BDirty makes UpdateRecords save it on Ok.
						_activeCnt.BmpLogo = _pbLogo.Image;
                        _activeCnt.BDirty = true;
                    }
				}
				catch (Exception exc)
				{
					MessageBox.Show( "The following error was raised whilst trying to open the image : /n" + exc.Message );
				}
			}
		}

		/// <summary>
		/// Picks the field by the sender's Name, so renaming a text box stops its text being
		/// copied. BDirty is still set for names that match no case.
		/// </summary>
		private void any_TextChanged( object sender, EventArgs e )
		{
			// _activeCnt must already be set, which ContractorChange does; until then ClearInput
			// keeps every editor disabled.
			if ( !_bDetailsLock )
			{
				// For example, typing in _tbTown copies the text into StrTown, and BDirty is set
				// after the switch.
				switch ( ( ( TextBox )sender ).Name )
				{
					case "_tbContact":
						_activeCnt.StrContact = ( ( TextBox )sender ).Text;
						break;
					case "_tbLocation":
						_activeCnt.StrLocation = ( ( TextBox )sender ).Text;
						break;
					case "_tbTown":
						_activeCnt.StrTown = ( ( TextBox )sender ).Text;
						break;
					case "_tbState":
						_activeCnt.StrState = ( ( TextBox )sender ).Text;
						break;
					case "_tbZip":
						_activeCnt.StrZip = ( ( TextBox )sender ).Text;
						break;
					case "_tbTelephone":
						_activeCnt.StrTel = ( ( TextBox )sender ).Text;
						break;
					case "_tbMobile":
						_activeCnt.StrMobile = ( ( TextBox )sender ).Text;
						break;
					case "_tbEmail":
						_activeCnt.StrEmail = ( ( TextBox )sender ).Text;
						break;
					case "_tbFax":
						_activeCnt.StrFax = ( ( TextBox )sender ).Text;
						break;
					case "_txtWeb":
						_activeCnt.Web = ( ( TextBox )sender ).Text;
						break;
					case "_tbCert":
						_activeCnt.Cert = ( ( TextBox )sender ).Text;
						break;
					case "_tbSurveyor":
						_activeCnt.Surveyor = ( ( TextBox )sender ).Text;
						break;
					case "tbWeb":
						_activeCnt.Web = ( ( TextBox )sender ).Text;
						break;


				}

				_activeCnt.BDirty = true;
			}
		}

		/// <summary>
		/// Both the store and the list change here; a failed KillContractor leaves the list and the
		/// selection as they were.
		/// </summary>
		private void cbRemove_Click( object sender, EventArgs e )
		{
			// At least one contractor must always remain, so a new one has to be added before the
			// last can go.
			if ( _alContractors.Count == 1 )
			{
				MessageBox.Show( "You cannot delete the last contractor\nPlease create a new one first." );
				return;
			}

			// If there's contractors and one is selected.
			if ( ( _alContractors.Count > 0 ) && ( _lbContractors.SelectedIndex > -1 ) )
			{
				// The store is asked first, and the item leaves the list only when that succeeds.
				if ( DataManager.KillContractor( _activeCnt ) )
				{
					// Removal is by reference, so the object that is currently active leaves the
					// list.
					_alContractors.Remove( _activeCnt );

					((CurrencyManager)BindingContext[_alContractors]).Refresh();

					if ( _lbContractors.Items.Count < 1 )
					{
						_cbCancel.Enabled = false;
						ClearInput();
						_activeCnt = null;
					}
					else
					{
						// Selection moves to the last remaining contractor; for example, removing
						// the second of three leaves two and selects index 1.
						_lbContractors.SelectedIndex = _lbContractors.Items.Count - 1;
					}

					// Called directly because the selected index may not change after a removal,
					// in which case no event would load the details.
					ContractorChange();
				}
				else
				{
					MessageBox.Show( "It was not possible to remove the contractor." );
				}
			}
			else
			{
				MessageBox.Show( "No Contractor is selected." );
			}
		}

		private void cbLogoDelete_Click( object sender, EventArgs e )
		{
			// With the logo cleared and BDirty set, UpdateRecords will pass the contractor,
			// without a logo, to DataManager.UpdateContractor when Ok is pressed.
			_activeCnt.BmpLogo = null;
            _activeCnt.BDirty = true;

            // A blank bitmap the size of the box is shown in place of the removed logo.
            _pbLogo.Image = new Bitmap( _pbLogo.Width, _pbLogo.Height );
		}

		#endregion

		/// <summary>
		/// Blanks every field under the lock, then disables all editors because no contractor is
		/// active.
		/// </summary>
		private void ClearInput()
		{
			// Prevent inadvertant dirty flags.
			_bDetailsLock = true;

			// The lock is on, so these assignments never reach any_TextChanged and need no active
			// contractor.
			_tbContact.Text = "";
			_tbEmail.Text = "";
			_tbCert.Text = "";
			_tbLocation.Text = "";
			_tbSurveyor.Text = "";
			_tbName.Text = "";
			_tbState.Text = "";
			_tbTelephone.Text = "";
			_tbTown.Text = "";
			_tbZip.Text = "";
			tbWeb.Text = "";

			_pbLogo.Image = new Bitmap( _pbLogo.Width, _pbLogo.Height );
			_pBoxCertificate.Image = new Bitmap( _pBoxCertificate.Width, _pBoxCertificate.Height );
			_bDetailsLock = false;

			_tbCert.Text = "";
			_tbSurveyor.Text = "";

			// Every editor and image button is disabled, so no handler can write into a contractor
			// until ContractorChange enables them again.
			_tbContact.Enabled = false;
			_tbEmail.Enabled = false;
			_tbCert.Enabled = false;
			_tbLocation.Enabled = false;
			_tbSurveyor.Enabled = false;
			_tbName.Enabled = false;
			_tbState.Enabled = false;
			_tbTelephone.Enabled = false;
			_tbTown.Enabled = false;
			_tbZip.Enabled = false;
			_cbBrowse.Enabled = false;
			_cbLogoDelete.Enabled = false;
			_tbCert.Enabled = false;
			_tbSurveyor.Enabled = false;
			_cbBrowseCertificate.Enabled = false;
			_cbDeleteCertificate.Enabled = false;
			tbWeb.Enabled = false;
		}

		/// <summary>
		/// Saves only dirty contractors and carries on past failures. The flag is cleared only on
		/// success, and the result is false if any save failed.
		/// </summary>
		private bool UpdateRecords()
		{
			// Starts true and becomes false at the first failed save; for example, with three
			// dirty records and the second failing, the result is false and only the first and
			// third lose BDirty.
			var bRtn = true;

			// This will only actually run through those marked dirty.
			foreach ( Utils.Contractor cnt in _alContractors )
			{
				if ( cnt.BDirty )
				{
					// Clean records are skipped, so an Ok with no edits makes no DataManager
					// calls.
					if ( !DataManager.UpdateContractor( cnt ) )
					{
						bRtn = false;
					}
					else
					{
						cnt.BDirty = false;
					}
				}
			}

			return bRtn;
		}

		/// <summary>
		/// Copies the selected contractor into the fields under the lock so the filling is not
		/// taken as an edit. With an empty list it only disables Cancel.
		/// </summary>
		private void ContractorChange()
		{
			// The cast comes before the count check; with an empty list SelectedItem is null, and
			// cnt is never used.
			var cnt = ( Utils.Contractor )_lbContractors.SelectedItem;

			if ( _lbContractors.Items.Count > 0 )
			{
				_tbName.Text = cnt.StrName;
				_cbCancel.Enabled = true;

				// From here on, any_TextChanged and the image handlers write into this object.
				_activeCnt = cnt;

				// To stop setting dirty as we go about assigning values.
				_bDetailsLock = true;

				_tbContact.Text = cnt.StrContact;
				_tbEmail.Text = cnt.StrEmail;
				_tbCert.Text = cnt.StrFax;
				_tbLocation.Text = cnt.StrLocation;
				_tbSurveyor.Text = cnt.StrMobile;
				_tbName.Text = cnt.StrName;
				_tbState.Text = cnt.StrState;
				_tbTelephone.Text = cnt.StrTel;
				_tbTown.Text = cnt.StrTown;
				_tbZip.Text = cnt.StrZip;

				// The picture boxes show the contractor's own Image objects, which are null after
				// a delete.
				_pbLogo.Image = cnt.BmpLogo;
				_pBoxCertificate.Image = cnt.BmpCertificate;

				_bDetailsLock = false;

				_tbCert.Text = cnt.Cert;
				_tbSurveyor.Text = cnt.Surveyor;
				tbWeb.Text = cnt.Web;

				// Enables everything that ClearInput disabled, including _tbName, which stays
				// read-only.
				_tbContact.Enabled = true;
				_tbEmail.Enabled = true;
				_tbCert.Enabled = true;
				_tbLocation.Enabled = true;
				_tbSurveyor.Enabled = true;
				_tbName.Enabled = true;
				_tbState.Enabled = true;
				_tbTelephone.Enabled = true;
				_tbTown.Enabled = true;
				_tbZip.Enabled = true;
				_cbBrowse.Enabled = true;
				_cbLogoDelete.Enabled = true;
				_tbCert.Enabled = true;
				_tbSurveyor.Enabled = true;
				_cbBrowseCertificate.Enabled = true;
				_cbDeleteCertificate.Enabled = true;
				tbWeb.Enabled = true;
			}
			else
			{
				_cbCancel.Enabled = false;
			}
		}

		#endregion

        private void _cbBrowseCertificate_Click(object sender, EventArgs e)
        {
            // Unlike cbBrowse_Click, this dialog is disposed by the using block, starts in the
            // user's Pictures folder and reports an image that is too large.
            using (var ofd = new OpenFileDialog())
            {
                ofd.Title = "Select Image File";
                ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                ofd.Filter = "Image Files (*.bmp;*.jpg;*.jpeg;*.gif;*.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
                ofd.RestoreDirectory = true;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Validate the in-memory size before loading
                        if (ImageUtil.ImageInMemorySizeIsSmallerThan(ofd.FileName, 50.0 * 1024.0 * 1024.0)) // Limit to 50MB
                        {
                            // originalImage is disposed when this block ends, so only
                            // correctedImage is kept by the picture box and the contractor.
                            using (var originalImage = new Bitmap(ofd.FileName))
                            {
                                // The loaded bitmap goes through CorrectExifOrientation, and only
                                // the bitmap it returns is kept.
                                var correctedImage = ImageUtil.CorrectExifOrientation(originalImage);
                                _pBoxCertificate.Image = correctedImage;
                                // The picture box and BmpCertificate share one bitmap, and BDirty
                                // makes UpdateRecords save it on Ok.
                                _activeCnt.BmpCertificate = correctedImage;
                                _activeCnt.BDirty = true;
                            }
                        }
                        else
                        {
                            MessageBox.Show("The selected image exceeds the allowed memory size limit. Please select a smaller image.");
                        }
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show("The image you selected could not be opened. Please ensure that the file is a valid image file.\nDetails: " + exc.Message);
                    }
                }
            }
        }


        private void _cbDeleteCertificate_Click(object sender, EventArgs e)
        {
            // With the certificate cleared and BDirty set, the contractor is saved without a
            // certificate the next time Ok runs UpdateRecords.
            _activeCnt.BmpCertificate = null;
            _activeCnt.BDirty = true;
            // A blank bitmap the size of the box is shown in place of the removed certificate.
            _pBoxCertificate.Image = new Bitmap(_pBoxCertificate.Width, _pBoxCertificate.Height);
        }

		#endregion
    }
}
