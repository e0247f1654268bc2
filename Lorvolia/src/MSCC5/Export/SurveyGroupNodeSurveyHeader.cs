namespace Lorvolia.MSCC5.Export {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupNodeSurveyHeader {
        
        private bool _shouldSerializePhotographicStorageFormat;
        
        private bool _shouldSerializeVideoImageFormat;
        
        private bool _shouldSerializeVideoImageLocationSystem;
        
        private bool _shouldSerializeVideoImageStorage;
        
        private bool _shouldSerializeMethodOfInspection;
        
        private bool _shouldSerializeTemperature;
        
        private bool _shouldSerializeWeather;
        
        private bool _shouldSerializeFlowControlMeasures;
        
        private bool _shouldSerializeInspectionStage;
        
        private bool _shouldSerializePurposeOfInspection;
        
        private bool _shouldSerializePrecleaned;
        
        private bool _shouldSerializeMaterialOfSteps;
        
        private bool _shouldSerializeTypeOfSteps;
        
        private bool _shouldSerializeMaterial;
        
        private bool _shouldSerializeShapeOfAccess;
        
        private bool _shouldSerializeMaterialOfCover;
        
        private bool _shouldSerializeShapeOfCover;
        
        private bool _shouldSerializeUseOfManhole;
        
        private bool _shouldSerializeVerticalRef;
        
        private bool _shouldSerializeLandOwnership;
        
        private bool _shouldSerializeLocationTypeCode;
        
        private bool _shouldSerializeMHNodeType;
        
        private bool _shouldSerializeChamberUnitLength;
        
        private bool _shouldSerializeCoverLevel;
        
        private bool _shouldSerializeDate;
        
        private string _client;
        
        private string _nameOfSurveyor;
        
        private string _clientsJobRef;
        
        private string _contractorsJobRef;
        
        private string _drainageArea;
        
        private string _divisionDistrict;
        
        private System.Nullable<NodeType> _mHNodeType;
        
        private string _manholeRef;
        
        private SurveyGroupNodeSurveyHeaderManholeGridRef _manholeGridRef;
        
        private System.DateTime _date;
        
        private string _time;
        
        private string _locationStreet;
        
        private string _locationTown;
        
        private System.Nullable<LocationType> _locationTypeCode;
        
        private System.Nullable<LandOwnershipType> _landOwnership;
        
        private VerticalRefPointType _verticalRef;
        
        private string _circumferentialRef;
        
        private System.Nullable<ManholeUseType> _useOfManhole;
        
        private string _generalRemarks;
        
        private System.Nullable<CoverShapeType> _shapeOfCover;
        
        private System.Nullable<MaterialType> _materialOfCover;
        
        private string _widthOfCover;
        
        private string _breadthOfCover;
        
        private System.Nullable<decimal> _coverLevel;
        
        private System.Nullable<CoverShapeType> _shapeOfAccess;
        
        private string _widthOfAccess;
        
        private string _breadthOfAccess;
        
        private System.Nullable<MaterialType> _material;
        
        private System.Nullable<StepsType> _typeOfSteps;
        
        private System.Nullable<StepsMaterialType> _materialOfSteps;
        
        private System.Nullable<YesNoZType> _precleaned;
        
        private string _strategicDrain;
        
        private System.Nullable<InspectionPurposeType> _purposeOfInspection;
        
        private System.Nullable<InspectionStageType> _inspectionStage;
        
        private System.Nullable<FlowControlType> _flowControlMeasures;
        
        private System.Nullable<WeatherType> _weather;
        
        private System.Nullable<TemperatureType> _temperature;
        
        private System.Nullable<decimal> _chamberUnitLength;
        
        private string _yearConstructed;
        
        private MethodOfInspectionType _methodOfInspection;
        
        private string _standard;
        
        private System.Nullable<VideoImageStorageType> _videoImageStorage;
        
        private System.Nullable<ABXCodeType> _videoImageLocationSystem;
        
        private System.Nullable<VideoImageFormatType> _videoImageFormat;
        
        private string _videoImageFilename;
        
        private string _videoVolumeRef;
        
        private System.Nullable<PhotographicStorageFormatType> _photographicStorageFormat;
        
        private string _photographicVolume;
        
        private string _clientDefined1;
        
        private string _clientDefined2;
        
        private string _clientDefined3;
        
        private string _clientDefined4;
        
        private string _clientDefined5;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        public SurveyGroupNodeSurveyHeader() {
            this._manholeGridRef = new SurveyGroupNodeSurveyHeaderManholeGridRef();
        }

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
        
        public NodeType MHNodeType {
            get {
                if (this._mHNodeType.HasValue) {
                    return this._mHNodeType.Value;
                }
                return NodeType.MH;
            }
            set {
                this._mHNodeType = value;
                this._shouldSerializeMHNodeType = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MHNodeTypeSpecified {
            get {
                return this._mHNodeType.HasValue;
            }
            set {
                if ((value == false)) {
                    this._mHNodeType = new System.Nullable<NodeType>();
                }
            }
        }
        
        public string ManholeRef {
            get {
                return this._manholeRef;
            }
            set {
                this._manholeRef = value;
            }
        }
        
        public SurveyGroupNodeSurveyHeaderManholeGridRef ManholeGridRef {
            get {
                return this._manholeGridRef;
            }
            set {
                this._manholeGridRef = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Date {
            get {
                return this._date;
            }
            set {
                this._date = value;
                this._shouldSerializeDate = true;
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
        
        public LocationType LocationTypeCode {
            get {
                if (this._locationTypeCode.HasValue) {
                    return this._locationTypeCode.Value;
                }
                return LocationType.RD;
            }
            set {
                this._locationTypeCode = value;
                this._shouldSerializeLocationTypeCode = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationTypeCodeSpecified {
            get {
                return this._locationTypeCode.HasValue;
            }
            set {
                if ((value == false)) {
                    this._locationTypeCode = new System.Nullable<LocationType>();
                }
            }
        }
        
        public LandOwnershipType LandOwnership {
            get {
                if (this._landOwnership.HasValue) {
                    return this._landOwnership.Value;
                }
                return LandOwnershipType.PR;
            }
            set {
                this._landOwnership = value;
                this._shouldSerializeLandOwnership = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LandOwnershipSpecified {
            get {
                return this._landOwnership.HasValue;
            }
            set {
                if ((value == false)) {
                    this._landOwnership = new System.Nullable<LandOwnershipType>();
                }
            }
        }
        
        public VerticalRefPointType VerticalRef {
            get {
                return this._verticalRef;
            }
            set {
                this._verticalRef = value;
                this._shouldSerializeVerticalRef = true;
            }
        }
        
        public string CircumferentialRef {
            get {
                return this._circumferentialRef;
            }
            set {
                this._circumferentialRef = value;
            }
        }
        
        public ManholeUseType UseOfManhole {
            get {
                if (this._useOfManhole.HasValue) {
                    return this._useOfManhole.Value;
                }
                return ManholeUseType.C;
            }
            set {
                this._useOfManhole = value;
                this._shouldSerializeUseOfManhole = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseOfManholeSpecified {
            get {
                return this._useOfManhole.HasValue;
            }
            set {
                if ((value == false)) {
                    this._useOfManhole = new System.Nullable<ManholeUseType>();
                }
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
        
        public CoverShapeType ShapeOfCover {
            get {
                if (this._shapeOfCover.HasValue) {
                    return this._shapeOfCover.Value;
                }
                return CoverShapeType.C;
            }
            set {
                this._shapeOfCover = value;
                this._shouldSerializeShapeOfCover = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShapeOfCoverSpecified {
            get {
                return this._shapeOfCover.HasValue;
            }
            set {
                if ((value == false)) {
                    this._shapeOfCover = new System.Nullable<CoverShapeType>();
                }
            }
        }
        
        public MaterialType MaterialOfCover {
            get {
                if (this._materialOfCover.HasValue) {
                    return this._materialOfCover.Value;
                }
                return MaterialType.AC;
            }
            set {
                this._materialOfCover = value;
                this._shouldSerializeMaterialOfCover = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaterialOfCoverSpecified {
            get {
                return this._materialOfCover.HasValue;
            }
            set {
                if ((value == false)) {
                    this._materialOfCover = new System.Nullable<MaterialType>();
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string WidthOfCover {
            get {
                return this._widthOfCover;
            }
            set {
                this._widthOfCover = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string BreadthOfCover {
            get {
                return this._breadthOfCover;
            }
            set {
                this._breadthOfCover = value;
            }
        }
        
        public decimal CoverLevel {
            get {
                if (this._coverLevel.HasValue) {
                    return this._coverLevel.Value;
                }
                return 0M;
            }
            set {
                this._coverLevel = value;
                this._shouldSerializeCoverLevel = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CoverLevelSpecified {
            get {
                return this._coverLevel.HasValue;
            }
            set {
                if ((value == false)) {
                    this._coverLevel = new System.Nullable<decimal>();
                }
            }
        }
        
        public CoverShapeType ShapeOfAccess {
            get {
                if (this._shapeOfAccess.HasValue) {
                    return this._shapeOfAccess.Value;
                }
                return CoverShapeType.C;
            }
            set {
                this._shapeOfAccess = value;
                this._shouldSerializeShapeOfAccess = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShapeOfAccessSpecified {
            get {
                return this._shapeOfAccess.HasValue;
            }
            set {
                if ((value == false)) {
                    this._shapeOfAccess = new System.Nullable<CoverShapeType>();
                }
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string WidthOfAccess {
            get {
                return this._widthOfAccess;
            }
            set {
                this._widthOfAccess = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string BreadthOfAccess {
            get {
                return this._breadthOfAccess;
            }
            set {
                this._breadthOfAccess = value;
            }
        }
        
        public MaterialType Material {
            get {
                if (this._material.HasValue) {
                    return this._material.Value;
                }
                return MaterialType.AC;
            }
            set {
                this._material = value;
                this._shouldSerializeMaterial = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaterialSpecified {
            get {
                return this._material.HasValue;
            }
            set {
                if ((value == false)) {
                    this._material = new System.Nullable<MaterialType>();
                }
            }
        }
        
        public StepsType TypeOfSteps {
            get {
                if (this._typeOfSteps.HasValue) {
                    return this._typeOfSteps.Value;
                }
                return StepsType.S;
            }
            set {
                this._typeOfSteps = value;
                this._shouldSerializeTypeOfSteps = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeOfStepsSpecified {
            get {
                return this._typeOfSteps.HasValue;
            }
            set {
                if ((value == false)) {
                    this._typeOfSteps = new System.Nullable<StepsType>();
                }
            }
        }
        
        public StepsMaterialType MaterialOfSteps {
            get {
                if (this._materialOfSteps.HasValue) {
                    return this._materialOfSteps.Value;
                }
                return StepsMaterialType.AL;
            }
            set {
                this._materialOfSteps = value;
                this._shouldSerializeMaterialOfSteps = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaterialOfStepsSpecified {
            get {
                return this._materialOfSteps.HasValue;
            }
            set {
                if ((value == false)) {
                    this._materialOfSteps = new System.Nullable<StepsMaterialType>();
                }
            }
        }
        
        public YesNoZType Precleaned {
            get {
                if (this._precleaned.HasValue) {
                    return this._precleaned.Value;
                }
                return YesNoZType.Y;
            }
            set {
                this._precleaned = value;
                this._shouldSerializePrecleaned = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrecleanedSpecified {
            get {
                return this._precleaned.HasValue;
            }
            set {
                if ((value == false)) {
                    this._precleaned = new System.Nullable<YesNoZType>();
                }
            }
        }
        
        public string StrategicDrain {
            get {
                return this._strategicDrain;
            }
            set {
                this._strategicDrain = value;
            }
        }
        
        public InspectionPurposeType PurposeOfInspection {
            get {
                if (this._purposeOfInspection.HasValue) {
                    return this._purposeOfInspection.Value;
                }
                return InspectionPurposeType.A;
            }
            set {
                this._purposeOfInspection = value;
                this._shouldSerializePurposeOfInspection = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PurposeOfInspectionSpecified {
            get {
                return this._purposeOfInspection.HasValue;
            }
            set {
                if ((value == false)) {
                    this._purposeOfInspection = new System.Nullable<InspectionPurposeType>();
                }
            }
        }
        
        public InspectionStageType InspectionStage {
            get {
                if (this._inspectionStage.HasValue) {
                    return this._inspectionStage.Value;
                }
                return InspectionStageType.A;
            }
            set {
                this._inspectionStage = value;
                this._shouldSerializeInspectionStage = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InspectionStageSpecified {
            get {
                return this._inspectionStage.HasValue;
            }
            set {
                if ((value == false)) {
                    this._inspectionStage = new System.Nullable<InspectionStageType>();
                }
            }
        }
        
        public FlowControlType FlowControlMeasures {
            get {
                if (this._flowControlMeasures.HasValue) {
                    return this._flowControlMeasures.Value;
                }
                return FlowControlType.N;
            }
            set {
                this._flowControlMeasures = value;
                this._shouldSerializeFlowControlMeasures = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowControlMeasuresSpecified {
            get {
                return this._flowControlMeasures.HasValue;
            }
            set {
                if ((value == false)) {
                    this._flowControlMeasures = new System.Nullable<FlowControlType>();
                }
            }
        }
        
        public WeatherType Weather {
            get {
                if (this._weather.HasValue) {
                    return this._weather.Value;
                }
                return WeatherType.D;
            }
            set {
                this._weather = value;
                this._shouldSerializeWeather = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeatherSpecified {
            get {
                return this._weather.HasValue;
            }
            set {
                if ((value == false)) {
                    this._weather = new System.Nullable<WeatherType>();
                }
            }
        }
        
        public TemperatureType Temperature {
            get {
                if (this._temperature.HasValue) {
                    return this._temperature.Value;
                }
                return TemperatureType.A;
            }
            set {
                this._temperature = value;
                this._shouldSerializeTemperature = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TemperatureSpecified {
            get {
                return this._temperature.HasValue;
            }
            set {
                if ((value == false)) {
                    this._temperature = new System.Nullable<TemperatureType>();
                }
            }
        }
        
        public decimal ChamberUnitLength {
            get {
                if (this._chamberUnitLength.HasValue) {
                    return this._chamberUnitLength.Value;
                }
                return 0M;
            }
            set {
                this._chamberUnitLength = value;
                this._shouldSerializeChamberUnitLength = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChamberUnitLengthSpecified {
            get {
                return this._chamberUnitLength.HasValue;
            }
            set {
                if ((value == false)) {
                    this._chamberUnitLength = new System.Nullable<decimal>();
                }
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
        
        public MethodOfInspectionType MethodOfInspection {
            get {
                return this._methodOfInspection;
            }
            set {
                this._methodOfInspection = value;
                this._shouldSerializeMethodOfInspection = true;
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
        
        public VideoImageStorageType VideoImageStorage {
            get {
                if (this._videoImageStorage.HasValue) {
                    return this._videoImageStorage.Value;
                }
                return VideoImageStorageType.VHS;
            }
            set {
                this._videoImageStorage = value;
                this._shouldSerializeVideoImageStorage = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoImageStorageSpecified {
            get {
                return this._videoImageStorage.HasValue;
            }
            set {
                if ((value == false)) {
                    this._videoImageStorage = new System.Nullable<VideoImageStorageType>();
                }
            }
        }
        
        public ABXCodeType VideoImageLocationSystem {
            get {
                if (this._videoImageLocationSystem.HasValue) {
                    return this._videoImageLocationSystem.Value;
                }
                return ABXCodeType.A;
            }
            set {
                this._videoImageLocationSystem = value;
                this._shouldSerializeVideoImageLocationSystem = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoImageLocationSystemSpecified {
            get {
                return this._videoImageLocationSystem.HasValue;
            }
            set {
                if ((value == false)) {
                    this._videoImageLocationSystem = new System.Nullable<ABXCodeType>();
                }
            }
        }
        
        public VideoImageFormatType VideoImageFormat {
            get {
                if (this._videoImageFormat.HasValue) {
                    return this._videoImageFormat.Value;
                }
                return VideoImageFormatType.F;
            }
            set {
                this._videoImageFormat = value;
                this._shouldSerializeVideoImageFormat = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoImageFormatSpecified {
            get {
                return this._videoImageFormat.HasValue;
            }
            set {
                if ((value == false)) {
                    this._videoImageFormat = new System.Nullable<VideoImageFormatType>();
                }
            }
        }
        
        public string VideoImageFilename {
            get {
                return this._videoImageFilename;
            }
            set {
                this._videoImageFilename = value;
            }
        }
        
        public string VideoVolumeRef {
            get {
                return this._videoVolumeRef;
            }
            set {
                this._videoVolumeRef = value;
            }
        }
        
        public PhotographicStorageFormatType PhotographicStorageFormat {
            get {
                if (this._photographicStorageFormat.HasValue) {
                    return this._photographicStorageFormat.Value;
                }
                return PhotographicStorageFormatType.A;
            }
            set {
                this._photographicStorageFormat = value;
                this._shouldSerializePhotographicStorageFormat = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PhotographicStorageFormatSpecified {
            get {
                return this._photographicStorageFormat.HasValue;
            }
            set {
                if ((value == false)) {
                    this._photographicStorageFormat = new System.Nullable<PhotographicStorageFormatType>();
                }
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
        
        public string ClientDefined4 {
            get {
                return this._clientDefined4;
            }
            set {
                this._clientDefined4 = value;
            }
        }
        
        public string ClientDefined5 {
            get {
                return this._clientDefined5;
            }
            set {
                this._clientDefined5 = value;
            }
        }

        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((serializer == null)) {
                    serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(SurveyGroupNodeSurveyHeader));
                }
                return serializer;
            }
        }
        
        #region Serialize/Deserialize

        public virtual bool ShouldSerializeDate() {
            if (this._shouldSerializeDate) {
                return true;
            }
            return (this._date != default(System.DateTime));
        }

        public virtual bool ShouldSerializeCoverLevel() {
            if (this._shouldSerializeCoverLevel) {
                return true;
            }
            return (this._coverLevel != ((System.Nullable<decimal>)(0M)));
        }
        
        public virtual bool ShouldSerializeChamberUnitLength() {
            if (this._shouldSerializeChamberUnitLength) {
                return true;
            }
            return (this._chamberUnitLength != ((System.Nullable<decimal>)(0M)));
        }
        
        public virtual bool ShouldSerializeMHNodeType() {
            if (this._shouldSerializeMHNodeType) {
                return true;
            }
            return ((System.Nullable<NodeType>)(this._mHNodeType) != ((System.Nullable<NodeType>)(NodeType.MH)));
        }
        
        public virtual bool ShouldSerializeLocationTypeCode() {
            if (this._shouldSerializeLocationTypeCode) {
                return true;
            }
            return ((System.Nullable<LocationType>)(this._locationTypeCode) != ((System.Nullable<LocationType>)(LocationType.RD)));
        }
        
        public virtual bool ShouldSerializeLandOwnership() {
            if (this._shouldSerializeLandOwnership) {
                return true;
            }
            return ((System.Nullable<LandOwnershipType>)(this._landOwnership) != ((System.Nullable<LandOwnershipType>)(LandOwnershipType.PR)));
        }
        
        public virtual bool ShouldSerializeVerticalRef() {
            if (this._shouldSerializeVerticalRef) {
                return true;
            }
            return (this._verticalRef != default(VerticalRefPointType));
        }
        
        public virtual bool ShouldSerializeUseOfManhole() {
            if (this._shouldSerializeUseOfManhole) {
                return true;
            }
            return ((System.Nullable<ManholeUseType>)(this._useOfManhole) != ((System.Nullable<ManholeUseType>)(ManholeUseType.C)));
        }
        
        public virtual bool ShouldSerializeShapeOfCover() {
            if (this._shouldSerializeShapeOfCover) {
                return true;
            }
            return ((System.Nullable<CoverShapeType>)(this._shapeOfCover) != ((System.Nullable<CoverShapeType>)(CoverShapeType.C)));
        }
        
        public virtual bool ShouldSerializeMaterialOfCover() {
            if (this._shouldSerializeMaterialOfCover) {
                return true;
            }
            return ((System.Nullable<MaterialType>)(this._materialOfCover) != ((System.Nullable<MaterialType>)(MaterialType.AC)));
        }
        
        public virtual bool ShouldSerializeShapeOfAccess() {
            if (this._shouldSerializeShapeOfAccess) {
                return true;
            }
            return ((System.Nullable<CoverShapeType>)(this._shapeOfAccess) != ((System.Nullable<CoverShapeType>)(CoverShapeType.C)));
        }
        
        public virtual bool ShouldSerializeMaterial() {
            if (this._shouldSerializeMaterial) {
                return true;
            }
            return ((System.Nullable<MaterialType>)(this._material) != ((System.Nullable<MaterialType>)(MaterialType.AC)));
        }
        
        public virtual bool ShouldSerializeTypeOfSteps() {
            if (this._shouldSerializeTypeOfSteps) {
                return true;
            }
            return ((System.Nullable<StepsType>)(this._typeOfSteps) != ((System.Nullable<StepsType>)(StepsType.S)));
        }
        
        public virtual bool ShouldSerializeMaterialOfSteps() {
            if (this._shouldSerializeMaterialOfSteps) {
                return true;
            }
            return ((System.Nullable<StepsMaterialType>)(this._materialOfSteps) != ((System.Nullable<StepsMaterialType>)(StepsMaterialType.AL)));
        }
        
        public virtual bool ShouldSerializePrecleaned() {
            if (this._shouldSerializePrecleaned) {
                return true;
            }
            return ((System.Nullable<YesNoZType>)(this._precleaned) != ((System.Nullable<YesNoZType>)(YesNoZType.Y)));
        }
        
        public virtual bool ShouldSerializePurposeOfInspection() {
            if (this._shouldSerializePurposeOfInspection) {
                return true;
            }
            return ((System.Nullable<InspectionPurposeType>)(this._purposeOfInspection) != ((System.Nullable<InspectionPurposeType>)(InspectionPurposeType.A)));
        }
        
        public virtual bool ShouldSerializeInspectionStage() {
            if (this._shouldSerializeInspectionStage) {
                return true;
            }
            return ((System.Nullable<InspectionStageType>)(this._inspectionStage) != ((System.Nullable<InspectionStageType>)(InspectionStageType.A)));
        }
        
        public virtual bool ShouldSerializeFlowControlMeasures() {
            if (this._shouldSerializeFlowControlMeasures) {
                return true;
            }
            return ((System.Nullable<FlowControlType>)(this._flowControlMeasures) != ((System.Nullable<FlowControlType>)(FlowControlType.N)));
        }
        
        public virtual bool ShouldSerializeWeather() {
            if (this._shouldSerializeWeather) {
                return true;
            }
            return ((System.Nullable<WeatherType>)(this._weather) != ((System.Nullable<WeatherType>)(WeatherType.D)));
        }
        
        public virtual bool ShouldSerializeTemperature() {
            if (this._shouldSerializeTemperature) {
                return true;
            }
            return ((System.Nullable<TemperatureType>)(this._temperature) != ((System.Nullable<TemperatureType>)(TemperatureType.A)));
        }
        
        public virtual bool ShouldSerializeMethodOfInspection() {
            if (this._shouldSerializeMethodOfInspection) {
                return true;
            }
            return (this._methodOfInspection != default(MethodOfInspectionType));
        }
        
        public virtual bool ShouldSerializeVideoImageStorage() {
            if (this._shouldSerializeVideoImageStorage) {
                return true;
            }
            return ((System.Nullable<VideoImageStorageType>)(this._videoImageStorage) != ((System.Nullable<VideoImageStorageType>)(VideoImageStorageType.VHS)));
        }
        
        public virtual bool ShouldSerializeVideoImageLocationSystem() {
            if (this._shouldSerializeVideoImageLocationSystem) {
                return true;
            }
            return ((System.Nullable<ABXCodeType>)(this._videoImageLocationSystem) != ((System.Nullable<ABXCodeType>)(ABXCodeType.A)));
        }
        
        public virtual bool ShouldSerializeVideoImageFormat() {
            if (this._shouldSerializeVideoImageFormat) {
                return true;
            }
            return ((System.Nullable<VideoImageFormatType>)(this._videoImageFormat) != ((System.Nullable<VideoImageFormatType>)(VideoImageFormatType.F)));
        }
        
        public virtual bool ShouldSerializePhotographicStorageFormat() {
            if (this._shouldSerializePhotographicStorageFormat) {
                return true;
            }
            return ((System.Nullable<PhotographicStorageFormatType>)(this._photographicStorageFormat) != ((System.Nullable<PhotographicStorageFormatType>)(PhotographicStorageFormatType.A)));
        }
        
        public virtual bool ShouldSerializeManholeGridRef() {
            return (this._manholeGridRef != default(SurveyGroupNodeSurveyHeaderManholeGridRef));
        }

        public virtual bool ShouldSerializeClient() {
            return (!string.IsNullOrEmpty(_client));
        }

        public virtual bool ShouldSerializeNameOfSurveyor() {
            return (!string.IsNullOrEmpty(_nameOfSurveyor));
        }
        
        public virtual bool ShouldSerializeClientsJobRef() {
            return (!string.IsNullOrEmpty(_clientsJobRef));
        }
        
        public virtual bool ShouldSerializeContractorsJobRef() {
            return (!string.IsNullOrEmpty(_contractorsJobRef));
        }
        
        public virtual bool ShouldSerializeDrainageArea() {
            return (!string.IsNullOrEmpty(_drainageArea));
        }
        
        public virtual bool ShouldSerializeDivisionDistrict() {
            return (!string.IsNullOrEmpty(_divisionDistrict));
        }
        
        public virtual bool ShouldSerializeManholeRef() {
            return (!string.IsNullOrEmpty(_manholeRef));
        }
        
        public virtual bool ShouldSerializeTime() {
            return (!string.IsNullOrEmpty(_time));
        }
        
        public virtual bool ShouldSerializeLocationStreet() {
            return (!string.IsNullOrEmpty(_locationStreet));
        }
        
        public virtual bool ShouldSerializeLocationTown() {
            return (!string.IsNullOrEmpty(_locationTown));
        }
        
        public virtual bool ShouldSerializeCircumferentialRef() {
            return (!string.IsNullOrEmpty(_circumferentialRef));
        }
        
        public virtual bool ShouldSerializeGeneralRemarks() {
            return (!string.IsNullOrEmpty(_generalRemarks));
        }
        
        public virtual bool ShouldSerializeWidthOfCover() {
            return (!string.IsNullOrEmpty(_widthOfCover));
        }
        
        public virtual bool ShouldSerializeBreadthOfCover() {
            return (!string.IsNullOrEmpty(_breadthOfCover));
        }
        
        public virtual bool ShouldSerializeWidthOfAccess() {
            return (!string.IsNullOrEmpty(_widthOfAccess));
        }
        
        public virtual bool ShouldSerializeBreadthOfAccess() {
            return (!string.IsNullOrEmpty(_breadthOfAccess));
        }
        
        public virtual bool ShouldSerializeStrategicDrain() {
            return (!string.IsNullOrEmpty(_strategicDrain));
        }
        
        public virtual bool ShouldSerializeYearConstructed() {
            return (!string.IsNullOrEmpty(_yearConstructed));
        }
        
        public virtual bool ShouldSerializeStandard() {
            return (!string.IsNullOrEmpty(this.Standard));
        }
        
        public virtual bool ShouldSerializeVideoImageFilename() {
            return (!string.IsNullOrEmpty(_videoImageFilename));
        }
        
        public virtual bool ShouldSerializeVideoVolumeRef() {
            return (!string.IsNullOrEmpty(_videoVolumeRef));
        }
        
        public virtual bool ShouldSerializePhotographicVolume() {
            return (!string.IsNullOrEmpty(_photographicVolume));
        }
        
        public virtual bool ShouldSerializeClientDefined1() {
            return (!string.IsNullOrEmpty(_clientDefined1));
        }
        
        public virtual bool ShouldSerializeClientDefined2() {
            return (!string.IsNullOrEmpty(_clientDefined2));
        }
        
        public virtual bool ShouldSerializeClientDefined3() {
            return (!string.IsNullOrEmpty(_clientDefined3));
        }
        
        public virtual bool ShouldSerializeClientDefined4() {
            return (!string.IsNullOrEmpty(_clientDefined4));
        }
        
        public virtual bool ShouldSerializeClientDefined5() {
            return (!string.IsNullOrEmpty(_clientDefined5));
        }
        
        public virtual string Serialize() {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try {
                memoryStream = new System.IO.MemoryStream();
				System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(memoryStream, new System.Xml.XmlWriterSettings() {
					Indent = true,
					IndentChars = "  "
				}); 
                Serializer.Serialize(xw, this);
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
        /// Deserializes workflow markup into an SurveyGroupNodeSurveyHeader object
        /// </summary>
        /// <param name="input">string workflow markup to deserialize</param>
        /// <param name="obj">Output SurveyGroupNodeSurveyHeader object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string input, out SurveyGroupNodeSurveyHeader obj, out System.Exception exception) {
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
        
        public static bool Deserialize(string input, out SurveyGroupNodeSurveyHeader obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        public static SurveyGroupNodeSurveyHeader Deserialize(string input) {
            System.IO.StringReader stringReader = null;
            try {
                stringReader = new System.IO.StringReader(input);
                return ((SurveyGroupNodeSurveyHeader)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if ((stringReader != null)) {
                    stringReader.Dispose();
                }
            }
        }

        public static SurveyGroupNodeSurveyHeader Deserialize(System.IO.Stream s) {
            return ((SurveyGroupNodeSurveyHeader)(Serializer.Deserialize(s)));
        }
        
        /// <summary>
        /// Serializes current SurveyGroupNodeSurveyHeader object into file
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
        /// Deserializes xml markup from file into an SurveyGroupNodeSurveyHeader object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="obj">Output SurveyGroupNodeSurveyHeader object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, out SurveyGroupNodeSurveyHeader obj, out System.Exception exception) {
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
        
        public static bool LoadFromFile(string fileName, out SurveyGroupNodeSurveyHeader obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static SurveyGroupNodeSurveyHeader LoadFromFile(string fileName) {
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

        #endregion
    }
}
