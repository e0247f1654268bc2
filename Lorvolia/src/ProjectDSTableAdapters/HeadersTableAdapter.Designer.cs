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
    public class HeadersTableAdapter : global::System.ComponentModel.Component {
        
        private global::Microsoft.SqlServerCe.Client.SqlCeDataAdapter _adapter;
        
        private global::Microsoft.SqlServerCe.Client.SqlCeConnection _connection;
        
        private global::Microsoft.SqlServerCe.Client.SqlCeTransaction _transaction;
        
        private global::Microsoft.SqlServerCe.Client.SqlCeCommand[] _commandCollection;

        private bool _clearBeforeFill;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public HeadersTableAdapter() {
            this.ClearBeforeFill = true;
        }
        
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
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    if ((this.CommandCollection[i] != null)) {
                        ((global::Microsoft.SqlServerCe.Client.SqlCeCommand)(this.CommandCollection[i])).Connection = value;
                    }
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        internal global::Microsoft.SqlServerCe.Client.SqlCeTransaction Transaction {
            get {
                return this._transaction;
            }
            set {
                this._transaction = value;
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    this.CommandCollection[i].Transaction = this._transaction;
                }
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public  bool ClearBeforeFill {
            get {
                return this._clearBeforeFill;
            }
            set {
                this._clearBeforeFill = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private void InitAdapter() {
            this._adapter = new global::Microsoft.SqlServerCe.Client.SqlCeDataAdapter();
            global::System.Data.Common.DataTableMapping tableMapping = new global::System.Data.Common.DataTableMapping();
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "Headers";
            tableMapping.ColumnMappings.Add("HeaderIndex", "HeaderIndex");
            tableMapping.ColumnMappings.Add("Place", "Place");
            tableMapping.ColumnMappings.Add("Location", "Location");
            tableMapping.ColumnMappings.Add("Road", "Road");
            tableMapping.ColumnMappings.Add("StartRef", "StartRef");
            tableMapping.ColumnMappings.Add("EndRef", "EndRef");
            tableMapping.ColumnMappings.Add("StartNodeType", "StartNodeType");
            tableMapping.ColumnMappings.Add("EndNodeType", "EndNodeType");
            tableMapping.ColumnMappings.Add("Flow", "Flow");
            tableMapping.ColumnMappings.Add("Weather", "Weather");
            tableMapping.ColumnMappings.Add("LocationDetails", "LocationDetails");
            tableMapping.ColumnMappings.Add("Length", "Length");
            tableMapping.ColumnMappings.Add("Shape", "Shape");
            tableMapping.ColumnMappings.Add("Diameter", "Diameter");
            tableMapping.ColumnMappings.Add("Pipe", "Pipe");
            tableMapping.ColumnMappings.Add("Width", "Width");
            tableMapping.ColumnMappings.Add("YearLaid", "YearLaid");
            tableMapping.ColumnMappings.Add("Lining", "Lining");
            tableMapping.ColumnMappings.Add("Material", "Material");
            tableMapping.ColumnMappings.Add("Use", "Use");
            tableMapping.ColumnMappings.Add("Operator", "Operator");
            tableMapping.ColumnMappings.Add("Date", "Date");
            tableMapping.ColumnMappings.Add("StartTime", "StartTime");
            tableMapping.ColumnMappings.Add("EndTime", "EndTime");
            tableMapping.ColumnMappings.Add("Present", "Present");
            tableMapping.ColumnMappings.Add("Purpose", "Purpose");
            tableMapping.ColumnMappings.Add("Vehicle", "Vehicle");
            tableMapping.ColumnMappings.Add("Camera", "Camera");
            tableMapping.ColumnMappings.Add("TapeNumber", "TapeNumber");
            tableMapping.ColumnMappings.Add("Comment", "Comment");
            tableMapping.ColumnMappings.Add("Video", "Video");
            tableMapping.ColumnMappings.Add("VideoStart", "VideoStart");
            tableMapping.ColumnMappings.Add("VideoEnd", "VideoEnd");
            tableMapping.ColumnMappings.Add("JobNumber", "JobNumber");
            tableMapping.ColumnMappings.Add("PlanStartX", "PlanStartX");
            tableMapping.ColumnMappings.Add("PlanStartY", "PlanStartY");
            tableMapping.ColumnMappings.Add("PlanEndX", "PlanEndX");
            tableMapping.ColumnMappings.Add("PlanEndY", "PlanEndY");
            tableMapping.ColumnMappings.Add("OnPlan", "OnPlan");
            tableMapping.ColumnMappings.Add("Colour", "Colour");
            tableMapping.ColumnMappings.Add("ColourText", "ColourText");
            tableMapping.ColumnMappings.Add("Depth", "Depth");
            tableMapping.ColumnMappings.Add("Northing", "Northing");
            tableMapping.ColumnMappings.Add("Easting", "Easting");
            tableMapping.ColumnMappings.Add("InspectionMethod", "InspectionMethod");
            tableMapping.ColumnMappings.Add("PipeUnitLength", "PipeUnitLength");
            tableMapping.ColumnMappings.Add("Temperature", "Temperature");
            tableMapping.ColumnMappings.Add("Standard", "Standard");
            tableMapping.ColumnMappings.Add("VideoImageStorage", "VideoImageStorage");
            tableMapping.ColumnMappings.Add("VideoImageLocationSystem", "VideoImageLocationSystem");
            tableMapping.ColumnMappings.Add("VideoImageVolume", "VideoImageVolume");
            tableMapping.ColumnMappings.Add("PhotographicStorage", "PhotographicStorage");
            tableMapping.ColumnMappings.Add("PhotographicVolume", "PhotographicVolume");
            tableMapping.ColumnMappings.Add("SSMA_TimeStamp", "SSMA_TimeStamp");
            tableMapping.ColumnMappings.Add("Cleansed", "Cleansed1");
            tableMapping.ColumnMappings.Add("DrainageArea", "DrainageArea");
            tableMapping.ColumnMappings.Add("Division", "Division");
            tableMapping.ColumnMappings.Add("DepthAtFinish", "DepthAtFinish");
            tableMapping.ColumnMappings.Add("PipeLengthReference", "PipeLengthReference");
            tableMapping.ColumnMappings.Add("CriticalDrain", "CriticalDrain");
            tableMapping.ColumnMappings.Add("DrainType", "DrainType");
            tableMapping.ColumnMappings.Add("LiningType", "LiningType");
            tableMapping.ColumnMappings.Add("Client", "Client");
            tableMapping.ColumnMappings.Add("ClientJobRef", "ClientJobRef");
            tableMapping.ColumnMappings.Add("FlowControl", "FlowControl");
            tableMapping.ColumnMappings.Add("StartNodeCoord", "StartNodeCoord");
            tableMapping.ColumnMappings.Add("FinishNodeCoord", "FinishNodeCoord");
            tableMapping.ColumnMappings.Add("LandOwnership", "LandOwnership");
            tableMapping.ColumnMappings.Add("InspectionStage", "InspectionStage");
            tableMapping.ColumnMappings.Add("VideoImageFilename", "VideoImageFilename");
            tableMapping.ColumnMappings.Add("ClientDefined1", "ClientDefined1");
            tableMapping.ColumnMappings.Add("ClientDefined2", "ClientDefined2");
            tableMapping.ColumnMappings.Add("ClientDefined3", "ClientDefined3");
            tableMapping.ColumnMappings.Add("ClientDefined4", "ClientDefined4");
            tableMapping.ColumnMappings.Add("ClientDefined5", "ClientDefined5");
            tableMapping.ColumnMappings.Add("ImageStorageFormat", "ImageStorageFormat");
            tableMapping.ColumnMappings.Add("VideoImageFormat", "VideoImageFormat");
            tableMapping.ColumnMappings.Add("Node1Ref", "Node1Ref");
            tableMapping.ColumnMappings.Add("Node3Ref", "Node3Ref");
            tableMapping.ColumnMappings.Add("Node3Coord", "Node3Coord");
            tableMapping.ColumnMappings.Add("LateralInspectionStartPoint", "LateralInspectionStartPoint");
            tableMapping.ColumnMappings.Add("LongitudinalStartOfLateral", "LongitudinalStartOfLateral");
            tableMapping.ColumnMappings.Add("CircumferentialStartOfLateral", "CircumferentialStartOfLateral");
            tableMapping.ColumnMappings.Add("Node1Coord", "Node1Coord");
            tableMapping.ColumnMappings.Add("Overview", "Overview");
            tableMapping.ColumnMappings.Add("DrbGrade", "DrbGrade");
            this._adapter.TableMappings.Add(tableMapping);
            this._adapter.DeleteCommand = new global::Microsoft.SqlServerCe.Client.SqlCeCommand();
            this._adapter.DeleteCommand.Connection = this.Connection;
            this._adapter.DeleteCommand.CommandText = "DELETE FROM [Headers] WHERE (([HeaderIndex] = @Original_HeaderIndex))";
            this._adapter.DeleteCommand.CommandType = global::System.Data.CommandType.Text;
            global::Microsoft.SqlServerCe.Client.SqlCeParameter param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Original_HeaderIndex";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "HeaderIndex";
            param.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.DeleteCommand.Parameters.Add(param);
            this._adapter.InsertCommand = new global::Microsoft.SqlServerCe.Client.SqlCeCommand();
            this._adapter.InsertCommand.Connection = this.Connection;
            this._adapter.InsertCommand.CommandText = "INSERT INTO [Headers] ([HeaderIndex], [Place], [Location], [Road], [StartRef], [E" +
                "ndRef], [StartNodeType], [EndNodeType], [Flow], [Weather], [LocationDetails], [L" +
                "ength], [Shape], [Diameter], [Pipe], [Width], [YearLaid], [Lining], [Material], " +
                "[Use], [Operator], [Date], [StartTime], [EndTime], [Cleansed], [Present], [Purpo" +
                "se], [Vehicle], [Camera], [TapeNumber], [Comment], [Video], [VideoStart], [Video" +
                "End], [JobNumber], [PlanStartX], [PlanStartY], [PlanEndX], [PlanEndY], [OnPlan], " +
                "[Colour], [ColourText], [Depth], [Northing], [Easting], [InspectionMethod], [Pip" +
                "eUnitLength], [Temperature], [Standard], [VideoImageStorage], [VideoImageLocatio" +
                "nSystem], [VideoImageVolume], [PhotographicStorage], [PhotographicVolume], [Drai" +
                "nageArea], [Division], [DepthAtFinish], [PipeLengthReference], [CriticalDrain], " +
                "[DrainType], [LiningType], [Client], [ClientJobRef], [FlowControl], [StartNodeCoo" +
                "rd], [FinishNodeCoord], [LandOwnership], [InspectionStage], [VideoImageFilename]" +
                ", [ClientDefined1], [ClientDefined2], [ClientDefined3], [ClientDefined4], [Clien" +
                "tDefined5], [ImageStorageFormat], [VideoImageFormat], [Node1Ref], [Node3Ref], [N" +
                "ode3Coord], [LateralInspectionStartPoint], [LongitudinalStartOfLateral], [Circumf" +
                "erentialStartOfLateral], [Node1Coord], [Overview], [DrbGrade]) VALUES (@HeaderIn" +
                "dex, @Place, @Location, @Road, @StartRef, @EndRef, @StartNodeType, @EndNodeType," +
                " @Flow, @Weather, @LocationDetails, @Length, @Shape, @Diameter, @Pipe, @Width, @" +
                "YearLaid, @Lining, @Material, @Use, @Operator, @Date, @StartTime, @EndTime, @Cle" +
                "ansed, @Present, @Purpose, @Vehicle, @Camera, @TapeNumber, @Comment, @Video, @Vi" +
                "deoStart, @VideoEnd, @JobNumber, @PlanStartX, @PlanStartY, @PlanEndX, @PlanEndY," +
                " @OnPlan, @Colour, @ColourText, @Depth, @Northing, @Easting, @InspectionMethod, " +
                "@PipeUnitLength, @Temperature, @Standard, @VideoImageStorage, @VideoImageLocatio" +
                "nSystem, @VideoImageVolume, @PhotographicStorage, @PhotographicVolume, @Drainage" +
                "Area, @Division, @DepthAtFinish, @PipeLengthReference, @CriticalDrain, @DrainType" +
                ", @LiningType, @Client, @ClientJobRef, @FlowControl, @StartNodeCoord, @FinishNod" +
                "eCoord, @LandOwnership, @InspectionStage, @VideoImageFilename, @ClientDefined1, " +
                "@ClientDefined2, @ClientDefined3, @ClientDefined4, @ClientDefined5, @ImageStorag" +
                "eFormat, @VideoImageFormat, @Node1Ref, @Node3Ref, @Node3Coord, @LateralInspectio" +
                "nStartPoint, @LongitudinalStartOfLateral, @CircumferentialStartOfLateral, @Node1" +
                "Coord, @Overview, @DrbGrade)";
            this._adapter.InsertCommand.CommandType = global::System.Data.CommandType.Text;
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@HeaderIndex";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "HeaderIndex";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Place";
            param.IsNullable = true;
            param.SourceColumn = "Place";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Location";
            param.IsNullable = true;
            param.SourceColumn = "Location";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Road";
            param.IsNullable = true;
            param.SourceColumn = "Road";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@StartRef";
            param.IsNullable = true;
            param.SourceColumn = "StartRef";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@EndRef";
            param.IsNullable = true;
            param.SourceColumn = "EndRef";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@StartNodeType";
            param.IsNullable = true;
            param.SourceColumn = "StartNodeType";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@EndNodeType";
            param.IsNullable = true;
            param.SourceColumn = "EndNodeType";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Flow";
            param.IsNullable = true;
            param.SourceColumn = "Flow";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Weather";
            param.IsNullable = true;
            param.SourceColumn = "Weather";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@LocationDetails";
            param.IsNullable = true;
            param.SourceColumn = "LocationDetails";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Length";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "Length";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Shape";
            param.IsNullable = true;
            param.SourceColumn = "Shape";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Diameter";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "Diameter";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Pipe";
            param.IsNullable = true;
            param.SourceColumn = "Pipe";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Width";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "Width";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@YearLaid";
            param.IsNullable = true;
            param.SourceColumn = "YearLaid";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Lining";
            param.IsNullable = true;
            param.SourceColumn = "Lining";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Material";
            param.IsNullable = true;
            param.SourceColumn = "Material";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Use";
            param.IsNullable = true;
            param.SourceColumn = "Use";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Operator";
            param.IsNullable = true;
            param.SourceColumn = "Operator";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Date";
            param.DbType = global::System.Data.DbType.DateTime;
            param.IsNullable = true;
            param.SourceColumn = "Date";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@StartTime";
            param.DbType = global::System.Data.DbType.DateTime;
            param.IsNullable = true;
            param.SourceColumn = "StartTime";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@EndTime";
            param.DbType = global::System.Data.DbType.DateTime;
            param.IsNullable = true;
            param.SourceColumn = "EndTime";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Cleansed";
            param.IsNullable = true;
            param.SourceColumn = "Cleansed";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Present";
            param.IsNullable = true;
            param.SourceColumn = "Present";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Purpose";
            param.IsNullable = true;
            param.SourceColumn = "Purpose";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Vehicle";
            param.IsNullable = true;
            param.SourceColumn = "Vehicle";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Camera";
            param.IsNullable = true;
            param.SourceColumn = "Camera";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@TapeNumber";
            param.IsNullable = true;
            param.SourceColumn = "TapeNumber";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Comment";
            param.IsNullable = true;
            param.SourceColumn = "Comment";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Video";
            param.IsNullable = true;
            param.SourceColumn = "Video";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoStart";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "VideoStart";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoEnd";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "VideoEnd";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@JobNumber";
            param.IsNullable = true;
            param.SourceColumn = "JobNumber";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PlanStartX";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "PlanStartX";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PlanStartY";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "PlanStartY";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PlanEndX";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "PlanEndX";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PlanEndY";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "PlanEndY";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@OnPlan";
            param.DbType = global::System.Data.DbType.Boolean;
            param.IsNullable = true;
            param.SourceColumn = "OnPlan";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Colour";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "Colour";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ColourText";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "ColourText";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Depth";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "Depth";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Northing";
            param.IsNullable = true;
            param.SourceColumn = "Northing";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Easting";
            param.IsNullable = true;
            param.SourceColumn = "Easting";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@InspectionMethod";
            param.IsNullable = true;
            param.SourceColumn = "InspectionMethod";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PipeUnitLength";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "PipeUnitLength";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Temperature";
            param.IsNullable = true;
            param.SourceColumn = "Temperature";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Standard";
            param.IsNullable = true;
            param.SourceColumn = "Standard";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoImageStorage";
            param.IsNullable = true;
            param.SourceColumn = "VideoImageStorage";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoImageLocationSystem";
            param.IsNullable = true;
            param.SourceColumn = "VideoImageLocationSystem";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoImageVolume";
            param.IsNullable = true;
            param.SourceColumn = "VideoImageVolume";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PhotographicStorage";
            param.IsNullable = true;
            param.SourceColumn = "PhotographicStorage";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PhotographicVolume";
            param.IsNullable = true;
            param.SourceColumn = "PhotographicVolume";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@DrainageArea";
            param.IsNullable = true;
            param.SourceColumn = "DrainageArea";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Division";
            param.IsNullable = true;
            param.SourceColumn = "Division";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@DepthAtFinish";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "DepthAtFinish";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PipeLengthReference";
            param.IsNullable = true;
            param.SourceColumn = "PipeLengthReference";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@CriticalDrain";
            param.IsNullable = true;
            param.SourceColumn = "CriticalDrain";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@DrainType";
            param.IsNullable = true;
            param.SourceColumn = "DrainType";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@LiningType";
            param.IsNullable = true;
            param.SourceColumn = "LiningType";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Client";
            param.IsNullable = true;
            param.SourceColumn = "Client";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClientJobRef";
            param.IsNullable = true;
            param.SourceColumn = "ClientJobRef";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@FlowControl";
            param.IsNullable = true;
            param.SourceColumn = "FlowControl";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@StartNodeCoord";
            param.IsNullable = true;
            param.SourceColumn = "StartNodeCoord";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@FinishNodeCoord";
            param.IsNullable = true;
            param.SourceColumn = "FinishNodeCoord";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@LandOwnership";
            param.IsNullable = true;
            param.SourceColumn = "LandOwnership";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@InspectionStage";
            param.IsNullable = true;
            param.SourceColumn = "InspectionStage";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoImageFilename";
            param.IsNullable = true;
            param.SourceColumn = "VideoImageFilename";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClientDefined1";
            param.IsNullable = true;
            param.SourceColumn = "ClientDefined1";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClientDefined2";
            param.IsNullable = true;
            param.SourceColumn = "ClientDefined2";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClientDefined3";
            param.IsNullable = true;
            param.SourceColumn = "ClientDefined3";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClientDefined4";
            param.IsNullable = true;
            param.SourceColumn = "ClientDefined4";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClientDefined5";
            param.IsNullable = true;
            param.SourceColumn = "ClientDefined5";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ImageStorageFormat";
            param.IsNullable = true;
            param.SourceColumn = "ImageStorageFormat";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoImageFormat";
            param.IsNullable = true;
            param.SourceColumn = "VideoImageFormat";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Node1Ref";
            param.IsNullable = true;
            param.SourceColumn = "Node1Ref";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Node3Ref";
            param.IsNullable = true;
            param.SourceColumn = "Node3Ref";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Node3Coord";
            param.IsNullable = true;
            param.SourceColumn = "Node3Coord";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@LateralInspectionStartPoint";
            param.IsNullable = true;
            param.SourceColumn = "LateralInspectionStartPoint";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@LongitudinalStartOfLateral";
            param.IsNullable = true;
            param.SourceColumn = "LongitudinalStartOfLateral";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@CircumferentialStartOfLateral";
            param.IsNullable = true;
            param.SourceColumn = "CircumferentialStartOfLateral";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Node1Coord";
            param.IsNullable = true;
            param.SourceColumn = "Node1Coord";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Overview";
            param.IsNullable = true;
            param.SourceColumn = "Overview";
            this._adapter.InsertCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@DrbGrade";
            param.DbType = global::System.Data.DbType.StringFixedLength;
            param.IsNullable = true;
            param.SourceColumn = "DrbGrade";
            this._adapter.InsertCommand.Parameters.Add(param);
            this._adapter.UpdateCommand = new global::Microsoft.SqlServerCe.Client.SqlCeCommand();
            this._adapter.UpdateCommand.Connection = this.Connection;
            this._adapter.UpdateCommand.CommandText = @"UPDATE [Headers] SET [HeaderIndex] = @HeaderIndex, [Place] = @Place, [Location] = @Location, [Road] = @Road, [StartRef] = @StartRef, [EndRef] = @EndRef, [StartNodeType] = @StartNodeType, [EndNodeType] = @EndNodeType, [Flow] = @Flow, [Weather] = @Weather, [LocationDetails] = @LocationDetails, [Length] = @Length, [Shape] = @Shape, [Diameter] = @Diameter, [Pipe] = @Pipe, [Width] = @Width, [YearLaid] = @YearLaid, [Lining] = @Lining, [Material] = @Material, [Use] = @Use, [Operator] = @Operator, [Date] = @Date, [StartTime] = @StartTime, [EndTime] = @EndTime, [Cleansed] = @Cleansed, [Present] = @Present, [Purpose] = @Purpose, [Vehicle] = @Vehicle, [Camera] = @Camera, [TapeNumber] = @TapeNumber, [Comment] = @Comment, [Video] = @Video, [VideoStart] = @VideoStart, [VideoEnd] = @VideoEnd, [JobNumber] = @JobNumber, [PlanStartX] = @PlanStartX, [PlanStartY] = @PlanStartY, [PlanEndX] = @PlanEndX, [PlanEndY] = @PlanEndY, [OnPlan] = @OnPlan, [Colour] = @Colour, [ColourText] = @ColourText, [Depth] = @Depth, [Northing] = @Northing, [Easting] = @Easting, [InspectionMethod] = @InspectionMethod, [PipeUnitLength] = @PipeUnitLength, [Temperature] = @Temperature, [Standard] = @Standard, [VideoImageStorage] = @VideoImageStorage, [VideoImageLocationSystem] = @VideoImageLocationSystem, [VideoImageVolume] = @VideoImageVolume, [PhotographicStorage] = @PhotographicStorage, [PhotographicVolume] = @PhotographicVolume, [DrainageArea] = @DrainageArea, [Division] = @Division, [DepthAtFinish] = @DepthAtFinish, [PipeLengthReference] = @PipeLengthReference, [CriticalDrain] = @CriticalDrain, [DrainType] = @DrainType, [LiningType] = @LiningType, [Client] = @Client, [ClientJobRef] = @ClientJobRef, [FlowControl] = @FlowControl, [StartNodeCoord] = @StartNodeCoord, [FinishNodeCoord] = @FinishNodeCoord, [LandOwnership] = @LandOwnership, [InspectionStage] = @InspectionStage, [VideoImageFilename] = @VideoImageFilename, [ClientDefined1] = @ClientDefined1, [ClientDefined2] = @ClientDefined2, [ClientDefined3] = @ClientDefined3, [ClientDefined4] = @ClientDefined4, [ClientDefined5] = @ClientDefined5, [ImageStorageFormat] = @ImageStorageFormat, [VideoImageFormat] = @VideoImageFormat, [Node1Ref] = @Node1Ref, [Node3Ref] = @Node3Ref, [Node3Coord] = @Node3Coord, [LateralInspectionStartPoint] = @LateralInspectionStartPoint, [LongitudinalStartOfLateral] = @LongitudinalStartOfLateral, [CircumferentialStartOfLateral] = @CircumferentialStartOfLateral, [Node1Coord] = @Node1Coord, [Overview] = @Overview, [DrbGrade] = @DrbGrade WHERE (([HeaderIndex] = @Original_HeaderIndex))";
            this._adapter.UpdateCommand.CommandType = global::System.Data.CommandType.Text;
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@HeaderIndex";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "HeaderIndex";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Place";
            param.IsNullable = true;
            param.SourceColumn = "Place";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Location";
            param.IsNullable = true;
            param.SourceColumn = "Location";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Road";
            param.IsNullable = true;
            param.SourceColumn = "Road";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@StartRef";
            param.IsNullable = true;
            param.SourceColumn = "StartRef";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@EndRef";
            param.IsNullable = true;
            param.SourceColumn = "EndRef";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@StartNodeType";
            param.IsNullable = true;
            param.SourceColumn = "StartNodeType";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@EndNodeType";
            param.IsNullable = true;
            param.SourceColumn = "EndNodeType";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Flow";
            param.IsNullable = true;
            param.SourceColumn = "Flow";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Weather";
            param.IsNullable = true;
            param.SourceColumn = "Weather";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@LocationDetails";
            param.IsNullable = true;
            param.SourceColumn = "LocationDetails";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Length";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "Length";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Shape";
            param.IsNullable = true;
            param.SourceColumn = "Shape";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Diameter";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "Diameter";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Pipe";
            param.IsNullable = true;
            param.SourceColumn = "Pipe";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Width";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "Width";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@YearLaid";
            param.IsNullable = true;
            param.SourceColumn = "YearLaid";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Lining";
            param.IsNullable = true;
            param.SourceColumn = "Lining";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Material";
            param.IsNullable = true;
            param.SourceColumn = "Material";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Use";
            param.IsNullable = true;
            param.SourceColumn = "Use";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Operator";
            param.IsNullable = true;
            param.SourceColumn = "Operator";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Date";
            param.DbType = global::System.Data.DbType.DateTime;
            param.IsNullable = true;
            param.SourceColumn = "Date";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@StartTime";
            param.DbType = global::System.Data.DbType.DateTime;
            param.IsNullable = true;
            param.SourceColumn = "StartTime";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@EndTime";
            param.DbType = global::System.Data.DbType.DateTime;
            param.IsNullable = true;
            param.SourceColumn = "EndTime";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Cleansed";
            param.IsNullable = true;
            param.SourceColumn = "Cleansed";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Present";
            param.IsNullable = true;
            param.SourceColumn = "Present";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Purpose";
            param.IsNullable = true;
            param.SourceColumn = "Purpose";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Vehicle";
            param.IsNullable = true;
            param.SourceColumn = "Vehicle";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Camera";
            param.IsNullable = true;
            param.SourceColumn = "Camera";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@TapeNumber";
            param.IsNullable = true;
            param.SourceColumn = "TapeNumber";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Comment";
            param.IsNullable = true;
            param.SourceColumn = "Comment";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Video";
            param.IsNullable = true;
            param.SourceColumn = "Video";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoStart";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "VideoStart";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoEnd";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "VideoEnd";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@JobNumber";
            param.IsNullable = true;
            param.SourceColumn = "JobNumber";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PlanStartX";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "PlanStartX";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PlanStartY";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "PlanStartY";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PlanEndX";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "PlanEndX";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PlanEndY";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "PlanEndY";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@OnPlan";
            param.DbType = global::System.Data.DbType.Boolean;
            param.IsNullable = true;
            param.SourceColumn = "OnPlan";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Colour";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "Colour";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ColourText";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "ColourText";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Depth";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "Depth";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Northing";
            param.IsNullable = true;
            param.SourceColumn = "Northing";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Easting";
            param.IsNullable = true;
            param.SourceColumn = "Easting";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@InspectionMethod";
            param.IsNullable = true;
            param.SourceColumn = "InspectionMethod";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PipeUnitLength";
            param.DbType = global::System.Data.DbType.Double;
            param.IsNullable = true;
            param.SourceColumn = "PipeUnitLength";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Temperature";
            param.IsNullable = true;
            param.SourceColumn = "Temperature";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Standard";
            param.IsNullable = true;
            param.SourceColumn = "Standard";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoImageStorage";
            param.IsNullable = true;
            param.SourceColumn = "VideoImageStorage";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoImageLocationSystem";
            param.IsNullable = true;
            param.SourceColumn = "VideoImageLocationSystem";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoImageVolume";
            param.IsNullable = true;
            param.SourceColumn = "VideoImageVolume";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PhotographicStorage";
            param.IsNullable = true;
            param.SourceColumn = "PhotographicStorage";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PhotographicVolume";
            param.IsNullable = true;
            param.SourceColumn = "PhotographicVolume";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@DrainageArea";
            param.IsNullable = true;
            param.SourceColumn = "DrainageArea";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Division";
            param.IsNullable = true;
            param.SourceColumn = "Division";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@DepthAtFinish";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "DepthAtFinish";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@PipeLengthReference";
            param.IsNullable = true;
            param.SourceColumn = "PipeLengthReference";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@CriticalDrain";
            param.IsNullable = true;
            param.SourceColumn = "CriticalDrain";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@DrainType";
            param.IsNullable = true;
            param.SourceColumn = "DrainType";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@LiningType";
            param.IsNullable = true;
            param.SourceColumn = "LiningType";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Client";
            param.IsNullable = true;
            param.SourceColumn = "Client";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClientJobRef";
            param.IsNullable = true;
            param.SourceColumn = "ClientJobRef";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@FlowControl";
            param.IsNullable = true;
            param.SourceColumn = "FlowControl";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@StartNodeCoord";
            param.IsNullable = true;
            param.SourceColumn = "StartNodeCoord";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@FinishNodeCoord";
            param.IsNullable = true;
            param.SourceColumn = "FinishNodeCoord";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@LandOwnership";
            param.IsNullable = true;
            param.SourceColumn = "LandOwnership";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@InspectionStage";
            param.IsNullable = true;
            param.SourceColumn = "InspectionStage";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoImageFilename";
            param.IsNullable = true;
            param.SourceColumn = "VideoImageFilename";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClientDefined1";
            param.IsNullable = true;
            param.SourceColumn = "ClientDefined1";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClientDefined2";
            param.IsNullable = true;
            param.SourceColumn = "ClientDefined2";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClientDefined3";
            param.IsNullable = true;
            param.SourceColumn = "ClientDefined3";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClientDefined4";
            param.IsNullable = true;
            param.SourceColumn = "ClientDefined4";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ClientDefined5";
            param.IsNullable = true;
            param.SourceColumn = "ClientDefined5";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@ImageStorageFormat";
            param.IsNullable = true;
            param.SourceColumn = "ImageStorageFormat";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@VideoImageFormat";
            param.IsNullable = true;
            param.SourceColumn = "VideoImageFormat";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Node1Ref";
            param.IsNullable = true;
            param.SourceColumn = "Node1Ref";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Node3Ref";
            param.IsNullable = true;
            param.SourceColumn = "Node3Ref";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Node3Coord";
            param.IsNullable = true;
            param.SourceColumn = "Node3Coord";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@LateralInspectionStartPoint";
            param.IsNullable = true;
            param.SourceColumn = "LateralInspectionStartPoint";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@LongitudinalStartOfLateral";
            param.IsNullable = true;
            param.SourceColumn = "LongitudinalStartOfLateral";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@CircumferentialStartOfLateral";
            param.IsNullable = true;
            param.SourceColumn = "CircumferentialStartOfLateral";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Node1Coord";
            param.IsNullable = true;
            param.SourceColumn = "Node1Coord";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Overview";
            param.IsNullable = true;
            param.SourceColumn = "Overview";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@DrbGrade";
            param.DbType = global::System.Data.DbType.StringFixedLength;
            param.IsNullable = true;
            param.SourceColumn = "DrbGrade";
            this._adapter.UpdateCommand.Parameters.Add(param);
            param = new global::Microsoft.SqlServerCe.Client.SqlCeParameter();
            param.ParameterName = "@Original_HeaderIndex";
            param.DbType = global::System.Data.DbType.Int32;
            param.IsNullable = true;
            param.SourceColumn = "HeaderIndex";
            param.SourceVersion = global::System.Data.DataRowVersion.Original;
            this._adapter.UpdateCommand.Parameters.Add(param);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private void InitConnection() {
            this._connection = new global::Microsoft.SqlServerCe.Client.SqlCeConnection();
			this._connection.ConnectionString = global::LorvoliaUtils.Properties.Settings.Default.blankProjConnectionString;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private void InitCommandCollection() {
            this._commandCollection = new global::Microsoft.SqlServerCe.Client.SqlCeCommand[1];
            this._commandCollection[0] = new global::Microsoft.SqlServerCe.Client.SqlCeCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = @"
                      SELECT        HeaderIndex, Place, Location, Road, StartRef, EndRef, StartNodeType, EndNodeType, Flow, Weather, LocationDetails, Length, Shape, Diameter, Pipe, Width,
                      YearLaid, Lining, Material, [Use], Operator, Date, StartTime, EndTime, Cleansed, Present, Purpose, Vehicle, Camera, TapeNumber, Comment, Video, VideoStart,
                      VideoEnd, JobNumber, PlanStartX, PlanStartY, PlanEndX, PlanEndY, OnPlan, Colour, ColourText, Depth, Northing, Easting, InspectionMethod, PipeUnitLength,
                      Temperature, Standard, VideoImageStorage, VideoImageLocationSystem, VideoImageVolume, PhotographicStorage, PhotographicVolume, SSMA_TimeStamp,
                      DrainageArea, Division, DepthAtFinish, PipeLengthReference, CriticalDrain, DrainType, LiningType, Client, ClientJobRef, FlowControl, StartNodeCoord,
                      FinishNodeCoord, LandOwnership, InspectionStage, VideoImageFilename, ClientDefined1, ClientDefined2, ClientDefined3, ClientDefined4, ClientDefined5,
                      ImageStorageFormat, VideoImageFormat, Node1Ref, Node3Ref, Node3Coord, LateralInspectionStartPoint, LongitudinalStartOfLateral, CircumferentialStartOfLateral,
                      Node1Coord, Overview, DrbGrade
                      FROM            Headers
                    ";
            this._commandCollection[0].CommandType = global::System.Data.CommandType.Text;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Fill, true)]
        public virtual int Fill(ProjectDS.HeadersDataTable dataTable) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Select, true)]
        public virtual ProjectDS.HeadersDataTable GetData() {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            ProjectDS.HeadersDataTable dataTable = new ProjectDS.HeadersDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(ProjectDS.HeadersDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(ProjectDS dataSet) {
            return this.Adapter.Update(dataSet, "Headers");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(global::System.Data.DataRow dataRow) {
            return this.Adapter.Update(new global::System.Data.DataRow[] {
                        dataRow});
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(global::System.Data.DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Delete, true)]
        public virtual int Delete(int Original_HeaderIndex) {
            ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.DeleteCommand.Parameters[0])).Value = ((int)(Original_HeaderIndex));
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.DeleteCommand.Connection.State;
            if (((this.Adapter.DeleteCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.DeleteCommand.Connection.Open();
            }
            try {
                int returnValue = this.Adapter.DeleteCommand.ExecuteNonQuery();
                return returnValue;
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.DeleteCommand.Connection.Close();
                }
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(int HeaderIndex, string Place, string Location, string Road, string StartRef, string EndRef, string StartNodeType, string EndNodeType, string Flow, string Weather, string LocationDetails, global::System.Nullable<double> Length, string Shape, global::System.Nullable<double> Diameter, string Pipe, global::System.Nullable<double> Width, string YearLaid, string Lining, string Material, string Use, string Operator, global::System.Nullable<global::System.DateTime> Date, global::System.Nullable<global::System.DateTime> StartTime, global::System.Nullable<global::System.DateTime> EndTime, string Cleansed, string Present, string Purpose, string Vehicle, string Camera, string TapeNumber, string Comment, string Video, global::System.Nullable<int> VideoStart, global::System.Nullable<int> VideoEnd, string JobNumber, global::System.Nullable<double> PlanStartX, global::System.Nullable<double> PlanStartY, global::System.Nullable<double> PlanEndX, global::System.Nullable<double> PlanEndY, global::System.Nullable<bool> OnPlan, global::System.Nullable<int> Colour, global::System.Nullable<int> ColourText, global::System.Nullable<int> Depth, string Northing, string Easting, string InspectionMethod, global::System.Nullable<double> PipeUnitLength, string Temperature, string Standard, string VideoImageStorage, string VideoImageLocationSystem, string VideoImageVolume, string PhotographicStorage, string PhotographicVolume, string DrainageArea, string Division, global::System.Nullable<int> DepthAtFinish, string PipeLengthReference, string CriticalDrain, string DrainType, string LiningType, string Client, string ClientJobRef, string FlowControl, string StartNodeCoord, string FinishNodeCoord, string LandOwnership, string InspectionStage, string VideoImageFilename, string ClientDefined1, string ClientDefined2, string ClientDefined3, string ClientDefined4, string ClientDefined5, string ImageStorageFormat, string VideoImageFormat, string Node1Ref, string Node3Ref, string Node3Coord, string LateralInspectionStartPoint, string LongitudinalStartOfLateral, string CircumferentialStartOfLateral, string Node1Coord, string Overview, string DrbGrade) {
            ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[0])).Value = ((int)(HeaderIndex));
            if ((Place == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[1])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[1])).Value = ((string)(Place));
            }
            if ((Location == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[2])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[2])).Value = ((string)(Location));
            }
            if ((Road == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[3])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[3])).Value = ((string)(Road));
            }
            if ((StartRef == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[4])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[4])).Value = ((string)(StartRef));
            }
            if ((EndRef == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[5])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[5])).Value = ((string)(EndRef));
            }
            if ((StartNodeType == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[6])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[6])).Value = ((string)(StartNodeType));
            }
            if ((EndNodeType == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[7])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[7])).Value = ((string)(EndNodeType));
            }
            if ((Flow == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[8])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[8])).Value = ((string)(Flow));
            }
            if ((Weather == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[9])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[9])).Value = ((string)(Weather));
            }
            if ((LocationDetails == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[10])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[10])).Value = ((string)(LocationDetails));
            }
            if ((Length.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[11])).Value = ((double)(Length.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[11])).Value = global::System.DBNull.Value;
            }
            if ((Shape == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[12])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[12])).Value = ((string)(Shape));
            }
            if ((Diameter.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[13])).Value = ((double)(Diameter.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[13])).Value = global::System.DBNull.Value;
            }
            if ((Pipe == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[14])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[14])).Value = ((string)(Pipe));
            }
            if ((Width.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[15])).Value = ((double)(Width.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[15])).Value = global::System.DBNull.Value;
            }
            if ((YearLaid == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[16])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[16])).Value = ((string)(YearLaid));
            }
            if ((Lining == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[17])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[17])).Value = ((string)(Lining));
            }
            if ((Material == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[18])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[18])).Value = ((string)(Material));
            }
            if ((Use == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[19])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[19])).Value = ((string)(Use));
            }
            if ((Operator == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[20])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[20])).Value = ((string)(Operator));
            }
            if ((Date.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[21])).Value = ((System.DateTime)(Date.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[21])).Value = global::System.DBNull.Value;
            }
            if ((StartTime.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[22])).Value = ((System.DateTime)(StartTime.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[22])).Value = global::System.DBNull.Value;
            }
            if ((EndTime.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[23])).Value = ((System.DateTime)(EndTime.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[23])).Value = global::System.DBNull.Value;
            }
            if ((Cleansed == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[24])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[24])).Value = ((string)(Cleansed));
            }
            if ((Present == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[25])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[25])).Value = ((string)(Present));
            }
            if ((Purpose == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[26])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[26])).Value = ((string)(Purpose));
            }
            if ((Vehicle == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[27])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[27])).Value = ((string)(Vehicle));
            }
            if ((Camera == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[28])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[28])).Value = ((string)(Camera));
            }
            if ((TapeNumber == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[29])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[29])).Value = ((string)(TapeNumber));
            }
            if ((Comment == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[30])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[30])).Value = ((string)(Comment));
            }
            if ((Video == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[31])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[31])).Value = ((string)(Video));
            }
            if ((VideoStart.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[32])).Value = ((int)(VideoStart.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[32])).Value = global::System.DBNull.Value;
            }
            if ((VideoEnd.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[33])).Value = ((int)(VideoEnd.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[33])).Value = global::System.DBNull.Value;
            }
            if ((JobNumber == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[34])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[34])).Value = ((string)(JobNumber));
            }
            if ((PlanStartX.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[35])).Value = ((double)(PlanStartX.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[35])).Value = global::System.DBNull.Value;
            }
            if ((PlanStartY.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[36])).Value = ((double)(PlanStartY.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[36])).Value = global::System.DBNull.Value;
            }
            if ((PlanEndX.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[37])).Value = ((double)(PlanEndX.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[37])).Value = global::System.DBNull.Value;
            }
            if ((PlanEndY.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[38])).Value = ((double)(PlanEndY.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[38])).Value = global::System.DBNull.Value;
            }
            if ((OnPlan.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[39])).Value = ((bool)(OnPlan.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[39])).Value = global::System.DBNull.Value;
            }
            if ((Colour.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[40])).Value = ((int)(Colour.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[40])).Value = global::System.DBNull.Value;
            }
            if ((ColourText.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[41])).Value = ((int)(ColourText.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[41])).Value = global::System.DBNull.Value;
            }
            if ((Depth.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[42])).Value = ((int)(Depth.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[42])).Value = global::System.DBNull.Value;
            }
            if ((Northing == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[43])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[43])).Value = ((string)(Northing));
            }
            if ((Easting == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[44])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[44])).Value = ((string)(Easting));
            }
            if ((InspectionMethod == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[45])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[45])).Value = ((string)(InspectionMethod));
            }
            if ((PipeUnitLength.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[46])).Value = ((double)(PipeUnitLength.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[46])).Value = global::System.DBNull.Value;
            }
            if ((Temperature == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[47])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[47])).Value = ((string)(Temperature));
            }
            if ((Standard == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[48])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[48])).Value = ((string)(Standard));
            }
            if ((VideoImageStorage == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[49])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[49])).Value = ((string)(VideoImageStorage));
            }
            if ((VideoImageLocationSystem == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[50])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[50])).Value = ((string)(VideoImageLocationSystem));
            }
            if ((VideoImageVolume == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[51])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[51])).Value = ((string)(VideoImageVolume));
            }
            if ((PhotographicStorage == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[52])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[52])).Value = ((string)(PhotographicStorage));
            }
            if ((PhotographicVolume == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[53])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[53])).Value = ((string)(PhotographicVolume));
            }
            if ((DrainageArea == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[54])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[54])).Value = ((string)(DrainageArea));
            }
            if ((Division == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[55])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[55])).Value = ((string)(Division));
            }
            if ((DepthAtFinish.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[56])).Value = ((int)(DepthAtFinish.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[56])).Value = global::System.DBNull.Value;
            }
            if ((PipeLengthReference == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[57])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[57])).Value = ((string)(PipeLengthReference));
            }
            if ((CriticalDrain == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[58])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[58])).Value = ((string)(CriticalDrain));
            }
            if ((DrainType == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[59])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[59])).Value = ((string)(DrainType));
            }
            if ((LiningType == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[60])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[60])).Value = ((string)(LiningType));
            }
            if ((Client == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[61])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[61])).Value = ((string)(Client));
            }
            if ((ClientJobRef == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[62])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[62])).Value = ((string)(ClientJobRef));
            }
            if ((FlowControl == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[63])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[63])).Value = ((string)(FlowControl));
            }
            if ((StartNodeCoord == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[64])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[64])).Value = ((string)(StartNodeCoord));
            }
            if ((FinishNodeCoord == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[65])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[65])).Value = ((string)(FinishNodeCoord));
            }
            if ((LandOwnership == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[66])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[66])).Value = ((string)(LandOwnership));
            }
            if ((InspectionStage == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[67])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[67])).Value = ((string)(InspectionStage));
            }
            if ((VideoImageFilename == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[68])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[68])).Value = ((string)(VideoImageFilename));
            }
            if ((ClientDefined1 == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[69])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[69])).Value = ((string)(ClientDefined1));
            }
            if ((ClientDefined2 == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[70])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[70])).Value = ((string)(ClientDefined2));
            }
            if ((ClientDefined3 == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[71])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[71])).Value = ((string)(ClientDefined3));
            }
            if ((ClientDefined4 == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[72])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[72])).Value = ((string)(ClientDefined4));
            }
            if ((ClientDefined5 == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[73])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[73])).Value = ((string)(ClientDefined5));
            }
            if ((ImageStorageFormat == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[74])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[74])).Value = ((string)(ImageStorageFormat));
            }
            if ((VideoImageFormat == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[75])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[75])).Value = ((string)(VideoImageFormat));
            }
            if ((Node1Ref == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[76])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[76])).Value = ((string)(Node1Ref));
            }
            if ((Node3Ref == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[77])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[77])).Value = ((string)(Node3Ref));
            }
            if ((Node3Coord == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[78])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[78])).Value = ((string)(Node3Coord));
            }
            if ((LateralInspectionStartPoint == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[79])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[79])).Value = ((string)(LateralInspectionStartPoint));
            }
            if ((LongitudinalStartOfLateral == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[80])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[80])).Value = ((string)(LongitudinalStartOfLateral));
            }
            if ((CircumferentialStartOfLateral == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[81])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[81])).Value = ((string)(CircumferentialStartOfLateral));
            }
            if ((Node1Coord == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[82])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[82])).Value = ((string)(Node1Coord));
            }
            if ((Overview == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[83])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[83])).Value = ((string)(Overview));
            }
            if ((DrbGrade == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[84])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.InsertCommand.Parameters[84])).Value = ((string)(DrbGrade));
            }
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            try {
                int returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
                return returnValue;
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(int HeaderIndex, string Place, string Location, string Road, string StartRef, string EndRef, string StartNodeType, string EndNodeType, string Flow, string Weather, string LocationDetails, global::System.Nullable<double> Length, string Shape, global::System.Nullable<double> Diameter, string Pipe, global::System.Nullable<double> Width, string YearLaid, string Lining, string Material, string Use, string Operator, global::System.Nullable<global::System.DateTime> Date, global::System.Nullable<global::System.DateTime> StartTime, global::System.Nullable<global::System.DateTime> EndTime, string Cleansed, string Present, string Purpose, string Vehicle, string Camera, string TapeNumber, string Comment, string Video, global::System.Nullable<int> VideoStart, global::System.Nullable<int> VideoEnd, string JobNumber, global::System.Nullable<double> PlanStartX, global::System.Nullable<double> PlanStartY, global::System.Nullable<double> PlanEndX, global::System.Nullable<double> PlanEndY, global::System.Nullable<bool> OnPlan, global::System.Nullable<int> Colour, global::System.Nullable<int> ColourText, global::System.Nullable<int> Depth, string Northing, string Easting, string InspectionMethod, global::System.Nullable<double> PipeUnitLength, string Temperature, string Standard, string VideoImageStorage, string VideoImageLocationSystem, string VideoImageVolume, string PhotographicStorage, string PhotographicVolume, string DrainageArea, string Division, global::System.Nullable<int> DepthAtFinish, string PipeLengthReference, string CriticalDrain, string DrainType, string LiningType, string Client, string ClientJobRef, string FlowControl, string StartNodeCoord, string FinishNodeCoord, string LandOwnership, string InspectionStage, string VideoImageFilename, string ClientDefined1, string ClientDefined2, string ClientDefined3, string ClientDefined4, string ClientDefined5, string ImageStorageFormat, string VideoImageFormat, string Node1Ref, string Node3Ref, string Node3Coord, string LateralInspectionStartPoint, string LongitudinalStartOfLateral, string CircumferentialStartOfLateral, string Node1Coord, string Overview, string DrbGrade, int Original_HeaderIndex) {
            ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[0])).Value = ((int)(HeaderIndex));
            if ((Place == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[1])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[1])).Value = ((string)(Place));
            }
            if ((Location == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[2])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[2])).Value = ((string)(Location));
            }
            if ((Road == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[3])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[3])).Value = ((string)(Road));
            }
            if ((StartRef == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[4])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[4])).Value = ((string)(StartRef));
            }
            if ((EndRef == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[5])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[5])).Value = ((string)(EndRef));
            }
            if ((StartNodeType == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[6])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[6])).Value = ((string)(StartNodeType));
            }
            if ((EndNodeType == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[7])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[7])).Value = ((string)(EndNodeType));
            }
            if ((Flow == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[8])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[8])).Value = ((string)(Flow));
            }
            if ((Weather == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[9])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[9])).Value = ((string)(Weather));
            }
            if ((LocationDetails == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[10])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[10])).Value = ((string)(LocationDetails));
            }
            if ((Length.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[11])).Value = ((double)(Length.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[11])).Value = global::System.DBNull.Value;
            }
            if ((Shape == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[12])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[12])).Value = ((string)(Shape));
            }
            if ((Diameter.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[13])).Value = ((double)(Diameter.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[13])).Value = global::System.DBNull.Value;
            }
            if ((Pipe == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[14])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[14])).Value = ((string)(Pipe));
            }
            if ((Width.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[15])).Value = ((double)(Width.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[15])).Value = global::System.DBNull.Value;
            }
            if ((YearLaid == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[16])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[16])).Value = ((string)(YearLaid));
            }
            if ((Lining == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[17])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[17])).Value = ((string)(Lining));
            }
            if ((Material == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[18])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[18])).Value = ((string)(Material));
            }
            if ((Use == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[19])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[19])).Value = ((string)(Use));
            }
            if ((Operator == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[20])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[20])).Value = ((string)(Operator));
            }
            if ((Date.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[21])).Value = ((System.DateTime)(Date.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[21])).Value = global::System.DBNull.Value;
            }
            if ((StartTime.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[22])).Value = ((System.DateTime)(StartTime.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[22])).Value = global::System.DBNull.Value;
            }
            if ((EndTime.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[23])).Value = ((System.DateTime)(EndTime.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[23])).Value = global::System.DBNull.Value;
            }
            if ((Cleansed == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[24])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[24])).Value = ((string)(Cleansed));
            }
            if ((Present == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[25])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[25])).Value = ((string)(Present));
            }
            if ((Purpose == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[26])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[26])).Value = ((string)(Purpose));
            }
            if ((Vehicle == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[27])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[27])).Value = ((string)(Vehicle));
            }
            if ((Camera == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[28])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[28])).Value = ((string)(Camera));
            }
            if ((TapeNumber == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[29])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[29])).Value = ((string)(TapeNumber));
            }
            if ((Comment == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[30])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[30])).Value = ((string)(Comment));
            }
            if ((Video == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[31])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[31])).Value = ((string)(Video));
            }
            if ((VideoStart.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[32])).Value = ((int)(VideoStart.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[32])).Value = global::System.DBNull.Value;
            }
            if ((VideoEnd.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[33])).Value = ((int)(VideoEnd.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[33])).Value = global::System.DBNull.Value;
            }
            if ((JobNumber == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[34])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[34])).Value = ((string)(JobNumber));
            }
            if ((PlanStartX.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[35])).Value = ((double)(PlanStartX.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[35])).Value = global::System.DBNull.Value;
            }
            if ((PlanStartY.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[36])).Value = ((double)(PlanStartY.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[36])).Value = global::System.DBNull.Value;
            }
            if ((PlanEndX.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[37])).Value = ((double)(PlanEndX.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[37])).Value = global::System.DBNull.Value;
            }
            if ((PlanEndY.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[38])).Value = ((double)(PlanEndY.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[38])).Value = global::System.DBNull.Value;
            }
            if ((OnPlan.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[39])).Value = ((bool)(OnPlan.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[39])).Value = global::System.DBNull.Value;
            }
            if ((Colour.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[40])).Value = ((int)(Colour.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[40])).Value = global::System.DBNull.Value;
            }
            if ((ColourText.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[41])).Value = ((int)(ColourText.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[41])).Value = global::System.DBNull.Value;
            }
            if ((Depth.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[42])).Value = ((int)(Depth.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[42])).Value = global::System.DBNull.Value;
            }
            if ((Northing == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[43])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[43])).Value = ((string)(Northing));
            }
            if ((Easting == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[44])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[44])).Value = ((string)(Easting));
            }
            if ((InspectionMethod == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[45])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[45])).Value = ((string)(InspectionMethod));
            }
            if ((PipeUnitLength.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[46])).Value = ((double)(PipeUnitLength.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[46])).Value = global::System.DBNull.Value;
            }
            if ((Temperature == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[47])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[47])).Value = ((string)(Temperature));
            }
            if ((Standard == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[48])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[48])).Value = ((string)(Standard));
            }
            if ((VideoImageStorage == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[49])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[49])).Value = ((string)(VideoImageStorage));
            }
            if ((VideoImageLocationSystem == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[50])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[50])).Value = ((string)(VideoImageLocationSystem));
            }
            if ((VideoImageVolume == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[51])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[51])).Value = ((string)(VideoImageVolume));
            }
            if ((PhotographicStorage == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[52])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[52])).Value = ((string)(PhotographicStorage));
            }
            if ((PhotographicVolume == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[53])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[53])).Value = ((string)(PhotographicVolume));
            }
            if ((DrainageArea == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[54])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[54])).Value = ((string)(DrainageArea));
            }
            if ((Division == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[55])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[55])).Value = ((string)(Division));
            }
            if ((DepthAtFinish.HasValue == true)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[56])).Value = ((int)(DepthAtFinish.Value));
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[56])).Value = global::System.DBNull.Value;
            }
            if ((PipeLengthReference == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[57])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[57])).Value = ((string)(PipeLengthReference));
            }
            if ((CriticalDrain == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[58])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[58])).Value = ((string)(CriticalDrain));
            }
            if ((DrainType == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[59])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[59])).Value = ((string)(DrainType));
            }
            if ((LiningType == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[60])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[60])).Value = ((string)(LiningType));
            }
            if ((Client == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[61])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[61])).Value = ((string)(Client));
            }
            if ((ClientJobRef == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[62])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[62])).Value = ((string)(ClientJobRef));
            }
            if ((FlowControl == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[63])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[63])).Value = ((string)(FlowControl));
            }
            if ((StartNodeCoord == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[64])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[64])).Value = ((string)(StartNodeCoord));
            }
            if ((FinishNodeCoord == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[65])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[65])).Value = ((string)(FinishNodeCoord));
            }
            if ((LandOwnership == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[66])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[66])).Value = ((string)(LandOwnership));
            }
            if ((InspectionStage == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[67])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[67])).Value = ((string)(InspectionStage));
            }
            if ((VideoImageFilename == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[68])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[68])).Value = ((string)(VideoImageFilename));
            }
            if ((ClientDefined1 == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[69])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[69])).Value = ((string)(ClientDefined1));
            }
            if ((ClientDefined2 == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[70])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[70])).Value = ((string)(ClientDefined2));
            }
            if ((ClientDefined3 == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[71])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[71])).Value = ((string)(ClientDefined3));
            }
            if ((ClientDefined4 == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[72])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[72])).Value = ((string)(ClientDefined4));
            }
            if ((ClientDefined5 == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[73])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[73])).Value = ((string)(ClientDefined5));
            }
            if ((ImageStorageFormat == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[74])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[74])).Value = ((string)(ImageStorageFormat));
            }
            if ((VideoImageFormat == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[75])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[75])).Value = ((string)(VideoImageFormat));
            }
            if ((Node1Ref == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[76])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[76])).Value = ((string)(Node1Ref));
            }
            if ((Node3Ref == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[77])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[77])).Value = ((string)(Node3Ref));
            }
            if ((Node3Coord == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[78])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[78])).Value = ((string)(Node3Coord));
            }
            if ((LateralInspectionStartPoint == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[79])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[79])).Value = ((string)(LateralInspectionStartPoint));
            }
            if ((LongitudinalStartOfLateral == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[80])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[80])).Value = ((string)(LongitudinalStartOfLateral));
            }
            if ((CircumferentialStartOfLateral == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[81])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[81])).Value = ((string)(CircumferentialStartOfLateral));
            }
            if ((Node1Coord == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[82])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[82])).Value = ((string)(Node1Coord));
            }
            if ((Overview == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[83])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[83])).Value = ((string)(Overview));
            }
            if ((DrbGrade == null)) {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[84])).Value = global::System.DBNull.Value;
            }
            else {
                ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[84])).Value = ((string)(DrbGrade));
            }
            ((global::Microsoft.SqlServerCe.Client.SqlCeParameter)(this.Adapter.UpdateCommand.Parameters[85])).Value = ((int)(Original_HeaderIndex));
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.UpdateCommand.Connection.State;
            if (((this.Adapter.UpdateCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.UpdateCommand.Connection.Open();
            }
            try {
                int returnValue = this.Adapter.UpdateCommand.ExecuteNonQuery();
                return returnValue;
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.UpdateCommand.Connection.Close();
                }
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(string Place, string Location, string Road, string StartRef, string EndRef, string StartNodeType, string EndNodeType, string Flow, string Weather, string LocationDetails, global::System.Nullable<double> Length, string Shape, global::System.Nullable<double> Diameter, string Pipe, global::System.Nullable<double> Width, string YearLaid, string Lining, string Material, string Use, string Operator, global::System.Nullable<global::System.DateTime> Date, global::System.Nullable<global::System.DateTime> StartTime, global::System.Nullable<global::System.DateTime> EndTime, string Cleansed, string Present, string Purpose, string Vehicle, string Camera, string TapeNumber, string Comment, string Video, global::System.Nullable<int> VideoStart, global::System.Nullable<int> VideoEnd, string JobNumber, global::System.Nullable<double> PlanStartX, global::System.Nullable<double> PlanStartY, global::System.Nullable<double> PlanEndX, global::System.Nullable<double> PlanEndY, global::System.Nullable<bool> OnPlan, global::System.Nullable<int> Colour, global::System.Nullable<int> ColourText, global::System.Nullable<int> Depth, string Northing, string Easting, string InspectionMethod, global::System.Nullable<double> PipeUnitLength, string Temperature, string Standard, string VideoImageStorage, string VideoImageLocationSystem, string VideoImageVolume, string PhotographicStorage, string PhotographicVolume, string DrainageArea, string Division, global::System.Nullable<int> DepthAtFinish, string PipeLengthReference, string CriticalDrain, string DrainType, string LiningType, string Client, string ClientJobRef, string FlowControl, string StartNodeCoord, string FinishNodeCoord, string LandOwnership, string InspectionStage, string VideoImageFilename, string ClientDefined1, string ClientDefined2, string ClientDefined3, string ClientDefined4, string ClientDefined5, string ImageStorageFormat, string VideoImageFormat, string Node1Ref, string Node3Ref, string Node3Coord, string LateralInspectionStartPoint, string LongitudinalStartOfLateral, string CircumferentialStartOfLateral, string Node1Coord, string Overview, string DrbGrade, int Original_HeaderIndex) {
            return this.Update(Original_HeaderIndex, Place, Location, Road, StartRef, EndRef, StartNodeType, EndNodeType, Flow, Weather, LocationDetails, Length, Shape, Diameter, Pipe, Width, YearLaid, Lining, Material, Use, Operator, Date, StartTime, EndTime, Cleansed, Present, Purpose, Vehicle, Camera, TapeNumber, Comment, Video, VideoStart, VideoEnd, JobNumber, PlanStartX, PlanStartY, PlanEndX, PlanEndY, OnPlan, Colour, ColourText, Depth, Northing, Easting, InspectionMethod, PipeUnitLength, Temperature, Standard, VideoImageStorage, VideoImageLocationSystem, VideoImageVolume, PhotographicStorage, PhotographicVolume, DrainageArea, Division, DepthAtFinish, PipeLengthReference, CriticalDrain, DrainType, LiningType, Client, ClientJobRef, FlowControl, StartNodeCoord, FinishNodeCoord, LandOwnership, InspectionStage, VideoImageFilename, ClientDefined1, ClientDefined2, ClientDefined3, ClientDefined4, ClientDefined5, ImageStorageFormat, VideoImageFormat, Node1Ref, Node3Ref, Node3Coord, LateralInspectionStartPoint, LongitudinalStartOfLateral, CircumferentialStartOfLateral, Node1Coord, Overview, DrbGrade, Original_HeaderIndex);
        }
    }
}

#pragma warning restore 1591
