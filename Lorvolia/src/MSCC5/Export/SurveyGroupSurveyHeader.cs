#pragma warning disable 1591

namespace Lorvolia.MSCC5.Export {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupSurveyHeader {
        
        private SurveyGroupSurveyHeaderStartNodeGridRef _startNodeGridRef;
        
        private decimal? _depthAtStartNode;
        
        private SurveyGroupSurveyHeaderNode1GridRef _node1GridRef;
        
        private decimal? _depthAtFinishNode;
        
        private SurveyGroupSurveyHeaderNode2GridRef _node2GridRef;
        
        private SurveyGroupSurveyHeaderNode3GridRef _node3GridRef;
        
        private decimal? _longLocStartLat;

        private decimal? _pipeUnitLength;
        
        private decimal? _expectedLength;

        private LocationType? _locationTypeCode;
        
        private LandOwnershipType? _landOwner;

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
        
        private bool _shouldSerializeLiningType;
        
        private bool _shouldSerializeLiningMaterial;
        
        private bool _shouldSerializeMaterial;
        
        private bool _shouldSerializeShape;
        
        private bool _shouldSerializeDirection;
        
        private bool _shouldSerializeTypeOfDrainSewer;
        
        private bool _shouldSerializeUseOfDrainSewer;
        
        private bool _shouldSerializeLateralInspStart;
        
        private bool _shouldSerializeLandOwner;
        
        private bool _shouldSerializeLocationTypeCode;
        
        private bool _shouldSerializeExpectedLength;
        
        private bool _shouldSerializePipeUnitLength;
        
        private bool _shouldSerializeLongLocStartLat;
        
        private bool _shouldSerializeDepthAtFinishNode;
        
        private bool _shouldSerializeDepthAtStartNode;
        
        private bool _shouldSerializeDate;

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
        
        private string _startNodeRef;

        private string _node1Ref;
        
        private string _finishNodeRef;
        
        private string _node3Ref;

        private SurveyGroupSurveyHeaderLateralInspStart? _lateralInspStart;

        private string _circLocStartLat;
        
        private DrainSewerUseType? _useOfDrainSewer;
        
        private SurveyGroupSurveyHeaderTypeOfDrainSewer? _typeOfDrainSewer;
        
        private SurveyGroupSurveyHeaderDirection _direction;
        
        private string _heightDiameter;
        
        private string _width;
        
        private ShapeType? _shape;
        
        private MaterialType? _material;
        
        private MaterialType? _liningMaterial;
        
        private LiningType? _liningType;
        
        private YesNoZType _precleaned;
        
        private string _generalRemarks;
        
        private string _criticalDrainSewer;
        
        private InspectionPurposeType? _purposeOfInspection;
        
        private InspectionStageType? _inspectionStage;
        
        private FlowControlType? _flowControlMeasures;
        
        private WeatherType? _weather;
        
        private TemperatureType? _temperature;
        
        private string _yearConstructed;
        
        private MethodOfInspectionType _methodOfInspection;
        
        private string _standard;

        private VideoImageStorageType? _videoImageStorage;
        
        private ABXCodeType? _videoImageLocationSystem;
        
        private VideoImageFormatType? _videoImageFormat;
        
        private string _videoImageFilename;
        
        private string _videoVolumeRef;
        
        private PhotographicStorageFormatType? _photographicStorageFormat;
        
        private string _photographicVolume;
        
        private string _clientDefined1;
        
        private string _clientDefined2;
        
        private string _clientDefined3;
        
        private string _clientDefined4;
        
        private string _clientDefined5;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        public SurveyGroupSurveyHeader() {
            this._node3GridRef = new SurveyGroupSurveyHeaderNode3GridRef();
            this._node2GridRef = new SurveyGroupSurveyHeaderNode2GridRef();
            this._node1GridRef = new SurveyGroupSurveyHeaderNode1GridRef();
            this._startNodeGridRef = new SurveyGroupSurveyHeaderStartNodeGridRef();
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
        public string PipelineLengthRef {
            get {
                return this._pipelineLengthRef;
            }
            set {
                this._pipelineLengthRef = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(DataType="date")]
        public System.DateTime Date {
            get {
                return this._date;
            }
            set {
                this._date = value;
                this._shouldSerializeDate = true;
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
                if ((this._locationTypeCode.HasValue == false)) {
                    return LocationType.RD;
                }
                return this._locationTypeCode.Value;
            }
            set {
                this._locationTypeCode = value;
                this._shouldSerializeLocationTypeCode = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationTypeCodeSpecified {
            get {
                return this._locationTypeCode.HasValue;
            }
            set {
                if ((value == false)) {
                    this._locationTypeCode = default;
                }
            }
        }
        
        /// <remarks/>
        public LandOwnershipType LandOwner {
            get {
                if ((this._landOwner.HasValue == false)) {
                    return LandOwnershipType.PR;
                }
                return this._landOwner.Value;
            }
            set {
                this._landOwner = value;
                this._shouldSerializeLandOwner = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LandOwnerSpecified {
            get {
                return this._landOwner.HasValue;
            }
            set {
                if ((value == false)) {
                    this._landOwner = default;
                }
            }
        }
        
        /// <remarks/>
        public string StartNodeRef {
            get {
                return this._startNodeRef;
            }
            set {
                this._startNodeRef = value;
            }
        }
        
        /// <remarks/>
        public SurveyGroupSurveyHeaderStartNodeGridRef StartNodeGridRef {
            get {
                return this._startNodeGridRef;
            }
            set {
                this._startNodeGridRef = value;
            }
        }
        
        /// <remarks/>
        public decimal DepthAtStartNode {
            get {
                if ((this._depthAtStartNode.HasValue == false)) {
                    return decimal.Zero;
                }
                return this._depthAtStartNode.Value;
            }
            set {
                this._depthAtStartNode = value;
                this._shouldSerializeDepthAtStartNode = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DepthAtStartNodeSpecified {
            get {
                return this._depthAtStartNode.HasValue;
            }
            set {
                if ((value == false)) {
                    this._depthAtStartNode = default;
                }
            }
        }
        
        /// <remarks/>
        public string Node1Ref {
            get {
                return this._node1Ref;
            }
            set {
                this._node1Ref = value;
            }
        }
        
        /// <remarks/>
        public SurveyGroupSurveyHeaderNode1GridRef Node1GridRef {
            get {
                return this._node1GridRef;
            }
            set {
                this._node1GridRef = value;
            }
        }
        
        /// <remarks/>
        public string FinishNodeRef {
            get {
                return this._finishNodeRef;
            }
            set {
                this._finishNodeRef = value;
            }
        }
        
        /// <remarks/>
        public decimal DepthAtFinishNode {
            get {
                if ((this._depthAtFinishNode.HasValue == false)) {
                    return decimal.Zero;
                }
                return this._depthAtFinishNode.Value;
            }
            set {
                this._depthAtFinishNode = value;
                this._shouldSerializeDepthAtFinishNode = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DepthAtFinishNodeSpecified {
            get {
                return this._depthAtFinishNode.HasValue;
            }
            set {
                if ((value == false)) {
                    this._depthAtFinishNode = default;
                }
            }
        }
        
        /// <remarks/>
        public SurveyGroupSurveyHeaderNode2GridRef Node2GridRef {
            get {
                return this._node2GridRef;
            }
            set {
                this._node2GridRef = value;
            }
        }
        
        /// <remarks/>
        public string Node3Ref {
            get {
                return this._node3Ref;
            }
            set {
                this._node3Ref = value;
            }
        }
        
        /// <remarks/>
        public SurveyGroupSurveyHeaderNode3GridRef Node3GridRef {
            get {
                return this._node3GridRef;
            }
            set {
                this._node3GridRef = value;
            }
        }
        
        /// <remarks/>
        public SurveyGroupSurveyHeaderLateralInspStart LateralInspStart {
            get {
                if ((this._lateralInspStart.HasValue == false)) {
                    return SurveyGroupSurveyHeaderLateralInspStart.A;
                }
                return this._lateralInspStart.Value;
            }
            set {
                this._lateralInspStart = value;
                this._shouldSerializeLateralInspStart = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LateralInspStartSpecified {
            get {
                return this._lateralInspStart.HasValue;
            }
            set {
                if ((value == false)) {
                    this._lateralInspStart = default;
                }
            }
        }
        
        /// <remarks/>
        public decimal LongLocStartLat {
            get {
                if ((this._longLocStartLat.HasValue == false)) {
                    return decimal.Zero;
                }
                return this._longLocStartLat.Value;
            }
            set {
                this._longLocStartLat = value;
                this._shouldSerializeLongLocStartLat = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LongLocStartLatSpecified {
            get {
                return this._longLocStartLat.HasValue;
            }
            set {
                if ((value == false)) {
                    this._longLocStartLat = default;
                }
            }
        }
        
        /// <remarks/>
        public string CircLocStartLat {
            get {
                return this._circLocStartLat;
            }
            set {
                this._circLocStartLat = value;
            }
        }
        
        /// <remarks/>
        public DrainSewerUseType UseOfDrainSewer {
            get {
                if ((this._useOfDrainSewer.HasValue == false)) {
                    return DrainSewerUseType.C;
                }
                return this._useOfDrainSewer.Value;
            }
            set {
                this._useOfDrainSewer = value;
                this._shouldSerializeUseOfDrainSewer = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseOfDrainSewerSpecified {
            get {
                return this._useOfDrainSewer.HasValue;
            }
            set {
                if ((value == false)) {
                    this._useOfDrainSewer = default;
                }
            }
        }
        
        /// <remarks/>
        public SurveyGroupSurveyHeaderTypeOfDrainSewer TypeOfDrainSewer {
            get {
                if ((this._typeOfDrainSewer.HasValue == false)) {
                    return SurveyGroupSurveyHeaderTypeOfDrainSewer.A;
                }
                return this._typeOfDrainSewer.Value;
            }
            set {
                this._typeOfDrainSewer = value;
                this._shouldSerializeTypeOfDrainSewer = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeOfDrainSewerSpecified {
            get {
                return this._typeOfDrainSewer.HasValue;
            }
            set {
                if ((value == false)) {
                    this._typeOfDrainSewer = default;
                }
            }
        }
        
        /// <remarks/>
        public SurveyGroupSurveyHeaderDirection Direction {
            get {
                return this._direction;
            }
            set {
                this._direction = value;
                this._shouldSerializeDirection = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(DataType="integer")]
        public string HeightDiameter {
            get {
                return this._heightDiameter;
            }
            set {
                this._heightDiameter = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(DataType="integer")]
        public string Width {
            get {
                return this._width;
            }
            set {
                this._width = value;
            }
        }
        
        /// <remarks/>
        public ShapeType Shape {
            get {
                if ((this._shape.HasValue == false)) {
                    return ShapeType.A;
                }
                return this._shape.Value;
            }
            set {
                this._shape = value;
                this._shouldSerializeShape = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShapeSpecified {
            get {
                return this._shape.HasValue;
            }
            set {
                if ((value == false)) {
                    this._shape = default;
                }
            }
        }
        
        /// <remarks/>
        public MaterialType Material {
            get {
                if ((this._material.HasValue == false)) {
                    return MaterialType.AC;
                }
                return this._material.Value;
            }
            set {
                this._material = value;
                this._shouldSerializeMaterial = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaterialSpecified {
            get {
                return this._material.HasValue;
            }
            set {
                if ((value == false)) {
                    this._material = default;
                }
            }
        }
        
        /// <remarks/>
        public MaterialType LiningMaterial {
            get {
                if ((this._liningMaterial.HasValue == false)) {
                    return MaterialType.AC;
                }
                return this._liningMaterial.Value;
            }
            set {
                this._liningMaterial = value;
                this._shouldSerializeLiningMaterial = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LiningMaterialSpecified {
            get {
                return this._liningMaterial.HasValue;
            }
            set {
                if ((value == false)) {
                    this._liningMaterial = default;
                }
            }
        }
        
        /// <remarks/>
        public LiningType LiningType {
            get {
                if ((this._liningType.HasValue == false)) {
                    return LiningType.M;
                }
                return this._liningType.Value;
            }
            set {
                this._liningType = value;
                this._shouldSerializeLiningType = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LiningTypeSpecified {
            get {
                return this._liningType.HasValue;
            }
            set {
                if ((value == false)) {
                    this._liningType = default;
                }
            }
        }
        
        /// <remarks/>
        public YesNoZType Precleaned {
            get {
                return this._precleaned;
            }
            set {
                this._precleaned = value;
                this._shouldSerializePrecleaned = true;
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
        public string CriticalDrainSewer {
            get {
                return this._criticalDrainSewer;
            }
            set {
                this._criticalDrainSewer = value;
            }
        }
        
        /// <remarks/>
        public InspectionPurposeType PurposeOfInspection {
            get {
                if ((this._purposeOfInspection.HasValue == false)) {
                    return InspectionPurposeType.A;
                }
                return this._purposeOfInspection.Value;
            }
            set {
                this._purposeOfInspection = value;
                this._shouldSerializePurposeOfInspection = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PurposeOfInspectionSpecified {
            get {
                return this._purposeOfInspection.HasValue;
            }
            set {
                if ((value == false)) {
                    this._purposeOfInspection = default;
                }
            }
        }
        
        /// <remarks/>
        public InspectionStageType InspectionStage {
            get {
                if ((this._inspectionStage.HasValue == false)) {
                    return InspectionStageType.A;
                }
                return this._inspectionStage.Value;
            }
            set {
                this._inspectionStage = value;
                this._shouldSerializeInspectionStage = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InspectionStageSpecified {
            get {
                return this._inspectionStage.HasValue;
            }
            set {
                if ((value == false)) {
                    this._inspectionStage = default;
                }
            }
        }
        
        /// <remarks/>
        public FlowControlType FlowControlMeasures {
            get {
                if ((this._flowControlMeasures.HasValue == false)) {
                    return FlowControlType.N;
                }
                return this._flowControlMeasures.Value;
            }
            set {
                this._flowControlMeasures = value;
                this._shouldSerializeFlowControlMeasures = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowControlMeasuresSpecified {
            get {
                return this._flowControlMeasures.HasValue;
            }
            set {
                if ((value == false)) {
                    this._flowControlMeasures = default;
                }
            }
        }
        
        /// <remarks/>
        public WeatherType Weather {
            get {
                if ((this._weather.HasValue == false)) {
                    return WeatherType.D;
                }
                return this._weather.Value;
            }
            set {
                this._weather = value;
                this._shouldSerializeWeather = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeatherSpecified {
            get {
                return this._weather.HasValue;
            }
            set {
                if ((value == false)) {
                    this._weather = default;
                }
            }
        }
        
        /// <remarks/>
        public TemperatureType Temperature {
            get {
                if ((this._temperature.HasValue == false)) {
                    return TemperatureType.A;
                }
                return this._temperature.Value;
            }
            set {
                this._temperature = value;
                this._shouldSerializeTemperature = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TemperatureSpecified {
            get {
                return this._temperature.HasValue;
            }
            set {
                if ((value == false)) {
                    this._temperature = default;
                }
            }
        }
        
        /// <remarks/>
        public decimal PipeUnitLength {
            get {
                if ((this._pipeUnitLength.HasValue == false)) {
                    return decimal.Zero;
                }
                return this._pipeUnitLength.Value;
            }
            set {
                this._pipeUnitLength = value;
                this._shouldSerializePipeUnitLength = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PipeUnitLengthSpecified {
            get {
                return this._pipeUnitLength.HasValue;
            }
            set {
                if ((value == false)) {
                    this._pipeUnitLength = default;
                }
            }
        }
        
        /// <remarks/>
        public decimal ExpectedLength {
            get {
                if ((this._expectedLength.HasValue == false)) {
                    return decimal.Zero;
                }
                return this._expectedLength.Value;
            }
            set {
                this._expectedLength = value;
                this._shouldSerializeExpectedLength = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpectedLengthSpecified {
            get {
                return this._expectedLength.HasValue;
            }
            set {
                if ((value == false)) {
                    this._expectedLength = default;
                }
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
        public MethodOfInspectionType MethodOfInspection {
            get {
                return this._methodOfInspection;
            }
            set {
                this._methodOfInspection = value;
                this._shouldSerializeMethodOfInspection = true;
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
                if ((this._videoImageStorage.HasValue == false)) {
                    return VideoImageStorageType.VHS;
                }
                return this._videoImageStorage.Value;
            }
            set {
                this._videoImageStorage = value;
                this._shouldSerializeVideoImageStorage = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoImageStorageSpecified {
            get {
                return this._videoImageStorage.HasValue;
            }
            set {
                if ((value == false)) {
                    this._videoImageStorage = default;
                }
            }
        }
        
        /// <remarks/>
        public ABXCodeType VideoImageLocationSystem {
            get {
                if ((this._videoImageLocationSystem.HasValue == false)) {
                    return ABXCodeType.A;
                }
                return this._videoImageLocationSystem.Value;
            }
            set {
                this._videoImageLocationSystem = value;
                this._shouldSerializeVideoImageLocationSystem = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoImageLocationSystemSpecified {
            get {
                return this._videoImageLocationSystem.HasValue;
            }
            set {
                if ((value == false)) {
                    this._videoImageLocationSystem = default;
                }
            }
        }
        
        /// <remarks/>
        public VideoImageFormatType VideoImageFormat {
            get {
                if ((this._videoImageFormat.HasValue == false)) {
                    return VideoImageFormatType.F;
                }
                return this._videoImageFormat.Value;
            }
            set {
                this._videoImageFormat = value;
                this._shouldSerializeVideoImageFormat = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoImageFormatSpecified {
            get {
                return this._videoImageFormat.HasValue;
            }
            set {
                if ((value == false)) {
                    this._videoImageFormat = default;
                }
            }
        }
        
        /// <remarks/>
        public string VideoImageFilename {
            get {
                return this._videoImageFilename;
            }
            set {
                this._videoImageFilename = value;
            }
        }
        
        /// <remarks/>
        public string VideoVolumeRef {
            get {
                return this._videoVolumeRef;
            }
            set {
                this._videoVolumeRef = value;
            }
        }
        
        /// <remarks/>
        public PhotographicStorageFormatType PhotographicStorageFormat {
            get {
                if ((this._photographicStorageFormat.HasValue == false)) {
                    return PhotographicStorageFormatType.A;
                }
                return this._photographicStorageFormat.Value;
            }
            set {
                this._photographicStorageFormat = value;
                this._shouldSerializePhotographicStorageFormat = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PhotographicStorageFormatSpecified {
            get {
                return this._photographicStorageFormat.HasValue;
            }
            set {
                if ((value == false)) {
                    this._photographicStorageFormat = default;
                }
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
        public string ClientDefined4 {
            get {
                return this._clientDefined4;
            }
            set {
                this._clientDefined4 = value;
            }
        }
        
        /// <remarks/>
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
                    serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(SurveyGroupSurveyHeader));
                }
                return serializer;
            }
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeDate() {
            if (this._shouldSerializeDate) {
                return true;
            }
            return (this._date != default(System.DateTime));
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeDepthAtStartNode() {
            if (this._shouldSerializeDepthAtStartNode) {
                return true;
            }
            decimal temp = default;
            return (this._depthAtStartNode.GetValueOrDefault() != temp) || (this._depthAtStartNode.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeDepthAtFinishNode() {
            if (this._shouldSerializeDepthAtFinishNode) {
                return true;
            }
            decimal temp = default;
            return (this._depthAtFinishNode.GetValueOrDefault() != temp) || (this._depthAtFinishNode.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeLongLocStartLat() {
            if (this._shouldSerializeLongLocStartLat) {
                return true;
            }
            decimal temp = default;
            return (this._longLocStartLat.GetValueOrDefault() != temp) || (this._longLocStartLat.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializePipeUnitLength() {
            if (this._shouldSerializePipeUnitLength) {
                return true;
            }
            decimal temp = default;
            return (this._pipeUnitLength.GetValueOrDefault() != temp) || (this._pipeUnitLength.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeExpectedLength() {
            if (this._shouldSerializeExpectedLength) {
                return true;
            }
            decimal temp = default;
            return (this._expectedLength.GetValueOrDefault() != temp) || (this._expectedLength.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeLocationTypeCode() {
            if (this._shouldSerializeLocationTypeCode) {
                return true;
            }
            LocationType temp = LocationType.RD;
            return (this._locationTypeCode.GetValueOrDefault() != temp) || (this._locationTypeCode.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeLandOwner() {
            if (this._shouldSerializeLandOwner) {
                return true;
            }
            LandOwnershipType temp = LandOwnershipType.PR;
            return (this._landOwner.GetValueOrDefault() != temp) || (this._landOwner.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeLateralInspStart() {
            if (this._shouldSerializeLateralInspStart) {
                return true;
            }
            SurveyGroupSurveyHeaderLateralInspStart temp = SurveyGroupSurveyHeaderLateralInspStart.A;
            return (this._lateralInspStart.GetValueOrDefault() != temp) || (this._lateralInspStart.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeUseOfDrainSewer() {
            if (this._shouldSerializeUseOfDrainSewer) {
                return true;
            }
            DrainSewerUseType temp = DrainSewerUseType.C;
            return (this._useOfDrainSewer.GetValueOrDefault() != temp) || (this._useOfDrainSewer.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeTypeOfDrainSewer() {
            if (this._shouldSerializeTypeOfDrainSewer) {
                return true;
            }
            SurveyGroupSurveyHeaderTypeOfDrainSewer temp = SurveyGroupSurveyHeaderTypeOfDrainSewer.A;
            return (this._typeOfDrainSewer.GetValueOrDefault() != temp) || (this._typeOfDrainSewer.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeDirection() {
            if (this._shouldSerializeDirection) {
                return true;
            }
            return (this._direction != default(SurveyGroupSurveyHeaderDirection));
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeShape() {
            if (this._shouldSerializeShape) {
                return true;
            }
            ShapeType temp = ShapeType.A;
            return (this._shape.GetValueOrDefault() != temp) || (this._shape.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeMaterial() {
            if (this._shouldSerializeMaterial) {
                return true;
            }
            MaterialType temp = MaterialType.AC;
            return (this._material.GetValueOrDefault() != temp) || (this._material.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeLiningMaterial() {
            if (this._shouldSerializeLiningMaterial) {
                return true;
            }
            MaterialType temp = MaterialType.AC;
            return (this._liningMaterial.GetValueOrDefault() != temp) || (this._liningMaterial.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeLiningType() {
            if (this._shouldSerializeLiningType) {
                return true;
            }
            LiningType temp = LiningType.M;
            return (this._liningType.GetValueOrDefault() != temp) || (this._liningType.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializePrecleaned() {
            if (this._shouldSerializePrecleaned) {
                return true;
            }
            return (this._precleaned != default(YesNoZType));
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializePurposeOfInspection() {
            if (this._shouldSerializePurposeOfInspection) {
                return true;
            }
            InspectionPurposeType temp = InspectionPurposeType.A;
            return (this._purposeOfInspection.GetValueOrDefault() != temp) || (this._purposeOfInspection.HasValue == false);
        }

        /// <remarks/>
        public virtual bool ShouldSerializeInspectionStage() {
            if (this._shouldSerializeInspectionStage) {
                return true;
            }
            InspectionStageType temp = InspectionStageType.A;
            return (this._inspectionStage.GetValueOrDefault() != temp) || (this._inspectionStage.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeFlowControlMeasures() {
            if (this._shouldSerializeFlowControlMeasures) {
                return true;
            }
            FlowControlType temp = FlowControlType.N;
            return (this._flowControlMeasures.GetValueOrDefault() != temp) || (this._flowControlMeasures.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeWeather() {
            if (this._shouldSerializeWeather) {
                return true;
            }
            WeatherType temp = WeatherType.D;
            return (this._weather.GetValueOrDefault() != temp) || (this._weather.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeTemperature() {
            if (this._shouldSerializeTemperature) {
                return true;
            }
            TemperatureType temp = TemperatureType.A;
            return (this._temperature.GetValueOrDefault() != temp) || (this._temperature.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeMethodOfInspection() {
            if (this._shouldSerializeMethodOfInspection) {
                return true;
            }
            return (this._methodOfInspection != default(MethodOfInspectionType));
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeVideoImageStorage() {
            if (this._shouldSerializeVideoImageStorage) {
                return true;
            }
            VideoImageStorageType temp = VideoImageStorageType.VHS;
            return (this._videoImageStorage.GetValueOrDefault() != temp) || (this._videoImageStorage.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeVideoImageLocationSystem() {
            if (this._shouldSerializeVideoImageLocationSystem) {
                return true;
            }
            ABXCodeType temp = ABXCodeType.A;
            return (this._videoImageLocationSystem.GetValueOrDefault() != temp) || (this._videoImageLocationSystem.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeVideoImageFormat() {
            if (this._shouldSerializeVideoImageFormat) {
                return true;
            }
            VideoImageFormatType temp = VideoImageFormatType.F;
            return (this._videoImageFormat.GetValueOrDefault() != temp) || (this._videoImageFormat.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializePhotographicStorageFormat() {
            if (this._shouldSerializePhotographicStorageFormat) {
                return true;
            }
            PhotographicStorageFormatType temp = PhotographicStorageFormatType.A;
            return (this._photographicStorageFormat.GetValueOrDefault() != temp) || (this._photographicStorageFormat.HasValue == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeStartNodeGridRef() {
            return this._startNodeGridRef != null;
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeNode1GridRef() {
            return this._node1GridRef != null;
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeNode2GridRef() {
            return this._node2GridRef != null;
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeNode3GridRef() {
            return this._node3GridRef != null;
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeClient() {
            return (string.IsNullOrEmpty(this.Client) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeNameOfSurveyor() {
            return (string.IsNullOrEmpty(this.NameOfSurveyor) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeClientsJobRef() {
            return (string.IsNullOrEmpty(this.ClientsJobRef) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeContractorsJobRef() {
            return (string.IsNullOrEmpty(this.ContractorsJobRef) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeDrainageArea() {
            return (string.IsNullOrEmpty(this.DrainageArea) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeDivisionDistrict() {
            return (string.IsNullOrEmpty(this.DivisionDistrict) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializePipelineLengthRef() {
            return (string.IsNullOrEmpty(this.PipelineLengthRef) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeTime() {
            return (string.IsNullOrEmpty(this.Time) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeLocationStreet() {
            return (string.IsNullOrEmpty(this.LocationStreet) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeLocationTown() {
            return (string.IsNullOrEmpty(this.LocationTown) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeStartNodeRef() {
            return (string.IsNullOrEmpty(this.StartNodeRef) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeNode1Ref() {
            return (string.IsNullOrEmpty(this.Node1Ref) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeFinishNodeRef() {
            return (string.IsNullOrEmpty(this.FinishNodeRef) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeNode3Ref() {
            return (string.IsNullOrEmpty(this.Node3Ref) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeCircLocStartLat() {
            return (string.IsNullOrEmpty(this.CircLocStartLat) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeHeightDiameter() {
            return (string.IsNullOrEmpty(this.HeightDiameter) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeWidth() {
            return (string.IsNullOrEmpty(this.Width) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeGeneralRemarks() {
            return (string.IsNullOrEmpty(this.GeneralRemarks) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeCriticalDrainSewer() {
            return (string.IsNullOrEmpty(this.CriticalDrainSewer) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeYearConstructed() {
            return (string.IsNullOrEmpty(this.YearConstructed) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeStandard() {
            return (string.IsNullOrEmpty(this.Standard) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeVideoImageFilename() {
            return (string.IsNullOrEmpty(this.VideoImageFilename) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeVideoVolumeRef() {
            return (string.IsNullOrEmpty(this.VideoVolumeRef) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializePhotographicVolume() {
            return (string.IsNullOrEmpty(this.PhotographicVolume) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeClientDefined1() {
            return (string.IsNullOrEmpty(this.ClientDefined1) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeClientDefined2() {
            return (string.IsNullOrEmpty(this.ClientDefined2) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeClientDefined3() {
            return (string.IsNullOrEmpty(this.ClientDefined3) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeClientDefined4() {
            return (string.IsNullOrEmpty(this.ClientDefined4) == false);
        }
        
        /// <remarks/>
        public virtual bool ShouldSerializeClientDefined5() {
            return (string.IsNullOrEmpty(this.ClientDefined5) == false);
        }
        
        /// <remarks/>
        public virtual string Serialize() {
            System.IO.StreamReader reader = null;
            System.IO.MemoryStream memoryStream = null;
            try {
                memoryStream = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings writerSettings = new System.Xml.XmlWriterSettings();
                writerSettings.Indent = true;
                writerSettings.IndentChars = "  ";
                System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(memoryStream, writerSettings);
                Serializer.Serialize(xmlWriter, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                reader = new System.IO.StreamReader(memoryStream);
                return reader.ReadToEnd();
            }
            finally {
                if ((reader != null)) {
                    reader.Dispose();
                }
                if ((memoryStream != null)) {
                    memoryStream.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out SurveyGroupSurveyHeader obj, out System.Exception exception) {
            exception = null;
            obj = default;
            try {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out SurveyGroupSurveyHeader obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        public static SurveyGroupSurveyHeader Deserialize(System.IO.Stream s) {
            return ((SurveyGroupSurveyHeader)(Serializer.Deserialize(s)));
        }
        
        /// <remarks/>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                this.SaveToFile(fileName);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        /// <remarks/>
        public virtual void SaveToFile(string fileName) {
            System.IO.StreamWriter sw = null;
            try {
                string xmlString = this.Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
                sw = xmlFile.CreateText();
                sw.WriteLine(xmlString);
                sw.Close();
            }
            finally {
                if ((sw != null)) {
                    sw.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out SurveyGroupSurveyHeader obj, out System.Exception exception) {
            exception = null;
            obj = default;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out SurveyGroupSurveyHeader obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        /// <remarks/>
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

#pragma warning restore 1591
