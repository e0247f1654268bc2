namespace Lorvolia.MSCC4.Loose {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupNodeSurveyHeader {
        
        private string _client;
        
        private string _nameOfSurveyor;
        
        private string _clientsJobRef;
        
        private string _contractorsJobRef;
        
        private string _drainageArea;
        
        private string _divisionDistrict;
        
        private string _manholeRef;
        
        private SurveyGroupNodeSurveyHeaderNationalGridRef _nationalGridRef;
        
        private System.DateTime _date;
        
        private string _time;
        
        private string _locationStreet;
        
        private string _locationTown;
        
        private LocationType _locationTypeCode;
        
        private bool locationTypeCodeFieldSpecified;
        
        private LandownershipType _landOwnership;
        
        private bool landOwnershipFieldSpecified;
        
        private VerticalRefPointType _verticalRef;
        
        private string _circumferentialRef;
        
        private ManholeUseType _useOfManhole;
        
        private bool useOfManholeFieldSpecified;
        
        private string _generalRemarks;
        
        private CoverShapeType _shapeOfCover;
        
        private bool shapeOfCoverFieldSpecified;
        
        private MaterialType _materialOfCover;
        
        private bool materialOfCoverFieldSpecified;
        
        private string _widthOfCover;
        
        private string _breadthOfCover;
        
        private CoverShapeType _shapeOfAccess;
        
        private bool shapeOfAccessFieldSpecified;
        
        private string _widthOfAccess;
        
        private string _breadthOfAccess;
        
        private MaterialType _material;
        
        private bool materialFieldSpecified;
        
        private StepsType _typeOfSteps;
        
        private bool typeOfStepsFieldSpecified;
        
        private StepsMaterialType _materialOfSteps;
        
        private bool materialOfStepsFieldSpecified;
        
        private YesNoZType _precleaned;
        
        private string _critical;
        
        private InspectionPurposeType _purposeOfInspection;
        
        private bool purposeOfInspectionFieldSpecified;
        
        private FlowControlType _flowControlMeasures;
        
        private bool flowControlMeasuresFieldSpecified;
        
        private WeatherType _weather;
        
        private bool weatherFieldSpecified;
        
        private TemperatureType _temperature;
        
        private bool temperatureFieldSpecified;
        
        private decimal _chamberUnitLength;
        
        private bool chamberUnitLengthFieldSpecified;
        
        private string _yearConstructed;
        
        private MethodOfConstructionType _methodOfInspection;
        
        private string _standard;
        
        private VideoImageStorageType _videoImageStorage;
        
        private bool videoImageStorageFieldSpecified;
        
        private ABXCodeType _videoImageLocationSystem;
        
        private bool videoImageLocationSystemFieldSpecified;
        
        private string _videoImageVolume;
        
        private ABXCodeType _photographicStorage;
        
        private bool photographicStorageFieldSpecified;
        
        private string _photographicVolume;
        
        private string _clientDefined1;
        
        private string _clientDefined2;
        
        private string _clientDefined3;
        
        private NodeType _nodeType;
        
        private string _videoFileName;
        
        private string _locationPlanImageFileName;

        /// <remarks/>
        public SurveyGroupNodeSurveyHeader() {
            this._nationalGridRef = new SurveyGroupNodeSurveyHeaderNationalGridRef();
        }
        
        /// <remarks/>
        public string Client {
            get {
                return this._client;
            }
            set {
                this._client = value;
            }
        }
        
        /// <remarks/>
        public string NameOfSurveyor {
            get {
                return this._nameOfSurveyor;
            }
            set {
                this._nameOfSurveyor = value;
            }
        }
        
        /// <remarks/>
        public string ClientsJobRef {
            get {
                return this._clientsJobRef;
            }
            set {
                this._clientsJobRef = value;
            }
        }
        
        /// <remarks/>
        public string ContractorsJobRef {
            get {
                return this._contractorsJobRef;
            }
            set {
                this._contractorsJobRef = value;
            }
        }
        
        /// <remarks/>
        public string DrainageArea {
            get {
                return this._drainageArea;
            }
            set {
                this._drainageArea = value;
            }
        }
        
        /// <remarks/>
        public string DivisionDistrict {
            get {
                return this._divisionDistrict;
            }
            set {
                this._divisionDistrict = value;
            }
        }
        
        /// <remarks/>
        public string ManholeRef {
            get {
                return this._manholeRef;
            }
            set {
                this._manholeRef = value;
            }
        }
        
        /// <remarks/>
        public SurveyGroupNodeSurveyHeaderNationalGridRef NationalGridRef {
            get {
                return this._nationalGridRef;
            }
            set {
                this._nationalGridRef = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Date {
            get {
                return this._date;
            }
            set {
                this._date = value;
            }
        }
        
        /// <remarks/>
        public string Time {
            get {
                return this._time;
            }
            set {
                this._time = value;
            }
        }
        
        /// <remarks/>
        public string LocationStreet {
            get {
                return this._locationStreet;
            }
            set {
                this._locationStreet = value;
            }
        }
        
        /// <remarks/>
        public string LocationTown {
            get {
                return this._locationTown;
            }
            set {
                this._locationTown = value;
            }
        }
        
        /// <remarks/>
        public LocationType LocationTypeCode {
            get {
                return this._locationTypeCode;
            }
            set {
                this._locationTypeCode = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationTypeCodeSpecified {
            get {
                return this.locationTypeCodeFieldSpecified;
            }
            set {
                this.locationTypeCodeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public LandownershipType LandOwnership {
            get {
                return this._landOwnership;
            }
            set {
                this._landOwnership = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LandOwnershipSpecified {
            get {
                return this.landOwnershipFieldSpecified;
            }
            set {
                this.landOwnershipFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public VerticalRefPointType VerticalRef {
            get {
                return this._verticalRef;
            }
            set {
                this._verticalRef = value;
            }
        }
        
        /// <remarks/>
        public string CircumferentialRef {
            get {
                return this._circumferentialRef;
            }
            set {
                this._circumferentialRef = value;
            }
        }
        
        /// <remarks/>
        public ManholeUseType UseOfManhole {
            get {
                return this._useOfManhole;
            }
            set {
                this._useOfManhole = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseOfManholeSpecified {
            get {
                return this.useOfManholeFieldSpecified;
            }
            set {
                this.useOfManholeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string GeneralRemarks {
            get {
                return this._generalRemarks;
            }
            set {
                this._generalRemarks = value;
            }
        }
        
        /// <remarks/>
        public CoverShapeType ShapeOfCover {
            get {
                return this._shapeOfCover;
            }
            set {
                this._shapeOfCover = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShapeOfCoverSpecified {
            get {
                return this.shapeOfCoverFieldSpecified;
            }
            set {
                this.shapeOfCoverFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public MaterialType MaterialOfCover {
            get {
                return this._materialOfCover;
            }
            set {
                this._materialOfCover = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaterialOfCoverSpecified {
            get {
                return this.materialOfCoverFieldSpecified;
            }
            set {
                this.materialOfCoverFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string WidthOfCover {
            get {
                return this._widthOfCover;
            }
            set {
                this._widthOfCover = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string BreadthOfCover {
            get {
                return this._breadthOfCover;
            }
            set {
                this._breadthOfCover = value;
            }
        }
        
        /// <remarks/>
        public CoverShapeType ShapeOfAccess {
            get {
                return this._shapeOfAccess;
            }
            set {
                this._shapeOfAccess = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShapeOfAccessSpecified {
            get {
                return this.shapeOfAccessFieldSpecified;
            }
            set {
                this.shapeOfAccessFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string WidthOfAccess {
            get {
                return this._widthOfAccess;
            }
            set {
                this._widthOfAccess = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string BreadthOfAccess {
            get {
                return this._breadthOfAccess;
            }
            set {
                this._breadthOfAccess = value;
            }
        }
        
        /// <remarks/>
        public MaterialType Material {
            get {
                return this._material;
            }
            set {
                this._material = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaterialSpecified {
            get {
                return this.materialFieldSpecified;
            }
            set {
                this.materialFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public StepsType TypeOfSteps {
            get {
                return this._typeOfSteps;
            }
            set {
                this._typeOfSteps = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeOfStepsSpecified {
            get {
                return this.typeOfStepsFieldSpecified;
            }
            set {
                this.typeOfStepsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public StepsMaterialType MaterialOfSteps {
            get {
                return this._materialOfSteps;
            }
            set {
                this._materialOfSteps = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaterialOfStepsSpecified {
            get {
                return this.materialOfStepsFieldSpecified;
            }
            set {
                this.materialOfStepsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public YesNoZType Precleaned {
            get {
                return this._precleaned;
            }
            set {
                this._precleaned = value;
            }
        }
        
        /// <remarks/>
        public string Critical {
            get {
                return this._critical;
            }
            set {
                this._critical = value;
            }
        }
        
        /// <remarks/>
        public InspectionPurposeType PurposeOfInspection {
            get {
                return this._purposeOfInspection;
            }
            set {
                this._purposeOfInspection = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PurposeOfInspectionSpecified {
            get {
                return this.purposeOfInspectionFieldSpecified;
            }
            set {
                this.purposeOfInspectionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public FlowControlType FlowControlMeasures {
            get {
                return this._flowControlMeasures;
            }
            set {
                this._flowControlMeasures = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowControlMeasuresSpecified {
            get {
                return this.flowControlMeasuresFieldSpecified;
            }
            set {
                this.flowControlMeasuresFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public WeatherType Weather {
            get {
                return this._weather;
            }
            set {
                this._weather = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeatherSpecified {
            get {
                return this.weatherFieldSpecified;
            }
            set {
                this.weatherFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public TemperatureType Temperature {
            get {
                return this._temperature;
            }
            set {
                this._temperature = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TemperatureSpecified {
            get {
                return this.temperatureFieldSpecified;
            }
            set {
                this.temperatureFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal ChamberUnitLength {
            get {
                return this._chamberUnitLength;
            }
            set {
                this._chamberUnitLength = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChamberUnitLengthSpecified {
            get {
                return this.chamberUnitLengthFieldSpecified;
            }
            set {
                this.chamberUnitLengthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string YearConstructed {
            get {
                return this._yearConstructed;
            }
            set {
                this._yearConstructed = value;
            }
        }
        
        /// <remarks/>
        public MethodOfConstructionType MethodOfInspection {
            get {
                return this._methodOfInspection;
            }
            set {
                this._methodOfInspection = value;
            }
        }
        
        /// <remarks/>
        public string Standard {
            get {
                return this._standard;
            }
            set {
                this._standard = value;
            }
        }
        
        /// <remarks/>
        public VideoImageStorageType VideoImageStorage {
            get {
                return this._videoImageStorage;
            }
            set {
                this._videoImageStorage = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoImageStorageSpecified {
            get {
                return this.videoImageStorageFieldSpecified;
            }
            set {
                this.videoImageStorageFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public ABXCodeType VideoImageLocationSystem {
            get {
                return this._videoImageLocationSystem;
            }
            set {
                this._videoImageLocationSystem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoImageLocationSystemSpecified {
            get {
                return this.videoImageLocationSystemFieldSpecified;
            }
            set {
                this.videoImageLocationSystemFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string VideoImageVolume {
            get {
                return this._videoImageVolume;
            }
            set {
                this._videoImageVolume = value;
            }
        }
        
        /// <remarks/>
        public ABXCodeType PhotographicStorage {
            get {
                return this._photographicStorage;
            }
            set {
                this._photographicStorage = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PhotographicStorageSpecified {
            get {
                return this.photographicStorageFieldSpecified;
            }
            set {
                this.photographicStorageFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string PhotographicVolume {
            get {
                return this._photographicVolume;
            }
            set {
                this._photographicVolume = value;
            }
        }
        
        /// <remarks/>
        public string ClientDefined1 {
            get {
                return this._clientDefined1;
            }
            set {
                this._clientDefined1 = value;
            }
        }
        
        /// <remarks/>
        public string ClientDefined2 {
            get {
                return this._clientDefined2;
            }
            set {
                this._clientDefined2 = value;
            }
        }
        
        /// <remarks/>
        public string ClientDefined3 {
            get {
                return this._clientDefined3;
            }
            set {
                this._clientDefined3 = value;
            }
        }
        
        /// <remarks/>
        public NodeType NodeType {
            get {
                return this._nodeType;
            }
            set {
                this._nodeType = value;
            }
        }
        
        /// <remarks/>
        public string VideoFileName {
            get {
                return this._videoFileName;
            }
            set {
                this._videoFileName = value;
            }
        }
        
        /// <remarks/>
        public string LocationPlanImageFileName {
            get {
                return this._locationPlanImageFileName;
            }
            set {
                this._locationPlanImageFileName = value;
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        private bool _clientSpecified;
        
        private bool _nameOfSurveyorSpecified;
        
        private bool _clientsJobRefSpecified;
        
        private bool _contractorsJobRefSpecified;
        
        private bool _drainageAreaSpecified;
        
        private bool _divisionDistrictSpecified;
        
        private bool _manholeRefSpecified;
        
        private bool _nationalGridRefSpecified;
        
        private bool _dateSpecified;
        
        private bool _timeSpecified;

        private bool _locationStreetSpecified;
        
        private bool _locationTownSpecified;
        
        private bool _verticalRefSpecified;
        
        private bool _circumferentialRefSpecified;
        
        private bool _generalRemarksSpecified;
        
        private bool _widthOfCoverSpecified;
        
        private bool _breadthOfCoverSpecified;
        
        private bool _widthOfAccessSpecified;
        
        private bool _breadthOfAccessSpecified;
        
        private bool _precleanedSpecified;
        
        private bool _criticalSpecified;
        
        private bool _yearConstructedSpecified;
        
        private bool _methodOfInspectionSpecified;
        
        private bool _standardSpecified;
        
        private bool _videoImageVolumeSpecified;
        
        private bool _photographicVolumeSpecified;
        
        private bool _clientDefined1Specified;
        
        private bool _clientDefined2Specified;
        
        private bool _clientDefined3Specified;
        
        private bool _nodeTypeSpecified;
        
        private bool _videoFileNameSpecified;
        
        private bool _locationPlanImageFileNameSpecified;
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((SurveyGroupNodeSurveyHeader.serializer == null)) {
                    SurveyGroupNodeSurveyHeader.serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(SurveyGroupNodeSurveyHeader));
                }
                return SurveyGroupNodeSurveyHeader.serializer;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientSpecified {
            get {
                return this._clientSpecified;
            }
            set {
                this._clientSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NameOfSurveyorSpecified {
            get {
                return this._nameOfSurveyorSpecified;
            }
            set {
                this._nameOfSurveyorSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientsJobRefSpecified {
            get {
                return this._clientsJobRefSpecified;
            }
            set {
                this._clientsJobRefSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContractorsJobRefSpecified {
            get {
                return this._contractorsJobRefSpecified;
            }
            set {
                this._contractorsJobRefSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrainageAreaSpecified {
            get {
                return this._drainageAreaSpecified;
            }
            set {
                this._drainageAreaSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DivisionDistrictSpecified {
            get {
                return this._divisionDistrictSpecified;
            }
            set {
                this._divisionDistrictSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ManholeRefSpecified {
            get {
                return this._manholeRefSpecified;
            }
            set {
                this._manholeRefSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NationalGridRefSpecified {
            get {
                return this._nationalGridRefSpecified;
            }
            set {
                this._nationalGridRefSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateSpecified {
            get {
                return this._dateSpecified;
            }
            set {
                this._dateSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeSpecified {
            get {
                return this._timeSpecified;
            }
            set {
                this._timeSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationStreetSpecified {
            get {
                return this._locationStreetSpecified;
            }
            set {
                this._locationStreetSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationTownSpecified {
            get {
                return this._locationTownSpecified;
            }
            set {
                this._locationTownSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerticalRefSpecified {
            get {
                return this._verticalRefSpecified;
            }
            set {
                this._verticalRefSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CircumferentialRefSpecified {
            get {
                return this._circumferentialRefSpecified;
            }
            set {
                this._circumferentialRefSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GeneralRemarksSpecified {
            get {
                return this._generalRemarksSpecified;
            }
            set {
                this._generalRemarksSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidthOfCoverSpecified {
            get {
                return this._widthOfCoverSpecified;
            }
            set {
                this._widthOfCoverSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BreadthOfCoverSpecified {
            get {
                return this._breadthOfCoverSpecified;
            }
            set {
                this._breadthOfCoverSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidthOfAccessSpecified {
            get {
                return this._widthOfAccessSpecified;
            }
            set {
                this._widthOfAccessSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BreadthOfAccessSpecified {
            get {
                return this._breadthOfAccessSpecified;
            }
            set {
                this._breadthOfAccessSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrecleanedSpecified {
            get {
                return this._precleanedSpecified;
            }
            set {
                this._precleanedSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CriticalSpecified {
            get {
                return this._criticalSpecified;
            }
            set {
                this._criticalSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool YearConstructedSpecified {
            get {
                return this._yearConstructedSpecified;
            }
            set {
                this._yearConstructedSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MethodOfInspectionSpecified {
            get {
                return this._methodOfInspectionSpecified;
            }
            set {
                this._methodOfInspectionSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StandardSpecified {
            get {
                return this._standardSpecified;
            }
            set {
                this._standardSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoImageVolumeSpecified {
            get {
                return this._videoImageVolumeSpecified;
            }
            set {
                this._videoImageVolumeSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PhotographicVolumeSpecified {
            get {
                return this._photographicVolumeSpecified;
            }
            set {
                this._photographicVolumeSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientDefined1Specified {
            get {
                return this._clientDefined1Specified;
            }
            set {
                this._clientDefined1Specified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientDefined2Specified {
            get {
                return this._clientDefined2Specified;
            }
            set {
                this._clientDefined2Specified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientDefined3Specified {
            get {
                return this._clientDefined3Specified;
            }
            set {
                this._clientDefined3Specified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NodeTypeSpecified {
            get {
                return this._nodeTypeSpecified;
            }
            set {
                this._nodeTypeSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoFileNameSpecified {
            get {
                return this._videoFileNameSpecified;
            }
            set {
                this._videoFileNameSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationPlanImageFileNameSpecified {
            get {
                return this._locationPlanImageFileNameSpecified;
            }
            set {
                this._locationPlanImageFileNameSpecified = value;
            }
        }

        #region Serializer
        /// <summary>
        /// Serializes current SurveyGroupNodeSurveyHeader object into an XML document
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
                SurveyGroupNodeSurveyHeader.Serializer.Serialize(xmlWriter, this);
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
                return ((SurveyGroupNodeSurveyHeader)(SurveyGroupNodeSurveyHeader.Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if ((stringReader != null)) {
                    stringReader.Dispose();
                }
            }
        }

        public static SurveyGroupNodeSurveyHeader Deserialize(System.IO.Stream s) {
            return ((SurveyGroupNodeSurveyHeader)(SurveyGroupNodeSurveyHeader.Serializer.Deserialize(s)));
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
        #endregion Serializer
    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupNodeSurveyHeaderNationalGridRef {
        
        private string _nationalGridRefX;
        
        private string _nationalGridRefY;

        /// <remarks/>
        public string NationalGridRefX {
            get {
                return this._nationalGridRefX;
            }
            set {
                this._nationalGridRefX = value;
            }
        }
        
        /// <remarks/>
        public string NationalGridRefY {
            get {
                return this._nationalGridRefY;
            }
            set {
                this._nationalGridRefY = value;
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        private bool _nationalGridRefXSpecified;
        
        private bool _nationalGridRefYSpecified;
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((SurveyGroupNodeSurveyHeaderNationalGridRef.serializer == null)) {
                    SurveyGroupNodeSurveyHeaderNationalGridRef.serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(SurveyGroupNodeSurveyHeaderNationalGridRef));
                }
                return SurveyGroupNodeSurveyHeaderNationalGridRef.serializer;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NationalGridRefXSpecified {
            get {
                return this._nationalGridRefXSpecified;
            }
            set {
                this._nationalGridRefXSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NationalGridRefYSpecified {
            get {
                return this._nationalGridRefYSpecified;
            }
            set {
                this._nationalGridRefYSpecified = value;
            }
        }

        #region Serializer
        /// <summary>
        /// Serializes current SurveyGroupNodeSurveyHeaderNationalGridRef object into an XML document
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
                SurveyGroupNodeSurveyHeaderNationalGridRef.Serializer.Serialize(xmlWriter, this);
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
        /// Deserializes workflow markup into an SurveyGroupNodeSurveyHeaderNationalGridRef object
        /// </summary>
        /// <param name="input">string workflow markup to deserialize</param>
        /// <param name="obj">Output SurveyGroupNodeSurveyHeaderNationalGridRef object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string input, out SurveyGroupNodeSurveyHeaderNationalGridRef obj, out System.Exception exception) {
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

        public static bool Deserialize(string input, out SurveyGroupNodeSurveyHeaderNationalGridRef obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }

        public static SurveyGroupNodeSurveyHeaderNationalGridRef Deserialize(string input) {
            System.IO.StringReader stringReader = null;
            try {
                stringReader = new System.IO.StringReader(input);
                return ((SurveyGroupNodeSurveyHeaderNationalGridRef)(SurveyGroupNodeSurveyHeaderNationalGridRef.Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if ((stringReader != null)) {
                    stringReader.Dispose();
                }
            }
        }

        public static SurveyGroupNodeSurveyHeaderNationalGridRef Deserialize(System.IO.Stream s) {
            return ((SurveyGroupNodeSurveyHeaderNationalGridRef)(SurveyGroupNodeSurveyHeaderNationalGridRef.Serializer.Deserialize(s)));
        }

        /// <summary>
        /// Serializes current SurveyGroupNodeSurveyHeaderNationalGridRef object into file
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
        /// Deserializes xml markup from file into an SurveyGroupNodeSurveyHeaderNationalGridRef object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="obj">Output SurveyGroupNodeSurveyHeaderNationalGridRef object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, out SurveyGroupNodeSurveyHeaderNationalGridRef obj, out System.Exception exception) {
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

        public static bool LoadFromFile(string fileName, out SurveyGroupNodeSurveyHeaderNationalGridRef obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static SurveyGroupNodeSurveyHeaderNationalGridRef LoadFromFile(string fileName) {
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
        #endregion Serializer
    }
}
