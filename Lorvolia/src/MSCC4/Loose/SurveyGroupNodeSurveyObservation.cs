namespace Lorvolia.MSCC4.Loose {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.wrcplc.co.uk/srm/mscc")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Serializable()]
    public class SurveyGroupNodeSurveyObservation {
        
        private string _videoRef;
        
        private System.Collections.Generic.List<string> _photographRefs;
        
        private decimal _distance;
        
        private string _continuousDefect;
        
        private string _code;
        
        private string _joint;
        
        private string _material;
        
        private BandType _band;
        
        private bool bandFieldSpecified;
        
        private string _dimension1;
        
        private string _dimension2;
        
        private string _percentage;
        
        private string _clockRefAtFrom;
        
        private string _clockRefTo;
        
        private ObservationLocationType _locationOfObservation;
        
        private string _remarks;
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        private bool _videoRefSpecified;
        
        private bool _photographRefsSpecified;
        
        private bool _distanceSpecified;
        
        private bool _continuousDefectSpecified;
        
        private bool _codeSpecified;
        
        private bool _jointSpecified;
        
        private bool _materialSpecified;
        
        private bool _dimension1Specified;
        
        private bool _dimension2Specified;
        
        private bool _percentageSpecified;
        
        private bool _clockRefAtFromSpecified;
        
        private bool _clockRefToSpecified;
        
        private bool _locationOfObservationSpecified;
        
        private bool _remarksSpecified;
        
        public SurveyGroupNodeSurveyObservation() {
            this._photographRefs = new System.Collections.Generic.List<string>();
        }
        
        public string VideoRef {
            get {
                return this._videoRef;
            }
            set {
                this._videoRef = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("PhotographRef", IsNullable=false)]
        public System.Collections.Generic.List<string> PhotographRefs {
            get {
                return this._photographRefs;
            }
            set {
                this._photographRefs = value;
            }
        }
        
        public decimal Distance {
            get {
                return this._distance;
            }
            set {
                this._distance = value;
            }
        }
        
        public string ContinuousDefect {
            get {
                return this._continuousDefect;
            }
            set {
                this._continuousDefect = value;
            }
        }
        
        public string Code {
            get {
                return this._code;
            }
            set {
                this._code = value;
            }
        }
        
        public string Joint {
            get {
                return this._joint;
            }
            set {
                this._joint = value;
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
        
        public BandType Band {
            get {
                return this._band;
            }
            set {
                this._band = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BandSpecified {
            get {
                return this.bandFieldSpecified;
            }
            set {
                this.bandFieldSpecified = value;
            }
        }
        
        public string Dimension1 {
            get {
                return this._dimension1;
            }
            set {
                this._dimension1 = value;
            }
        }
        
        public string Dimension2 {
            get {
                return this._dimension2;
            }
            set {
                this._dimension2 = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Percentage {
            get {
                return this._percentage;
            }
            set {
                this._percentage = value;
            }
        }
        
        public string ClockRefAtFrom {
            get {
                return this._clockRefAtFrom;
            }
            set {
                this._clockRefAtFrom = value;
            }
        }
        
        public string ClockRefTo {
            get {
                return this._clockRefTo;
            }
            set {
                this._clockRefTo = value;
            }
        }
        
        public ObservationLocationType LocationOfObservation {
            get {
                return this._locationOfObservation;
            }
            set {
                this._locationOfObservation = value;
            }
        }
        
        public string Remarks {
            get {
                return this._remarks;
            }
            set {
                this._remarks = value;
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((serializer == null)) {
                    serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(SurveyGroupNodeSurveyObservation));
                }
                return serializer;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VideoRefSpecified {
            get {
                return this._videoRefSpecified;
            }
            set {
                this._videoRefSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PhotographRefsSpecified {
            get {
                return this._photographRefsSpecified;
            }
            set {
                this._photographRefsSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DistanceSpecified {
            get {
                return this._distanceSpecified;
            }
            set {
                this._distanceSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContinuousDefectSpecified {
            get {
                return this._continuousDefectSpecified;
            }
            set {
                this._continuousDefectSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodeSpecified {
            get {
                return this._codeSpecified;
            }
            set {
                this._codeSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool JointSpecified {
            get {
                return this._jointSpecified;
            }
            set {
                this._jointSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaterialSpecified {
            get {
                return this._materialSpecified;
            }
            set {
                this._materialSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Dimension1Specified {
            get {
                return this._dimension1Specified;
            }
            set {
                this._dimension1Specified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Dimension2Specified {
            get {
                return this._dimension2Specified;
            }
            set {
                this._dimension2Specified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PercentageSpecified {
            get {
                return this._percentageSpecified;
            }
            set {
                this._percentageSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClockRefAtFromSpecified {
            get {
                return this._clockRefAtFromSpecified;
            }
            set {
                this._clockRefAtFromSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClockRefToSpecified {
            get {
                return this._clockRefToSpecified;
            }
            set {
                this._clockRefToSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationOfObservationSpecified {
            get {
                return this._locationOfObservationSpecified;
            }
            set {
                this._locationOfObservationSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RemarksSpecified {
            get {
                return this._remarksSpecified;
            }
            set {
                this._remarksSpecified = value;
            }
        }
        
        public virtual string Serialize() {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try {
                memoryStream = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings xmlWriterSettings = new System.Xml.XmlWriterSettings();
                xmlWriterSettings.Indent = true;
                xmlWriterSettings.IndentChars = "  ";
                System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(memoryStream, xmlWriterSettings);
                SurveyGroupNodeSurveyObservation.Serializer.Serialize(xmlWriter, this);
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
        
        public static bool Deserialize(string input, out SurveyGroupNodeSurveyObservation obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        public static bool Deserialize(string input, out SurveyGroupNodeSurveyObservation obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        public static SurveyGroupNodeSurveyObservation Deserialize(string input) {
            System.IO.StringReader stringReader = null;
            try {
                stringReader = new System.IO.StringReader(input);
                return ((SurveyGroupNodeSurveyObservation)(SurveyGroupNodeSurveyObservation.Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if ((stringReader != null)) {
                    stringReader.Dispose();
                }
            }
        }
        
        public static SurveyGroupNodeSurveyObservation Deserialize(System.IO.Stream s) {
            return ((SurveyGroupNodeSurveyObservation)(SurveyGroupNodeSurveyObservation.Serializer.Deserialize(s)));
        }
        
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
        
        public virtual void SaveToFile(string fileName) {
            System.IO.StreamWriter streamWriter = null;
            try {
                string xmlString = this.Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);

                // Create a file, write the XML data, and close the file.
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
        
        public static bool LoadFromFile(string fileName, out SurveyGroupNodeSurveyObservation obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out SurveyGroupNodeSurveyObservation obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static SurveyGroupNodeSurveyObservation LoadFromFile(string fileName) {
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
