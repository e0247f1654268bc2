namespace Lorvolia.MSCC4.Loose {
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Root of the MSCC4 export. StandardXmlReport.YieldXmlMSCC4 fills Survey and calls Serialize.
    /// </summary>
    [XmlType(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    [XmlRoot(Namespace="http://www.wrcplc.co.uk/srm/mscc", IsNullable=false)]
    public class SurveyGroup {

        /// <summary>
        /// Written as an attribute in the XML Schema namespace, which XmlSerializer gives the xsd
        /// prefix by default, so the root carries xsd:schemaLocation.
        /// </summary>
        [XmlAttribute("schemaLocation", Namespace="http://www.w3.org/2001/XMLSchema")]
        public string SchemaLocation = "http://www.wrcplc.co.uk/srm/schemas/mscc4_cctv.xsd";

        [XmlElement("Survey")]
        public List<SurveyGroupSurvey> Survey { get; set; } = new List<SurveyGroupSurvey>();

        /// <summary>
        /// Indented UTF-8 XML with its declaration, which the report reads back through
        /// XDocument.Declaration.
        /// </summary>
        public virtual string Serialize() {
            using (var memoryStream = new System.IO.MemoryStream()) {
                using (var xmlWriter = System.Xml.XmlWriter.Create(memoryStream, new System.Xml.XmlWriterSettings { Indent = true, IndentChars = "  " }))
                    new XmlSerializer(GetType()).Serialize(xmlWriter, this);
                // Rewind only after the writer's using has ended, because disposing it flushes the
                // last of its output into the stream.
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                // Decoded as UTF-8, the writer's default encoding, so the declaration in the
                // returned text still says utf-8.
                using (var reader = new System.IO.StreamReader(memoryStream))
                    return reader.ReadToEnd();
            }
        }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupSurvey {

        /// <summary>
        /// Header and both lists start non-null, so the report can fill them directly. An empty
        /// Observations list is still written as an empty element.
        /// </summary>
        public SurveyGroupSurveyHeader Header { get; set; } = new SurveyGroupSurveyHeader();

        [XmlArrayItem("Observation", IsNullable=false)]
        public List<SurveyGroupSurveyObservation> Observations { get; set; } = new List<SurveyGroupSurveyObservation>();
    }

    /// <summary>
    /// One pipe observation, shaped as SurveyGroupNodeSurveyObservation. Setting Band marks it
    /// specified; the report clears BandSpecified where an observation has no band.
    /// </summary>
    [XmlType(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    public class SurveyGroupSurveyObservation {

        /// <summary>
        /// Backing field for Band, so that its setter can also set BandSpecified.
        /// </summary>
        private BandType _band;

        /// <summary>
        /// Null strings are left out of the XML, and empty strings become empty elements.
        /// </summary>
        public string VideoRef { get; set; }

        [XmlArrayItem("PhotographRef", IsNullable=false)]
        public List<string> PhotographRefs { get; set; } = new List<string>();

        public decimal Distance { get; set; }

        public string ContinuousDefect { get; set; }

        public string Code { get; set; }

        public string Joint { get; set; }

        public string Material { get; set; }

        /// <summary>
        /// Any assignment marks the band specified, even BandType.S, which is the default value 0.
        /// A fresh observation has BandSpecified false and writes no Band element.
        /// </summary>
        public BandType Band {
            get {
                return this._band;
            }
            set {
                this._band = value;
                this.BandSpecified = true;
            }
        }

        /// <summary>
        /// XmlSerializer's &lt;name&gt;Specified convention writes Band only while this is true.
        /// The flag itself is ignored, so it never appears as an element.
        /// </summary>
        [XmlIgnore]
        public bool BandSpecified { get; set; }

        public string Dimension1 { get; set; }

        public string Dimension2 { get; set; }

        public string Percentage { get; set; }

        public string ClockRefAtFrom { get; set; }

        public string ClockRefTo { get; set; }

        public string Remarks { get; set; }
    }

    // The MSCC4 code lists. StandardXmlReport parses the codes stored in a project's header and
    // observation rows against the member names and writes the name back, so each member is
    // named as its code.
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum ABXCodeType { A, B, X }
    /// <summary>
    /// A new BandType field holds S, the first member, so an unset band and S differ only by
    /// BandSpecified.
    /// </summary>
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum BandType { S, M, L, T }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum CoverShapeType { C, R, S, T, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum DrainSewerUseType { C, F, S, T, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum FlowControlType { N, BP, PL, PU, T, TK, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum InspectionPurposeType { A, B, C, D, E, F, G, H, I, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum LandownershipType { PR, PU, HA, LA, WC, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum LiningType { CF, CIP, CP, LDP, M, SEG, SP, SW, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum LocationType { RD, FW, FWY, VG, FD, FLD, GD, GDN, BG, WL, WA, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum ManholeUseType { C, F, S, T, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum MaterialType { AC, BL, BR, CI, CO, CS, DI, EP, FC, GRC, GRP, MAC, MAR, PE, PF, PP, PS, PVC, RC, SPC, ST, VC, X, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum MethodOfConstructionType { A, B, C, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum NodeType { MH, BR, OC, OF, RG, IC, LH, RE, BN, CP, GY, OS, SK, WR }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum ObservationLocationType { A, B, C, D, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum ShapeType { A, B, C, E, H, K, O, R, S, T, U, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum StepsMaterialType { AL, CI, GS, PL, SS, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum StepsType { S, L, N }
    [XmlType(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum SurveyGroupSurveyHeaderDirection { U, D }
    [XmlType(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum SurveyGroupSurveyHeaderTypeOfDrainSewer { A, B, C, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum TemperatureType { A, B }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum VerticalRefPointType { A, B, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum VideoImageStorageType { VHS, SVHS, CD, DVD, HD, Z }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum WeatherType { D, R, S, T }
    [XmlType(Namespace="http://www.wrcplc.co.uk/srm/mscc")] public enum YesNoZType { Y, N, Z }
}
