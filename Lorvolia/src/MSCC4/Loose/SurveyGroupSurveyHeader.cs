namespace Lorvolia.MSCC4.Loose {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupSurveyHeader {
        
        private string _client;
        
        private string _nameOfSurveyor;
        
        private string _clientsJobRef;
        
        private string _contractorsJobRef;
        
        private string _drainageArea;
        
        private string _divisionDistrict;
        
        private string _pipelineLengthRef;
        
        private System.DateTime _date;
        
        private string _time;
        
        private string _locationStreet;
        
        private string _locationTown;
        
        private string _locationTypeCode;
        
        private string _startNodeRef;
        
        private decimal _depthAtStartNode;
        
        private string _finishNodeRef;
        
        private decimal _depthAtFinishNode;
        
        private string _useOfDrainSewer;
        
        private string _typeOfDrainSewer;
        
        private string _direction;
        
        private string _heightDiameter;
        
        private string _width;
        
        private string _shape;
        
        private string _material;
        
        private string _liningMaterial;
        
        private string _liningType;
        
        private string _precleaned;
        
        private string _generalRemarks;
        
        private string _criticalDrainSewer;
        
        private string _purposeOfInspection;
        
        private string _flowControlMeasures;
        
        private string _weather;

        private string _temperature;

        private decimal _pipeUnitLength;

        private decimal _expectedLength;

        private string _yearConstructed;
        
        private string _methodOfInspection;
        
        private string _standard;
        
        private string _videoImageStorage;
        
        private string _videoImageLocationSystem;
        
        private string _videoImageVolume;
        
        private string _photographicStorage;
        
        private string _photographicVolume;
        
        private string _clientDefined1;
        
        private string _clientDefined2;
        
        private string _clientDefined3;
        
        private string _videoFileName;
        
        private bool locationTypeCodeFieldSpecified = true;
        
        private bool depthAtStartNodeFieldSpecified = true;
        
        private bool depthAtFinishNodeFieldSpecified = true;
        
        private bool useOfDrainSewerFieldSpecified = true;
        
        private bool typeOfDrainSewerFieldSpecified = true;
        
        private bool shapeFieldSpecified = true;
        
        private bool materialFieldSpecified = true;
        
        private bool liningMaterialFieldSpecified = true;
        
        private bool liningTypeFieldSpecified = true;
        
        private bool purposeOfInspectionFieldSpecified = true;
        
        private bool flowControlMeasuresFieldSpecified = true;
        
        private bool weatherFieldSpecified = true;

        private bool temperatureFieldSpecified = true;

        private bool pipeUnitLengthFieldSpecified = true;

        private bool expectedLengthFieldSpecified = true;

        private bool videoImageStorageFieldSpecified = true;
        
        private bool videoImageLocationSystemFieldSpecified = true;
        
        private bool photographicStorageFieldSpecified = true;

        private bool _nameOfSurveyorSpecified = true;

        private bool _clientsJobRefSpecified = true;

        private bool _contractorsJobRefSpecified = true;

        private bool _drainageAreaSpecified = true;

        private bool _divisionDistrictSpecified = true;

        private bool _pipelineLengthRefSpecified = true;

        private bool _dateSpecified = true;

        private bool _timeSpecified = true;

        private bool _locationStreetSpecified = true;

        private bool _locationTownSpecified = true;

        private bool _startNodeRefSpecified = true;

        private bool _finishNodeRefSpecified = true;

        private bool _directionSpecified = true;

        private bool _heightDiameterSpecified = true;

        private bool _widthSpecified = true;

        private bool _precleanedSpecified = true;

        private bool _generalRemarksSpecified = true;

        private bool _criticalDrainSewerSpecified = true;

        private bool _yearConstructedSpecified = true;

        private bool _methodOfInspectionSpecified = true;

        private bool _standardSpecified = true;

        private bool _videoImageVolumeSpecified = true;

        private bool _photographicVolumeSpecified = true;

        private bool _clientDefined1Specified = true;

        private bool _clientDefined2Specified = true;

        private bool _clientDefined3Specified = true;

        private bool _videoFileNameSpecified = true;
        
        public string Client {
            get {
                return this._client;
            }
            set {
                this._client = value;
            }
        }
        
        public string NameOfSurveyor {
            get {
                return this._nameOfSurveyor;
            }
            set {
                this._nameOfSurveyor = value;
            }
        }
        
        public string ClientsJobRef {
            get {
                return this._clientsJobRef;
            }
            set {
                this._clientsJobRef = value;
            }
        }
        
        public string ContractorsJobRef {
            get {
                return this._contractorsJobRef;
            }
            set {
                this._contractorsJobRef = value;
            }
        }
        
        public string DrainageArea {
            get {
                return this._drainageArea;
            }
            set {
                this._drainageArea = value;
            }
        }
        
        public string DivisionDistrict {
            get {
                return this._divisionDistrict;
            }
            set {
                this._divisionDistrict = value;
            }
        }
        
        public string PipelineLengthRef {
            get {
                return this._pipelineLengthRef;
            }
            set {
                this._pipelineLengthRef = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Date {
            get {
                return this._date;
            }
            set {
                this._date = value;
            }
        }
        
        public string Time {
            get {
                return this._time;
            }
            set {
                this._time = value;
            }
        }
        
        public string LocationStreet {
            get {
                return this._locationStreet;
            }
            set {
                this._locationStreet = value;
            }
        }
        
        public string LocationTown {
            get {
                return this._locationTown;
            }
            set {
                this._locationTown = value;
            }
        }
        
        public string LocationTypeCode {
            get {
                return this._locationTypeCode;
            }
            set {
                this._locationTypeCode = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationTypeCodeSpecified {
            get {
                return this.locationTypeCodeFieldSpecified;
            }
            set {
                this.locationTypeCodeFieldSpecified = value;
            }
        }

        public string StartNodeRef {
            get {
                return this._startNodeRef;
            }
            set {
                this._startNodeRef = value;
            }
        }
        
        public decimal DepthAtStartNode {
            get {
                return this._depthAtStartNode;
            }
            set {
                this._depthAtStartNode = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DepthAtStartNodeSpecified {
            get {
                return this.depthAtStartNodeFieldSpecified;
            }
            set {
                this.depthAtStartNodeFieldSpecified = value;
            }
        }

        public string FinishNodeRef {
            get {
                return this._finishNodeRef;
            }
            set {
                this._finishNodeRef = value;
            }
        }

        public decimal DepthAtFinishNode {
            get {
                return this._depthAtFinishNode;
            }
            set {
                this._depthAtFinishNode = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DepthAtFinishNodeSpecified {
            get {
                return this.depthAtFinishNodeFieldSpecified;
            }
            set {
                this.depthAtFinishNodeFieldSpecified = value;
            }
        }
        
        public string UseOfDrainSewer {
            get {
                return this._useOfDrainSewer;
            }
            set {
                this._useOfDrainSewer = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseOfDrainSewerSpecified {
            get {
                return this.useOfDrainSewerFieldSpecified;
            }
            set {
                this.useOfDrainSewerFieldSpecified = value;
            }
        }
        
        public string TypeOfDrainSewer {
            get {
                return this._typeOfDrainSewer;
            }
            set {
                this._typeOfDrainSewer = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeOfDrainSewerSpecified {
            get {
                return this.typeOfDrainSewerFieldSpecified;
            }
            set {
                this.typeOfDrainSewerFieldSpecified = value;
            }
        }

        public string Direction {
            get {
                return this._direction;
            }
            set {
                this._direction = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string HeightDiameter {
            get {
                return this._heightDiameter;
            }
            set {
                this._heightDiameter = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Width {
            get {
                return this._width;
            }
            set {
                this._width = value;
            }
        }
        
        public string Shape {
            get {
                return this._shape;
            }
            set {
                this._shape = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShapeSpecified {
            get {
                return this.shapeFieldSpecified;
            }
            set {
                this.shapeFieldSpecified = value;
            }
        }
        
        public string Material {
            get {
                return this._material;
            }
            set {
                this._material = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaterialSpecified {
            get {
                return this.materialFieldSpecified;
            }
            set {
                this.materialFieldSpecified = value;
            }
        }
        
        public string LiningMaterial {
            get {
                return this._liningMaterial;
            }
            set {
                this._liningMaterial = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LiningMaterialSpecified {
            get {
                return this.liningMaterialFieldSpecified;
            }
            set {
                this.liningMaterialFieldSpecified = value;
            }
        }
        
        public string LiningType {
            get {
                return this._liningType;
            }
            set {
                this._liningType = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LiningTypeSpecified {
            get {
                return this.liningTypeFieldSpecified;
            }
            set {
                this.liningTypeFieldSpecified = value;
            }
        }
        
        public string Precleaned {
            get {
                return this._precleaned;
            }
            set {
                this._precleaned = value;
            }
        }
        
        public string GeneralRemarks {
            get {
                return this._generalRemarks;
            }
            set {
                this._generalRemarks = value;
            }
        }
        
        public string CriticalDrainSewer {
            get {
                return this._criticalDrainSewer;
            }
            set {
                this._criticalDrainSewer = value;
            }
        }
        
        public string PurposeOfInspection {
            get {
                return this._purposeOfInspection;
            }
            set {
                this._purposeOfInspection = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PurposeOfInspectionSpecified {
            get {
                return this.purposeOfInspectionFieldSpecified;
            }
            set {
                this.purposeOfInspectionFieldSpecified = value;
            }
        }
        
        public string FlowControlMeasures {
            get {
                return this._flowControlMeasures;
            }
            set {
                this._flowControlMeasures = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowControlMeasuresSpecified {
            get {
                return this.flowControlMeasuresFieldSpecified;
            }
            set {
                this.flowControlMeasuresFieldSpecified = value;
            }
        }
        
        public string Weather {
            get {
                return this._weather;
            }
            set {
                this._weather = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeatherSpecified {
            get {
                return this.weatherFieldSpecified;
            }
            set {
                this.weatherFieldSpecified = value;
            }
        }

        public string Temperature {
            get {
                return this._temperature;
            }
            set {
                this._temperature = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TemperatureSpecified {
            get {
                return this.temperatureFieldSpecified;
            }
            set {
                this.temperatureFieldSpecified = value;
            }
        }
        
        public decimal PipeUnitLength {
            get {
                return this._pipeUnitLength;
            }
            set {
                this._pipeUnitLength = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PipeUnitLengthSpecified {
            get {
                return this.pipeUnitLengthFieldSpecified;
            }
            set {
                this.pipeUnitLengthFieldSpecified = value;
            }
        }
        
        public decimal ExpectedLength {
            get {
                return this._expectedLength;
            }
            set {
                this._expectedLength = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpectedLengthSpecified {
            get {
                return this.expectedLengthFieldSpecified;
            }
            set {
                this.expectedLengthFieldSpecified = value;
            }
        }
        
        public string YearConstructed {
            get {
                return this._yearConstructed;
            }
            set {
                this._yearConstructed = value;
            }
        }
        
        public string MethodOfInspection {
            get {
                return this._methodOfInspection;
            }
            set {
                this._methodOfInspection = value;
            }
        }
        
        public string Standard {
            get {
                return this._standard;
            }
            set {
                this._standard = value;
            }
        }
        
        public string VideoImageStorage {
            get {
                return this._videoImageStorage;
            }
            set {
                this._videoImageStorage = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoImageStorageSpecified {
            get {
                return this.videoImageStorageFieldSpecified;
            }
            set {
                this.videoImageStorageFieldSpecified = value;
            }
        }
        
        public string VideoImageLocationSystem {
            get {
                return this._videoImageLocationSystem;
            }
            set {
                this._videoImageLocationSystem = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoImageLocationSystemSpecified {
            get {
                return this.videoImageLocationSystemFieldSpecified;
            }
            set {
                this.videoImageLocationSystemFieldSpecified = value;
            }
        }
        
        public string VideoImageVolume {
            get {
                return this._videoImageVolume;
            }
            set {
                this._videoImageVolume = value;
            }
        }
        
        public string PhotographicStorage {
            get {
                return this._photographicStorage;
            }
            set {
                this._photographicStorage = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PhotographicStorageSpecified {
            get {
                return this.photographicStorageFieldSpecified;
            }
            set {
                this.photographicStorageFieldSpecified = value;
            }
        }
        
        public string PhotographicVolume {
            get {
                return this._photographicVolume;
            }
            set {
                this._photographicVolume = value;
            }
        }
        
        public string ClientDefined1 {
            get {
                return this._clientDefined1;
            }
            set {
                this._clientDefined1 = value;
            }
        }
        
        public string ClientDefined2 {
            get {
                return this._clientDefined2;
            }
            set {
                this._clientDefined2 = value;
            }
        }
        
        public string ClientDefined3 {
            get {
                return this._clientDefined3;
            }
            set {
                this._clientDefined3 = value;
            }
        }
        
        public string VideoFileName {
            get {
                return this._videoFileName;
            }
            set {
                this._videoFileName = value;
            }
        }

        private static XmlSerializer serializer;
        
        private static XmlSerializer Serializer {
            get {
                if ((serializer == null)) {
                    serializer = new XmlSerializerFactory().CreateSerializer(typeof(SurveyGroupSurveyHeader));
                }
                return serializer;
            }
        }

        private bool _clientSpecified = true;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientSpecified {
            get {
                return this._clientSpecified;
            }
            set {
                this._clientSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NameOfSurveyorSpecified {
            get {
                return this._nameOfSurveyorSpecified;
            }
            set {
                this._nameOfSurveyorSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientsJobRefSpecified {
            get {
                return this._clientsJobRefSpecified;
            }
            set {
                this._clientsJobRefSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContractorsJobRefSpecified {
            get {
                return this._contractorsJobRefSpecified;
            }
            set {
                this._contractorsJobRefSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrainageAreaSpecified {
            get {
                return this._drainageAreaSpecified;
            }
            set {
                this._drainageAreaSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DivisionDistrictSpecified {
            get {
                return this._divisionDistrictSpecified;
            }
            set {
                this._divisionDistrictSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PipelineLengthRefSpecified {
            get {
                return this._pipelineLengthRefSpecified;
            }
            set {
                this._pipelineLengthRefSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateSpecified {
            get {
                return this._dateSpecified;
            }
            set {
                this._dateSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeSpecified {
            get {
                return this._timeSpecified;
            }
            set {
                this._timeSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationStreetSpecified {
            get {
                return this._locationStreetSpecified;
            }
            set {
                this._locationStreetSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationTownSpecified {
            get {
                return this._locationTownSpecified;
            }
            set {
                this._locationTownSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartNodeRefSpecified {
            get {
                return this._startNodeRefSpecified;
            }
            set {
                this._startNodeRefSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FinishNodeRefSpecified {
            get {
                return this._finishNodeRefSpecified;
            }
            set {
                this._finishNodeRefSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DirectionSpecified {
            get {
                return this._directionSpecified;
            }
            set {
                this._directionSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeightDiameterSpecified {
            get {
                return this._heightDiameterSpecified;
            }
            set {
                this._heightDiameterSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidthSpecified {
            get {
                return this._widthSpecified;
            }
            set {
                this._widthSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrecleanedSpecified {
            get {
                return this._precleanedSpecified;
            }
            set {
                this._precleanedSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GeneralRemarksSpecified {
            get {
                return this._generalRemarksSpecified;
            }
            set {
                this._generalRemarksSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CriticalDrainSewerSpecified {
            get {
                return this._criticalDrainSewerSpecified;
            }
            set {
                this._criticalDrainSewerSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool YearConstructedSpecified {
            get {
                return this._yearConstructedSpecified;
            }
            set {
                this._yearConstructedSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MethodOfInspectionSpecified {
            get {
                return this._methodOfInspectionSpecified;
            }
            set {
                this._methodOfInspectionSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StandardSpecified {
            get {
                return this._standardSpecified;
            }
            set {
                this._standardSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoImageVolumeSpecified {
            get {
                return this._videoImageVolumeSpecified;
            }
            set {
                this._videoImageVolumeSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PhotographicVolumeSpecified {
            get {
                return this._photographicVolumeSpecified;
            }
            set {
                this._photographicVolumeSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientDefined1Specified {
            get {
                return this._clientDefined1Specified;
            }
            set {
                this._clientDefined1Specified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientDefined2Specified {
            get {
                return this._clientDefined2Specified;
            }
            set {
                this._clientDefined2Specified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientDefined3Specified {
            get {
                return this._clientDefined3Specified;
            }
            set {
                this._clientDefined3Specified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoFileNameSpecified {
            get {
                return this._videoFileNameSpecified;
            }
            set {
                this._videoFileNameSpecified = value;
            }
        }
        
        /// <summary>
        /// Serializes current SurveyGroupSurveyHeader object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public virtual string Serialize() {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try {
                memoryStream = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings xmlWriterSettings = new System.Xml.XmlWriterSettings();
                xmlWriterSettings.Indent = true;
                xmlWriterSettings.IndentChars = "  ";
                System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(memoryStream, xmlWriterSettings);
                Serializer.Serialize(xmlWriter, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally {
                if ((streamReader != null)) {
                    streamReader.Dispose();
                }
                if ((memoryStream != null)) {
                    memoryStream.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Deserializes workflow markup into an SurveyGroupSurveyHeader object
        /// </summary>
        /// <param name="input">string workflow markup to deserialize</param>
        /// <param name="obj">Output SurveyGroupSurveyHeader object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string input, out SurveyGroupSurveyHeader obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool Deserialize(string input, out SurveyGroupSurveyHeader obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        public static SurveyGroupSurveyHeader Deserialize(string input) {
            System.IO.StringReader stringReader = null;
            try {
                stringReader = new System.IO.StringReader(input);
                return ((SurveyGroupSurveyHeader)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if ((stringReader != null)) {
                    stringReader.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Deserializes xml markup from a stream into an SurveyGroupSurveyHeader object
        /// </summary>
        /// <param name="s">stream holding the xml markup to deserialize</param>
        /// <returns>the deserialized SurveyGroupSurveyHeader object</returns>
        public static SurveyGroupSurveyHeader Deserialize(System.IO.Stream s) {
            return ((SurveyGroupSurveyHeader)(Serializer.Deserialize(s)));
        }
        
        /// <summary>
        /// Serializes current SurveyGroupSurveyHeader object into file
        /// </summary>
        /// <param name="fileName">full path of outupt xml file</param>
        /// <param name="exception">output Exception value if failed</param>
        /// <returns>true if can serialize and save into file; otherwise, false</returns>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                SaveToFile(fileName);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        public virtual void SaveToFile(string fileName) {
            System.IO.StreamWriter streamWriter = null;
            try {
                string xmlString = Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
                streamWriter = xmlFile.CreateText();
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();
            }
            finally {
                if ((streamWriter != null)) {
                    streamWriter.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Deserializes xml markup from file into an SurveyGroupSurveyHeader object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="obj">Output SurveyGroupSurveyHeader object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, out SurveyGroupSurveyHeader obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out SurveyGroupSurveyHeader obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static SurveyGroupSurveyHeader LoadFromFile(string fileName) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xmlString);
            }
            finally {
                if ((file != null)) {
                    file.Dispose();
                }
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
    }
}
