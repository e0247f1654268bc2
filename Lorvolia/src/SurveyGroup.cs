/* Remarks
 * 
 * XmlRoot class decorated with attributes for serializing to WRC MSCC format.
 *
 */

using System;
using System.Linq;

namespace Lorvolia
{
    /// <summary>
    /// Root type for XmlSerializer: an instance becomes the document element. Every type below
    /// shares this same XML namespace, so all child elements are written and read as qualified in
    /// it; a type given a different namespace would no longer match the same documents.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.wrcplc.co.uk/srm/mscc", IsNullable=false)]
    public class SurveyGroup {
        
        /// <summary>
        /// Backing store for the repeated Survey elements. A null array writes no Survey elements,
        /// and on reading the serializer fills it with one entry per Survey element found.
        /// </summary>
        private SurveyGroupSurvey[] surveyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Survey")]
        public SurveyGroupSurvey[] Survey {
            // XmlElement on an array property flattens it: each entry becomes a Survey element
            // directly under the root, with no wrapping list element around them.
            get {
                return this.surveyField;
            }
            set {
                this.surveyField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupSurvey {
        
        /// <summary>
        /// One survey pairs a single Header element with an Observations list. Null reference
        /// properties with default settings are left out of the output rather than written as empty
        /// elements, so a survey without a header simply has no Header element.
        /// </summary>
        private SurveyGroupSurveyHeader headerField;
        
        /// <summary>
        /// Serialized through XmlArrayItem, so unlike Survey the entries sit inside an Observations
        /// wrapper element, each as an Observation child. IsNullable=false means a null entry is
        /// not written as a nil element.
        /// </summary>
        private SurveyGroupSurveyObservation[] observationsField;
        
        /// <remarks/>
        public SurveyGroupSurveyHeader Header {
            get {
                return this.headerField;
            }
            set {
                this.headerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Observation", IsNullable=false)]
        public SurveyGroupSurveyObservation[] Observations {
            get {
                // Hands back the array reference held in the field, so entries changed through it
                // show up in the next serialization.
                return this.observationsField;
            }
            set {
                this.observationsField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupSurveyHeader {
        
        /// <summary>
        /// Flat record of survey header values. Almost all are kept as strings, so the serializer
        /// writes whatever text is set, with no format checks; only the date, the depths, the
        /// lengths, the two sizes and the lateral start position are typed values, and the grid
        /// references are nested types.
        /// </summary>
        private string clientField;
        
        private string nameOfSurveyorField;
        
        private string clientsJobRefField;

        private string contractorsJobRefField;
        
        private string drainageAreaField;
        
        private string divisionDistrictField;
        
        private string pipelineLengthRefField;
        
        /// <summary>
        /// Serialized with DataType date, so only the calendar day goes to XML, in year-month-day
        /// form, and any time of day held in the DateTime is dropped.
        /// </summary>
        private System.DateTime dateField;

        /// <summary>
        /// Free text that is never parsed or compared against Date, so the two can disagree without
        /// any error.
        /// </summary>
        private string timeField;
        
        private string locationStreetField;
        
        private string locationTownField;
        
        private string locationTypeCodeField;
        
        private string landOwnerField;
        
        private string startNodeRefField;
        
        /// <summary>
        /// Each node has its own grid reference type with its own X and Y element names. The start
        /// node, node 1, node 2 and node 3 positions therefore cannot share one class without
        /// changing the element names that are written.
        /// </summary>
        private SurveyGroupSurveyHeaderStartNodeGridRef startNodeGridRefField;

        /// <summary>
        /// A decimal has no null state and has no Specified partner here, so DepthAtStartNode is
        /// always written, and it is written as 0 if it was never set.
        /// </summary>
        private decimal depthAtStartNodeField;

        private string node1RefField;
        
        private SurveyGroupSurveyHeaderNode1GridRef node1GridRefField;

        private string finishNodeRefField;
        
        /// <summary>
        /// Always written, as the start depth is. The grid reference that follows it in declaration
        /// order is Node2GridRef; there is no FinishNodeGridRef property.
        /// </summary>
        private decimal depthAtFinishNodeField;
        
        private SurveyGroupSurveyHeaderNode2GridRef node2GridRefField;
        
        private string node3RefField;
        
        private SurveyGroupSurveyHeaderNode3GridRef node3GridRefField;

        private string lateralInspStartField;

        /// <summary>
        /// This field and the Specified flag below work as a pair under the XmlSerializer
        /// convention. The LongLocStartLat element is written only while LongLocStartLatSpecified
        /// is true, and reading a document that contains the element sets the flag back to true.
        /// </summary>
        private decimal longLocStartLatField;
        
        /// <summary>
        /// Defaults to false. Setting LongLocStartLat on its own therefore leaves the element out
        /// of the output until this flag is also set.
        /// </summary>
        private bool longLocStartLatFieldSpecified;
        
        private string circLocStartLatField;
        
        private string useOfDrainSewerField;
        
        private string typeOfDrainSewerField;
        
        private string directionField;

        /// <summary>
        /// A ushort holds sizes from 0 to 65535. A larger or negative number in the XML makes
        /// deserialization throw instead of wrapping around.
        /// </summary>
        private ushort heightDiameterField;

        private ushort widthField;

        private string shapeField;

        private string materialField;

        private string liningMaterialField;

        private string liningTypeField;

        private string precleanedField;

        private string generalRemarksField;
        
        private string criticalDrainSewerField;
        
        private string purposeOfInspectionField;
        
        private string inspectionStageField;
        
        private string flowControlMeasuresField;
        
        private string weatherField;
        
        private string temperatureField;

        /// <summary>
        /// Like the depths, both length decimals are always written, and they appear as 0 when
        /// unset.
        /// </summary>
        private decimal pipeUnitLengthField;

        private decimal expectedLengthField;

        /// <summary>
        /// Kept as text, so a year comes through exactly as it appears in the XML, including
        /// partial or empty values.
        /// </summary>
        private string yearConstructedField;
        
        private string methodOfInspectionField;

        private string standardField;
        
        private string videoImageStorageField;
        
        private string videoImageLocationSystemField;
        
        private string videoImageFormatField;

        private string videoImageFilenameField;
        
        private string videoVolumeRefField;
        
        private string photographicStorageFormatField;
        
        private string photographicVolumeField;
        
        /// <summary>
        /// Five free-text slots written as ClientDefined1 to ClientDefined5 elements. Any slot left
        /// null is omitted from the output.
        /// </summary>
        private string clientDefined1Field;
        
        private string clientDefined2Field;
        
        private string clientDefined3Field;
        
        private string clientDefined4Field;
        
        private string clientDefined5Field;

        /// <remarks/>
        public string Client {
            // Every accessor in this class passes straight through to its field. The serializer
            // reads and writes these values with no validation or trimming, so any length limit
            // has to be applied before a value is set.
            get {
                return this.clientField;
            }
            set {
                this.clientField = value;
            }
        }
        
        /// <remarks/>
        public string NameOfSurveyor {
            get {
                return this.nameOfSurveyorField;
            }
            set {
                this.nameOfSurveyorField = value;
            }
        }
        
        /// <remarks/>
        public string ClientsJobRef {
            get {
                return this.clientsJobRefField;
            }
            set {
                this.clientsJobRefField = value;
            }
        }

        /// <remarks/>
        public string ContractorsJobRef {
            get {
                return this.contractorsJobRefField;
            }
            set {
                this.contractorsJobRefField = value;
            }
        }

        /// <remarks/>
        public string DrainageArea {
            get {
                return this.drainageAreaField;
            }
            set {
                this.drainageAreaField = value;
            }
        }
        
        /// <remarks/>
        public string DivisionDistrict {
            get {
                return this.divisionDistrictField;
            }
            set {
                this.divisionDistrictField = value;
            }
        }
        
        /// <remarks/>
        public string PipelineLengthRef {
            get {
                return this.pipelineLengthRefField;
            }
            set {
                this.pipelineLengthRefField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Date {
            // An unset Date still holds DateTime.MinValue and is always written, as 0001-01-01.
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }

        /// <remarks/>
        public string Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        /// <remarks/>
        public string LocationStreet {
            get {
                return this.locationStreetField;
            }
            set {
                this.locationStreetField = value;
            }
        }
        
        /// <remarks/>
        public string LocationTown {
            get {
                return this.locationTownField;
            }
            set {
                this.locationTownField = value;
            }
        }
        
        /// <remarks/>
        public string LocationTypeCode {
            get {
                return this.locationTypeCodeField;
            }
            set {
                this.locationTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        public string LandOwner {
            get {
                return this.landOwnerField;
            }
            set {
                this.landOwnerField = value;
            }
        }
        
        /// <remarks/>
        public string StartNodeRef {
            get {
                return this.startNodeRefField;
            }
            set {
                this.startNodeRefField = value;
            }
        }
        
        /// <remarks/>
        public SurveyGroupSurveyHeaderStartNodeGridRef StartNodeGridRef {
            get {
                return this.startNodeGridRefField;
            }
            set {
                this.startNodeGridRefField = value;
            }
        }

        /// <remarks/>
        public decimal DepthAtStartNode {
            get {
                return this.depthAtStartNodeField;
            }
            set {
                this.depthAtStartNodeField = value;
            }
        }
        
        /// <remarks/>
        public string Node1Ref {
            get {
                return this.node1RefField;
            }
            set {
                this.node1RefField = value;
            }
        }
        
        /// <remarks/>
        public SurveyGroupSurveyHeaderNode1GridRef Node1GridRef {
            get {
                return this.node1GridRefField;
            }
            set {
                this.node1GridRefField = value;
            }
        }
        
        /// <remarks/>
        public string FinishNodeRef {
            get {
                return this.finishNodeRefField;
            }
            set {
                this.finishNodeRefField = value;
            }
        }

        /// <remarks/>
        public decimal DepthAtFinishNode {
            get {
                return this.depthAtFinishNodeField;
            }
            set {
                this.depthAtFinishNodeField = value;
            }
        }
        
        /// <remarks/>
        public SurveyGroupSurveyHeaderNode2GridRef Node2GridRef {
            get {
                return this.node2GridRefField;
            }
            set {
                this.node2GridRefField = value;
            }
        }
        
        /// <remarks/>
        public string Node3Ref {
            get {
                return this.node3RefField;
            }
            set {
                this.node3RefField = value;
            }
        }
        
        /// <remarks/>
        public SurveyGroupSurveyHeaderNode3GridRef Node3GridRef {
            get {
                return this.node3GridRefField;
            }
            set {
                this.node3GridRefField = value;
            }
        }
        
        /// <remarks/>
        public string LateralInspStart {
            get {
                return this.lateralInspStartField;
            }
            set {
                this.lateralInspStartField = value;
            }
        }
        
        /// <remarks/>
        public decimal LongLocStartLat {
            // Setting the value does not touch LongLocStartLatSpecified. Callers must set both, or
            // the value is silently left out of the XML.
            get {
                return this.longLocStartLatField;
            }
            set {
                this.longLocStartLatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LongLocStartLatSpecified {
            // XmlIgnore keeps the flag itself out of the XML. The serializer consults it only to
            // decide whether LongLocStartLat is emitted.
            get {
                return this.longLocStartLatFieldSpecified;
            }
            set {
                this.longLocStartLatFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string CircLocStartLat {
            get {
                return this.circLocStartLatField;
            }
            set {
                this.circLocStartLatField = value;
            }
        }
        
        /// <remarks/>
        public string UseOfDrainSewer {
            get {
                return this.useOfDrainSewerField;
            }
            set {
                this.useOfDrainSewerField = value;
            }
        }
        
        /// <remarks/>
        public string TypeOfDrainSewer {
            get {
                return this.typeOfDrainSewerField;
            }
            set {
                this.typeOfDrainSewerField = value;
            }
        }
        
        /// <remarks/>
        public string Direction {
            get {
                return this.directionField;
            }
            set {
                this.directionField = value;
            }
        }

        /// <remarks/>
        public ushort HeightDiameter {
            // For example, 225 round-trips unchanged, but 70000 cannot be assigned without an
            // explicit cast, which would wrap it to 4464.
            get {
                return this.heightDiameterField;
            }
            set {
                this.heightDiameterField = value;
            }
        }

        /// <remarks/>
        public ushort Width {
            // Width shares HeightDiameter's 0 to 65535 range and is always written, as 0 when
            // unset.
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }

        /// <remarks/>
        public string Shape {
            get {
                return this.shapeField;
            }
            set {
                this.shapeField = value;
            }
        }

        /// <remarks/>
        public string Material {
            get {
                return this.materialField;
            }
            set {
                this.materialField = value;
            }
        }

        /// <remarks/>
        public string LiningMaterial {
            get {
                return this.liningMaterialField;
            }
            set {
                this.liningMaterialField = value;
            }
        }

        /// <remarks/>
        public string LiningType {
            get {
                return this.liningTypeField;
            }
            set {
                this.liningTypeField = value;
            }
        }

        /// <remarks/>
        public string Precleaned {
            get {
                return this.precleanedField;
            }
            set {
                this.precleanedField = value;
            }
        }

        /// <remarks/>
        public string GeneralRemarks {
            get {
                return this.generalRemarksField;
            }
            set {
                this.generalRemarksField = value;
            }
        }
        
        /// <remarks/>
        public string CriticalDrainSewer {
            get {
                return this.criticalDrainSewerField;
            }
            set {
                this.criticalDrainSewerField = value;
            }
        }
        
        /// <remarks/>
        public string PurposeOfInspection {
            get {
                return this.purposeOfInspectionField;
            }
            set {
                this.purposeOfInspectionField = value;
            }
        }
        
        /// <remarks/>
        public string InspectionStage {
            get {
                return this.inspectionStageField;
            }
            set {
                this.inspectionStageField = value;
            }
        }
        
        /// <remarks/>
        public string FlowControlMeasures {
            get {
                return this.flowControlMeasuresField;
            }
            set {
                this.flowControlMeasuresField = value;
            }
        }
        
        /// <remarks/>
        public string Weather {
            get {
                return this.weatherField;
            }
            set {
                this.weatherField = value;
            }
        }
        
        /// <remarks/>
        public string Temperature {
            get {
                return this.temperatureField;
            }
            set {
                this.temperatureField = value;
            }
        }

        /// <remarks/>
        public decimal PipeUnitLength {
            get {
                return this.pipeUnitLengthField;
            }
            set {
                this.pipeUnitLengthField = value;
            }
        }

        /// <remarks/>
        public decimal ExpectedLength {
            get {
                return this.expectedLengthField;
            }
            set {
                this.expectedLengthField = value;
            }
        }

        /// <remarks/>
        public string YearConstructed {
            get {
                return this.yearConstructedField;
            }
            set {
                this.yearConstructedField = value;
            }
        }
        
        /// <remarks/>
        public string MethodOfInspection {
            get {
                return this.methodOfInspectionField;
            }
            set {
                this.methodOfInspectionField = value;
            }
        }

        /// <remarks/>
        public string Standard {
            get {
                return this.standardField;
            }
            set {
                this.standardField = value;
            }
        }
        
        /// <remarks/>
        public string VideoImageStorage {
            get {
                return this.videoImageStorageField;
            }
            set {
                this.videoImageStorageField = value;
            }
        }
        
        /// <remarks/>
        public string VideoImageLocationSystem {
            get {
                return this.videoImageLocationSystemField;
            }
            set {
                this.videoImageLocationSystemField = value;
            }
        }
        
        /// <remarks/>
        public string VideoImageFormat {
            get {
                return this.videoImageFormatField;
            }
            set {
                this.videoImageFormatField = value;
            }
        }

        /// <remarks/>
        public string VideoImageFilename {
            get {
                return this.videoImageFilenameField;
            }
            set {
                this.videoImageFilenameField = value;
            }
        }
        
        /// <remarks/>
        public string VideoVolumeRef {
            get {
                return this.videoVolumeRefField;
            }
            set {
                this.videoVolumeRefField = value;
            }
        }
        
        /// <remarks/>
        public string PhotographicStorageFormat {
            get {
                return this.photographicStorageFormatField;
            }
            set {
                this.photographicStorageFormatField = value;
            }
        }
        
        /// <remarks/>
        public string PhotographicVolume {
            get {
                return this.photographicVolumeField;
            }
            set {
                this.photographicVolumeField = value;
            }
        }
        
        /// <remarks/>
        public string ClientDefined1 {
            get {
                return this.clientDefined1Field;
            }
            set {
                this.clientDefined1Field = value;
            }
        }
        
        /// <remarks/>
        public string ClientDefined2 {
            get {
                return this.clientDefined2Field;
            }
            set {
                this.clientDefined2Field = value;
            }
        }
        
        /// <remarks/>
        public string ClientDefined3 {
            get {
                return this.clientDefined3Field;
            }
            set {
                this.clientDefined3Field = value;
            }
        }
        
        /// <remarks/>
        public string ClientDefined4 {
            get {
                return this.clientDefined4Field;
            }
            set {
                this.clientDefined4Field = value;
            }
        }
        
        /// <remarks/>
        public string ClientDefined5 {
            get {
                return this.clientDefined5Field;
            }
            set {
                this.clientDefined5Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupSurveyHeaderStartNodeGridRef {
        
        /// <summary>
        /// Coordinates are kept as strings, so their text is written and read exactly as given,
        /// leading zeros included, with no numeric rounding.
        /// </summary>
        private string startNodeGridRefXField;
        
        private string startNodeGridRefYField;
        
        /// <remarks/>
        public string StartNodeGridRefX {
            get {
                return this.startNodeGridRefXField;
            }
            set {
                this.startNodeGridRefXField = value;
            }
        }
        
        /// <remarks/>
        public string StartNodeGridRefY {
            get {
                return this.startNodeGridRefYField;
            }
            set {
                this.startNodeGridRefYField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupSurveyHeaderNode1GridRef {
        
        /// <summary>
        /// Same shape as the start node grid reference; only the element names differ.
        /// </summary>
        private string node1GridRefXField;
        
        private string node1GridRefYField;
        
        /// <remarks/>
        public string Node1GridRefX {
            get {
                return this.node1GridRefXField;
            }
            set {
                this.node1GridRefXField = value;
            }
        }
        
        /// <remarks/>
        public string Node1GridRefY {
            get {
                return this.node1GridRefYField;
            }
            set {
                this.node1GridRefYField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupSurveyHeaderNode2GridRef {
        
        /// <summary>
        /// Holds the grid reference that the header places after FinishNodeRef and
        /// DepthAtFinishNode.
        /// </summary>
        private string node2GridRefXField;
        
        private string node2GridRefYField;
        
        /// <remarks/>
        public string Node2GridRefX {
            get {
                return this.node2GridRefXField;
            }
            set {
                this.node2GridRefXField = value;
            }
        }
        
        /// <remarks/>
        public string Node2GridRefY {
            get {
                return this.node2GridRefYField;
            }
            set {
                this.node2GridRefYField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupSurveyHeaderNode3GridRef {
        
        /// <summary>
        /// Third node variant of the same X and Y pair.
        /// </summary>
        private string node3GridRefXField;
        
        private string node3GridRefYField;
        
        /// <remarks/>
        public string Node3GridRefX {
            get {
                return this.node3GridRefXField;
            }
            set {
                this.node3GridRefXField = value;
            }
        }
        
        /// <remarks/>
        public string Node3GridRefY {
            get {
                return this.node3GridRefYField;
            }
            set {
                this.node3GridRefYField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupSurveyObservation {

        /// <summary>
        /// Holds the observation's values in document order. Each entry's meaning comes from the
        /// ItemsElementName entry at the same index, so the two arrays must stay the same length
        /// and in step.
        /// </summary>
        private object[] itemsField;

        /// <summary>
        /// Tells the serializer which element name each Items entry uses. This is needed because
        /// Code, Remarks, Joint and several other choices all share the string type, and the type
        /// alone could not pick the element.
        /// </summary>
        private ItemsChoiceType[] itemsElementNameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ClockRefAtFrom", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("ClockRefTo", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Code", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("ContinuousDefect", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("Dimension1", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Dimension2", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Distance", typeof(decimal))]
        [System.Xml.Serialization.XmlElementAttribute("Joint", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Material", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Percentage", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("PhotographRefs", typeof(SurveyGroupSurveyObservationPhotographRefs))]
        [System.Xml.Serialization.XmlElementAttribute("Remarks", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("VideoRef", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Band", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            // On writing, the serializer takes Items[i] and emits the element named by
            // ItemsElementName[i]. A value whose runtime type does not match the type declared for
            // that name cannot be written; Distance expects a decimal, Percentage a byte from 0 to
            // 255, and PhotographRefs its own class.
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            // XmlIgnore keeps this array out of the XML itself. It exists only as the choice
            // identifier named on Items.
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }

        // It is assumed that the string value is also captured by the ItemsChoiceType part
        // of the array and that both are part of the same observation.
        private int GetIndexFor(ItemsChoiceType choice)
        {
            // Linear scan that returns the first matching index, so when an observation repeats an
            // element name only its first value is found. ItemsElementName must not be null; an
            // empty array yields -1.
            for (int i = 0; i != ItemsElementName.Length; ++i)
            {
                if (ItemsElementName[i] == choice)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Does the same lookup with LINQ. Each choice is paired with its index, and matches are
        /// mapped to index plus one so that SingleOrDefault's default of 0 becomes -1 after the
        /// final subtraction. A match at index 2 yields 3 and returns 2; no match yields 0 and
        /// returns -1; two matches make SingleOrDefault throw InvalidOperationException instead of
        /// picking one.
        /// </summary>
        private int GetIndexOf(ItemsChoiceType type)
        {
            return ItemsElementName.Select((x, i) => Tuple.Create(x, i))
                   .Where(x => x.Item1 == type)
                   .Select(x => x.Item2 + 1)
                   .SingleOrDefault() - 1;
        }

        /// <summary>
        /// Returns the boxed value for a choice, or null when the observation has no such element.
        /// Callers must cast the result to the type declared for that element, for example decimal
        /// for Distance and byte for Percentage.
        /// </summary>
        public object GetValueFor(ItemsChoiceType choice)
        {
            var index = GetIndexFor(choice);
            if (index == -1)
                return null;
            // The index found in ItemsElementName is valid in Items only while both arrays have
            // the same length.
            return Items[index];
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupSurveyObservationPhotographRefs {
        
        /// <summary>
        /// Holds one PhotographRef element. Its PhotographRefs wrapper is one of the typed choices
        /// inside an observation's Items.
        /// </summary>
        private string photographRefField;
        
        /// <remarks/>
        public string PhotographRef {
            get {
                return this.photographRefField;
            }
            set {
                this.photographRefField = value;
            }
        }
    }
}
