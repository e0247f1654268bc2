/*
 * Maps a survey XML document onto plain classes that XmlSerializer can read and write. A projects
 * root holds one project, which carries site details, a list of cards and a list of cardData
 * blocks. Each cardData block repeats data elements whose children vary from one element to the
 * next, so each data element keeps two parallel arrays: Items holds the values and
 * ItemsElementName holds the element name of each value, and GetValueFor looks a value up by that
 * name. Chamber furniture and geolocation values are nested objects, and every other data value is
 * a scalar whose .NET type is fixed by the attribute list on Items. Reading a document is one
 * Deserialize call for the projects type followed by walking these properties.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Lorvolia
{
    /// <summary>
    /// Serves only as a container: every serializable type is nested inside it, so a serializer has
    /// to be built for AssetSurveyXML.projects. The outer class itself has no members of its own to
    /// read or write.
    /// </summary>
    public class AssetSurveyXML
    {
        /// <summary>
        /// Document root. XmlRoot fixes the outermost element name to projects, and AnonymousType
        /// keeps the type from appearing as a named type in a generated schema.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute("projects", IsNullable = false)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class projects
        {

            /// <summary>
            /// Holds the single project child. If the document has no project element this stays
            /// null, so a caller must check it before walking any further.
            /// </summary>
            private projectsProject projectField;

            public projectsProject project
            {
                get
                {
                    return this.projectField;
                }
                set
                {
                    this.projectField = value;
                }
            }
        }

        /// <summary>
        /// Project-level record. String properties take the element text as written, and a missing
        /// element leaves its property null rather than empty.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        public class projectsProject
        {

            /// <summary>
            /// Declared as object rather than a concrete type, so whatever the serializer builds
            /// for it has to be type-checked by the caller before use.
            /// </summary>
            private object projectIdField;

            /// <summary>
            /// Null when the cards element is absent; an empty cards element gives an empty array
            /// instead.
            /// </summary>
            private projectsProjectCard[] cardsField;

            /// <summary>
            /// Only the calendar date part of this value goes to and from the XML; see the date
            /// property below.
            /// </summary>
            private System.DateTime dateField;

            /// <summary>
            /// Declared as object in the same way as projectIdField, so its runtime type must be
            /// checked before use.
            /// </summary>
            private object siteImageField;

            /// <summary>
            /// The address strings here and in the next three fields are copied from the element
            /// text with no trimming, splitting or validation.
            /// </summary>
            private string siteAddressField;

            private string townOrCityField;

            private string postCodeField;

            private string customerOrClientField;

            private string dataProviderField;

            /// <summary>
            /// Per-card detail blocks, kept in their own list beside cards. Nothing in these
            /// classes links a cardData entry to a card entry, so any matching has to be done by
            /// the caller.
            /// </summary>
            private projectsProjectCardData[] cardsDataField;

            public object projectId
            {
                get
                {
                    return this.projectIdField;
                }
                set
                {
                    this.projectIdField = value;
                }
            }

            /// <summary>
            /// Reads a cards wrapper element whose children are each named card, one array entry
            /// per child, in document order.
            /// </summary>
            [System.Xml.Serialization.XmlArrayItemAttribute("card", IsNullable = false)]
            public projectsProjectCard[] cards
            {
                get
                {
                    return this.cardsField;
                }
                set
                {
                    this.cardsField = value;
                }
            }

            /// <summary>
            /// DataType "date" maps the element to xs:date, read and written in yyyy-MM-dd form.
            /// Any time of day held in the DateTime is not written out, and reading always gives
            /// midnight of that date.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
            public System.DateTime date
            {
                get
                {
                    return this.dateField;
                }
                set
                {
                    this.dateField = value;
                }
            }

            /// <summary>
            /// Like projectId, this is typed as object, so callers must inspect what was built
            /// before treating it as a path, text or anything else.
            /// </summary>
            public object siteImage
            {
                get
                {
                    return this.siteImageField;
                }
                set
                {
                    this.siteImageField = value;
                }
            }

            public string siteAddress
            {
                get
                {
                    return this.siteAddressField;
                }
                set
                {
                    this.siteAddressField = value;
                }
            }

            public string townOrCity
            {
                get
                {
                    return this.townOrCityField;
                }
                set
                {
                    this.townOrCityField = value;
                }
            }

            public string postCode
            {
                get
                {
                    return this.postCodeField;
                }
                set
                {
                    this.postCodeField = value;
                }
            }

            public string customerOrClient
            {
                get
                {
                    return this.customerOrClientField;
                }
                set
                {
                    this.customerOrClientField = value;
                }
            }

            /// <summary>
            /// Free text from the document; no list of allowed values is checked here.
            /// </summary>
            public string dataProvider
            {
                get
                {
                    return this.dataProviderField;
                }
                set
                {
                    this.dataProviderField = value;
                }
            }

            /// <summary>
            /// Works like cards: a cardsData wrapper whose children are each named cardData,
            /// collected in document order.
            /// </summary>
            [System.Xml.Serialization.XmlArrayItemAttribute("cardData", IsNullable = false)]
            public projectsProjectCardData[] cardsData
            {
                get
                {
                    return this.cardsDataField;
                }
                set
                {
                    this.cardsDataField = value;
                }
            }
        }

        /// <summary>
        /// Summary entry for one card: a type string, a numeric id and a title.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCard
        {

            private string typeField;

            /// <summary>
            /// Because this is ulong, the id element text must parse as an unsigned 64-bit integer.
            /// Text such as -1 or abc makes Deserialize throw an InvalidOperationException instead
            /// of leaving a default.
            /// </summary>
            private ulong idField;

            private string titleField;

            public string type
            {
                get
                {
                    return this.typeField;
                }
                set
                {
                    this.typeField = value;
                }
            }

            public ulong id
            {
                get
                {
                    return this.idField;
                }
                set
                {
                    this.idField = value;
                }
            }

            public string title
            {
                get
                {
                    return this.titleField;
                }
                set
                {
                    this.titleField = value;
                }
            }
        }

        /// <summary>
        /// Detail block that carries a numeric cardId and a run of data elements.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardData
        {

            /// <summary>
            /// Uses the same ulong parsing rules as the card id, so negative or non-numeric text
            /// fails the whole read.
            /// </summary>
            private ulong cardIdField;

            private projectsProjectCardDataData[] dataField;

            public ulong cardId
            {
                get
                {
                    return this.cardIdField;
                }
                set
                {
                    this.cardIdField = value;
                }
            }

            /// <summary>
            /// XmlElement on an array flattens it: each data child of cardData becomes one array
            /// entry, with no wrapper element around the run. For example, three data elements in a
            /// row give an array of length three.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("data")]
            public projectsProjectCardDataData[] data
            {
                get
                {
                    return this.dataField;
                }
                set
                {
                    this.dataField = value;
                }
            }
        }

        /// <summary>
        /// One data element whose children may be any mix of the names listed on Items, in any
        /// order and with repeats. Values are stored in document order, so the position of a value
        /// is the only link to its name.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataData
        {

            /// <summary>
            /// Entry i of this array is the value read from the element whose name sits at entry i
            /// of itemsElementNameField.
            /// </summary>
            private object[] itemsField;

            /// <summary>
            /// Entry i names the element that produced entry i of itemsField, so both arrays must
            /// always keep the same length and order.
            /// </summary>
            private ItemsChoiceType[] itemsElementNameField;

            /// <summary>
            /// Each XmlElement attribute maps one child element name to the .NET type its text is
            /// parsed into. For example, coverLevel with text 12.5 becomes decimal 12.5, and
            /// flowDepth with text 40 becomes byte 40. Byte-typed names accept only 0 to 255 and
            /// the ushort ones only 0 to 65535, so other text makes deserialization fail. Many
            /// names share a type such as string, so XmlChoiceIdentifier is needed to record which
            /// name each value came from and to write that name back.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("areaCode", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("benchingCondition", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("chamberAccessShaftDimension1", typeof(object))]
            [System.Xml.Serialization.XmlElementAttribute("chamberAccessShaftDimension2", typeof(object))]
            [System.Xml.Serialization.XmlElementAttribute("chamberCondition", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("chamberDimension1", typeof(object))]
            [System.Xml.Serialization.XmlElementAttribute("chamberDimension2", typeof(object))]
            [System.Xml.Serialization.XmlElementAttribute("chamberFurniture", typeof(projectsProjectCardDataDataChamberFurniture))]
            [System.Xml.Serialization.XmlElementAttribute("construction", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("coverCondition", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("coverLevel", typeof(decimal))]
            [System.Xml.Serialization.XmlElementAttribute("date", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("depth", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("dimension1", typeof(ushort))]
            [System.Xml.Serialization.XmlElementAttribute("dimension2", typeof(ushort))]
            [System.Xml.Serialization.XmlElementAttribute("downStreamRef", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("duty", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("evidenceOfMisconnection", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("flowDepth", typeof(byte))]
            [System.Xml.Serialization.XmlElementAttribute("formId", typeof(byte))]
            [System.Xml.Serialization.XmlElementAttribute("function", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("geolocation", typeof(projectsProjectCardDataDataGeolocation))]
            [System.Xml.Serialization.XmlElementAttribute("halfChannelCondition", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("height", typeof(byte))]
            [System.Xml.Serialization.XmlElementAttribute("hinged", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("image", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("invertLevel", typeof(decimal))]
            [System.Xml.Serialization.XmlElementAttribute("letter", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("liningMaterial", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("locationType", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("locked", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("manholeRef", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("mhLocation", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("nodeType", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("pictureTitle", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("pipeMaterial", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("pipeShape", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("remarks", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("shaftCondition", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("shape", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("showAddButton", typeof(bool))]
            [System.Xml.Serialization.XmlElementAttribute("siltDepth", typeof(byte))]
            [System.Xml.Serialization.XmlElementAttribute("status", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("stepIronOrLadderCondition", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("surchargeLevel", typeof(byte))]
            [System.Xml.Serialization.XmlElementAttribute("title", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("type", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("upStreamRef", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("width", typeof(string))]
            [System.Xml.Serialization.XmlElementAttribute("yearInstalled", typeof(string))]
            [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
            public object[] Items
            {
                get
                {
                    return this.itemsField;
                }
                set
                {
                    this.itemsField = value;
                }
            }

            /// <summary>
            /// XmlIgnore keeps this array from being read or written as elements of its own, and
            /// the serializer fills it only as the choice identifier named on Items. Before
            /// serializing, it must hold one entry per Items entry, each naming an element whose
            /// declared type fits the value, or Serialize throws.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public ItemsChoiceType[] ItemsElementName
            {
                get
                {
                    return this.itemsElementNameField;
                }
                set
                {
                    this.itemsElementNameField = value;
                }
            }

            /// <summary>
            /// Linear scan that returns the position of the first entry equal to choice, or -1 if
            /// there is none. With names [depth, remarks, depth], asking for depth gives 0 and
            /// asking for status gives -1. If ItemsElementName is null, reading its Length throws a
            /// NullReferenceException.
            /// </summary>
            private int GetIndexFor(ItemsChoiceType choice)
            {
                for (int i = 0; i != ItemsElementName.Length; i++)
                {
                    if (ItemsElementName[i] == choice)
                    {
                        return i;
                    }
                }

                return -1;
            }

            private int GetIndexOf(ItemsChoiceType type)
            {
                return ItemsElementName.Select((x, i) => Tuple.Create(x,i)).Where(x => x.Item1 == type).Select(x => x.Item2+1).SingleOrDefault()-1;
            }

            /// <summary>
            /// Public lookup built on GetIndexFor. The result is the boxed value with the type
            /// declared for that name on Items, so the caller casts it, for example to decimal for
            /// coverLevel or to projectsProjectCardDataDataGeolocation for geolocation. When a name
            /// appears more than once, only the first value is returned.
            /// </summary>
            public object GetValueFor(ItemsChoiceType choice)
            {
                int index = GetIndexFor(choice);
                // The -1 sentinel means the name is absent, and returning null here stops Items
                // from being indexed with -1.
                if (index == -1)
                {
                    return null;
                }

                // The same index is valid here only because the two arrays are parallel. If Items
                // were shorter than ItemsElementName, this indexer would throw an
                // IndexOutOfRangeException.
                return Items[index];
            }
        }

        /// <summary>
        /// Names used by XmlChoiceIdentifier. Each member name must exactly match, case included,
        /// an element name given on Items, because the serializer pairs them by name. Renaming a
        /// member or an attribute on its own breaks that pairing. IncludeInSchema false keeps the
        /// enum out of any generated schema.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema = false)]
        public enum ItemsChoiceType
        {

            areaCode,

            benchingCondition,

            chamberAccessShaftDimension1,

            chamberAccessShaftDimension2,

            chamberCondition,

            chamberDimension1,

            chamberDimension2,

            /// <summary>
            /// Values stored under this name are projectsProjectCardDataDataChamberFurniture
            /// objects, not scalars.
            /// </summary>
            chamberFurniture,

            construction,

            coverCondition,

            /// <summary>
            /// Stored as decimal, parsed with the invariant format, so 12.5 is read but 12,5 fails.
            /// </summary>
            coverLevel,

            /// <summary>
            /// Under this name the value is kept as the raw string, unlike the project date, which
            /// is parsed as xs:date.
            /// </summary>
            date,

            depth,

            dimension1,

            dimension2,

            downStreamRef,

            duty,

            evidenceOfMisconnection,

            flowDepth,

            /// <summary>
            /// Stored as a byte, so a form id above 255 fails the whole read.
            /// </summary>
            formId,

            function,

            /// <summary>
            /// Values stored under this name are projectsProjectCardDataDataGeolocation objects
            /// holding latitude and longitude.
            /// </summary>
            geolocation,

            halfChannelCondition,

            height,

            hinged,

            image,

            invertLevel,

            letter,

            liningMaterial,

            locationType,

            locked,

            manholeRef,

            mhLocation,

            nodeType,

            pictureTitle,

            pipeMaterial,

            pipeShape,

            remarks,

            shaftCondition,

            shape,

            /// <summary>
            /// Parsed as xs:boolean, so only true, false, 1 or 0 are accepted.
            /// </summary>
            showAddButton,

            siltDepth,

            status,

            stepIronOrLadderCondition,

            surchargeLevel,

            title,

            type,

            upStreamRef,

            width,

            yearInstalled,
        }

        /// <summary>
        /// Nested value for the chamberFurniture element, with fourteen optional child elements,
        /// each a value and label pair of the same shape.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurniture
        {

            /// <summary>
            /// Each field holds the object read from its matching child element and stays null if
            /// that element is missing, so callers must null-check every item before reading its
            /// value.
            /// </summary>
            private projectsProjectCardDataDataChamberFurnitureLadder ladderField;

            private projectsProjectCardDataDataChamberFurnitureStepIrons stepIronsField;

            private projectsProjectCardDataDataChamberFurnitureAccessShaft accessShaftField;

            private projectsProjectCardDataDataChamberFurnitureReducingSlab reducingSlabField;

            private projectsProjectCardDataDataChamberFurnitureLandingSlab landingSlabField;

            private projectsProjectCardDataDataChamberFurnitureSluiceGate sluiceGateField;

            private projectsProjectCardDataDataChamberFurnitureFlapValve flapValveField;

            private projectsProjectCardDataDataChamberFurnitureOrifice orificeField;

            private projectsProjectCardDataDataChamberFurnitureGrating gratingField;

            private projectsProjectCardDataDataChamberFurnitureHeadwall headwallField;

            private projectsProjectCardDataDataChamberFurnitureFlume flumeField;

            private projectsProjectCardDataDataChamberFurniturePenstock penstockField;

            private projectsProjectCardDataDataChamberFurnitureScreens screensField;

            private projectsProjectCardDataDataChamberFurnitureWeir weirField;

            public projectsProjectCardDataDataChamberFurnitureLadder ladder
            {
                get
                {
                    return this.ladderField;
                }
                set
                {
                    this.ladderField = value;
                }
            }

            public projectsProjectCardDataDataChamberFurnitureStepIrons stepIrons
            {
                get
                {
                    return this.stepIronsField;
                }
                set
                {
                    this.stepIronsField = value;
                }
            }

            public projectsProjectCardDataDataChamberFurnitureAccessShaft accessShaft
            {
                get
                {
                    return this.accessShaftField;
                }
                set
                {
                    this.accessShaftField = value;
                }
            }

            public projectsProjectCardDataDataChamberFurnitureReducingSlab reducingSlab
            {
                get
                {
                    return this.reducingSlabField;
                }
                set
                {
                    this.reducingSlabField = value;
                }
            }

            public projectsProjectCardDataDataChamberFurnitureLandingSlab landingSlab
            {
                get
                {
                    return this.landingSlabField;
                }
                set
                {
                    this.landingSlabField = value;
                }
            }

            public projectsProjectCardDataDataChamberFurnitureSluiceGate sluiceGate
            {
                get
                {
                    return this.sluiceGateField;
                }
                set
                {
                    this.sluiceGateField = value;
                }
            }

            public projectsProjectCardDataDataChamberFurnitureFlapValve flapValve
            {
                get
                {
                    return this.flapValveField;
                }
                set
                {
                    this.flapValveField = value;
                }
            }

            public projectsProjectCardDataDataChamberFurnitureOrifice orifice
            {
                get
                {
                    return this.orificeField;
                }
                set
                {
                    this.orificeField = value;
                }
            }

            public projectsProjectCardDataDataChamberFurnitureGrating grating
            {
                get
                {
                    return this.gratingField;
                }
                set
                {
                    this.gratingField = value;
                }
            }

            public projectsProjectCardDataDataChamberFurnitureHeadwall headwall
            {
                get
                {
                    return this.headwallField;
                }
                set
                {
                    this.headwallField = value;
                }
            }

            public projectsProjectCardDataDataChamberFurnitureFlume flume
            {
                get
                {
                    return this.flumeField;
                }
                set
                {
                    this.flumeField = value;
                }
            }

            public projectsProjectCardDataDataChamberFurniturePenstock penstock
            {
                get
                {
                    return this.penstockField;
                }
                set
                {
                    this.penstockField = value;
                }
            }

            public projectsProjectCardDataDataChamberFurnitureScreens screens
            {
                get
                {
                    return this.screensField;
                }
                set
                {
                    this.screensField = value;
                }
            }

            public projectsProjectCardDataDataChamberFurnitureWeir weir
            {
                get
                {
                    return this.weirField;
                }
                set
                {
                    this.weirField = value;
                }
            }
        }

        /// <summary>
        /// Pair for the ladder element: value is parsed as xs:boolean, accepting true, false, 1 or
        /// 0. If the value child is missing, the flag stays false and looks the same as an explicit
        /// false.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurnitureLadder
        {

            private bool valueField;

            /// <summary>
            /// Display text carried beside the flag and copied as written; it has no effect on
            /// value.
            /// </summary>
            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Same value and label shape as the ladder pair, read from the stepIrons element.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurnitureStepIrons
        {

            private bool valueField;

            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Same flag and label pair, read from the accessShaft element; a missing value child also
        /// reads as false.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurnitureAccessShaft
        {

            private bool valueField;

            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Flag and label pair for the reducingSlab element, with the same boolean parsing rules as
        /// ladder.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurnitureReducingSlab
        {

            private bool valueField;

            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Flag and label pair for the landingSlab element; a value text other than true, false, 1
        /// or 0 fails the read.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurnitureLandingSlab
        {

            private bool valueField;

            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Flag and label pair for the sluiceGate element, shaped like the other furniture pairs.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurnitureSluiceGate
        {

            private bool valueField;

            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Flag and label pair for the flapValve element, shaped like the other furniture pairs.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurnitureFlapValve
        {

            private bool valueField;

            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Flag and label pair for the orifice element; the label is free text and is not checked.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurnitureOrifice
        {

            private bool valueField;

            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Flag and label pair for the grating element, following the ladder rules.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurnitureGrating
        {

            private bool valueField;

            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Flag and label pair for the headwall element, following the ladder rules.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurnitureHeadwall
        {

            private bool valueField;

            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Flag and label pair for the flume element, following the ladder rules.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurnitureFlume
        {

            private bool valueField;

            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Flag and label pair for the penstock element, following the ladder rules.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurniturePenstock
        {

            private bool valueField;

            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Flag and label pair for the screens element, following the ladder rules.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurnitureScreens
        {

            private bool valueField;

            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Flag and label pair for the weir element, the last of the fourteen chamber furniture
        /// items.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataChamberFurnitureWeir
        {

            private bool valueField;

            private string labelField;

            public bool value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }

            public string label
            {
                get
                {
                    return this.labelField;
                }
                set
                {
                    this.labelField = value;
                }
            }
        }

        /// <summary>
        /// Position held as decimal values, which keep the digits exactly as written instead of
        /// rounding them through binary floating point.
        /// </summary>
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class projectsProjectCardDataDataGeolocation
        {

            private decimal latitudeField;

            private decimal longitudeField;

            /// <summary>
            /// Parsed with the invariant format, so 51.5072 reads as written. No range is checked
            /// here, so any decimal text is accepted, and a missing element leaves 0.
            /// </summary>
            public decimal latitude
            {
                get
                {
                    return this.latitudeField;
                }
                set
                {
                    this.latitudeField = value;
                }
            }

            /// <summary>
            /// Parsed and defaulted the same way as latitude, with no range check, and 0 when the
            /// element is missing.
            /// </summary>
            public decimal longitude
            {
                get
                {
                    return this.longitudeField;
                }
                set
                {
                    this.longitudeField = value;
                }
            }
        }
    }
}
