-- observations.sdf: the coding standard (codes, groups, profiles) and the lookup lists the header fields use.
CREATE TABLE Codes (Code NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, System BIT NOT NULL DEFAULT 0, Observation NVARCHAR(255) NOT NULL DEFAULT '',
  Grade INT NOT NULL DEFAULT 0, Comments NVARCHAR(1000) NOT NULL DEFAULT '', Loss BIT NOT NULL DEFAULT 0, Clock INT NOT NULL DEFAULT 0,
  Refs INT NOT NULL DEFAULT 0, Diameter BIT NOT NULL DEFAULT 0, LossText NVARCHAR(100) NOT NULL DEFAULT '', DiameterText NVARCHAR(100) NOT NULL DEFAULT '',
  Change BIT NOT NULL DEFAULT 0, ChangeText NVARCHAR(100) NOT NULL DEFAULT '', StartNode BIT NOT NULL DEFAULT 0, EndNode BIT NOT NULL DEFAULT 0,
  ReportAs NVARCHAR(255) NOT NULL DEFAULT '', Junction BIT NOT NULL DEFAULT 0, AppendChangeToCode BIT NOT NULL DEFAULT 0);
CREATE TABLE Groups (Name NVARCHAR(100) NOT NULL PRIMARY KEY COLLATE NOCASE, System BIT NOT NULL DEFAULT 0, Description NVARCHAR(255) NOT NULL DEFAULT '');
CREATE TABLE Profiles (Name NVARCHAR(100) NOT NULL PRIMARY KEY COLLATE NOCASE, System BIT NOT NULL DEFAULT 0, Active BIT NOT NULL DEFAULT 0,
  Description NVARCHAR(255) NOT NULL DEFAULT '');
CREATE TABLE GroupMembership (GroupName NVARCHAR(100) NOT NULL COLLATE NOCASE, CodeName NVARCHAR(20) NOT NULL COLLATE NOCASE, PRIMARY KEY (GroupName, CodeName));
CREATE TABLE ProfileMembership (ProfileName NVARCHAR(100) NOT NULL COLLATE NOCASE, GroupName NVARCHAR(100) NOT NULL COLLATE NOCASE, PRIMARY KEY (ProfileName, GroupName));

-- Code, System, Observation, Grade, Comments, Loss, Clock, Refs, Diameter, LossText, DiameterText, Change, ChangeText, StartNode, EndNode, ReportAs, Junction, AppendChangeToCode
INSERT INTO Codes VALUES ('MH', 1, 'Start manhole', 0, 'Survey starts at a manhole', 0, 0, 0, 0, '', '', 0, '', 1, 0, 'Start manhole', 0, 0);
INSERT INTO Codes VALUES ('RE', 1, 'Start rodding eye', 0, 'Survey starts at a rodding eye', 0, 0, 0, 0, '', '', 0, '', 1, 0, 'Start rodding eye', 0, 0);
INSERT INTO Codes VALUES ('MHF', 1, 'Finish manhole', 0, 'Survey finishes at a manhole', 0, 0, 0, 0, '', '', 0, '', 0, 1, 'Finish manhole', 0, 0);
INSERT INTO Codes VALUES ('SA', 1, 'Survey abandoned', 0, 'Survey ends before the finish node', 0, 0, 0, 0, '', '', 0, '', 0, 1, 'Survey abandoned', 0, 0);
INSERT INTO Codes VALUES ('WL', 1, 'Water level', 0, 'Water level as a percentage of the height', 1, 0, 0, 0, 'of vertical dimension', '', 0, '', 0, 0, 'Water level', 0, 0);
INSERT INTO Codes VALUES ('REM', 1, 'General remark', 0, 'Free text remark', 0, 0, 0, 0, '', '', 0, '', 0, 0, 'Remark', 0, 0);
INSERT INTO Codes VALUES ('MC', 1, 'Material change', 0, 'Pipe material changes', 0, 0, 0, 0, '', '', 1, 'Material', 0, 0, 'Material change', 0, 0);
INSERT INTO Codes VALUES ('LC', 1, 'Lining change', 0, 'Lining changes', 0, 0, 0, 0, '', '', 1, 'Lining', 0, 0, 'Lining change', 0, 0);
INSERT INTO Codes VALUES ('SC', 1, 'Size change', 0, 'Pipe size changes', 0, 0, 0, 1, '', 'diameter', 0, '', 0, 0, 'Size change', 0, 0);
INSERT INTO Codes VALUES ('JN', 1, 'Junction', 0, 'Junction with another pipe', 0, 1, 0, 1, '', 'diameter', 0, '', 0, 0, 'Junction at', 1, 0);
INSERT INTO Codes VALUES ('CN', 1, 'Connection', 0, 'Connecting pipe', 0, 1, 0, 1, '', 'diameter', 0, '', 0, 0, 'Connection at', 1, 0);
INSERT INTO Codes VALUES ('CC', 1, 'Crack circumferential', 1, 'Crack around the pipe', 0, 2, 0, 0, '', '', 0, '', 0, 0, 'Crack circumferential', 0, 0);
INSERT INTO Codes VALUES ('CL', 1, 'Crack longitudinal', 2, 'Crack along the pipe', 0, 1, 0, 0, '', '', 0, '', 0, 0, 'Crack longitudinal', 0, 0);
INSERT INTO Codes VALUES ('FC', 1, 'Fracture circumferential', 3, 'Fracture around the pipe', 0, 2, 0, 0, '', '', 0, '', 0, 0, 'Fracture circumferential', 0, 0);
INSERT INTO Codes VALUES ('FL', 1, 'Fracture longitudinal', 3, 'Fracture along the pipe', 0, 1, 0, 0, '', '', 0, '', 0, 0, 'Fracture longitudinal', 0, 0);
INSERT INTO Codes VALUES ('D', 1, 'Deformed', 4, 'Pipe deformed', 1, 3, 0, 0, 'loss of diameter', '', 0, '', 0, 0, 'Deformed', 0, 0);
INSERT INTO Codes VALUES ('B', 1, 'Broken', 4, 'Pieces of the pipe wall have moved', 0, 3, 0, 0, '', '', 0, '', 0, 0, 'Broken', 0, 0);
INSERT INTO Codes VALUES ('X', 1, 'Collapsed', 5, 'Pipe collapsed', 1, 0, 0, 0, 'cross-sectional area loss', '', 0, '', 0, 0, 'Collapsed', 0, 0);
INSERT INTO Codes VALUES ('JDM', 1, 'Joint displaced medium', 2, 'Joint displaced by one to one and a half wall thickness', 0, 0, 0, 0, '', '', 0, '', 0, 0, 'Joint displaced medium', 0, 0);
INSERT INTO Codes VALUES ('OJM', 1, 'Open joint medium', 2, 'Joint open by one to one and a half wall thickness', 0, 0, 0, 0, '', '', 0, '', 0, 0, 'Open joint medium', 0, 0);
INSERT INTO Codes VALUES ('RF', 1, 'Roots fine', 2, 'Fine roots', 1, 3, 0, 0, 'cross-sectional area loss', '', 0, '', 0, 0, 'Roots fine', 0, 0);
INSERT INTO Codes VALUES ('DES', 1, 'Deposits settled', 3, 'Settled deposits', 1, 3, 0, 0, 'cross-sectional area loss', '', 0, '', 0, 0, 'Deposits settled', 0, 0);

INSERT INTO Groups VALUES ('Construction', 1, 'Nodes, junctions and changes');
INSERT INTO Groups VALUES ('Structural', 1, 'Structural defects');
INSERT INTO Groups VALUES ('Service', 1, 'Service and operational defects');
INSERT INTO GroupMembership VALUES ('Construction', 'MH'), ('Construction', 'RE'), ('Construction', 'MHF'), ('Construction', 'SA'),
  ('Construction', 'WL'), ('Construction', 'REM'), ('Construction', 'MC'), ('Construction', 'LC'), ('Construction', 'SC'),
  ('Construction', 'JN'), ('Construction', 'CN'), ('Structural', 'CC'), ('Structural', 'CL'), ('Structural', 'FC'), ('Structural', 'FL'),
  ('Structural', 'D'), ('Structural', 'B'), ('Structural', 'X'), ('Structural', 'JDM'), ('Structural', 'OJM'), ('Service', 'RF'), ('Service', 'DES');
INSERT INTO Profiles VALUES ('Standard', 1, 1, 'All groups');
INSERT INTO ProfileMembership VALUES ('Standard', 'Construction'), ('Standard', 'Structural'), ('Standard', 'Service');

-- Lookup lists: the value stored in a header is "[REFERENCE]:DEFINITION".
CREATE TABLE Location (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
CREATE TABLE Weather (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
CREATE TABLE Lining (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
CREATE TABLE Material (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
CREATE TABLE Shape (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
CREATE TABLE Purpose (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
CREATE TABLE Use (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
CREATE TABLE PreCleaned (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
CREATE TABLE TypeOfDrain (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
CREATE TABLE FlowControl (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
CREATE TABLE Direction (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
CREATE TABLE LandOwnership (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
CREATE TABLE Standard (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
CREATE TABLE InspectionMethod (REFERENCE NVARCHAR(20) NOT NULL PRIMARY KEY COLLATE NOCASE, DEFINITION NVARCHAR(255));
INSERT INTO Location VALUES ('RD', 'Road'), ('FWY', 'Footway'), ('GDN', 'Gardens (within private property)'), ('FLD', 'Fields');
INSERT INTO Weather VALUES ('D', 'Dry'), ('R', 'Raining'), ('S', 'Snow');
INSERT INTO Lining VALUES ('N', 'No lining'), ('CIP', 'Cured in place'), ('SEG', 'Segmental');
INSERT INTO Material VALUES ('VC', 'Vitrified Clay (i.e. all clayware)'), ('CO', 'Concrete'), ('PVC', 'Polyvinyl chloride'),
  ('PE', 'Polyethylene'), ('BR', 'Brick'), ('CI', 'Cast iron');
INSERT INTO Shape VALUES ('C', 'Circular'), ('E', 'Egg'), ('R', 'Rectangular'), ('U', 'U-shaped');
INSERT INTO Purpose VALUES ('A', 'Final acceptance of new construction'), ('D', 'Suspected structural defect'), ('F', 'Routine inspection of condition');
INSERT INTO Use VALUES ('F', 'Foul'), ('S', 'Surface water'), ('C', 'Combined');
INSERT INTO PreCleaned VALUES ('Y', 'Yes'), ('N', 'No');
INSERT INTO TypeOfDrain VALUES ('A', 'Gravity drain or sewer'), ('B', 'Rising main');
INSERT INTO FlowControl VALUES ('N', 'No flow control'), ('BP', 'Blocked upstream and pumped'), ('T', 'Timed for low flow');
INSERT INTO Direction VALUES ('D', 'Downstream'), ('U', 'Upstream');
INSERT INTO LandOwnership VALUES ('PR', 'Private'), ('PU', 'Public');
INSERT INTO Standard VALUES ('MSCC5', 'MSCC5'), ('MSCC4', 'MSCC4');
INSERT INTO InspectionMethod VALUES ('B', 'CCTV'), ('A', 'Man entry');
