// The typed DataSet ProjectDS (what the designer generates from ProjectDS.xsd): the project tables Headers, Observations,
// Codes, Client and Site in database column order, and the tables the reports fill. Each table is written as a column
// list; rows have the typed properties, which throw StrongTypingException on DBNull unless the column has a null value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Lorvolia
{
    [Serializable]
    [DesignerCategory("code")]
    [ToolboxItem(true)]
    public partial class ProjectDS : DataSet
    {
        public ProjectDS()
        {
            DataSetName = "ProjectDS";
            Tables.Add(new HeadersDataTable());
            Tables.Add(new ObservationsDataTable());
            Tables.Add(new CodesDataTable());
            Tables.Add(new ClientDataTable());
            Tables.Add(new SiteDataTable());
            Tables.Add(new ContractorDataTable());
            Tables.Add(new StandardObservationsDataTable());
            Tables.Add(new GradeTotalsDataTable());
            Tables.Add(new ObservationsFormattedDataTable());
            Tables.Add(new ObservationImagesExDataTable());
            Tables.Add(new ProjectImagesDataTable());
            Tables.Add(new PipeLineDiagramsDataTable());
            Tables.Add(new PerMeterPerLineDataTable());
        }

        [Browsable(false)] public HeadersDataTable Headers => (HeadersDataTable)Tables["Headers"];
        [Browsable(false)] public ObservationsDataTable Observations => (ObservationsDataTable)Tables["Observations"];
        [Browsable(false)] public CodesDataTable Codes => (CodesDataTable)Tables["Codes"];
        [Browsable(false)] public ClientDataTable Client => (ClientDataTable)Tables["Client"];
        [Browsable(false)] public new SiteDataTable Site => (SiteDataTable)Tables["Site"];
        [Browsable(false)] public ContractorDataTable Contractor => (ContractorDataTable)Tables["Contractor"];
        [Browsable(false)] public StandardObservationsDataTable StandardObservations => (StandardObservationsDataTable)Tables["StandardObservations"];
        [Browsable(false)] public GradeTotalsDataTable GradeTotals => (GradeTotalsDataTable)Tables["GradeTotals"];
        [Browsable(false)] public ObservationsFormattedDataTable ObservationsFormatted => (ObservationsFormattedDataTable)Tables["ObservationsFormatted"];
        [Browsable(false)] public ObservationImagesExDataTable ObservationImagesEx => (ObservationImagesExDataTable)Tables["ObservationImagesEx"];
        [Browsable(false)] public ProjectImagesDataTable ProjectImages => (ProjectImagesDataTable)Tables["ProjectImages"];
        [Browsable(false)] public PipeLineDiagramsDataTable PipeLineDiagrams => (PipeLineDiagramsDataTable)Tables["PipeLineDiagrams"];
        [Browsable(false)] public PerMeterPerLineDataTable PerMeterPerLine => (PerMeterPerLineDataTable)Tables["PerMeterPerLine"];

        /// <summary>Columns from "Name[:type][=null value]" items (default type string); key columns make the primary key.</summary>
        public abstract class TypedTable<TRow> : DataTable, INullValues, IEnumerable<TRow> where TRow : DataRow
        {
            protected TypedTable(string name, string columns, params string[] key) : base(name)
            {
                foreach (string spec in columns.Split(','))
                {
                    string[] nv = spec.Split('='), nt = nv[0].Split(':');
                    Columns.Add(nt[0], nt.Length > 1 ? Types[nt[1]] : typeof(string));
                    if (nv.Length > 1)
                        NullValues[nt[0]] = nv[1];
                }
                if (key.Length > 0)
                    PrimaryKey = key.Select(k => Columns[k]).ToArray();
            }

            private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>
            {
                { "int", typeof(int) }, { "short", typeof(short) }, { "double", typeof(double) }, { "bool", typeof(bool) },
                { "DateTime", typeof(DateTime) }, { "byte[]", typeof(byte[]) }
            };

            public Dictionary<string, object> NullValues { get; } = new Dictionary<string, object>();

            public int Count => Rows.Count;

            public TRow this[int index] => (TRow)Rows[index];

            protected override Type GetRowType() => typeof(TRow);

            public IEnumerator<TRow> GetEnumerator() => Rows.Cast<TRow>().GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        public interface INullValues
        {
            Dictionary<string, object> NullValues { get; }
        }

        public abstract class TypedRow : DataRow
        {
            protected TypedRow(DataRowBuilder rb) : base(rb) { }

            protected T Get<T>(string column)
            {
                object value = this[column];
                if (value is DBNull)
                {
                    if (((INullValues)Table).NullValues.TryGetValue(column, out object nullValue))
                        return (T)nullValue;
                    throw new StrongTypingException($"The value for column '{column}' in table '{Table.TableName}' is DBNull.", null);
                }
                return (T)value;
            }
        }

        public partial class HeadersDataTable : TypedTable<HeadersRow>
        {
            public HeadersDataTable() : base("Headers", "HeaderIndex:int,Place,Location,Road,StartRef,EndRef,StartNodeType,EndNodeType,Flow,Weather,LocationDetails,Length:double,Shape,Diameter:double,Pipe,Width:double,YearLaid,Lining,Material,Use,Operator,Date:DateTime,StartTime:DateTime,EndTime:DateTime,Cleansed,Present,Purpose,Vehicle,Camera,TapeNumber,Comment,Video,VideoStart:int,VideoEnd:int,JobNumber,PlanStartX:double,PlanStartY:double,PlanEndX:double,PlanEndY:double,OnPlan:bool,Colour:int,ColourText:int,Depth:int,Northing,Easting,InspectionMethod,PipeUnitLength:double,Temperature,Standard,VideoImageStorage,VideoImageLocationSystem,VideoImageVolume,PhotographicStorage,PhotographicVolume,DrainageArea,Division,DepthAtFinish:int,PipeLengthReference,CriticalDrain,DrainType,LiningType,Client,ClientJobRef,FlowControl,StartNodeCoord,FinishNodeCoord,LandOwnership,InspectionStage,VideoImageFilename,ClientDefined1,ClientDefined2,ClientDefined3,ClientDefined4,ClientDefined5,ImageStorageFormat,VideoImageFormat,Node1Ref,Node3Ref,Node3Coord,LateralInspectionStartPoint,LongitudinalStartOfLateral,CircumferentialStartOfLateral,Node1Coord,Overview,DrbGrade,HeaderOrder:int", "HeaderIndex") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new HeadersRow(builder);

            public HeadersRow NewHeadersRow() => (HeadersRow)NewRow();

            public void AddHeadersRow(HeadersRow row) => Rows.Add(row);

            public HeadersRow FindByHeaderIndex(int HeaderIndex) => (HeadersRow)Rows.Find(new object[] { HeaderIndex });
        }

        public partial class HeadersRow : TypedRow
        {
            internal HeadersRow(DataRowBuilder rb) : base(rb) { }

            public int HeaderIndex { get => Get<int>("HeaderIndex"); set => this["HeaderIndex"] = value; }
            public string Place { get => Get<string>("Place"); set => this["Place"] = value; }
            public string Location { get => Get<string>("Location"); set => this["Location"] = value; }
            public string Road { get => Get<string>("Road"); set => this["Road"] = value; }
            public string StartRef { get => Get<string>("StartRef"); set => this["StartRef"] = value; }
            public string EndRef { get => Get<string>("EndRef"); set => this["EndRef"] = value; }
            public string StartNodeType { get => Get<string>("StartNodeType"); set => this["StartNodeType"] = value; }
            public string EndNodeType { get => Get<string>("EndNodeType"); set => this["EndNodeType"] = value; }
            public string Flow { get => Get<string>("Flow"); set => this["Flow"] = value; }
            public string Weather { get => Get<string>("Weather"); set => this["Weather"] = value; }
            public string LocationDetails { get => Get<string>("LocationDetails"); set => this["LocationDetails"] = value; }
            public double Length { get => Get<double>("Length"); set => this["Length"] = value; }
            public string Shape { get => Get<string>("Shape"); set => this["Shape"] = value; }
            public double Diameter { get => Get<double>("Diameter"); set => this["Diameter"] = value; }
            public string Pipe { get => Get<string>("Pipe"); set => this["Pipe"] = value; }
            public double Width { get => Get<double>("Width"); set => this["Width"] = value; }
            public string YearLaid { get => Get<string>("YearLaid"); set => this["YearLaid"] = value; }
            public string Lining { get => Get<string>("Lining"); set => this["Lining"] = value; }
            public string Material { get => Get<string>("Material"); set => this["Material"] = value; }
            public string Use { get => Get<string>("Use"); set => this["Use"] = value; }
            public string Operator { get => Get<string>("Operator"); set => this["Operator"] = value; }
            public DateTime Date { get => Get<DateTime>("Date"); set => this["Date"] = value; }
            public DateTime StartTime { get => Get<DateTime>("StartTime"); set => this["StartTime"] = value; }
            public DateTime EndTime { get => Get<DateTime>("EndTime"); set => this["EndTime"] = value; }
            public string Cleansed { get => Get<string>("Cleansed"); set => this["Cleansed"] = value; }
            public string Present { get => Get<string>("Present"); set => this["Present"] = value; }
            public string Purpose { get => Get<string>("Purpose"); set => this["Purpose"] = value; }
            public string Vehicle { get => Get<string>("Vehicle"); set => this["Vehicle"] = value; }
            public string Camera { get => Get<string>("Camera"); set => this["Camera"] = value; }
            public string TapeNumber { get => Get<string>("TapeNumber"); set => this["TapeNumber"] = value; }
            public string Comment { get => Get<string>("Comment"); set => this["Comment"] = value; }
            public string Video { get => Get<string>("Video"); set => this["Video"] = value; }
            public int VideoStart { get => Get<int>("VideoStart"); set => this["VideoStart"] = value; }
            public int VideoEnd { get => Get<int>("VideoEnd"); set => this["VideoEnd"] = value; }
            public string JobNumber { get => Get<string>("JobNumber"); set => this["JobNumber"] = value; }
            public double PlanStartX { get => Get<double>("PlanStartX"); set => this["PlanStartX"] = value; }
            public double PlanStartY { get => Get<double>("PlanStartY"); set => this["PlanStartY"] = value; }
            public double PlanEndX { get => Get<double>("PlanEndX"); set => this["PlanEndX"] = value; }
            public double PlanEndY { get => Get<double>("PlanEndY"); set => this["PlanEndY"] = value; }
            public bool OnPlan { get => Get<bool>("OnPlan"); set => this["OnPlan"] = value; }
            public int Colour { get => Get<int>("Colour"); set => this["Colour"] = value; }
            public int ColourText { get => Get<int>("ColourText"); set => this["ColourText"] = value; }
            public int Depth { get => Get<int>("Depth"); set => this["Depth"] = value; }
            public string Northing { get => Get<string>("Northing"); set => this["Northing"] = value; }
            public string Easting { get => Get<string>("Easting"); set => this["Easting"] = value; }
            public string InspectionMethod { get => Get<string>("InspectionMethod"); set => this["InspectionMethod"] = value; }
            public double PipeUnitLength { get => Get<double>("PipeUnitLength"); set => this["PipeUnitLength"] = value; }
            public string Temperature { get => Get<string>("Temperature"); set => this["Temperature"] = value; }
            public string Standard { get => Get<string>("Standard"); set => this["Standard"] = value; }
            public string VideoImageStorage { get => Get<string>("VideoImageStorage"); set => this["VideoImageStorage"] = value; }
            public string VideoImageLocationSystem { get => Get<string>("VideoImageLocationSystem"); set => this["VideoImageLocationSystem"] = value; }
            public string VideoImageVolume { get => Get<string>("VideoImageVolume"); set => this["VideoImageVolume"] = value; }
            public string PhotographicStorage { get => Get<string>("PhotographicStorage"); set => this["PhotographicStorage"] = value; }
            public string PhotographicVolume { get => Get<string>("PhotographicVolume"); set => this["PhotographicVolume"] = value; }
            public string DrainageArea { get => Get<string>("DrainageArea"); set => this["DrainageArea"] = value; }
            public string Division { get => Get<string>("Division"); set => this["Division"] = value; }
            public int DepthAtFinish { get => Get<int>("DepthAtFinish"); set => this["DepthAtFinish"] = value; }
            public string PipeLengthReference { get => Get<string>("PipeLengthReference"); set => this["PipeLengthReference"] = value; }
            public string CriticalDrain { get => Get<string>("CriticalDrain"); set => this["CriticalDrain"] = value; }
            public string DrainType { get => Get<string>("DrainType"); set => this["DrainType"] = value; }
            public string LiningType { get => Get<string>("LiningType"); set => this["LiningType"] = value; }
            public string Client { get => Get<string>("Client"); set => this["Client"] = value; }
            public string ClientJobRef { get => Get<string>("ClientJobRef"); set => this["ClientJobRef"] = value; }
            public string FlowControl { get => Get<string>("FlowControl"); set => this["FlowControl"] = value; }
            public string StartNodeCoord { get => Get<string>("StartNodeCoord"); set => this["StartNodeCoord"] = value; }
            public string FinishNodeCoord { get => Get<string>("FinishNodeCoord"); set => this["FinishNodeCoord"] = value; }
            public string LandOwnership { get => Get<string>("LandOwnership"); set => this["LandOwnership"] = value; }
            public string InspectionStage { get => Get<string>("InspectionStage"); set => this["InspectionStage"] = value; }
            public string VideoImageFilename { get => Get<string>("VideoImageFilename"); set => this["VideoImageFilename"] = value; }
            public string ClientDefined1 { get => Get<string>("ClientDefined1"); set => this["ClientDefined1"] = value; }
            public string ClientDefined2 { get => Get<string>("ClientDefined2"); set => this["ClientDefined2"] = value; }
            public string ClientDefined3 { get => Get<string>("ClientDefined3"); set => this["ClientDefined3"] = value; }
            public string ClientDefined4 { get => Get<string>("ClientDefined4"); set => this["ClientDefined4"] = value; }
            public string ClientDefined5 { get => Get<string>("ClientDefined5"); set => this["ClientDefined5"] = value; }
            public string ImageStorageFormat { get => Get<string>("ImageStorageFormat"); set => this["ImageStorageFormat"] = value; }
            public string VideoImageFormat { get => Get<string>("VideoImageFormat"); set => this["VideoImageFormat"] = value; }
            public string Node1Ref { get => Get<string>("Node1Ref"); set => this["Node1Ref"] = value; }
            public string Node3Ref { get => Get<string>("Node3Ref"); set => this["Node3Ref"] = value; }
            public string Node3Coord { get => Get<string>("Node3Coord"); set => this["Node3Coord"] = value; }
            public string LateralInspectionStartPoint { get => Get<string>("LateralInspectionStartPoint"); set => this["LateralInspectionStartPoint"] = value; }
            public string LongitudinalStartOfLateral { get => Get<string>("LongitudinalStartOfLateral"); set => this["LongitudinalStartOfLateral"] = value; }
            public string CircumferentialStartOfLateral { get => Get<string>("CircumferentialStartOfLateral"); set => this["CircumferentialStartOfLateral"] = value; }
            public string Node1Coord { get => Get<string>("Node1Coord"); set => this["Node1Coord"] = value; }
            public string Overview { get => Get<string>("Overview"); set => this["Overview"] = value; }
            public string DrbGrade { get => Get<string>("DrbGrade"); set => this["DrbGrade"] = value; }
            public int HeaderOrder { get => Get<int>("HeaderOrder"); set => this["HeaderOrder"] = value; }

            public bool IsDepthNull() => IsNull("Depth");

            public bool IsDepthAtFinishNull() => IsNull("DepthAtFinish");

            public bool IsWidthNull() => IsNull("Width");

            public bool IsPipeUnitLengthNull() => IsNull("PipeUnitLength");
        }

        public partial class ObservationsDataTable : TypedTable<ObservationsRow>
        {
            public ObservationsDataTable() : base("Observations", "ObservationIndex:int,HeaderIndex:int,Frame:int,Code,Posistion:double,Specifics,Comments,ClockFromAt:int,ClockFromTo:int,Percentage:int,mm1:int,mm2:int,ChagesTo,IsContinous:bool,DefectEnd:double,Image:byte[],Joint:bool,CodeExtension=,VideoRef,Sync:int,ComputedGrade:int,Score:int,OPComputedGrade:int,OPScore:int,STRComputedGrade:int,STRScore:int", "ObservationIndex", "HeaderIndex") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new ObservationsRow(builder);

            public ObservationsRow NewObservationsRow() => (ObservationsRow)NewRow();

            public void AddObservationsRow(ObservationsRow row) => Rows.Add(row);

            public ObservationsRow FindByObservationIndexHeaderIndex(int ObservationIndex, int HeaderIndex) => (ObservationsRow)Rows.Find(new object[] { ObservationIndex, HeaderIndex });
        }

        public partial class ObservationsRow : TypedRow
        {
            internal ObservationsRow(DataRowBuilder rb) : base(rb) { }

            public int ObservationIndex { get => Get<int>("ObservationIndex"); set => this["ObservationIndex"] = value; }
            public int HeaderIndex { get => Get<int>("HeaderIndex"); set => this["HeaderIndex"] = value; }
            public int Frame { get => Get<int>("Frame"); set => this["Frame"] = value; }
            public string Code { get => Get<string>("Code"); set => this["Code"] = value; }
            public double Posistion { get => Get<double>("Posistion"); set => this["Posistion"] = value; }
            public string Specifics { get => Get<string>("Specifics"); set => this["Specifics"] = value; }
            public string Comments { get => Get<string>("Comments"); set => this["Comments"] = value; }
            public int ClockFromAt { get => Get<int>("ClockFromAt"); set => this["ClockFromAt"] = value; }
            public int ClockFromTo { get => Get<int>("ClockFromTo"); set => this["ClockFromTo"] = value; }
            public int Percentage { get => Get<int>("Percentage"); set => this["Percentage"] = value; }
            public int mm1 { get => Get<int>("mm1"); set => this["mm1"] = value; }
            public int mm2 { get => Get<int>("mm2"); set => this["mm2"] = value; }
            public string ChagesTo { get => Get<string>("ChagesTo"); set => this["ChagesTo"] = value; }
            public bool IsContinous { get => Get<bool>("IsContinous"); set => this["IsContinous"] = value; }
            public double DefectEnd { get => Get<double>("DefectEnd"); set => this["DefectEnd"] = value; }
            public byte[] Image { get => Get<byte[]>("Image"); set => this["Image"] = value; }
            public bool Joint { get => Get<bool>("Joint"); set => this["Joint"] = value; }
            public string CodeExtension { get => Get<string>("CodeExtension"); set => this["CodeExtension"] = value; }
            public string VideoRef { get => Get<string>("VideoRef"); set => this["VideoRef"] = value; }
            public int Sync { get => Get<int>("Sync"); set => this["Sync"] = value; }
            public int ComputedGrade { get => Get<int>("ComputedGrade"); set => this["ComputedGrade"] = value; }
            public int Score { get => Get<int>("Score"); set => this["Score"] = value; }
            public int OPComputedGrade { get => Get<int>("OPComputedGrade"); set => this["OPComputedGrade"] = value; }
            public int OPScore { get => Get<int>("OPScore"); set => this["OPScore"] = value; }
            public int STRComputedGrade { get => Get<int>("STRComputedGrade"); set => this["STRComputedGrade"] = value; }
            public int STRScore { get => Get<int>("STRScore"); set => this["STRScore"] = value; }

            public bool IsClockFromToNull() => IsNull("ClockFromTo");

            public bool IsPercentageNull() => IsNull("Percentage");

            public bool IsIsContinousNull() => IsNull("IsContinous");

            public bool IsOPScoreNull() => IsNull("OPScore");
        }

        public partial class CodesDataTable : TypedTable<CodesRow>
        {
            public CodesDataTable() : base("Codes", "Code,System:bool,Observation,Grade:int,Comments,Loss:bool,Clock:int,Refs:int,Diameter:bool,LossText,DiameterText,Change:bool,ChangeText,StartNode:bool,EndNode:bool,ReportAs,Junction:bool,AppendChangeToCode:bool", "Code") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new CodesRow(builder);

            public CodesRow NewCodesRow() => (CodesRow)NewRow();

            public void AddCodesRow(CodesRow row) => Rows.Add(row);

            public CodesRow FindByCode(string Code) => (CodesRow)Rows.Find(new object[] { Code });
        }

        public partial class CodesRow : TypedRow
        {
            internal CodesRow(DataRowBuilder rb) : base(rb) { }

            public string Code { get => Get<string>("Code"); set => this["Code"] = value; }
            public bool System { get => Get<bool>("System"); set => this["System"] = value; }
            public string Observation { get => Get<string>("Observation"); set => this["Observation"] = value; }
            public int Grade { get => Get<int>("Grade"); set => this["Grade"] = value; }
            public string Comments { get => Get<string>("Comments"); set => this["Comments"] = value; }
            public bool Loss { get => Get<bool>("Loss"); set => this["Loss"] = value; }
            public int Clock { get => Get<int>("Clock"); set => this["Clock"] = value; }
            public int Refs { get => Get<int>("Refs"); set => this["Refs"] = value; }
            public bool Diameter { get => Get<bool>("Diameter"); set => this["Diameter"] = value; }
            public string LossText { get => Get<string>("LossText"); set => this["LossText"] = value; }
            public string DiameterText { get => Get<string>("DiameterText"); set => this["DiameterText"] = value; }
            public bool Change { get => Get<bool>("Change"); set => this["Change"] = value; }
            public string ChangeText { get => Get<string>("ChangeText"); set => this["ChangeText"] = value; }
            public bool StartNode { get => Get<bool>("StartNode"); set => this["StartNode"] = value; }
            public bool EndNode { get => Get<bool>("EndNode"); set => this["EndNode"] = value; }
            public string ReportAs { get => Get<string>("ReportAs"); set => this["ReportAs"] = value; }
            public bool Junction { get => Get<bool>("Junction"); set => this["Junction"] = value; }
            public bool AppendChangeToCode { get => Get<bool>("AppendChangeToCode"); set => this["AppendChangeToCode"] = value; }
        }

        public partial class ClientDataTable : TypedTable<ClientRow>
        {
            public ClientDataTable() : base("Client", "ID:int,Name,Contact,Location,City,State,Zip,Tel,Mobile,Email,Fax", "ID") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new ClientRow(builder);

            public ClientRow NewClientRow() => (ClientRow)NewRow();

            public void AddClientRow(ClientRow row) => Rows.Add(row);

            public ClientRow FindByID(int ID) => (ClientRow)Rows.Find(new object[] { ID });
        }

        public partial class ClientRow : TypedRow
        {
            internal ClientRow(DataRowBuilder rb) : base(rb) { }

            public int ID { get => Get<int>("ID"); set => this["ID"] = value; }
            public string Name { get => Get<string>("Name"); set => this["Name"] = value; }
            public string Contact { get => Get<string>("Contact"); set => this["Contact"] = value; }
            public string Location { get => Get<string>("Location"); set => this["Location"] = value; }
            public string City { get => Get<string>("City"); set => this["City"] = value; }
            public string State { get => Get<string>("State"); set => this["State"] = value; }
            public string Zip { get => Get<string>("Zip"); set => this["Zip"] = value; }
            public string Tel { get => Get<string>("Tel"); set => this["Tel"] = value; }
            public string Mobile { get => Get<string>("Mobile"); set => this["Mobile"] = value; }
            public string Email { get => Get<string>("Email"); set => this["Email"] = value; }
            public string Fax { get => Get<string>("Fax"); set => this["Fax"] = value; }
        }

        public partial class SiteDataTable : TypedTable<SiteRow>
        {
            public SiteDataTable() : base("Site", "ID:int,Name,Contact,Location,City,State,Zip,Tel,Mobile,Email,Fax", "ID") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new SiteRow(builder);

            public SiteRow NewSiteRow() => (SiteRow)NewRow();

            public void AddSiteRow(SiteRow row) => Rows.Add(row);

            public SiteRow FindByID(int ID) => (SiteRow)Rows.Find(new object[] { ID });
        }

        public partial class SiteRow : TypedRow
        {
            internal SiteRow(DataRowBuilder rb) : base(rb) { }

            public int ID { get => Get<int>("ID"); set => this["ID"] = value; }
            public string Name { get => Get<string>("Name"); set => this["Name"] = value; }
            public string Contact { get => Get<string>("Contact"); set => this["Contact"] = value; }
            public string Location { get => Get<string>("Location"); set => this["Location"] = value; }
            public string City { get => Get<string>("City"); set => this["City"] = value; }
            public string State { get => Get<string>("State"); set => this["State"] = value; }
            public string Zip { get => Get<string>("Zip"); set => this["Zip"] = value; }
            public string Tel { get => Get<string>("Tel"); set => this["Tel"] = value; }
            public string Mobile { get => Get<string>("Mobile"); set => this["Mobile"] = value; }
            public string Email { get => Get<string>("Email"); set => this["Email"] = value; }
            public string Fax { get => Get<string>("Fax"); set => this["Fax"] = value; }
        }

        public partial class ContractorDataTable : TypedTable<ContractorRow>
        {
            public ContractorDataTable() : base("Contractor", "Name,Contact,Location,City,State,Zip,Tel,Mobile,Email,Fax,Web,Anchor,Surveyor,Certificate") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new ContractorRow(builder);

            public ContractorRow NewContractorRow() => (ContractorRow)NewRow();

            public void AddContractorRow(ContractorRow row) => Rows.Add(row);
        }

        public partial class ContractorRow : TypedRow
        {
            internal ContractorRow(DataRowBuilder rb) : base(rb) { }

            public string Name { get => Get<string>("Name"); set => this["Name"] = value; }
            public string Contact { get => Get<string>("Contact"); set => this["Contact"] = value; }
            public string Location { get => Get<string>("Location"); set => this["Location"] = value; }
            public string City { get => Get<string>("City"); set => this["City"] = value; }
            public string State { get => Get<string>("State"); set => this["State"] = value; }
            public string Zip { get => Get<string>("Zip"); set => this["Zip"] = value; }
            public string Tel { get => Get<string>("Tel"); set => this["Tel"] = value; }
            public string Mobile { get => Get<string>("Mobile"); set => this["Mobile"] = value; }
            public string Email { get => Get<string>("Email"); set => this["Email"] = value; }
            public string Fax { get => Get<string>("Fax"); set => this["Fax"] = value; }
            public string Web { get => Get<string>("Web"); set => this["Web"] = value; }
            public string Anchor { get => Get<string>("Anchor"); set => this["Anchor"] = value; }
            public string Surveyor { get => Get<string>("Surveyor"); set => this["Surveyor"] = value; }
            public string Certificate { get => Get<string>("Certificate"); set => this["Certificate"] = value; }
        }

        public partial class StandardObservationsDataTable : TypedTable<StandardObservationsRow>
        {
            public StandardObservationsDataTable() : base("StandardObservations", "ObservationIndex:int,HeaderIndex:int,Code,Material,Joint,Percent,Distance,Continuous,ClockAtFrom,ClockTo,Dimension1,Dimension2,PhotoRef,VideoRef,Remarks,Colour,Description,Grouping,Band,Grade:short,Order:int") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new StandardObservationsRow(builder);

            public StandardObservationsRow NewStandardObservationsRow() => (StandardObservationsRow)NewRow();

            public void AddStandardObservationsRow(StandardObservationsRow row) => Rows.Add(row);
        }

        public partial class StandardObservationsRow : TypedRow
        {
            internal StandardObservationsRow(DataRowBuilder rb) : base(rb) { }

            public int ObservationIndex { get => Get<int>("ObservationIndex"); set => this["ObservationIndex"] = value; }
            public int HeaderIndex { get => Get<int>("HeaderIndex"); set => this["HeaderIndex"] = value; }
            public string Code { get => Get<string>("Code"); set => this["Code"] = value; }
            public string Material { get => Get<string>("Material"); set => this["Material"] = value; }
            public string Joint { get => Get<string>("Joint"); set => this["Joint"] = value; }
            public string Percent { get => Get<string>("Percent"); set => this["Percent"] = value; }
            public string Distance { get => Get<string>("Distance"); set => this["Distance"] = value; }
            public string Continuous { get => Get<string>("Continuous"); set => this["Continuous"] = value; }
            public string ClockAtFrom { get => Get<string>("ClockAtFrom"); set => this["ClockAtFrom"] = value; }
            public string ClockTo { get => Get<string>("ClockTo"); set => this["ClockTo"] = value; }
            public string Dimension1 { get => Get<string>("Dimension1"); set => this["Dimension1"] = value; }
            public string Dimension2 { get => Get<string>("Dimension2"); set => this["Dimension2"] = value; }
            public string PhotoRef { get => Get<string>("PhotoRef"); set => this["PhotoRef"] = value; }
            public string VideoRef { get => Get<string>("VideoRef"); set => this["VideoRef"] = value; }
            public string Remarks { get => Get<string>("Remarks"); set => this["Remarks"] = value; }
            public string Colour { get => Get<string>("Colour"); set => this["Colour"] = value; }
            public string Description { get => Get<string>("Description"); set => this["Description"] = value; }
            public string Grouping { get => Get<string>("Grouping"); set => this["Grouping"] = value; }
            public string Band { get => Get<string>("Band"); set => this["Band"] = value; }
            public short Grade { get => Get<short>("Grade"); set => this["Grade"] = value; }
            public int Order { get => Get<int>("Order"); set => this["Order"] = value; }

            public bool IsBandNull() => IsNull("Band");
        }

        public partial class GradeTotalsDataTable : TypedTable<GradeTotalsRow>
        {
            public GradeTotalsDataTable() : base("GradeTotals", "Grade1:int,Grade2:int,Grade3:int,Grade4:int,Grade5:int") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new GradeTotalsRow(builder);

            public GradeTotalsRow NewGradeTotalsRow() => (GradeTotalsRow)NewRow();

            public void AddGradeTotalsRow(GradeTotalsRow row) => Rows.Add(row);
        }

        public partial class GradeTotalsRow : TypedRow
        {
            internal GradeTotalsRow(DataRowBuilder rb) : base(rb) { }

            public int Grade1 { get => Get<int>("Grade1"); set => this["Grade1"] = value; }
            public int Grade2 { get => Get<int>("Grade2"); set => this["Grade2"] = value; }
            public int Grade3 { get => Get<int>("Grade3"); set => this["Grade3"] = value; }
            public int Grade4 { get => Get<int>("Grade4"); set => this["Grade4"] = value; }
            public int Grade5 { get => Get<int>("Grade5"); set => this["Grade5"] = value; }
        }

        public partial class ObservationsFormattedDataTable : TypedTable<ObservationsFormattedRow>
        {
            public ObservationsFormattedDataTable() : base("ObservationsFormatted", "HeaderIndex:int,Position:double,FormattedPosition,Code,ObservationDescription,ObservationComment,VideoRef,ImageRef,ImageDescription,ObservationImagePath,OrderedByText,Sort,ImagesAtBack:bool") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new ObservationsFormattedRow(builder);

            public ObservationsFormattedRow NewObservationsFormattedRow() => (ObservationsFormattedRow)NewRow();

            public void AddObservationsFormattedRow(ObservationsFormattedRow row) => Rows.Add(row);
        }

        public partial class ObservationsFormattedRow : TypedRow
        {
            internal ObservationsFormattedRow(DataRowBuilder rb) : base(rb) { }

            public int HeaderIndex { get => Get<int>("HeaderIndex"); set => this["HeaderIndex"] = value; }
            public double Position { get => Get<double>("Position"); set => this["Position"] = value; }
            public string FormattedPosition { get => Get<string>("FormattedPosition"); set => this["FormattedPosition"] = value; }
            public string Code { get => Get<string>("Code"); set => this["Code"] = value; }
            public string ObservationDescription { get => Get<string>("ObservationDescription"); set => this["ObservationDescription"] = value; }
            public string ObservationComment { get => Get<string>("ObservationComment"); set => this["ObservationComment"] = value; }
            public string VideoRef { get => Get<string>("VideoRef"); set => this["VideoRef"] = value; }
            public string ImageRef { get => Get<string>("ImageRef"); set => this["ImageRef"] = value; }
            public string ImageDescription { get => Get<string>("ImageDescription"); set => this["ImageDescription"] = value; }
            public string ObservationImagePath { get => Get<string>("ObservationImagePath"); set => this["ObservationImagePath"] = value; }
            public string OrderedByText { get => Get<string>("OrderedByText"); set => this["OrderedByText"] = value; }
            public string Sort { get => Get<string>("Sort"); set => this["Sort"] = value; }
            public bool ImagesAtBack { get => Get<bool>("ImagesAtBack"); set => this["ImagesAtBack"] = value; }
        }

        public partial class ObservationImagesExDataTable : TypedTable<ObservationImagesExRow>
        {
            public ObservationImagesExDataTable() : base("ObservationImagesEx", "ObservationDescription,ObservationImagePath,ImageRef,HeadIndex:int,ObsIndex:int,Column:int") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new ObservationImagesExRow(builder);

            public ObservationImagesExRow NewObservationImagesExRow() => (ObservationImagesExRow)NewRow();

            public void AddObservationImagesExRow(ObservationImagesExRow row) => Rows.Add(row);
        }

        public partial class ObservationImagesExRow : TypedRow
        {
            internal ObservationImagesExRow(DataRowBuilder rb) : base(rb) { }

            public string ObservationDescription { get => Get<string>("ObservationDescription"); set => this["ObservationDescription"] = value; }
            public string ObservationImagePath { get => Get<string>("ObservationImagePath"); set => this["ObservationImagePath"] = value; }
            public string ImageRef { get => Get<string>("ImageRef"); set => this["ImageRef"] = value; }
            public int HeadIndex { get => Get<int>("HeadIndex"); set => this["HeadIndex"] = value; }
            public int ObsIndex { get => Get<int>("ObsIndex"); set => this["ObsIndex"] = value; }
            public int Column { get => Get<int>("Column"); set => this["Column"] = value; }
        }

        public partial class ProjectImagesDataTable : TypedTable<ProjectImagesRow>
        {
            public ProjectImagesDataTable() : base("ProjectImages", "ContractorLogo:byte[],SitePlanBytes:byte[],ShowPlan:bool") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new ProjectImagesRow(builder);

            public ProjectImagesRow NewProjectImagesRow() => (ProjectImagesRow)NewRow();

            public void AddProjectImagesRow(ProjectImagesRow row) => Rows.Add(row);
        }

        public partial class ProjectImagesRow : TypedRow
        {
            internal ProjectImagesRow(DataRowBuilder rb) : base(rb) { }

            public byte[] ContractorLogo { get => Get<byte[]>("ContractorLogo"); set => this["ContractorLogo"] = value; }
            public byte[] SitePlanBytes { get => Get<byte[]>("SitePlanBytes"); set => this["SitePlanBytes"] = value; }
            public bool ShowPlan { get => Get<bool>("ShowPlan"); set => this["ShowPlan"] = value; }
        }

        public partial class PipeLineDiagramsDataTable : TypedTable<PipeLineDiagramsRow>
        {
            public PipeLineDiagramsDataTable() : base("PipeLineDiagrams", "HeaderIndex:int,ImageOrder:short,Key") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new PipeLineDiagramsRow(builder);

            public PipeLineDiagramsRow NewPipeLineDiagramsRow() => (PipeLineDiagramsRow)NewRow();

            public void AddPipeLineDiagramsRow(PipeLineDiagramsRow row) => Rows.Add(row);
        }

        public partial class PipeLineDiagramsRow : TypedRow
        {
            internal PipeLineDiagramsRow(DataRowBuilder rb) : base(rb) { }

            public int HeaderIndex { get => Get<int>("HeaderIndex"); set => this["HeaderIndex"] = value; }
            public short ImageOrder { get => Get<short>("ImageOrder"); set => this["ImageOrder"] = value; }
            public string Key { get => Get<string>("Key"); set => this["Key"] = value; }
        }

        public partial class PerMeterPerLineDataTable : TypedTable<PerMeterPerLineRow>
        {
            public PerMeterPerLineDataTable() : base("PerMeterPerLine", "Number:short,HeaderIndex:int,StartRef,EndRef,Road,Length,Depth,Use,Place,Diameter,Material,FromTo,G12,G34,G5,G1Colour,G3Colour,G5Colour,DRBGrade,Comment") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new PerMeterPerLineRow(builder);

            public PerMeterPerLineRow NewPerMeterPerLineRow() => (PerMeterPerLineRow)NewRow();

            public void AddPerMeterPerLineRow(PerMeterPerLineRow row) => Rows.Add(row);
        }

        public partial class PerMeterPerLineRow : TypedRow
        {
            internal PerMeterPerLineRow(DataRowBuilder rb) : base(rb) { }

            public short Number { get => Get<short>("Number"); set => this["Number"] = value; }
            public int HeaderIndex { get => Get<int>("HeaderIndex"); set => this["HeaderIndex"] = value; }
            public string StartRef { get => Get<string>("StartRef"); set => this["StartRef"] = value; }
            public string EndRef { get => Get<string>("EndRef"); set => this["EndRef"] = value; }
            public string Road { get => Get<string>("Road"); set => this["Road"] = value; }
            public string Length { get => Get<string>("Length"); set => this["Length"] = value; }
            public string Depth { get => Get<string>("Depth"); set => this["Depth"] = value; }
            public string Use { get => Get<string>("Use"); set => this["Use"] = value; }
            public string Place { get => Get<string>("Place"); set => this["Place"] = value; }
            public string Diameter { get => Get<string>("Diameter"); set => this["Diameter"] = value; }
            public string Material { get => Get<string>("Material"); set => this["Material"] = value; }
            public string FromTo { get => Get<string>("FromTo"); set => this["FromTo"] = value; }
            public string G12 { get => Get<string>("G12"); set => this["G12"] = value; }
            public string G34 { get => Get<string>("G34"); set => this["G34"] = value; }
            public string G5 { get => Get<string>("G5"); set => this["G5"] = value; }
            public string G1Colour { get => Get<string>("G1Colour"); set => this["G1Colour"] = value; }
            public string G3Colour { get => Get<string>("G3Colour"); set => this["G3Colour"] = value; }
            public string G5Colour { get => Get<string>("G5Colour"); set => this["G5Colour"] = value; }
            public string DRBGrade { get => Get<string>("DRBGrade"); set => this["DRBGrade"] = value; }
            public string Comment { get => Get<string>("Comment"); set => this["Comment"] = value; }
        }
    }
}
