/*
 * Describes, as a tree of plain get/set classes, the XML layout that an XmlSerializer maps to and
 * from objects. An exportdata root holds one project and any number of section elements. Each
 * section carries PCD-prefixed descriptor elements and one sectioninspection, which in turn holds
 * PID-prefixed descriptors and a list of sectionobservation records. The classes hold no logic:
 * each property only stores what the serializer reads or what a caller sets before writing, and
 * the serialization attributes decide whether a member becomes a child element, an XML attribute
 * or the element's text. Property names double as XML names, so renaming or retyping a member
 * changes the XML the program accepts and produces.
 */
namespace Lorvolia
{
	/// <summary>
	/// Serves only as an enclosing scope for the nested mapping classes. It has no members and no
	/// serialization attributes of its own, so it never appears in the XML. Code reaches the types
	/// through it, for example WincanMiniCamXML.exportdata as the type handed to an XmlSerializer
	/// that reads or writes a whole document.
	/// </summary>
	public class WincanMiniCamXML {
		
		/// <summary>
		/// Root of the document. XmlRoot with an empty Namespace and IsNullable false makes the
		/// root element exportdata in no namespace, named after the class because no element name
		/// is given. A document whose root sits in some namespace, or has another name, is rejected
		/// by Deserialize with an InvalidOperationException. By default, child elements and
		/// attributes that no member maps are skipped on read without an error.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
		public class exportdata {
			
			/// <summary>
			/// Holds the single project element. It stays null when the input has no project
			/// element, and a null value leaves the element out when writing.
			/// </summary>
			private exportdataProject projectField;
			
			/// <summary>
			/// Backing array for the repeated section elements; the section property below explains
			/// how it is filled.
			/// </summary>
			private exportdataSection[] sectionField;
			
			/// <summary>
			/// Both root attributes are kept as raw strings. Nothing in these classes converts
			/// distances with distanceunit or builds names with cnameprefix.
			/// </summary>
			private string distanceunitField;
			
			private string cnameprefixField;
			
			/// <summary>
			/// Maps to a child element named project, because the property has no serialization
			/// attribute and its own name is used unchanged.
			/// </summary>
			public exportdataProject project {
				get {
					return this.projectField;
				}
				set {
					this.projectField = value;
				}
			}
			
			/// <summary>
			/// With XmlElement named section on an array, each section is a direct child of
			/// exportdata with no wrapping element, and every occurrence is collected into the
			/// array in document order. For example, three section children give an array of length
			/// 3. With no section elements the array stays null rather than empty, so callers must
			/// check for null before iterating. A null array writes no section elements.
			/// </summary>
			[System.Xml.Serialization.XmlElementAttribute("section")]
			public exportdataSection[] section {
				get {
					return this.sectionField;
				}
				set {
					this.sectionField = value;
				}
			}
			
			/// <summary>
			/// Read from and written to an attribute on the root element rather than a child
			/// element. A null string leaves the attribute out on write.
			/// </summary>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string distanceunit {
				get {
					return this.distanceunitField;
				}
				set {
					this.distanceunitField = value;
				}
			}
			
			/// <summary>
			/// Also an attribute of the root. It is kept as text with no parsing or validation
			/// here.
			/// </summary>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cnameprefix {
				get {
					return this.cnameprefixField;
				}
				set {
					this.cnameprefixField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps the project element. Every class in this file carries AnonymousType, so none of
		/// them is treated as a named complex type when a schema is built from these classes. The
		/// long class names therefore never reach the XML; only the property names do.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataProject {
			
			/// <summary>
			/// Typed as a small class rather than a string because the name element carries a cname
			/// attribute alongside its text.
			/// </summary>
			private exportdataProjectName nameField;
			
			/// <summary>
			/// DateTime is a value type, so this member always has a value. A missing cddate
			/// element leaves it at DateTime.MinValue, and on write the element is always emitted,
			/// even when nothing was assigned.
			/// </summary>
			private System.DateTime cddateField;
			
			/// <summary>
			/// catalogbase, catalogcustom and country map to same-named child elements and are
			/// stored as the raw element text.
			/// </summary>
			private string catalogbaseField;
			
			private string catalogcustomField;
			
			private string countryField;
			
			/// <summary>
			/// The element name is exactly MiniCamCatalogueFileName, with this capitalisation. XML
			/// names are case-sensitive and the serializer takes the property name as it stands, so
			/// a differently cased element in a file is not matched and this stays null.
			/// </summary>
			private string miniCamCatalogueFileNameField;
			
			/// <summary>
			/// Typed as object, so the serializer does not bind this element to a fixed class. Code
			/// reading it must check the runtime type of whatever was produced. On write, the
			/// runtime type of the assigned value decides how the content is emitted.
			/// </summary>
			private object miniCamProjectCommentsField;
			
			public exportdataProjectName name {
				get {
					return this.nameField;
				}
				set {
					this.nameField = value;
				}
			}
			
			/// <summary>
			/// DataType date makes the serializer read and write this value in the xs:date
			/// year-month-day form. Any time of day held in the DateTime is not written, so a value
			/// round-tripped through XML comes back at midnight.
			/// </summary>
			[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
			public System.DateTime cddate {
				get {
					return this.cddateField;
				}
				set {
					this.cddateField = value;
				}
			}
			
			public string catalogbase {
				get {
					return this.catalogbaseField;
				}
				set {
					this.catalogbaseField = value;
				}
			}
			
			public string catalogcustom {
				get {
					return this.catalogcustomField;
				}
				set {
					this.catalogcustomField = value;
				}
			}
			
			public string country {
				get {
					return this.countryField;
				}
				set {
					this.countryField = value;
				}
			}
			
			public string MiniCamCatalogueFileName {
				get {
					return this.miniCamCatalogueFileNameField;
				}
				set {
					this.miniCamCatalogueFileNameField = value;
				}
			}
			
			public object MiniCamProjectComments {
				get {
					return this.miniCamProjectCommentsField;
				}
				set {
					this.miniCamProjectCommentsField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps project/name. XmlAttribute on cname takes the attribute, and XmlText on Value takes
		/// the character content. For example, a name element with cname set to x and text abc
		/// yields cname x and Value abc. The same attribute-plus-text shape recurs in most leaf
		/// classes below.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataProjectName {
			
			private string cnameField;
			
			private string valueField;
			
			/// <summary>
			/// Null when the attribute is absent on read, and left out on write while null.
			/// </summary>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			/// <summary>
			/// Receives the text between the element's tags. With no text, no string is assigned
			/// and the field keeps its default.
			/// </summary>
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps one section element. Most PCD-prefixed members are small wrapper classes, so that
		/// attributes such as cname, codetext, unit or MinicamFlags can travel with the value.
		/// PCDCityName is a plain string, so only its text is kept and any attributes on that
		/// element are dropped on read. The section's inspection data hangs below it in
		/// sectioninspection.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSection {
			
			/// <summary>
			/// sectionname and MinicamXMLname are plain strings mapped to same-named elements;
			/// their text is kept unparsed.
			/// </summary>
			private string sectionnameField;
			
			/// <summary>
			/// MinicamSectionComments and MinicamSummary are typed object, like the project's
			/// comment member, so their content is not bound to a fixed class and must be examined
			/// at run time.
			/// </summary>
			private object minicamSectionCommentsField;
			
			private string minicamXMLnameField;
			
			private object minicamSummaryField;
			
			/// <summary>
			/// Each PCD field from here on is null until the serializer meets the matching element.
			/// Any of them may therefore be null after reading a file that omits it, and a null one
			/// is left out when writing.
			/// </summary>
			private exportdataSectionPCDStartNode pCDStartNodeField;
			
			private exportdataSectionPCDEndNode pCDEndNodeField;
			
			private exportdataSectionPCDNumber pCDNumberField;
			
			private exportdataSectionPCDPipeMaterial pCDPipeMaterialField;
			
			private exportdataSectionPCDPipeDimension1 pCDPipeDimension1Field;
			
			private exportdataSectionPCDLocation pCDLocationField;
			
			private exportdataSectionPCDStartStreetName pCDStartStreetNameField;
			
			/// <summary>
			/// Unlike its neighbours, a plain string rather than a wrapper, so the element's text
			/// is kept but any cname or other attribute on it is not.
			/// </summary>
			private string pCDCityNameField;
			
			private exportdataSectionPCDMunicipal pCDMunicipalField;
			
			private exportdataSectionPCDProjectName pCDProjectNameField;
			
			private exportdataSectionPCDPipeShape pCDPipeShapeField;
			
			private exportdataSectionPCDUsage pCDUsageField;
			
			private exportdataSectionPCDLiningMaterial pCDLiningMaterialField;
			
			private exportdataSectionPCDLiningType pCDLiningTypeField;
			
			private exportdataSectionPCDEndDepth pCDEndDepthField;
			
			private exportdataSectionPCDFlowControl pCDFlowControlField;
			
			private exportdataSectionPCDFinalCategory pCDFinalCategoryField;
			
			private exportdataSectionPCDOveralCostFactor pCDOveralCostFactorField;
			
			private exportdataSectionPCDRepairCostFactor pCDRepairCostFactorField;
			
			private exportdataSectionPCDTakingOffReference pCDTakingOffReferenceField;
			
			private exportdataSectionPCDTrafficFlow pCDTrafficFlowField;
			
			private exportdataSectionPCDTrafficGrade pCDTrafficGradeField;
			
			private exportdataSectionPCDMidDepth pCDMidDepthField;
			
			private exportdataSectionPCDPipeDimension2 pCDPipeDimension2Field;
			
			private exportdataSectionPCDPipeJointLength pCDPipeJointLengthField;
			
			private exportdataSectionPCDPipeLength pCDPipeLengthField;
			
			private exportdataSectionPCDSectionLength pCDSectionLengthField;
			
			private exportdataSectionPCDSoilType pCDSoilTypeField;
			
			private exportdataSectionPCDStartDepth pCDStartDepthField;
			
			private exportdataSectionPCDPLR pCDPLRField;
			
			private exportdataSectionPCDConstructionYear pCDConstructionYearField;
			
			private exportdataSectionPCDType pCDTypeField;
			
			private exportdataSectionPCDDrainArea pCDDrainAreaField;
			
			/// <summary>
			/// The single inspection element of the section. A section without one leaves this
			/// null, and code walking down to the observations must check it before reading
			/// sectionobservation.
			/// </summary>
			private exportdataSectionSectioninspection sectioninspectionField;
			
			public string sectionname {
				get {
					return this.sectionnameField;
				}
				set {
					this.sectionnameField = value;
				}
			}
			
			public object MinicamSectionComments {
				get {
					return this.minicamSectionCommentsField;
				}
				set {
					this.minicamSectionCommentsField = value;
				}
			}
			
			public string MinicamXMLname {
				get {
					return this.minicamXMLnameField;
				}
				set {
					this.minicamXMLnameField = value;
				}
			}
			
			public object MinicamSummary {
				get {
					return this.minicamSummaryField;
				}
				set {
					this.minicamSummaryField = value;
				}
			}
			
			/// <summary>
			/// Child element names for all PCD members come from the property names. This one reads
			/// and writes an element named PCDStartNode, whatever its class is called.
			/// </summary>
			public exportdataSectionPCDStartNode PCDStartNode {
				get {
					return this.pCDStartNodeField;
				}
				set {
					this.pCDStartNodeField = value;
				}
			}
			
			public exportdataSectionPCDEndNode PCDEndNode {
				get {
					return this.pCDEndNodeField;
				}
				set {
					this.pCDEndNodeField = value;
				}
			}
			
			public exportdataSectionPCDNumber PCDNumber {
				get {
					return this.pCDNumberField;
				}
				set {
					this.pCDNumberField = value;
				}
			}
			
			public exportdataSectionPCDPipeMaterial PCDPipeMaterial {
				get {
					return this.pCDPipeMaterialField;
				}
				set {
					this.pCDPipeMaterialField = value;
				}
			}
			
			public exportdataSectionPCDPipeDimension1 PCDPipeDimension1 {
				get {
					return this.pCDPipeDimension1Field;
				}
				set {
					this.pCDPipeDimension1Field = value;
				}
			}
			
			public exportdataSectionPCDLocation PCDLocation {
				get {
					return this.pCDLocationField;
				}
				set {
					this.pCDLocationField = value;
				}
			}
			
			public exportdataSectionPCDStartStreetName PCDStartStreetName {
				get {
					return this.pCDStartStreetNameField;
				}
				set {
					this.pCDStartStreetNameField = value;
				}
			}
			
			/// <summary>
			/// Read and written as the element's text only; a null value omits the element.
			/// </summary>
			public string PCDCityName {
				get {
					return this.pCDCityNameField;
				}
				set {
					this.pCDCityNameField = value;
				}
			}
			
			public exportdataSectionPCDMunicipal PCDMunicipal {
				get {
					return this.pCDMunicipalField;
				}
				set {
					this.pCDMunicipalField = value;
				}
			}
			
			public exportdataSectionPCDProjectName PCDProjectName {
				get {
					return this.pCDProjectNameField;
				}
				set {
					this.pCDProjectNameField = value;
				}
			}
			
			public exportdataSectionPCDPipeShape PCDPipeShape {
				get {
					return this.pCDPipeShapeField;
				}
				set {
					this.pCDPipeShapeField = value;
				}
			}
			
			public exportdataSectionPCDUsage PCDUsage {
				get {
					return this.pCDUsageField;
				}
				set {
					this.pCDUsageField = value;
				}
			}
			
			public exportdataSectionPCDLiningMaterial PCDLiningMaterial {
				get {
					return this.pCDLiningMaterialField;
				}
				set {
					this.pCDLiningMaterialField = value;
				}
			}
			
			public exportdataSectionPCDLiningType PCDLiningType {
				get {
					return this.pCDLiningTypeField;
				}
				set {
					this.pCDLiningTypeField = value;
				}
			}
			
			public exportdataSectionPCDEndDepth PCDEndDepth {
				get {
					return this.pCDEndDepthField;
				}
				set {
					this.pCDEndDepthField = value;
				}
			}
			
			public exportdataSectionPCDFlowControl PCDFlowControl {
				get {
					return this.pCDFlowControlField;
				}
				set {
					this.pCDFlowControlField = value;
				}
			}
			
			public exportdataSectionPCDFinalCategory PCDFinalCategory {
				get {
					return this.pCDFinalCategoryField;
				}
				set {
					this.pCDFinalCategoryField = value;
				}
			}
			
			public exportdataSectionPCDOveralCostFactor PCDOveralCostFactor {
				get {
					return this.pCDOveralCostFactorField;
				}
				set {
					this.pCDOveralCostFactorField = value;
				}
			}
			
			public exportdataSectionPCDRepairCostFactor PCDRepairCostFactor {
				get {
					return this.pCDRepairCostFactorField;
				}
				set {
					this.pCDRepairCostFactorField = value;
				}
			}
			
			public exportdataSectionPCDTakingOffReference PCDTakingOffReference {
				get {
					return this.pCDTakingOffReferenceField;
				}
				set {
					this.pCDTakingOffReferenceField = value;
				}
			}
			
			public exportdataSectionPCDTrafficFlow PCDTrafficFlow {
				get {
					return this.pCDTrafficFlowField;
				}
				set {
					this.pCDTrafficFlowField = value;
				}
			}
			
			public exportdataSectionPCDTrafficGrade PCDTrafficGrade {
				get {
					return this.pCDTrafficGradeField;
				}
				set {
					this.pCDTrafficGradeField = value;
				}
			}
			
			public exportdataSectionPCDMidDepth PCDMidDepth {
				get {
					return this.pCDMidDepthField;
				}
				set {
					this.pCDMidDepthField = value;
				}
			}
			
			public exportdataSectionPCDPipeDimension2 PCDPipeDimension2 {
				get {
					return this.pCDPipeDimension2Field;
				}
				set {
					this.pCDPipeDimension2Field = value;
				}
			}
			
			public exportdataSectionPCDPipeJointLength PCDPipeJointLength {
				get {
					return this.pCDPipeJointLengthField;
				}
				set {
					this.pCDPipeJointLengthField = value;
				}
			}
			
			public exportdataSectionPCDPipeLength PCDPipeLength {
				get {
					return this.pCDPipeLengthField;
				}
				set {
					this.pCDPipeLengthField = value;
				}
			}
			
			public exportdataSectionPCDSectionLength PCDSectionLength {
				get {
					return this.pCDSectionLengthField;
				}
				set {
					this.pCDSectionLengthField = value;
				}
			}
			
			public exportdataSectionPCDSoilType PCDSoilType {
				get {
					return this.pCDSoilTypeField;
				}
				set {
					this.pCDSoilTypeField = value;
				}
			}
			
			public exportdataSectionPCDStartDepth PCDStartDepth {
				get {
					return this.pCDStartDepthField;
				}
				set {
					this.pCDStartDepthField = value;
				}
			}
			
			public exportdataSectionPCDPLR PCDPLR {
				get {
					return this.pCDPLRField;
				}
				set {
					this.pCDPLRField = value;
				}
			}
			
			public exportdataSectionPCDConstructionYear PCDConstructionYear {
				get {
					return this.pCDConstructionYearField;
				}
				set {
					this.pCDConstructionYearField = value;
				}
			}
			
			public exportdataSectionPCDType PCDType {
				get {
					return this.pCDTypeField;
				}
				set {
					this.pCDTypeField = value;
				}
			}
			
			public exportdataSectionPCDDrainArea PCDDrainArea {
				get {
					return this.pCDDrainAreaField;
				}
				set {
					this.pCDDrainAreaField = value;
				}
			}
			
			/// <summary>
			/// Element name sectioninspection, all lower case, as the property is spelled.
			/// </summary>
			public exportdataSectionSectioninspection sectioninspection {
				get {
					return this.sectioninspectionField;
				}
				set {
					this.sectioninspectionField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDStartNode: cname and MinicamFlags attributes plus the text in Value. Here
		/// MinicamFlags is paired with a MinicamFlagsSpecified flag, so the attribute is optional
		/// both when reading and when writing. Some descriptor classes below carry MinicamFlags
		/// without such a flag.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDStartNode {
			
			private string cnameField;
			
			/// <summary>
			/// A byte, so only 0 to 255 fit. A MinicamFlags attribute that is not a number in that
			/// range makes deserialization fail with an exception rather than clamping or wrapping;
			/// 300, for example, does not parse.
			/// </summary>
			private byte minicamFlagsField;

			/// <summary>
			/// Companion flag for the serializer's Specified naming convention. On read it is set
			/// true when the MinicamFlags attribute is present. On write, MinicamFlags is emitted
			/// only while this is true, so assigning MinicamFlags alone, without setting this flag,
			/// still leaves the attribute out.
			/// </summary>
			private bool minicamFlagsFieldSpecified;
			
			private string valueField;
			
			/// <summary>
			/// Stored as given; null omits the attribute when writing.
			/// </summary>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			/// <summary>
			/// Written only when MinicamFlagsSpecified is true; when the attribute is absent on
			/// read, this stays 0.
			/// </summary>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public byte MinicamFlags {
				get {
					return this.minicamFlagsField;
				}
				set {
					this.minicamFlagsField = value;
				}
			}
			
			/// <summary>
			/// XmlIgnore keeps the flag out of the XML. The serializer still links it to
			/// MinicamFlags by name, that name plus Specified, so renaming either property silently
			/// breaks the link and the attribute is then always written.
			/// </summary>
			[System.Xml.Serialization.XmlIgnoreAttribute()]
			public bool MinicamFlagsSpecified {
				get {
					return this.minicamFlagsFieldSpecified;
				}
				set {
					this.minicamFlagsFieldSpecified = value;
				}
			}
			
			/// <summary>
			/// The node identifier travels as the element's text; it is kept as a string with no
			/// format check.
			/// </summary>
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDEndNode with the same shape and Specified handling as the start-node class; the
		/// two differ only in which element they bind to.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDEndNode {
			
			private string cnameField;
			
			/// <summary>
			/// Same 0 to 255 range as the start node; an out-of-range or non-numeric attribute
			/// fails the whole read.
			/// </summary>
			private byte minicamFlagsField;

			/// <summary>
			/// Controls whether MinicamFlags is written and records on read whether it was present,
			/// exactly as for the start node.
			/// </summary>
			private bool minicamFlagsFieldSpecified;

			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public byte MinicamFlags {
				get {
					return this.minicamFlagsField;
				}
				set {
					this.minicamFlagsField = value;
				}
			}
			
			/// <summary>
			/// Not serialized itself, but it must keep this exact name for the serializer to pair
			/// it with MinicamFlags.
			/// </summary>
			[System.Xml.Serialization.XmlIgnoreAttribute()]
			public bool MinicamFlagsSpecified {
				get {
					return this.minicamFlagsFieldSpecified;
				}
				set {
					this.minicamFlagsFieldSpecified = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDNumber: a cname attribute plus text, with no flags or codes.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDNumber {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDPipeMaterial with cname, codetext and MinicamFlags attributes plus text.
		/// MinicamFlags here has no Specified companion, so writing always emits the attribute, as
		/// 0 when unset. Reading a file without the attribute also yields 0, so an absent attribute
		/// cannot be told apart from a zero one.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDPipeMaterial {
			
			private string cnameField;
			
			/// <summary>
			/// Kept exactly as given. Nothing here checks codetext against the code held in Value,
			/// so the two can disagree.
			/// </summary>
			private string codetextField;
			
			private byte minicamFlagsField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string codetext {
				get {
					return this.codetextField;
				}
				set {
					this.codetextField = value;
				}
			}
			
			/// <summary>
			/// Always written because it has no Specified partner; values outside 0 to 255 in the
			/// input fail the read.
			/// </summary>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public byte MinicamFlags {
				get {
					return this.minicamFlagsField;
				}
				set {
					this.minicamFlagsField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDPipeDimension1. The unit attribute travels with the text value, which is kept as
		/// a string, so no number parsing or unit conversion happens here. A reader has to parse
		/// Value and apply unit itself. MinicamFlags is again always written.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDPipeDimension1 {
			
			private string cnameField;
			
			private string unitField;
			
			private byte minicamFlagsField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			/// <summary>
			/// Free text read from the unit attribute; null omits it on write.
			/// </summary>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string unit {
				get {
					return this.unitField;
				}
				set {
					this.unitField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public byte MinicamFlags {
				get {
					return this.minicamFlagsField;
				}
				set {
					this.minicamFlagsField = value;
				}
			}
			
			/// <summary>
			/// For example, text 300 with unit mm gives Value "300" and unit "mm", both strings.
			/// </summary>
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDLocation: cname attribute plus free text, kept unparsed.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDLocation {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDStartStreetName with the same cname-plus-text shape.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDStartStreetName {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDMunicipal with the same cname-plus-text shape.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDMunicipal {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDProjectName inside a section. It is a separate class from the project-level name
		/// type, so values in the two places are not linked or compared.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDProjectName {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDPipeShape: cname and codetext attributes plus text, with no MinicamFlags
		/// attribute.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDPipeShape {
			
			private string cnameField;
			
			private string codetextField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string codetext {
				get {
					return this.codetextField;
				}
				set {
					this.codetextField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDUsage: cname, codetext and an always-written MinicamFlags, the same shape as the
		/// pipe-material class.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDUsage {
			
			private string cnameField;
			
			private string codetextField;
			
			private byte minicamFlagsField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string codetext {
				get {
					return this.codetextField;
				}
				set {
					this.codetextField = value;
				}
			}
			
			/// <summary>
			/// No Specified flag, so this attribute appears on every written PCDUsage element, as 0
			/// when nothing was set.
			/// </summary>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public byte MinicamFlags {
				get {
					return this.minicamFlagsField;
				}
				set {
					this.minicamFlagsField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDLiningMaterial with only a cname attribute. The class has no XmlText member, so
		/// any text inside the element is not captured on read and none is written. The same
		/// cname-only shape recurs in many classes below.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDLiningMaterial {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDLiningType; cname only, so element text is dropped on read.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDLiningType {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDEndDepth; cname only. No depth value is kept as text, so a depth given between
		/// the tags is lost on read.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDEndDepth {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDFlowControl: cname and codetext attributes plus text, without MinicamFlags.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDFlowControl {
			
			private string cnameField;
			
			private string codetextField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string codetext {
				get {
					return this.codetextField;
				}
				set {
					this.codetextField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDFinalCategory with only a cname attribute; element text is not kept.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDFinalCategory {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDOveralCostFactor, spelled this way in both the class and the property, so the
		/// element name in files must match that spelling. Only cname is kept.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDOveralCostFactor {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDRepairCostFactor; cname only, no text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDRepairCostFactor {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDTakingOffReference; cname only, no text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDTakingOffReference {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDTrafficFlow; cname only, no text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDTrafficFlow {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDTrafficGrade; cname only, no text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDTrafficGrade {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDMidDepth; cname only, no text, like the end-depth class.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDMidDepth {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDPipeDimension2 with cname and unit attributes but no Value. Unlike the first
		/// dimension class, the element's text is not captured, so a dimension written between the
		/// tags is lost on read and never written back.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDPipeDimension2 {
			
			private string cnameField;
			
			private string unitField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			/// <summary>
			/// Kept as a raw string; without a Value member there is no number for it to qualify.
			/// </summary>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string unit {
				get {
					return this.unitField;
				}
				set {
					this.unitField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDPipeJointLength; cname only, no text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDPipeJointLength {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDPipeLength: cname and unit attributes, with no text member, the same shape as
		/// the second dimension class.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDPipeLength {
			
			private string cnameField;
			
			private string unitField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string unit {
				get {
					return this.unitField;
				}
				set {
					this.unitField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDSectionLength; cname only, no text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDSectionLength {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDSoilType; cname only, no text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDSoilType {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDStartDepth; cname only, no text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDStartDepth {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDPLR; cname only, no text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDPLR {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDConstructionYear; cname only, so no year is read from the element text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDConstructionYear {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDType: cname and codetext attributes plus text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDType {
			
			private string cnameField;
			
			private string codetextField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string codetext {
				get {
					return this.codetextField;
				}
				set {
					this.codetextField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PCDDrainArea: cname attribute plus text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionPCDDrainArea {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps one inspection element. It holds two object-typed counters, PID-prefixed
		/// descriptors shaped like the PCD ones, and the repeated sectionobservation records.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspection {
			
			/// <summary>
			/// MinicamNumOfObs and MinicamLastContDefectNumber are typed object, so no number
			/// parsing is done. Their values are stored independently of the sectionobservation
			/// array, and adding or removing observations does not change them.
			/// </summary>
			private object minicamNumOfObsField;
			
			private object minicamLastContDefectNumberField;
			
			/// <summary>
			/// Each PID field is null until its element is read, and a null one is omitted on
			/// write.
			/// </summary>
			private exportdataSectionSectioninspectionPIDStartNode pIDStartNodeField;
			
			private exportdataSectionSectioninspectionPIDEndNode pIDEndNodeField;
			
			private exportdataSectionSectioninspectionPIDDirection pIDDirectionField;
			
			private exportdataSectionSectioninspectionPIDLengthEstimated pIDLengthEstimatedField;
			
			private exportdataSectionSectioninspectionPIDCleaning pIDCleaningField;
			
			private exportdataSectionSectioninspectionPIDWeather pIDWeatherField;
			
			private exportdataSectionSectioninspectionPIDDate pIDDateField;
			
			private exportdataSectionSectioninspectionPIDRemarks pIDRemarksField;
			
			private exportdataSectionSectioninspectionPIDPurpose pIDPurposeField;
			
			private exportdataSectionSectioninspectionPIDMethod pIDMethodField;
			
			private exportdataSectionSectioninspectionPIDOperator pIDOperatorField;
			
			private exportdataSectionSectioninspectionPIDClient pIDClientField;
			
			private exportdataSectionSectioninspectionPIDJobID pIDJobIDField;
			
			private exportdataSectionSectioninspectionPIDContractor pIDContractorField;
			
			private exportdataSectionSectioninspectionPIDTime pIDTimeField;
			
			private exportdataSectionSectioninspectionPIDTemperature pIDTemperatureField;
			
			private exportdataSectionSectioninspectionPIDEquipment pIDEquipmentField;
			
			private exportdataSectionSectioninspectionPIDLength pIDLengthField;
			
			/// <summary>
			/// Backing array for the repeated observation elements; the property below explains how
			/// it is filled.
			/// </summary>
			private exportdataSectionSectioninspectionSectionobservation[] sectionobservationField;
			
			public object MinicamNumOfObs {
				get {
					return this.minicamNumOfObsField;
				}
				set {
					this.minicamNumOfObsField = value;
				}
			}
			
			public object MinicamLastContDefectNumber {
				get {
					return this.minicamLastContDefectNumberField;
				}
				set {
					this.minicamLastContDefectNumberField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDStartNode PIDStartNode {
				get {
					return this.pIDStartNodeField;
				}
				set {
					this.pIDStartNodeField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDEndNode PIDEndNode {
				get {
					return this.pIDEndNodeField;
				}
				set {
					this.pIDEndNodeField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDDirection PIDDirection {
				get {
					return this.pIDDirectionField;
				}
				set {
					this.pIDDirectionField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDLengthEstimated PIDLengthEstimated {
				get {
					return this.pIDLengthEstimatedField;
				}
				set {
					this.pIDLengthEstimatedField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDCleaning PIDCleaning {
				get {
					return this.pIDCleaningField;
				}
				set {
					this.pIDCleaningField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDWeather PIDWeather {
				get {
					return this.pIDWeatherField;
				}
				set {
					this.pIDWeatherField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDDate PIDDate {
				get {
					return this.pIDDateField;
				}
				set {
					this.pIDDateField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDRemarks PIDRemarks {
				get {
					return this.pIDRemarksField;
				}
				set {
					this.pIDRemarksField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDPurpose PIDPurpose {
				get {
					return this.pIDPurposeField;
				}
				set {
					this.pIDPurposeField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDMethod PIDMethod {
				get {
					return this.pIDMethodField;
				}
				set {
					this.pIDMethodField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDOperator PIDOperator {
				get {
					return this.pIDOperatorField;
				}
				set {
					this.pIDOperatorField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDClient PIDClient {
				get {
					return this.pIDClientField;
				}
				set {
					this.pIDClientField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDJobID PIDJobID {
				get {
					return this.pIDJobIDField;
				}
				set {
					this.pIDJobIDField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDContractor PIDContractor {
				get {
					return this.pIDContractorField;
				}
				set {
					this.pIDContractorField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDTime PIDTime {
				get {
					return this.pIDTimeField;
				}
				set {
					this.pIDTimeField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDTemperature PIDTemperature {
				get {
					return this.pIDTemperatureField;
				}
				set {
					this.pIDTemperatureField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDEquipment PIDEquipment {
				get {
					return this.pIDEquipmentField;
				}
				set {
					this.pIDEquipmentField = value;
				}
			}
			
			public exportdataSectionSectioninspectionPIDLength PIDLength {
				get {
					return this.pIDLengthField;
				}
				set {
					this.pIDLengthField = value;
				}
			}
			
			/// <summary>
			/// Each sectionobservation element directly under the inspection is appended to this
			/// array in document order, with no wrapping element. For example, five observations
			/// give a length of 5. With none present the array is null rather than empty, so loops
			/// over it must check for null.
			/// </summary>
			[System.Xml.Serialization.XmlElementAttribute("sectionobservation")]
			public exportdataSectionSectioninspectionSectionobservation[] sectionobservation {
				get {
					return this.sectionobservationField;
				}
				set {
					this.sectionobservationField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDStartNode with the same cname, optional MinicamFlags and text shape as the
		/// section-level start node, including the Specified pairing.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDStartNode {
			
			private string cnameField;
			
			private byte minicamFlagsField;

			/// <summary>
			/// Set on read when MinicamFlags is present; MinicamFlags is written only while this is
			/// true.
			/// </summary>
			private bool minicamFlagsFieldSpecified;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public byte MinicamFlags {
				get {
					return this.minicamFlagsField;
				}
				set {
					this.minicamFlagsField = value;
				}
			}
			
			/// <summary>
			/// Must keep this exact name; the serializer finds it by appending Specified to
			/// MinicamFlags.
			/// </summary>
			[System.Xml.Serialization.XmlIgnoreAttribute()]
			public bool MinicamFlagsSpecified {
				get {
					return this.minicamFlagsFieldSpecified;
				}
				set {
					this.minicamFlagsFieldSpecified = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDEndNode; the same Specified handling as PIDStartNode.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDEndNode {
			
			private string cnameField;
			
			private byte minicamFlagsField;

			/// <summary>
			/// Works like the start-node flag: false leaves MinicamFlags out of the written
			/// element.
			/// </summary>
			private bool minicamFlagsFieldSpecified;

			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public byte MinicamFlags {
				get {
					return this.minicamFlagsField;
				}
				set {
					this.minicamFlagsField = value;
				}
			}
			
			[System.Xml.Serialization.XmlIgnoreAttribute()]
			public bool MinicamFlagsSpecified {
				get {
					return this.minicamFlagsFieldSpecified;
				}
				set {
					this.minicamFlagsFieldSpecified = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDDirection: cname, codetext and a MinicamFlags attribute without a Specified
		/// flag, so that attribute is always written, as 0 when unset.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDDirection {
			
			private string cnameField;
			
			private string codetextField;
			
			private byte minicamFlagsField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string codetext {
				get {
					return this.codetextField;
				}
				set {
					this.codetextField = value;
				}
			}
			
			/// <summary>
			/// A byte: input outside 0 to 255 fails the read, and an absent attribute reads as 0.
			/// </summary>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public byte MinicamFlags {
				get {
					return this.minicamFlagsField;
				}
				set {
					this.minicamFlagsField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDLengthEstimated with cname and unit attributes only. There is no text member, so
		/// a length written as element text is not kept.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDLengthEstimated {
			
			private string cnameField;
			
			private string unitField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string unit {
				get {
					return this.unitField;
				}
				set {
					this.unitField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDCleaning: cname and codetext attributes plus text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDCleaning {
			
			private string cnameField;
			
			private string codetextField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string codetext {
				get {
					return this.codetextField;
				}
				set {
					this.codetextField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDWeather: cname and codetext attributes plus text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDWeather {
			
			private string cnameField;
			
			private string codetextField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string codetext {
				get {
					return this.codetextField;
				}
				set {
					this.codetextField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDDate with the date kept as raw element text in Value, not as a DateTime. No
		/// format is enforced here and any parsing is left to the reader, unlike the project's
		/// cddate, which the serializer parses.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDDate {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDRemarks: cname plus free text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDRemarks {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDPurpose: cname and codetext attributes plus text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDPurpose {
			
			private string cnameField;
			
			private string codetextField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string codetext {
				get {
					return this.codetextField;
				}
				set {
					this.codetextField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDMethod: cname and codetext attributes plus text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDMethod {
			
			private string cnameField;
			
			private string codetextField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string codetext {
				get {
					return this.codetextField;
				}
				set {
					this.codetextField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDOperator: cname plus text, kept unparsed.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDOperator {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDClient: cname plus text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDClient {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDJobID: cname plus text. The identifier stays a string, so leading zeros survive.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDJobID {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDContractor: cname plus text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDContractor {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDTime with the time kept as raw text in Value, like PIDDate. No time type or
		/// format is applied here.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDTime {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDTemperature: cname and codetext attributes plus text, so the reading is a
		/// string, not a number.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDTemperature {
			
			private string cnameField;
			
			private string codetextField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string codetext {
				get {
					return this.codetextField;
				}
				set {
					this.codetextField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDEquipment; cname only, with element text dropped.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDEquipment {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PIDLength; cname only. Unlike PIDLengthEstimated it has no unit attribute, and no
		/// length value is kept from the text.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionPIDLength {
			
			private string cnameField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps one observation record. Unlike the descriptor classes it has no XML attributes of
		/// its own: every member is a child element, mostly a plain string, so codes, distances and
		/// remarks come through as raw text. Only the frame count and the two clock values are
		/// parsed into numbers by the serializer.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionSectionobservation {
			
			/// <summary>
			/// A string, so the distance is neither parsed nor checked against the root
			/// distanceunit attribute here. Sorting observations by it as text would order "10"
			/// before "9".
			/// </summary>
			private string poddistanceField;
			
			private string podcodeField;
			
			private string podtextField;
			
			/// <summary>
			/// Null when the record has no podmovie element.
			/// </summary>
			private exportdataSectionSectioninspectionSectionobservationPodmovie podmovieField;
			
			/// <summary>
			/// Kept as raw text; it is not linked to MinicamVideoFrameCount, and neither value is
			/// derived from the other.
			/// </summary>
			private string podmpegpositionField;
			
			/// <summary>
			/// A ushort without a Specified companion. The element is always written, as 0 when
			/// unset, and a record without it also reads as 0. Only 0 to 65535 fit; a larger or
			/// negative count in the XML makes deserialization fail rather than wrap.
			/// </summary>
			private ushort minicamVideoFrameCountField;
			
			private string pODPicture1Field;
			
			private string pODContinuousDefectField;
			
			/// <summary>
			/// PODFromClock and PODToClock are bytes guarded by Specified flags, so each element is
			/// optional. For example, a record with only a from value reads with
			/// PODFromClockSpecified true and PODToClockSpecified false, and PODToClock is left at
			/// 0. Values above 255 fail the read.
			/// </summary>
			private byte pODFromClockField;

			/// <summary>
			/// Set on read when PODFromClock is present; on write PODFromClock is emitted only
			/// while this is true.
			/// </summary>
			private bool pODFromClockFieldSpecified;

			private byte pODToClockField;

			/// <summary>
			/// Same convention for PODToClock: assigning the clock without setting this flag leaves
			/// the element out.
			/// </summary>
			private bool pODToClockFieldSpecified;

			/// <summary>
			/// Null when the record carries no PODQuantification1 element.
			/// </summary>
			private exportdataSectionSectioninspectionSectionobservationPODQuantification1 pODQuantification1Field;
			
			private string pODRemarksField;

			public string poddistance {
				get {
					return this.poddistanceField;
				}
				set {
					this.poddistanceField = value;
				}
			}
			
			public string podcode {
				get {
					return this.podcodeField;
				}
				set {
					this.podcodeField = value;
				}
			}
			
			public string podtext {
				get {
					return this.podtextField;
				}
				set {
					this.podtextField = value;
				}
			}
			
			public exportdataSectionSectioninspectionSectionobservationPodmovie podmovie {
				get {
					return this.podmovieField;
				}
				set {
					this.podmovieField = value;
				}
			}
			
			public string podmpegposition {
				get {
					return this.podmpegpositionField;
				}
				set {
					this.podmpegpositionField = value;
				}
			}
			
			/// <summary>
			/// Element name MinicamVideoFrameCount, with this capitalisation; its text must be a
			/// whole number in the ushort range.
			/// </summary>
			public ushort MinicamVideoFrameCount {
				get {
					return this.minicamVideoFrameCountField;
				}
				set {
					this.minicamVideoFrameCountField = value;
				}
			}
			
			public string PODPicture1 {
				get {
					return this.pODPicture1Field;
				}
				set {
					this.pODPicture1Field = value;
				}
			}
			
			public string PODContinuousDefect {
				get {
					return this.pODContinuousDefectField;
				}
				set {
					this.pODContinuousDefectField = value;
				}
			}
			
			/// <summary>
			/// Read only when the element is present, and written only while PODFromClockSpecified
			/// is true.
			/// </summary>
			public byte PODFromClock {
				get {
					return this.pODFromClockField;
				}
				set {
					this.pODFromClockField = value;
				}
			}
			
			/// <summary>
			/// Excluded from the XML by XmlIgnore, but it must keep this name for the serializer to
			/// pair it with PODFromClock.
			/// </summary>
			[System.Xml.Serialization.XmlIgnoreAttribute()]
			public bool PODFromClockSpecified {
				get {
					return this.pODFromClockFieldSpecified;
				}
				set {
					this.pODFromClockFieldSpecified = value;
				}
			}
			
			/// <summary>
			/// Follows the same optional pattern as PODFromClock through PODToClockSpecified.
			/// </summary>
			public byte PODToClock {
				get {
					return this.pODToClockField;
				}
				set {
					this.pODToClockField = value;
				}
			}
			
			/// <summary>
			/// Like the from-clock flag, this is not serialized itself and is tied to PODToClock
			/// only by its name.
			/// </summary>
			[System.Xml.Serialization.XmlIgnoreAttribute()]
			public bool PODToClockSpecified {
				get {
					return this.pODToClockFieldSpecified;
				}
				set {
					this.pODToClockFieldSpecified = value;
				}
			}
			
			public exportdataSectionSectioninspectionSectionobservationPODQuantification1 PODQuantification1 {
				get {
					return this.pODQuantification1Field;
				}
				set {
					this.pODQuantification1Field = value;
				}
			}
			
			public string PODRemarks {
				get {
					return this.pODRemarksField;
				}
				set {
					this.pODRemarksField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps podmovie: cname attribute plus text, with the text kept as a string.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionSectionobservationPodmovie {
			
			private string cnameField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string cname {
				get {
					return this.cnameField;
				}
				set {
					this.cnameField = value;
				}
			}
			
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
		
		/// <summary>
		/// Maps PODQuantification1 with codetext and unit attributes and the text in Value. Unlike
		/// most leaf classes it has no cname. Value is a string, so a quantity such as 15 stays
		/// text, and the reader must parse it and apply unit itself.
		/// </summary>
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
		public class exportdataSectionSectioninspectionSectionobservationPODQuantification1 {
			
			private string codetextField;
			
			private string unitField;
			
			private string valueField;
			
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string codetext {
				get {
					return this.codetextField;
				}
				set {
					this.codetextField = value;
				}
			}
			
			/// <summary>
			/// Raw string; nothing here converts the quantity between units.
			/// </summary>
			[System.Xml.Serialization.XmlAttributeAttribute()]
			public string unit {
				get {
					return this.unitField;
				}
				set {
					this.unitField = value;
				}
			}
			
			/// <summary>
			/// Holds the element's text.
			/// </summary>
			[System.Xml.Serialization.XmlTextAttribute()]
			public string Value {
				get {
					return this.valueField;
				}
				set {
					this.valueField = value;
				}
			}
		}
	}
}
