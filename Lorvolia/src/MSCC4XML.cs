/*
 * Object model that XmlSerializer maps a survey document onto: a SurveyGroup root holding repeated
 * pipe Survey elements, each with a Header and an Observations list, and one NodeSurvey with its
 * own Header and a single wrapped Observation. Each nested class only holds values: its public
 * properties map onto child elements of the same name, or onto attributes where XmlAttribute is
 * given, and private fields back them. The serializer fills the objects by calling the setters
 * while reading and calls the getters while writing. No parsing or checking happens here, so the
 * serializer converts numeric and date text itself and a malformed value fails the whole read.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Lorvolia
{
    /// <summary> 
    ///Classes to deserialize custom schema 
    ///Following classes are used to loads the gathered xml data to these class objects 
    ///which Provides easy access to elemnts in rest of the program 
    /// </summary> 
    public class MSCC4XML
    {
        
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
        public partial class SurveyGroup {
        
            /// <summary>
            /// Backs Survey. The XmlElement attribute on that property flattens the array, so each
            /// item is a Survey element placed directly under the root with no wrapping element
            /// around them, and any number of them may appear.
            /// </summary>
            private SurveyGroupSurvey[] surveyField;
        
            /// <summary>
            /// Backs NodeSurvey, a single object read from one NodeSurvey child element; it stays
            /// null when the document has no such element, so code reading node data has to check
            /// it first.
            /// </summary>
            private SurveyGroupNodeSurvey nodeSurveyField;
        
            /// <summary>
            /// CreatedDate is kept as raw text rather than as a DateTime, so the attribute value
            /// passes through exactly as written and is never checked as a date.
            /// </summary>
            private string createdDateField;
        
            /// <summary>
            /// CreatedBy, Description and Comments are, like CreatedDate, stored as attributes of
            /// the root element rather than as child elements, so each can hold only one plain text
            /// value.
            /// </summary>
            private string createdByField;
        
            private string descriptionField;
        
            private string commentsField;

            /// <summary>
            /// Setting this replaces the whole array. When writing, a null array produces no Survey
            /// elements at all, and the items are written in array order.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("Survey")]
            public SurveyGroupSurvey[] Survey {
                get {
                    return this.surveyField;
                }
                set {
                    this.surveyField = value;
                }
            }
        
            /// <summary>
            /// With no attribute, the element name comes from the property name, so the child
            /// element must be spelled NodeSurvey exactly, case included; an element spelled any
            /// other way is skipped as unknown and this property stays null.
            /// </summary>
            public SurveyGroupNodeSurvey NodeSurvey {
                get {
                    return this.nodeSurveyField;
                }
                set {
                    this.nodeSurveyField = value;
                }
            }
        
            /// <summary>
            /// XmlAttribute with no name uses the property name, so this reads and writes a
            /// CreatedDate attribute on the root element; a null value is left out of the output
            /// instead of being written as an empty attribute.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string CreatedDate {
                get {
                    return this.createdDateField;
                }
                set {
                    this.createdDateField = value;
                }
            }
        
            /// <summary>
            /// Same attribute mapping as CreatedDate, under the attribute name CreatedBy; null when
            /// the attribute is missing.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string CreatedBy {
                get {
                    return this.createdByField;
                }
                set {
                    this.createdByField = value;
                }
            }
        
            /// <summary>
            /// Description is an attribute too, so its text lives inside the root element's start
            /// tag and cannot contain child markup.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string Description {
                get {
                    return this.descriptionField;
                }
                set {
                    this.descriptionField = value;
                }
            }
        
            /// <summary>
            /// Comments maps to an attribute named Comments on the root; an empty attribute reads
            /// as an empty string, a missing one as null.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string Comments {
                get {
                    return this.commentsField;
                }
                set {
                    this.commentsField = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        public partial class SurveyGroupSurvey {
        
            /// <summary>
            /// One pipe survey. The serializer reads its Header child into this field and its
            /// Observations wrapper into the array below; AnonymousType makes the type appear
            /// inline in a generated schema instead of as a named type.
            /// </summary>
            private SurveyGroupSurveyHeader headerField;
        
            /// <summary>
            /// Backs Observations. Unlike Survey at the root, this array sits inside one wrapping
            /// Observations element rather than being flattened.
            /// </summary>
            private SurveyGroupSurveyObservation[] observationsField;
        
            /// <summary>
            /// Read from a Header child element of the Survey element; it stays null when that
            /// element is absent, so callers reading header values need a null check.
            /// </summary>
            public SurveyGroupSurveyHeader Header {
                get {
                    return this.headerField;
                }
                set {
                    this.headerField = value;
                }
            }
        
            /// <summary>
            /// XmlArrayItem names each item Observation, so the XML shape is one Observations
            /// element containing one Observation element per entry. IsNullable=false means a null
            /// entry is not written as an xsi:nil element.
            /// </summary>
            [System.Xml.Serialization.XmlArrayItemAttribute("Observation", IsNullable=false)]
            public SurveyGroupSurveyObservation[] Observations {
                get {
                    return this.observationsField;
                }
                set {
                    this.observationsField = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        public partial class SurveyGroupSurveyHeader {

            /// <summary>
            /// Pipe survey header. Each field below maps to a same-named child element of Header,
            /// and most are strings, so codes, references and several measurements such as Width
            /// arrive as the exact text of the document with no conversion.
            /// </summary>
            private string clientField;

            private string nameOfSurveyorField;

            private string clientsJobRefField;

            private string contractorsJobRefField;

            private string drainageAreaField;

            private string divisionDistrictField;

            private string pipelineLengthRefField;

            /// <summary>
            /// Filled through the Date property, whose date data type means only the calendar day
            /// is read and written, in year-month-day form and without a time of day.
            /// </summary>
            private System.DateTime dateField;

            /// <summary>
            /// The time of the survey is held apart from Date as plain text, so no time format is
            /// enforced and nothing in these classes combines the two values.
            /// </summary>
            private string timeField;

            private string locationStreetField;

            private string locationTownField;

            private string locationTypeCodeField;

            /// <summary>
            /// Node references are plain text; nothing in these classes links them to a
            /// NodeSurvey's ManholeRef.
            /// </summary>
            private string startNodeRefField;

            /// <summary>
            /// A decimal, so the DepthAtStartNode element must hold a number in XML form, with a
            /// dot as the decimal point whatever the machine culture; when the element is missing
            /// the value is 0, which cannot be told apart from a real depth of 0.
            /// </summary>
            private decimal depthAtStartNodeField;

            private string finishNodeRefField;

            /// <summary>
            /// Same numeric rules as the start depth: invariant decimal text such as 1.25 is
            /// accepted, text like 1,25 fails the read, and 0 is left when the element is absent.
            /// </summary>
            private decimal depthAtFinishNodeField;

            private string useOfDrainSewerField;
            
            private string typeOfDrainSewerField;

            private string directionField;

            /// <summary>
            /// A ushort, so HeightDiameter accepts only whole numbers from 0 to 65535; a fraction
            /// such as 150.5, a negative number or a larger value makes deserialization fail.
            /// </summary>
            private ushort heightDiameterField;
            
            /// <summary>
            /// Width, by contrast, is a string, so it may be empty or hold any text, and nothing
            /// converts it or relates it to HeightDiameter.
            /// </summary>
            private string widthField;

            private string shapeField;

            private string materialField;

            private string liningMaterialField;

            private string liningTypeField;

            private string precleanedField;

            private string generalRemarksField;

            private string criticalDrainSewerField;

            private string purposeOfInspectionField;
           
            private string flowControlMeasuresField;

            private string weatherField;

            private string temperatureField;

            /// <summary>
            /// PipeUnitLength is a decimal, read with invariant formatting; it becomes 0 when its
            /// element is missing.
            /// </summary>
            private decimal pipeUnitLengthField;

            /// <summary>
            /// ExpectedLength follows the same decimal rules, so a survey without this element
            /// looks the same as one with an expected length of 0.
            /// </summary>
            private decimal expectedLengthField;

            /// <summary>
            /// The year is kept as text rather than a number, so an empty element or a partly
            /// filled year loads without error.
            /// </summary>
            private string yearConstructedField;

            private string methodOfInspectionField;

            private string standardField;

            private string videoImageStorageField;

            private string videoImageLocationSystemField;

            private string videoImageVolumeField;

            private string photographicStorageField;

            private string photographicVolumeField;

            private string clientDefined1Field;

            private string clientDefined2Field;

            private string clientDefined3Field;

            /// <summary>
            /// VideoFileName is the last property declared, so the serializer writes it as the last
            /// child element of Header.
            /// </summary>
            private string videoFileNameField;

            /// <summary>
            /// For each string property of this header, a missing element leaves null, while an
            /// empty element gives an empty string.
            /// </summary>
            public string Client {
                get {
                    return this.clientField;
                }
                set {
                    this.clientField = value;
                }
            }

            public string NameOfSurveyor {
                get {
                    return this.nameOfSurveyorField;
                }
                set {
                    this.nameOfSurveyorField = value;
                }
            }

            public string ClientsJobRef {
                get {
                    return this.clientsJobRefField;
                }
                set {
                    this.clientsJobRefField = value;
                }
            }

            public string ContractorsJobRef {
                get {
                    return this.contractorsJobRefField;
                }
                set {
                    this.contractorsJobRefField = value;
                }
            }

            public string DrainageArea {
                get {
                    return this.drainageAreaField;
                }
                set {
                    this.drainageAreaField = value;
                }
            }

            public string DivisionDistrict {
                get {
                    return this.divisionDistrictField;
                }
                set {
                    this.divisionDistrictField = value;
                }
            }

            public string PipelineLengthRef {
                get {
                    return this.pipelineLengthRefField;
                }
                set {
                    this.pipelineLengthRefField = value;
                }
            }

            /// <summary>
            /// The date data type makes the serializer write the value in the xs:date form
            /// yyyy-MM-dd and drop the time of day; reading text that is not a valid date fails the
            /// whole deserialization, and a missing element leaves DateTime.MinValue.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
            public System.DateTime Date {
                get {
                    return this.dateField;
                }
                set {
                    this.dateField = value;
                }
            }
        
            /// <summary>
            /// Returned exactly as read, so its format depends only on what the document contains.
            /// </summary>
            public string Time {
                get {
                    return this.timeField;
                }
                set {
                    this.timeField = value;
                }
            }
        
            public string LocationStreet {
                get {
                    return this.locationStreetField;
                }
                set {
                    this.locationStreetField = value;
                }
            }
        
            public string LocationTown {
                get {
                    return this.locationTownField;
                }
                set {
                    this.locationTownField = value;
                }
            }
        
            public string LocationTypeCode {
                get {
                    return this.locationTypeCodeField;
                }
                set {
                    this.locationTypeCodeField = value;
                }
            }
        
            public string StartNodeRef {
                get {
                    return this.startNodeRefField;
                }
                set {
                    this.startNodeRefField = value;
                }
            }
        
            /// <summary>
            /// No Specified companion exists for this value, so it is always written, as 0 when
            /// never set.
            /// </summary>
            public decimal DepthAtStartNode {
                get {
                    return this.depthAtStartNodeField;
                }
                set {
                    this.depthAtStartNodeField = value;
                }
            }
        
            public string FinishNodeRef {
                get {
                    return this.finishNodeRefField;
                }
                set {
                    this.finishNodeRefField = value;
                }
            }
        
            public decimal DepthAtFinishNode {
                get {
                    return this.depthAtFinishNodeField;
                }
                set {
                    this.depthAtFinishNodeField = value;
                }
            }
        
            public string UseOfDrainSewer {
                get {
                    return this.useOfDrainSewerField;
                }
                set {
                    this.useOfDrainSewerField = value;
                }
            }
        
            public string TypeOfDrainSewer {
                get {
                    return this.typeOfDrainSewerField;
                }
                set {
                    this.typeOfDrainSewerField = value;
                }
            }
        
            public string Direction {
                get {
                    return this.directionField;
                }
                set {
                    this.directionField = value;
                }
            }
        
            /// <summary>
            /// Always written because it is a value type; an unset diameter appears in the output
            /// as 0.
            /// </summary>
            public ushort HeightDiameter {
                get {
                    return this.heightDiameterField;
                }
                set {
                    this.heightDiameterField = value;
                }
            }
        
            public string Width {
                get {
                    return this.widthField;
                }
                set {
                    this.widthField = value;
                }
            }
        
            public string Shape {
                get {
                    return this.shapeField;
                }
                set {
                    this.shapeField = value;
                }
            }
        
            public string Material {
                get {
                    return this.materialField;
                }
                set {
                    this.materialField = value;
                }
            }
        
            public string LiningMaterial {
                get {
                    return this.liningMaterialField;
                }
                set {
                    this.liningMaterialField = value;
                }
            }
        
            public string LiningType {
                get {
                    return this.liningTypeField;
                }
                set {
                    this.liningTypeField = value;
                }
            }
        
            public string Precleaned {
                get {
                    return this.precleanedField;
                }
                set {
                    this.precleanedField = value;
                }
            }
        
            public string GeneralRemarks {
                get {
                    return this.generalRemarksField;
                }
                set {
                    this.generalRemarksField = value;
                }
            }
        
            public string CriticalDrainSewer {
                get {
                    return this.criticalDrainSewerField;
                }
                set {
                    this.criticalDrainSewerField = value;
                }
            }
        
            public string PurposeOfInspection {
                get {
                    return this.purposeOfInspectionField;
                }
                set {
                    this.purposeOfInspectionField = value;
                }
            }
        
            public string FlowControlMeasures {
                get {
                    return this.flowControlMeasuresField;
                }
                set {
                    this.flowControlMeasuresField = value;
                }
            }            
        
            public string Weather {
                get {
                    return this.weatherField;
                }
                set {
                    this.weatherField = value;
                }
            }
        
            public string Temperature {
                get {
                    return this.temperatureField;
                }
                set {
                    this.temperatureField = value;
                }
            }
        
            public decimal PipeUnitLength {
                get {
                    return this.pipeUnitLengthField;
                }
                set {
                    this.pipeUnitLengthField = value;
                }
            }
        
            public decimal ExpectedLength {
                get {
                    return this.expectedLengthField;
                }
                set {
                    this.expectedLengthField = value;
                }
            }
        
            public string YearConstructed {
                get {
                    return this.yearConstructedField;
                }
                set {
                    this.yearConstructedField = value;
                }
            }
        
            public string MethodOfInspection {
                get {
                    return this.methodOfInspectionField;
                }
                set {
                    this.methodOfInspectionField = value;
                }
            }
        
            public string Standard {
                get {
                    return this.standardField;
                }
                set {
                    this.standardField = value;
                }
            }
        
            public string VideoImageStorage {
                get {
                    return this.videoImageStorageField;
                }
                set {
                    this.videoImageStorageField = value;
                }
            }
        
            public string VideoImageLocationSystem {
                get {
                    return this.videoImageLocationSystemField;
                }
                set {
                    this.videoImageLocationSystemField = value;
                }
            }
        
            public string VideoImageVolume {
                get {
                    return this.videoImageVolumeField;
                }
                set {
                    this.videoImageVolumeField = value;
                }
            }
        
            public string PhotographicStorage {
                get {
                    return this.photographicStorageField;
                }
                set {
                    this.photographicStorageField = value;
                }
            }
        
            public string PhotographicVolume {
                get {
                    return this.photographicVolumeField;
                }
                set {
                    this.photographicVolumeField = value;
                }
            }
        
            public string ClientDefined1 {
                get {
                    return this.clientDefined1Field;
                }
                set {
                    this.clientDefined1Field = value;
                }
            }
        
            public string ClientDefined2 {
                get {
                    return this.clientDefined2Field;
                }
                set {
                    this.clientDefined2Field = value;
                }
            }
        
            public string ClientDefined3 {
                get {
                    return this.clientDefined3Field;
                }
                set {
                    this.clientDefined3Field = value;
                }
            }

            public string VideoFileName
            {
                get
                {
                    return this.videoFileNameField;
                }
                set
                {
                    this.videoFileNameField = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        public partial class SurveyGroupSurveyObservation {
        
            /// <summary>
            /// One entry of a pipe survey's Observations list; each field maps to a child element
            /// of an Observation element.
            /// </summary>
            private string videoRefField;
        
            /// <summary>
            /// PhotographRefs is a nested object holding one PhotographRef string, so an
            /// observation carries at most one photograph reference here.
            /// </summary>
            private SurveyGroupSurveyObservationPhotographRefs photographRefsField;
        
            /// <summary>
            /// Distance is a decimal, so after reading it always has a value: 0 when the element is
            /// missing, and a read failure when the text is not an invariant number.
            /// </summary>
            private decimal distanceField;
        
            private string continuousDefectField;
        
            private string codeField;
        
            private string jointField;
        
            private string materialField;
        
            private string bandField;
        
            private string dimension1Field;
        
            private string dimension2Field;
        
            /// <summary>
            /// Paired with percentageFieldSpecified, because on its own a ushort cannot tell a
            /// missing percentage from 0.
            /// </summary>
            private ushort percentageField;

            /// <summary>
            /// The serializer matches the PercentageSpecified property to Percentage by name: it
            /// sets it to true when a Percentage element is read and writes Percentage only while
            /// it is true. Code that sets Percentage must also set PercentageSpecified to true, or
            /// the value is not written.
            /// </summary>
            private bool percentageFieldSpecified;

            /// <summary>
            /// Clock references are text, so no range of clock positions is checked and an empty
            /// element is kept as an empty string.
            /// </summary>
            private string clockRefAtFromField;
        
            private string clockRefToField;
        
            private string remarksField;
        
            public string VideoRef {
                get {
                    return this.videoRefField;
                }
                set {
                    this.videoRefField = value;
                }
            }
        
            public SurveyGroupSurveyObservationPhotographRefs PhotographRefs {
                get {
                    return this.photographRefsField;
                }
                set {
                    this.photographRefsField = value;
                }
            }
        
            /// <summary>
            /// A missing Distance element and a real distance of 0 both read as 0.
            /// </summary>
            public decimal Distance {
                get {
                    return this.distanceField;
                }
                set {
                    this.distanceField = value;
                }
            }
        
            public string ContinuousDefect {
                get {
                    return this.continuousDefectField;
                }
                set {
                    this.continuousDefectField = value;
                }
            }
        
            public string Code {
                get {
                    return this.codeField;
                }
                set {
                    this.codeField = value;
                }
            }
        
            public string Joint {
                get {
                    return this.jointField;
                }
                set {
                    this.jointField = value;
                }
            }
        
            public string Material {
                get {
                    return this.materialField;
                }
                set {
                    this.materialField = value;
                }
            }
        
            public string Band {
                get {
                    return this.bandField;
                }
                set {
                    this.bandField = value;
                }
            }
        
            public string Dimension1 {
                get {
                    return this.dimension1Field;
                }
                set {
                    this.dimension1Field = value;
                }
            }
        
            public string Dimension2 {
                get {
                    return this.dimension2Field;
                }
                set {
                    this.dimension2Field = value;
                }
            }
        
            /// <summary>
            /// Whole numbers from 0 to 65535 only; the type does not limit the value to 100, and a
            /// fraction fails the read.
            /// </summary>
            public ushort Percentage {
                get {
                    return this.percentageField;
                }
                set {
                    this.percentageField = value;
                }
            }

            /// <summary>
            /// XmlIgnore stops the flag from appearing as an element of its own, while the
            /// serializer still uses it for the Specified rule above.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool PercentageSpecified {
                get {
                    return this.percentageFieldSpecified;
                }
                set {
                    this.percentageFieldSpecified = value;
                }
            }
        
            public string ClockRefAtFrom {
                get {
                    return this.clockRefAtFromField;
                }
                set {
                    this.clockRefAtFromField = value;
                }
            }
        
            public string ClockRefTo {
                get {
                    return this.clockRefToField;
                }
                set {
                    this.clockRefToField = value;
                }
            }
        
            public string Remarks {
                get {
                    return this.remarksField;
                }
                set {
                    this.remarksField = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        public partial class SurveyGroupSurveyObservationPhotographRefs {
        
            /// <summary>
            /// Maps the PhotographRef child of a PhotographRefs element; null when that child is
            /// absent.
            /// </summary>
            private string photographRefField;
        
            public string PhotographRef {
                get {
                    return this.photographRefField;
                }
                set {
                    this.photographRefField = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        public partial class SurveyGroupNodeSurvey {
        
            /// <summary>
            /// The serializer reads and writes this value through the Header property; private
            /// fields are never serialized, with or without XmlIgnore.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            private SurveyGroupNodeSurveyHeader headerField;
        
            /// <summary>
            /// Backs Observations, which here is one wrapper object, not an array as in a pipe
            /// survey.
            /// </summary>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            private SurveyGroupNodeSurveyObservations observationsField;

            /// <summary>
            /// Header is read from and written to the &lt;Header&gt; element. It stays null when
            /// the element is absent.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("Header")]
            public SurveyGroupNodeSurveyHeader Header {
                get {
                    return this.headerField;
                }
                set {
                    this.headerField = value;
                }
            }
        
            /// <summary>
            /// Observations is read from and written to the &lt;Observations&gt; element. It stays
            /// null when the element is absent.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("Observations")]
            public SurveyGroupNodeSurveyObservations Observations {
                get {
                    return this.observationsField;
                }
                set {
                    this.observationsField = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        public partial class SurveyGroupNodeSurveyHeader {

            /// <summary>
            /// Header for the node survey: it shares the pipe header's client, reference, location,
            /// inspection and media fields, but adds manhole, cover, access and step details and
            /// has no pipe lengths or start and finish nodes.
            /// </summary>
            private string clientField;

            private string nameOfSurveyorField;

            private string clientsJobRefField;

            private string contractorsJobRefField;

            private string drainageAreaField;

            private string divisionDistrictField;

            private string manholeRefField;

            /// <summary>
            /// NationalGridRef is a nested element whose X and Y values are each kept as text; it
            /// stays null when the element is missing.
            /// </summary>
            private SurveyGroupNodeSurveyHeaderNationalGridRef nationalGridRefField;

            /// <summary>
            /// Same date-only mapping as the pipe header's Date through the DataType on the Date
            /// property; DateTime.MinValue when the element is absent.
            /// </summary>
            private System.DateTime dateField;

            private string timeField;

            private string locationStreetField;

            private string locationTownField;

            private string locationTypeCodeField;
          
            private string landOwnershipField;

            private string verticalRefField;

            private string circumferentialRefField;

            private string useOfManholeField;
            
            private string generalRemarksField;

            private string shapeOfCoverField;
            
            private string materialOfCoverField;

            /// <summary>
            /// Cover and access sizes are ushort, so each must be a whole number from 0 to 65535
            /// and becomes 0 when its element is missing; a decimal point in any of them fails the
            /// read.
            /// </summary>
            private ushort widthOfCoverField;
            
            /// <summary>
            /// Same whole-number rule as the cover width.
            /// </summary>
            private ushort breadthOfCoverField;
            
            private string shapeOfAccessField;
            
            /// <summary>
            /// Access sizes follow the same ushort rules as the cover sizes.
            /// </summary>
            private ushort widthOfAccessField;
            
            private ushort breadthOfAccessField;

            private string materialField;

            private string typeOfStepsField;
            
            private string materialOfStepsField;
             
            private string precleanedField;

            private string criticalField;

            private string purposeOfInspectionField;

            private string flowControlMeasuresField;

            private string weatherField;

            private string temperatureField;
            
            /// <summary>
            /// ChamberUnitLength is the node header's only decimal; invariant number text is
            /// required and 0 is left when the element is absent.
            /// </summary>
            private decimal chamberUnitLengthField;
            
            private string yearConstructedField;
            
            private string methodOfInspectionField;

            private string standardField;

            private string videoImageStorageField;

            private string videoImageLocationSystemField;

            private string videoImageVolumeField;

            private string photographicStorageField;

            private string photographicVolumeField;

            private string clientDefined1Field;

            private string clientDefined2Field;

            private string clientDefined3Field;
             
            /// <summary>
            /// NodeType and the two file-name fields after it are the last children written, in
            /// this order.
            /// </summary>
            private string nodeTypeField;
            
            private string videoFileNameField;
            
            /// <summary>
            /// Only the file name text is stored; nothing in these classes checks that the named
            /// image exists.
            /// </summary>
            private string locationPlanImageFileNameField;

            public string Client {
                get {
                    return this.clientField;
                }
                set {
                    this.clientField = value;
                }
            }

            public string NameOfSurveyor {
                get {
                    return this.nameOfSurveyorField;
                }
                set {
                    this.nameOfSurveyorField = value;
                }
            }

            public string ClientsJobRef {
                get {
                    return this.clientsJobRefField;
                }
                set {
                    this.clientsJobRefField = value;
                }
            }

            public string ContractorsJobRef {
                get {
                    return this.contractorsJobRefField;
                }
                set {
                    this.contractorsJobRefField = value;
                }
            }

            public string DrainageArea {
                get {
                    return this.drainageAreaField;
                }
                set {
                    this.drainageAreaField = value;
                }
            }

            public string DivisionDistrict {
                get {
                    return this.divisionDistrictField;
                }
                set {
                    this.divisionDistrictField = value;
                }
            }

            public string ManholeRef {
                get {
                    return this.manholeRefField;
                }
                set {
                    this.manholeRefField = value;
                }
            }

            public SurveyGroupNodeSurveyHeaderNationalGridRef NationalGridRef {
                get {
                    return this.nationalGridRefField;
                }
                set {
                    this.nationalGridRefField = value;
                }
            }

            /// <summary>
            /// Reading text that is not a valid xs:date here fails the whole document, not just
            /// this header.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
            public System.DateTime Date {
                get {
                    return this.dateField;
                }
                set {
                    this.dateField = value;
                }
            }
        
            public string Time {
                get {
                    return this.timeField;
                }
                set {
                    this.timeField = value;
                }
            }
        
            public string LocationStreet {
                get {
                    return this.locationStreetField;
                }
                set {
                    this.locationStreetField = value;
                }
            }
        
            public string LocationTown {
                get {
                    return this.locationTownField;
                }
                set {
                    this.locationTownField = value;
                }
            }
        
            public string LocationTypeCode {
                get {
                    return this.locationTypeCodeField;
                }
                set {
                    this.locationTypeCodeField = value;
                }
            }

            public string LandOwnership {
                get {
                    return this.landOwnershipField;
                }
                set {
                    this.landOwnershipField = value;
                }
            }

            public string VerticalRef {
                get {
                    return this.verticalRefField;
                }
                set {
                    this.verticalRefField = value;
                }
            }

            public string CircumferentialRef {
                get {
                    return this.circumferentialRefField;
                }
                set {
                    this.circumferentialRefField = value;
                }
            }
        
            public string UseOfManhole {
                get {
                    return this.useOfManholeField;
                }
                set {
                    this.useOfManholeField = value;
                }
            }
            
            public string GeneralRemarks {
                get {
                    return this.generalRemarksField;
                }
                set {
                    this.generalRemarksField = value;
                }
            }

            public string ShapeOfCover {
                get {
                    return this.shapeOfCoverField;
                }
                set {
                    this.shapeOfCoverField = value;
                }
            }
            
            public string MaterialOfCover {
                get {
                    return this.materialOfCoverField;
                }
                set {
                    this.materialOfCoverField = value;
                }
            }
           
            /// <summary>
            /// Written even when never set, as 0, because ushort has no null and no Specified
            /// companion exists.
            /// </summary>
            public ushort WidthOfCover {
                get {
                    return this.widthOfCoverField;
                }
                set {
                    this.widthOfCoverField = value;
                }
            }

            public ushort BreadthOfCover {
                get {
                    return this.breadthOfCoverField;
                }
                set {
                    this.breadthOfCoverField = value;
                }
            }

            public string ShapeOfAccess {
                get {
                    return this.shapeOfAccessField;
                }
                set {
                    this.shapeOfAccessField = value;
                }
            }

            public ushort WidthOfAccess {
                get {
                    return this.widthOfAccessField;
                }
                set {
                    this.widthOfAccessField = value;
                }
            }

            public ushort BreadthOfAccess {
                get {
                    return this.breadthOfAccessField;
                }
                set {
                    this.breadthOfAccessField = value;
                }
            }

            public string Material {
                get {
                    return this.materialField;
                }
                set {
                    this.materialField = value;
                }
            }

            public string TypeOfSteps {
                get {
                    return this.typeOfStepsField;
                }
                set {
                    this.typeOfStepsField = value;
                }
            }

            public string MaterialOfSteps {
                get {
                    return this.materialOfStepsField;
                }
                set {
                    this.materialOfStepsField = value;
                }
            }

            public string Precleaned {
                get {
                    return this.precleanedField;
                }
                set {
                    this.precleanedField = value;
                }
            }

            public string Critical {
                get {
                    return this.criticalField;
                }
                set {
                    this.criticalField = value;
                }
            }

            public string PurposeOfInspection {
                get {
                    return this.purposeOfInspectionField;
                }
                set {
                    this.purposeOfInspectionField = value;
                }
            }

            public string FlowControlMeasures {
                get {
                    return this.flowControlMeasuresField;
                }
                set {
                    this.flowControlMeasuresField = value;
                }
            }            

            public string Weather {
                get {
                    return this.weatherField;
                }
                set {
                    this.weatherField = value;
                }
            }

            public string Temperature {
                get {
                    return this.temperatureField;
                }
                set {
                    this.temperatureField = value;
                }
            }

            /// <summary>
            /// Written as a decimal with a dot separator regardless of culture.
            /// </summary>
            public decimal ChamberUnitLength {
                get {
                    return this.chamberUnitLengthField;
                }
                set {
                    this.chamberUnitLengthField = value;
                }
            }

            public string YearConstructed {
                get {
                    return this.yearConstructedField;
                }
                set {
                    this.yearConstructedField = value;
                }
            }

            public string MethodOfInspection {
                get {
                    return this.methodOfInspectionField;
                }
                set {
                    this.methodOfInspectionField = value;
                }
            }

            public string Standard {
                get {
                    return this.standardField;
                }
                set {
                    this.standardField = value;
                }
            }

            public string VideoImageStorage {
                get {
                    return this.videoImageStorageField;
                }
                set {
                    this.videoImageStorageField = value;
                }
            }

            public string VideoImageLocationSystem {
                get {
                    return this.videoImageLocationSystemField;
                }
                set {
                    this.videoImageLocationSystemField = value;
                }
            }

            public string VideoImageVolume {
                get {
                    return this.videoImageVolumeField;
                }
                set {
                    this.videoImageVolumeField = value;
                }
            }

            public string PhotographicStorage {
                get {
                    return this.photographicStorageField;
                }
                set {
                    this.photographicStorageField = value;
                }
            }

            public string PhotographicVolume {
                get {
                    return this.photographicVolumeField;
                }
                set {
                    this.photographicVolumeField = value;
                }
            }

            public string ClientDefined1 {
                get {
                    return this.clientDefined1Field;
                }
                set {
                    this.clientDefined1Field = value;
                }
            }

            public string ClientDefined2 {
                get {
                    return this.clientDefined2Field;
                }
                set {
                    this.clientDefined2Field = value;
                }
            }

            public string ClientDefined3 {
                get {
                    return this.clientDefined3Field;
                }
                set {
                    this.clientDefined3Field = value;
                }
            }

            public string NodeType
            {
                get
                {
                    return this.nodeTypeField;
                }
                set
                {
                    this.nodeTypeField = value;
                }
            }

            public string VideoFileName
            {
                get
                {
                    return this.videoFileNameField;
                }
                set
                {
                    this.videoFileNameField = value;
                }
            }

            public string LocationPlanImageFileName
            {
                get
                {
                    return this.locationPlanImageFileNameField;
                }
                set
                {
                    this.locationPlanImageFileNameField = value;
                }
            }
        }
        
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        public partial class SurveyGroupNodeSurveyHeaderNationalGridRef {
        
            /// <summary>
            /// Both grid coordinates are strings, so values keep their exact text, including any
            /// leading zeros, and are not parsed or range checked.
            /// </summary>
            private string nationalGridRefXField;
        
            private string nationalGridRefYField;
        
            public string NationalGridRefX
            {
                get {
                    return this.nationalGridRefXField;
                }
                set {
                    this.nationalGridRefXField = value;
                }
            }
        
            public string NationalGridRefY
            {
                get {
                    return this.nationalGridRefYField;
                }
                set {
                    this.nationalGridRefYField = value;
                }
            }
        }

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class SurveyGroupNodeSurveyObservations
        {

            /// <summary>
            /// Holds one Observation object rather than an array, so the node survey maps a single
            /// Observation element inside its Observations wrapper.
            /// </summary>
            private SurveyGroupNodeSurveyObservationsObservation observationField;

            public SurveyGroupNodeSurveyObservationsObservation Observation
            {
                get
                {
                    return this.observationField;
                }
                set
                {
                    this.observationField = value;
                }
            }
        }

	    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	    public partial class SurveyGroupNodeSurveyObservationsObservation {

            /// <summary>
            /// Node observation: it mirrors the pipe observation's fields and adds
            /// LocationOfObservation, but has no PercentageSpecified flag.
            /// </summary>
            private string videoRefField;

            private SurveyGroupNodeSurveyObservationsObservationPhotographRefs photographRefsField;

	        /// <summary>
	        /// Decimal, so a missing Distance element reads as 0.
	        /// </summary>
	        private decimal distanceField;
	        
	        private string continuousDefectField;
	        
	        private string codeField;
	        
	        private string jointField;
	        
	        private string materialField;
	        
	        private string bandField;
	        
	        private string dimension1Field;
	        
	        private string dimension2Field;
	        
	        /// <summary>
	        /// Without a Specified companion, Percentage is always written, as 0 when never set,
	        /// and a missing element reads as 0.
	        /// </summary>
	        private ushort percentageField;
	        
	        private string clockRefAtFromField;
	        
	        private string clockRefToField;
           
	        /// <summary>
	        /// LocationOfObservation is the only field this observation has that the pipe
	        /// observation lacks; it is written just before Remarks.
	        /// </summary>
	        private string locationOfObservationField;
	        
	        private string remarksField;

            public string VideoRef {
                get {
                    return this.videoRefField;
                }
                set {
                    this.videoRefField = value;
                }
            }
        
            public SurveyGroupNodeSurveyObservationsObservationPhotographRefs PhotographRefs {
                get {
                    return this.photographRefsField;
                }
                set {
                    this.photographRefsField = value;
                }
            }

            public decimal Distance {
                get {
                    return this.distanceField;
                }
                set {
                    this.distanceField = value;
                }
            }
        
            public string ContinuousDefect {
                get {
                    return this.continuousDefectField;
                }
                set {
                    this.continuousDefectField = value;
                }
            }
        
            public string Code {
                get {
                    return this.codeField;
                }
                set {
                    this.codeField = value;
                }
            }
        
            public string Joint {
                get {
                    return this.jointField;
                }
                set {
                    this.jointField = value;
                }
            }
        
            public string Material {
                get {
                    return this.materialField;
                }
                set {
                    this.materialField = value;
                }
            }
        
            public string Band {
                get {
                    return this.bandField;
                }
                set {
                    this.bandField = value;
                }
            }
        
            public string Dimension1 {
                get {
                    return this.dimension1Field;
                }
                set {
                    this.dimension1Field = value;
                }
            }
        
            public string Dimension2 {
                get {
                    return this.dimension2Field;
                }
                set {
                    this.dimension2Field = value;
                }
            }
        
            public ushort Percentage {
                get {
                    return this.percentageField;
                }
                set {
                    this.percentageField = value;
                }
            }

            public string ClockRefAtFrom {
                get {
                    return this.clockRefAtFromField;
                }
                set {
                    this.clockRefAtFromField = value;
                }
            }
        
            public string ClockRefTo {
                get {
                    return this.clockRefToField;
                }
                set {
                    this.clockRefToField = value;
                }
            }

            public string LocationOfObservation {
                get {
                    return this.locationOfObservationField;
                }
                set {
                    this.locationOfObservationField = value;
                }
            }
        
            public string Remarks {
                get {
                    return this.remarksField;
                }
                set {
                    this.remarksField = value;
                }
            }
        }

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        public partial class SurveyGroupNodeSurveyObservationsObservationPhotographRefs {
        
           /// <summary>
           /// A separate type from the pipe observation's PhotographRefs, though identical in
           /// shape: one PhotographRef string.
           /// </summary>
           private string photographRefField;
        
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
}
