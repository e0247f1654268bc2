-- blankProj.sdf: the empty project every new project.sdf is copied from.
CREATE TABLE Project (ID INT NOT NULL PRIMARY KEY, Contractor NVARCHAR(40), Date DATETIME, Comments NTEXT, Metric BIT NOT NULL DEFAULT 1);
CREATE TABLE Client (ID INT NOT NULL PRIMARY KEY, Name NVARCHAR(100), Contact NVARCHAR(100), Location NVARCHAR(255), City NVARCHAR(100),
  State NVARCHAR(100), Zip NVARCHAR(20), Tel NVARCHAR(40), Mobile NVARCHAR(40), Email NVARCHAR(100), Fax NVARCHAR(40));
CREATE TABLE Site (ID INT NOT NULL PRIMARY KEY, Name NVARCHAR(100), Contact NVARCHAR(100), Location NVARCHAR(255), City NVARCHAR(100),
  State NVARCHAR(100), Zip NVARCHAR(20), Tel NVARCHAR(40), Mobile NVARCHAR(40), Email NVARCHAR(100), Fax NVARCHAR(40));
CREATE TABLE Headers (HeaderIndex INT NOT NULL PRIMARY KEY, Place NVARCHAR(255), Location NVARCHAR(255), Road NVARCHAR(255), StartRef NVARCHAR(50),
  EndRef NVARCHAR(50), StartNodeType NVARCHAR(100), EndNodeType NVARCHAR(100), Flow NVARCHAR(100), Weather NVARCHAR(100), LocationDetails NVARCHAR(255),
  Length FLOAT, Shape NVARCHAR(100), Diameter FLOAT, Pipe NVARCHAR(100), Width FLOAT, YearLaid NVARCHAR(20), Lining NVARCHAR(100),
  Material NVARCHAR(100), Use NVARCHAR(100), Operator NVARCHAR(100), Date DATETIME, StartTime DATETIME, EndTime DATETIME, Cleansed NVARCHAR(100),
  Present NVARCHAR(100), Purpose NVARCHAR(100), Vehicle NVARCHAR(100), Camera NVARCHAR(100), TapeNumber NVARCHAR(50), Comment NTEXT,
  Video NVARCHAR(255), VideoStart INT, VideoEnd INT, JobNumber NVARCHAR(50), PlanStartX FLOAT, PlanStartY FLOAT, PlanEndX FLOAT, PlanEndY FLOAT,
  OnPlan BIT, Colour INT, ColourText INT, Depth INT, Northing NVARCHAR(50), Easting NVARCHAR(50), InspectionMethod NVARCHAR(100),
  PipeUnitLength FLOAT, Temperature NVARCHAR(50), Standard NVARCHAR(100), VideoImageStorage NVARCHAR(100), VideoImageLocationSystem NVARCHAR(100),
  VideoImageVolume NVARCHAR(100), PhotographicStorage NVARCHAR(100), PhotographicVolume NVARCHAR(100), DrainageArea NVARCHAR(100),
  Division NVARCHAR(100), DepthAtFinish INT, PipeLengthReference NVARCHAR(50), CriticalDrain NVARCHAR(50), DrainType NVARCHAR(100),
  LiningType NVARCHAR(100), Client NVARCHAR(100), ClientJobRef NVARCHAR(100), FlowControl NVARCHAR(100), StartNodeCoord NVARCHAR(100),
  FinishNodeCoord NVARCHAR(100), LandOwnership NVARCHAR(100), InspectionStage NVARCHAR(100), VideoImageFilename NVARCHAR(255),
  ClientDefined1 NVARCHAR(255), ClientDefined2 NVARCHAR(255), ClientDefined3 NVARCHAR(255), ClientDefined4 NVARCHAR(255), ClientDefined5 NVARCHAR(255),
  ImageStorageFormat NVARCHAR(50), VideoImageFormat NVARCHAR(50), Node1Ref NVARCHAR(50), Node3Ref NVARCHAR(50), Node3Coord NVARCHAR(100),
  LateralInspectionStartPoint NVARCHAR(50), LongitudinalStartOfLateral NVARCHAR(50), CircumferentialStartOfLateral NVARCHAR(50),
  Node1Coord NVARCHAR(100), Overview NVARCHAR(1000), DrbGrade NCHAR(1), HeaderOrder INT NOT NULL DEFAULT 0);
CREATE TABLE Observations (ObservationIndex INT NOT NULL, HeaderIndex INT NOT NULL, Frame INT, Code NVARCHAR(20), Posistion FLOAT,
  Specifics NVARCHAR(255), Comments NTEXT, ClockFromAt INT, ClockFromTo INT, Percentage INT, mm1 INT, mm2 INT, ChagesTo NVARCHAR(255),
  IsContinous BIT, DefectEnd FLOAT, Image IMAGE, Joint BIT DEFAULT 0, CodeExtension NVARCHAR(10), VideoRef NVARCHAR(20), Sync INT,
  ComputedGrade INT, Score INT, OPComputedGrade INT, OPScore INT, STRComputedGrade INT, STRScore INT, PRIMARY KEY (ObservationIndex, HeaderIndex));
CREATE TABLE Videos (VideoId NVARCHAR(255) NOT NULL PRIMARY KEY COLLATE NOCASE, Refs INT NOT NULL DEFAULT 0, Video NVARCHAR(1000));
INSERT INTO Project (ID, Contractor, Date, Comments, Metric) VALUES (1, '', '2020-01-01 00:00:00', '', 1);
INSERT INTO Client (ID, Name) VALUES (1, '');
INSERT INTO Site (ID, Name) VALUES (1, '');
