/*
 * Moves rows of the Observations table between a SQL Server Compact database and the typed
 * ProjectDS.ObservationsDataTable. The data adapter, the connection and the single SELECT command
 * are each built lazily the first time their property is read, and all commands share the one
 * connection and the optional transaction held here. Fill and GetData load rows through the SELECT
 * command. The table, data set and row Update overloads let the data adapter pick insert, update
 * or delete for each row from its state. Insert, Delete and the value-taking Update overloads fill
 * positional parameters directly, run one statement and leave the connection open or closed as
 * they found it. Warning 1591 is switched off for the file and restored after the namespace.
 */
#pragma warning disable 1591

namespace Lorvolia.ProjectDSTableAdapters {
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public class ObservationsTableAdapter : global::System.ComponentModel.Component {
        
        /// <summary>
        /// Holds the table mapping and the insert, delete and update commands. It stays null until
        /// Adapter is first read, which runs InitAdapter. The select command is not built here:
        /// Fill and GetData attach it from CommandCollection on each call.
        /// </summary>
        private global::Microsoft.SqlServerCe.Client.SqlCeDataAdapter _adapter;
        
        /// <summary>
        /// The one connection every command uses. It is null until Connection is read, which builds
        /// it from settings, or until it is assigned through the Connection setter.
        /// </summary>
        private global::Microsoft.SqlServerCe.Client.SqlCeConnection _connection;
        
        /// <summary>
        /// Last transaction assigned through Transaction. It is null by default, and in that case
        /// statements run without an explicit transaction.
        /// </summary>
        private global::Microsoft.SqlServerCe.Client.SqlCeTransaction _transaction;
        
        /// <summary>
        /// Query commands, built by InitCommandCollection with exactly one entry: the SELECT of all
        /// Observations columns that Fill and GetData use at index 0.
        /// </summary>
        private global::Microsoft.SqlServerCe.Client.SqlCeCommand[] _commandCollection;

        /// <summary>
        /// Read only by Fill. When it is true, the target table is emptied first, so a repeated
        /// Fill replaces the rows instead of adding to them.
        /// </summary>
        private bool _clearBeforeFill;

        /// <summary>
        /// Only sets ClearBeforeFill to its default of true. No connection, adapter or command is
        /// created here, so constructing the adapter neither reads the connection string nor
        /// touches the database.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public ObservationsTableAdapter() {
            this.ClearBeforeFill = true;
        }
        
        /// <summary>
        /// Builds the adapter on first read and returns the same instance afterwards. Every member
        /// that needs the insert, update or delete command goes through this getter, so those
        /// commands always exist before their parameters are set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected internal global::Microsoft.SqlServerCe.Client.SqlCeDataAdapter Adapter {
            get {
                if ((this._adapter == null)) {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }
        
        /// <summary>
        /// The getter creates the connection from application settings on first read. The setter
        /// stores the given connection and then points the adapter's delete, insert and update
        /// commands and each query command at it. All later operations therefore share that one
        /// connection. Reading Adapter and CommandCollection inside the setter forces both to be
        /// built if they do not exist yet.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        internal global::Microsoft.SqlServerCe.Client.SqlCeConnection Connection {
            get {
                if ((this._connection == null)) {
                    this.InitConnection();
                }
                return this._connection;
            }
            set {
                // The field is written before Adapter is read. If the adapter has to be built at
                // this moment, InitAdapter fetches the connection through the getter and so
                // receives this new, non-null value rather than building one from settings.
                this._connection = value;
                if ((this.Adapter.InsertCommand != null)) {
                    this.Adapter.InsertCommand.Connection = value;
                }
                if ((this.Adapter.DeleteCommand != null)) {
                    this.Adapter.DeleteCommand.Connection = value;
                }
                if ((this.Adapter.UpdateCommand != null)) {
                    this.Adapter.UpdateCommand.Connection = value;
                }
                // The query commands are redirected as well. Without this loop, the SELECT used by
                // Fill and GetData would keep running on the previous connection.
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    if ((this.CommandCollection[i] != null)) {
                        this.CommandCollection[i].Connection = value;
                    }
                }
            }
        }
        
        /// <summary>
        /// The setter copies the transaction onto each query command and onto the delete, insert
        /// and update commands, so every statement issued through this adapter joins it. The getter
        /// only returns the last assigned value. ADO.NET expects a command's transaction to belong
        /// to the command's connection, so the transaction should be started on Connection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        internal global::Microsoft.SqlServerCe.Client.SqlCeTransaction Transaction {
            get {
                return this._transaction;
            }
            set {
                this._transaction = value;
                // Reading CommandCollection builds the SELECT command if needed, so a transaction
                // assigned before any query has run still reaches it.
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    this.CommandCollection[i].Transaction = this._transaction;
                }
                // Reading Adapter builds the adapter and its three commands on demand. A
                // transaction set before the first Insert, Update or Delete is therefore already
                // attached when those run.
                if (((this.Adapter != null) 
                            && (this.Adapter.DeleteCommand != null))) {
                    this.Adapter.DeleteCommand.Transaction = this._transaction;
                }
                if (((this.Adapter != null) 
                            && (this.Adapter.InsertCommand != null))) {
                    this.Adapter.InsertCommand.Transaction = this._transaction;
                }
                if (((this.Adapter != null) 
                            && (this.Adapter.UpdateCommand != null))) {
                    this.Adapter.UpdateCommand.Transaction = this._transaction;
                }
            }
        }
        
        /// <summary>
        /// Builds the query command array on first read. Fill and GetData read index 0 from here;
        /// the Connection and Transaction setters walk the whole array.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        protected global::Microsoft.SqlServerCe.Client.SqlCeCommand[] CommandCollection {
            get {
                if ((this._commandCollection == null)) {
                    this.InitCommandCollection();
                }
                return this._commandCollection;
            }
        }

        /// <summary>
        /// Affects Fill only. GetData always fills a table it has just created, so this flag makes
        /// no difference there.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public bool ClearBeforeFill {
            get {
                return this._clearBeforeFill;
            }
            set {
                this._clearBeforeFill = value;
            }
        }
        
        /// <summary>
        /// Builds the data adapter in three parts: a table mapping, a DELETE command with 2
        /// parameters, an INSERT command with 26 and an UPDATE command with 28. Each command gets
        /// the shared connection through the Connection getter, which may create it from settings
        /// at this point. The order in which parameters are added is part of the contract, because
        /// Insert, Delete and the value-taking Update overloads set parameter values by position.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private void InitAdapter() {
            this._adapter = new global::Microsoft.SqlServerCe.Client.SqlCeDataAdapter();
            // Maps the adapter's default source table name "Table" to the data set table
            // "Observations". Without it, Fill and Update would look for a table named "Table"
            // rather than the typed Observations table.
            global::System.Data.Common.DataTableMapping tableMapping = new global::System.Data.Common.DataTableMapping();
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "Observations";
            // Columns map one to one by name, so these spellings must match both the database
            // columns and the DataTable columns exactly. The order of entries does not matter
            // here: Sync is listed last in the mapping but sits elsewhere in the SQL.
            tableMapping.ColumnMappings.Add("ObservationIndex", "ObservationIndex");
            tableMapping.ColumnMappings.Add("HeaderIndex", "HeaderIndex");
            tableMapping.ColumnMappings.Add("Frame", "Frame");
            tableMapping.ColumnMappings.Add("Code", "Code");
            tableMapping.ColumnMappings.Add("Posistion", "Posistion");
            tableMapping.ColumnMappings.Add("Specifics", "Specifics");
            tableMapping.ColumnMappings.Add("Comments", "Comments");
            tableMapping.ColumnMappings.Add("ClockFromAt", "ClockFromAt");
            tableMapping.ColumnMappings.Add("ClockFromTo", "ClockFromTo");
            tableMapping.ColumnMappings.Add("Percentage", "Percentage");
            tableMapping.ColumnMappings.Add("mm1", "mm1");
            tableMapping.ColumnMappings.Add("mm2", "mm2");
            tableMapping.ColumnMappings.Add("ChagesTo", "ChagesTo");
            tableMapping.ColumnMappings.Add("IsContinous", "IsContinous");
            tableMapping.ColumnMappings.Add("DefectEnd", "DefectEnd");
            tableMapping.ColumnMappings.Add("Image", "Image");
            tableMapping.ColumnMappings.Add("Joint", "Joint");
            tableMapping.ColumnMappings.Add("CodeExtension", "CodeExtension");
            tableMapping.ColumnMappings.Add("VideoRef", "VideoRef");
            tableMapping.ColumnMappings.Add("ComputedGrade", "ComputedGrade");
            tableMapping.ColumnMappings.Add("Score", "Score");
            tableMapping.ColumnMappings.Add("OPComputedGrade", "OPComputedGrade");
            tableMapping.ColumnMappings.Add("OPScore", "OPScore");
            tableMapping.ColumnMappings.Add("STRComputedGrade", "STRComputedGrade");
            tableMapping.ColumnMappings.Add("STRScore", "STRScore");
            tableMapping.ColumnMappings.Add("Sync", "Sync");
            this._adapter.TableMappings.Add(tableMapping);
            // Deletes by the row's key pair. Both parameters read the Original version of the row,
            // so a row whose ObservationIndex or HeaderIndex was edited in memory before being
            // deleted still removes the database row it was loaded from.
            this._adapter.DeleteCommand = new global::Microsoft.SqlServerCe.Client.SqlCeCommand();
            this._adapter.DeleteCommand.Connection = this.Connection;
            this._adapter.DeleteCommand.CommandText = "DELETE FROM [Observations] WHERE (([ObservationIndex] = @Original_ObservationInde" +
                "x) AND ([HeaderIndex] = @Original_HeaderIndex))";
            this._adapter.DeleteCommand.CommandType = global::System.Data.CommandType.Text;
            // The same variable is reused for every parameter. Each assignment of a new
            // SqlCeParameter creates a separate object before it is added, so parameters share no
            // settings.
            global::Microsoft.SqlServerCe.Client.SqlCeParameter param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Original_ObservationIndex";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "ObservationIndex";
            // Original version: the value the row held when loaded or last accepted, not the
            // edited value.
            param.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Original_HeaderIndex";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "HeaderIndex";
            param.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(param);
            // The INSERT writes all 26 columns, including both key columns, so the caller supplies
            // the key values. The parameters below are added in the same order as the VALUES list:
            // ObservationIndex at 0 through STRScore at 25, with Sync at 19. Insert(...) relies on
            // exactly these positions.
            this._adapter.InsertCommand = new global::Microsoft.SqlServerCe.Client.SqlCeCommand();
            this._adapter.InsertCommand.Connection = this.Connection;
            this._adapter.InsertCommand.CommandText = @"INSERT INTO [Observations] ([ObservationIndex], [HeaderIndex], [Frame], [Code], [Posistion], [Specifics], [Comments], [ClockFromAt], [ClockFromTo], [Percentage], [mm1], [mm2], [ChagesTo], [IsContinous], [DefectEnd], [Image], [Joint], [CodeExtension], [VideoRef], [Sync], [ComputedGrade], [Score], [OPComputedGrade], [OPScore], [STRComputedGrade], [STRScore]) VALUES (@ObservationIndex, @HeaderIndex, @Frame, @Code, @Posistion, @Specifics, @Comments, @ClockFromAt, @ClockFromTo, @Percentage, @mm1, @mm2, @ChagesTo, @IsContinous, @DefectEnd, @Image, @Joint, @CodeExtension, @VideoRef, @Sync, @ComputedGrade, @Score, @OPComputedGrade, @OPScore, @STRComputedGrade, @STRScore)";
            this._adapter.InsertCommand.CommandType = global::System.Data.CommandType.Text;
            // Insert parameters set no SourceVersion, so the adapter uses the default Current
            // version. Rows added in memory are written with their present values.
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ObservationIndex";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "ObservationIndex";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@HeaderIndex";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "HeaderIndex";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Frame";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "Frame";
            this._adapter.InsertCommand.Parameters.Add(param);
            // Code and the other text parameters (Specifics, Comments, ChagesTo, CodeExtension,
            // VideoRef) set no DbType. Their type is left to the provider's defaults and the
            // assigned value.
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Code";
            param.IsNullable = true;
            param.SourceColumn = "Code";
            this._adapter.InsertCommand.Parameters.Add(param);
            // Posistion and DefectEnd are the only Double parameters. Every other numeric column
            // here is bound as Int32.
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Posistion";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "Posistion";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Specifics";
            param.IsNullable = true;
            param.SourceColumn = "Specifics";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Comments";
            param.IsNullable = true;
            param.SourceColumn = "Comments";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClockFromAt";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "ClockFromAt";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClockFromTo";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "ClockFromTo";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Percentage";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "Percentage";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@mm1";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "mm1";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@mm2";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "mm2";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ChagesTo";
            param.IsNullable = true;
            param.SourceColumn = "ChagesTo";
            this._adapter.InsertCommand.Parameters.Add(param);
            // IsContinous and Joint are bound as Boolean. A null row value is sent as a database
            // NULL, not as false.
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@IsContinous";
            param.DbType = global::System.Data.DbType.Boolean;
            param.IsNullable = true;
            param.SourceColumn = "IsContinous";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@DefectEnd";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "DefectEnd";
            this._adapter.InsertCommand.Parameters.Add(param);
            // Image is the only binary parameter. It carries the row's byte array as it is.
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Image";
            param.DbType = global::System.Data.DbType.Binary;
            param.IsNullable = true;
            param.SourceColumn = "Image";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Joint";
            param.DbType = global::System.Data.DbType.Boolean;
            param.IsNullable = true;
            param.SourceColumn = "Joint";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@CodeExtension";
            param.IsNullable = true;
            param.SourceColumn = "CodeExtension";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoRef";
            param.IsNullable = true;
            param.SourceColumn = "VideoRef";
            this._adapter.InsertCommand.Parameters.Add(param);
            // Sync sits between VideoRef and ComputedGrade, matching its place in the INSERT
            // column list rather than its place in the mapping.
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Sync";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "Sync";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ComputedGrade";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "ComputedGrade";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Score";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "Score";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@OPComputedGrade";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "OPComputedGrade";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@OPScore";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "OPScore";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@STRComputedGrade";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "STRComputedGrade";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@STRScore";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "STRScore";
            this._adapter.InsertCommand.Parameters.Add(param);
            // The SET clause rewrites all 26 columns, including the keys, from the row's current
            // values. The WHERE clause finds the row by its original keys. Editing
            // ObservationIndex or HeaderIndex in memory therefore moves the database row to the
            // new key instead of failing to find it. Parameters 0 to 25 carry the current values
            // and 26 and 27 the original keys; Update(...) depends on that order.
            this._adapter.UpdateCommand = new global::Microsoft.SqlServerCe.Client.SqlCeCommand();
            this._adapter.UpdateCommand.Connection = this.Connection;
            this._adapter.UpdateCommand.CommandText = @"UPDATE [Observations] SET [ObservationIndex] = @ObservationIndex, [HeaderIndex] = @HeaderIndex, [Frame] = @Frame, [Code] = @Code, [Posistion] = @Posistion, [Specifics] = @Specifics, [Comments] = @Comments, [ClockFromAt] = @ClockFromAt, [ClockFromTo] = @ClockFromTo, [Percentage] = @Percentage, [mm1] = @mm1, [mm2] = @mm2, [ChagesTo] = @ChagesTo, [IsContinous] = @IsContinous, [DefectEnd] = @DefectEnd, [Image] = @Image, [Joint] = @Joint, [CodeExtension] = @CodeExtension, [VideoRef] = @VideoRef, [Sync] = @Sync, [ComputedGrade] = @ComputedGrade, [Score] = @Score, [OPComputedGrade] = @OPComputedGrade, [OPScore] = @OPScore, [STRComputedGrade] = @STRComputedGrade, [STRScore] = @STRScore WHERE (([ObservationIndex] = @Original_ObservationIndex) AND ([HeaderIndex] = @Original_HeaderIndex))";
            this._adapter.UpdateCommand.CommandType = global::System.Data.CommandType.Text;
            // Like the insert parameters, these use the Current row version, so the database
            // receives the edited values.
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ObservationIndex";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "ObservationIndex";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@HeaderIndex";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "HeaderIndex";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Frame";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "Frame";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Code";
            param.IsNullable = true;
            param.SourceColumn = "Code";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Posistion";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "Posistion";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Specifics";
            param.IsNullable = true;
            param.SourceColumn = "Specifics";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Comments";
            param.IsNullable = true;
            param.SourceColumn = "Comments";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClockFromAt";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "ClockFromAt";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClockFromTo";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "ClockFromTo";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Percentage";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "Percentage";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@mm1";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "mm1";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@mm2";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "mm2";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ChagesTo";
            param.IsNullable = true;
            param.SourceColumn = "ChagesTo";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@IsContinous";
            param.DbType = global::System.Data.DbType.Boolean;
            param.IsNullable = true;
            param.SourceColumn = "IsContinous";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@DefectEnd";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "DefectEnd";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Image";
            param.DbType = global::System.Data.DbType.Binary;
            param.IsNullable = true;
            param.SourceColumn = "Image";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Joint";
            param.DbType = global::System.Data.DbType.Boolean;
            param.IsNullable = true;
            param.SourceColumn = "Joint";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@CodeExtension";
            param.IsNullable = true;
            param.SourceColumn = "CodeExtension";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoRef";
            param.IsNullable = true;
            param.SourceColumn = "VideoRef";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Sync";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "Sync";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ComputedGrade";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "ComputedGrade";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Score";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "Score";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@OPComputedGrade";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "OPComputedGrade";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@OPScore";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "OPScore";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@STRComputedGrade";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "STRComputedGrade";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@STRScore";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "STRScore";
            this._adapter.UpdateCommand.Parameters.Add(param);
            // Positions 26 and 27 feed the WHERE clause. They use the Original version, so they
            // hold the key the database row had when it was loaded even if the row's key columns
            // have since changed.
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Original_ObservationIndex";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "ObservationIndex";
            param.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Original_HeaderIndex";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "HeaderIndex";
            param.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(param);
        }
        
        /// <summary>
        /// Creates the connection but does not open it. The connection string comes from the
        /// application setting projectConnectionString1, so it is read the first time Connection is
        /// needed, not at construction.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private void InitConnection() {
            this._connection = new global::Microsoft.SqlServerCe.Client.SqlCeConnection();
            this._connection.ConnectionString = global::Lorvolia.Properties.Settings.Default.projectConnectionString1;
        }
        
        /// <summary>
        /// Builds a one-element array holding the SELECT over all 26 Observations columns. There is
        /// no WHERE clause, so every row of the table is read. The column list must stay in line
        /// with the table mapping for the data to land in the typed table's columns.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private void InitCommandCollection() {
            this._commandCollection = new global::Microsoft.SqlServerCe.Client.SqlCeCommand[1];
            this._commandCollection[0] = new global::Microsoft.SqlServerCe.Client.SqlCeCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = @"
                      SELECT        ObservationIndex, HeaderIndex, Frame, Code, Posistion, Specifics, Comments, ClockFromAt, ClockFromTo, Percentage, mm1, mm2, ChagesTo, IsContinous,
                      DefectEnd, Image, Joint, CodeExtension, VideoRef, Sync, ComputedGrade, Score, OPComputedGrade, OPScore, STRComputedGrade, STRScore
                      FROM            Observations
                    ";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
        }

        /// <summary>
        /// Attaches the SELECT command on every call, because the adapter keeps no select command
        /// of its own. If ClearBeforeFill is true, Fill empties the table first. It returns the
        /// count the data adapter reports for rows added or refreshed. When ClearBeforeFill is
        /// false, loaded rows join those already in the table, and are merged with them if the
        /// table defines a primary key. The data adapter opens a closed connection for the read and
        /// closes it again afterwards.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(ProjectDS.ObservationsDataTable dataTable) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true)) {
                // Clear removes the rows outright rather than marking them deleted, so they will
                // not produce DELETE statements on a later Update.
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }
        
        /// <summary>
        /// Runs the same SELECT as Fill but into a new table, which it returns. The row count from
        /// Fill is discarded, and ClearBeforeFill is not consulted because the table starts empty.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, true)]
        public virtual ProjectDS.ObservationsDataTable GetData() {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            ProjectDS.ObservationsDataTable dataTable = new ProjectDS.ObservationsDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }

        /// <summary>
        /// Saves pending changes in the given table. For each row the data adapter runs INSERT for
        /// Added, UPDATE for Modified and DELETE for Deleted rows, and skips Unchanged ones. It
        /// returns the number of rows it saved. If an UPDATE or DELETE affects no row, for example
        /// because the original key no longer exists, the data adapter throws
        /// DBConcurrencyException instead of returning.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(ProjectDS.ObservationsDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }
        
        /// <summary>
        /// Saves the pending changes of the data set's Observations table, chosen by name. The same
        /// per-row state rules and concurrency exception apply as for the table overload.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(ProjectDS dataSet) {
            return this.Adapter.Update(dataSet, "Observations");
        }
        
        /// <summary>
        /// Wraps the single row in a one-element array, so it follows exactly the same path and
        /// rules as the array overload.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(global::System.Data.DataRow dataRow) {
            return this.Adapter.Update(new global::System.Data.DataRow[] {
                        dataRow});
        }
        
        /// <summary>
        /// Only rows in the Added, Modified or Deleted state cause a statement. With an empty
        /// array, or with every row unchanged, nothing runs and the result is 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(global::System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }

        /// <summary>
        /// Deletes the row whose keys equal both arguments, using the adapter's DELETE command
        /// directly rather than any DataRow. It returns the affected row count from
        /// ExecuteNonQuery, so a key pair with no matching row gives 0 rather than an exception.
        /// For example, Delete(7, 3) removes the row with ObservationIndex 7 and HeaderIndex 3, if
        /// there is one.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Delete, true)]
        public virtual int Delete(int Original_ObservationIndex, int Original_HeaderIndex) {
            // Values are set by position: 0 and 1 are the two parameters added first in
            // InitAdapter. Reordering those Add calls would silently swap the keys.
            this.Adapter.DeleteCommand.Parameters[0].Value = ((int)(Original_ObservationIndex));
            this.Adapter.DeleteCommand.Parameters[1].Value = ((int)(Original_HeaderIndex));
            // Records the state so that the finally block can restore it. ConnectionState is a
            // flags enum, so the Open bit is tested with a mask. A connection that is already
            // open, for instance one carrying a transaction, is used as it is and left open
            // afterwards.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.DeleteCommand.Connection.State;
            if (((this.Adapter.DeleteCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.DeleteCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.DeleteCommand.ExecuteNonQuery();
            }
            finally {
                // Closes only if the connection was closed on entry. Because this runs in finally,
                // it also closes when the statement throws.
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.DeleteCommand.Connection.Close();
                }
            }
            return returnValue;
        }
        
        /// <summary>
        /// Inserts one row from the arguments in the INSERT's column order. Both keys are plain
        /// ints and always sent. Each nullable struct argument without a value, and each null
        /// string or byte array, is sent as DBNull, so the column is stored as NULL. Positions 0 to
        /// 25 must match the order of parameters added in InitAdapter. It returns the
        /// ExecuteNonQuery count, normally 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(int ObservationIndex, int HeaderIndex, System.Nullable<int> Frame, string Code, System.Nullable<double> Posistion, string Specifics, string Comments, System.Nullable<int> ClockFromAt, System.Nullable<int> ClockFromTo, System.Nullable<int> Percentage, System.Nullable<int> mm1, System.Nullable<int> mm2, string ChagesTo, System.Nullable<bool> IsContinous, System.Nullable<double> DefectEnd, byte[] Image, System.Nullable<bool> Joint, string CodeExtension, string VideoRef, System.Nullable<int> Sync, System.Nullable<int> ComputedGrade, System.Nullable<int> Score, System.Nullable<int> OPComputedGrade, System.Nullable<int> OPScore, System.Nullable<int> STRComputedGrade, System.Nullable<int> STRScore) {
            this.Adapter.InsertCommand.Parameters[0].Value = ((int)(ObservationIndex));
            this.Adapter.InsertCommand.Parameters[1].Value = ((int)(HeaderIndex));
            // For example, Frame = 120 stores 120 at position 2, and Frame = null stores NULL.
            if ((Frame.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[2].Value = ((int)(Frame.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            // Only null becomes NULL. An empty string Code = "" is sent as an empty string, so a
            // blank column and a missing value stay distinct.
            if ((Code == null)) {
                this.Adapter.InsertCommand.Parameters[3].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[3].Value = ((string)(Code));
            }
            // A Posistion of 0.0 has a value and is stored as 0.0. Only a missing value becomes
            // NULL.
            if ((Posistion.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[4].Value = ((double)(Posistion.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            if ((Specifics == null)) {
                this.Adapter.InsertCommand.Parameters[5].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[5].Value = ((string)(Specifics));
            }
            if ((Comments == null)) {
                this.Adapter.InsertCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = ((string)(Comments));
            }
            if ((ClockFromAt.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[7].Value = ((int)(ClockFromAt.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            if ((ClockFromTo.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[8].Value = ((int)(ClockFromTo.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            if ((Percentage.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[9].Value = ((int)(Percentage.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[9].Value = global::System.DBNull.Value;
            }
            if ((mm1.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[10].Value = ((int)(mm1.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            if ((mm2.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[11].Value = ((int)(mm2.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[11].Value = global::System.DBNull.Value;
            }
            if ((ChagesTo == null)) {
                this.Adapter.InsertCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[12].Value = ((string)(ChagesTo));
            }
            // IsContinous = false is stored as false, and only an unset value becomes NULL, so the
            // two cases remain distinguishable.
            if ((IsContinous.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[13].Value = ((bool)(IsContinous.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            if ((DefectEnd.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[14].Value = ((double)(DefectEnd.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            // A null Image becomes NULL, while an empty byte array is sent as an empty binary
            // value rather than NULL.
            if ((Image == null)) {
                this.Adapter.InsertCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[15].Value = ((byte[])(Image));
            }
            if ((Joint.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[16].Value = ((bool)(Joint.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            if ((CodeExtension == null)) {
                this.Adapter.InsertCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[17].Value = ((string)(CodeExtension));
            }
            if ((VideoRef == null)) {
                this.Adapter.InsertCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[18].Value = ((string)(VideoRef));
            }
            // Sync goes to position 19 because the INSERT lists it before ComputedGrade. Its
            // position in the table mapping does not matter here.
            if ((Sync.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[19].Value = ((int)(Sync.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[19].Value = global::System.DBNull.Value;
            }
            if ((ComputedGrade.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[20].Value = ((int)(ComputedGrade.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            if ((Score.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[21].Value = ((int)(Score.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[21].Value = global::System.DBNull.Value;
            }
            if ((OPComputedGrade.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[22].Value = ((int)(OPComputedGrade.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            if ((OPScore.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[23].Value = ((int)(OPScore.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[23].Value = global::System.DBNull.Value;
            }
            if ((STRComputedGrade.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[24].Value = ((int)(STRComputedGrade.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            // STRScore is the last value, at position 25, the final INSERT parameter.
            if ((STRScore.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[25].Value = ((int)(STRScore.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            // The same open-if-needed, close-only-if-it-was-closed pattern as Delete, so this call
            // neither leaves a fresh connection open nor closes one the caller is using.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                // An exception here propagates after the finally block has restored the connection
                // state. No parameter values are cleared, so they stay on the command until the
                // next call overwrites them.
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            return returnValue;
        }
        
        /// <summary>
        /// Updates the row found by Original_ObservationIndex and Original_HeaderIndex, writing all
        /// 26 columns from the arguments, keys included. Null handling matches Insert: missing
        /// values and null references become DBNull. It returns the ExecuteNonQuery count, and 0
        /// means no row had the original keys; unlike the table overloads, no exception is thrown.
        /// For example, moving observation 7 from header 3 to header 5 passes ObservationIndex 7,
        /// HeaderIndex 5, Original_ObservationIndex 7 and Original_HeaderIndex 3.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(int ObservationIndex, int HeaderIndex, System.Nullable<int> Frame, string Code, System.Nullable<double> Posistion, string Specifics, string Comments, System.Nullable<int> ClockFromAt, System.Nullable<int> ClockFromTo, System.Nullable<int> Percentage, System.Nullable<int> mm1, System.Nullable<int> mm2, string ChagesTo, System.Nullable<bool> IsContinous, System.Nullable<double> DefectEnd, byte[] Image, System.Nullable<bool> Joint, string CodeExtension, string VideoRef, System.Nullable<int> Sync, System.Nullable<int> ComputedGrade, System.Nullable<int> Score, System.Nullable<int> OPComputedGrade, System.Nullable<int> OPScore, System.Nullable<int> STRComputedGrade, System.Nullable<int> STRScore, int Original_ObservationIndex, int Original_HeaderIndex) {
            // Positions 0 and 1 are the new key values written by SET, not the values used to find
            // the row.
            this.Adapter.UpdateCommand.Parameters[0].Value = ((int)(ObservationIndex));
            this.Adapter.UpdateCommand.Parameters[1].Value = ((int)(HeaderIndex));
            if ((Frame.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[2].Value = ((int)(Frame.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            // As in Insert, only a null Code becomes NULL, and "" is written as an empty string.
            // Passing null therefore clears the column rather than leaving it as it was.
            if ((Code == null)) {
                this.Adapter.UpdateCommand.Parameters[3].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[3].Value = ((string)(Code));
            }
            if ((Posistion.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[4].Value = ((double)(Posistion.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            if ((Specifics == null)) {
                this.Adapter.UpdateCommand.Parameters[5].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[5].Value = ((string)(Specifics));
            }
            if ((Comments == null)) {
                this.Adapter.UpdateCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[6].Value = ((string)(Comments));
            }
            if ((ClockFromAt.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[7].Value = ((int)(ClockFromAt.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            if ((ClockFromTo.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[8].Value = ((int)(ClockFromTo.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            if ((Percentage.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[9].Value = ((int)(Percentage.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[9].Value = global::System.DBNull.Value;
            }
            if ((mm1.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[10].Value = ((int)(mm1.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            if ((mm2.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[11].Value = ((int)(mm2.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[11].Value = global::System.DBNull.Value;
            }
            if ((ChagesTo == null)) {
                this.Adapter.UpdateCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[12].Value = ((string)(ChagesTo));
            }
            if ((IsContinous.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[13].Value = ((bool)(IsContinous.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            if ((DefectEnd.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[14].Value = ((double)(DefectEnd.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            // Every column is overwritten. Passing null for Image clears the stored image, because
            // there is no way to leave a column unchanged through this method.
            if ((Image == null)) {
                this.Adapter.UpdateCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[15].Value = ((byte[])(Image));
            }
            if ((Joint.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[16].Value = ((bool)(Joint.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            if ((CodeExtension == null)) {
                this.Adapter.UpdateCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[17].Value = ((string)(CodeExtension));
            }
            if ((VideoRef == null)) {
                this.Adapter.UpdateCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[18].Value = ((string)(VideoRef));
            }
            if ((Sync.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[19].Value = ((int)(Sync.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[19].Value = global::System.DBNull.Value;
            }
            if ((ComputedGrade.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[20].Value = ((int)(ComputedGrade.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            if ((Score.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[21].Value = ((int)(Score.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[21].Value = global::System.DBNull.Value;
            }
            if ((OPComputedGrade.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[22].Value = ((int)(OPComputedGrade.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            if ((OPScore.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[23].Value = ((int)(OPScore.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[23].Value = global::System.DBNull.Value;
            }
            if ((STRComputedGrade.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[24].Value = ((int)(STRComputedGrade.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            // STRScore is the last SET value, at position 25. The two WHERE keys follow at 26 and
            // 27.
            if ((STRScore.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[25].Value = ((int)(STRScore.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            // The WHERE keys occupy the last two positions, matching the two Original parameters
            // added after STRScore in InitAdapter.
            this.Adapter.UpdateCommand.Parameters[26].Value = ((int)(Original_ObservationIndex));
            this.Adapter.UpdateCommand.Parameters[27].Value = ((int)(Original_HeaderIndex));
            // The connection is handled as in Insert and Delete: opened only if not already open,
            // and closed in finally only if it was closed on entry.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.UpdateCommand.Connection.State;
            if (((this.Adapter.UpdateCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.UpdateCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.UpdateCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.UpdateCommand.Connection.Close();
                }
            }
            return returnValue;
        }
        
        /// <summary>
        /// Updates every non-key column of the row with the given original keys and leaves the keys
        /// as they are. It achieves this by passing the original keys as both the new keys and the
        /// WHERE keys of the full overload. For example, Original_ObservationIndex 7 and
        /// Original_HeaderIndex 3 produce SET ObservationIndex = 7, HeaderIndex = 3 … WHERE
        /// ObservationIndex = 7 AND HeaderIndex = 3. The return value and null rules are those of
        /// the full overload.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(System.Nullable<int> Frame, string Code, System.Nullable<double> Posistion, string Specifics, string Comments, System.Nullable<int> ClockFromAt, System.Nullable<int> ClockFromTo, System.Nullable<int> Percentage, System.Nullable<int> mm1, System.Nullable<int> mm2, string ChagesTo, System.Nullable<bool> IsContinous, System.Nullable<double> DefectEnd, byte[] Image, System.Nullable<bool> Joint, string CodeExtension, string VideoRef, System.Nullable<int> Sync, System.Nullable<int> ComputedGrade, System.Nullable<int> Score, System.Nullable<int> OPComputedGrade, System.Nullable<int> OPScore, System.Nullable<int> STRComputedGrade, System.Nullable<int> STRScore, int Original_ObservationIndex, int Original_HeaderIndex) {
            return this.Update(Original_ObservationIndex, Original_HeaderIndex, Frame, Code, Posistion, Specifics, Comments, ClockFromAt, ClockFromTo, Percentage, mm1, mm2, ChagesTo, IsContinous, DefectEnd, Image, Joint, CodeExtension, VideoRef, Sync, ComputedGrade, Score, OPComputedGrade, OPScore, STRComputedGrade, STRScore, Original_ObservationIndex, Original_HeaderIndex);
        }
    }
}

#pragma warning restore 1591
