-- local.sdf: contractors, the project list, general settings and distance-reader profiles.
CREATE TABLE Contractors (Id NVARCHAR(40) NOT NULL PRIMARY KEY COLLATE NOCASE, ContractorName NVARCHAR(100), Contact NVARCHAR(100),
  Location NVARCHAR(255), Town NVARCHAR(100), State NVARCHAR(100), Zip NVARCHAR(20), Tel NVARCHAR(40), Mobile NVARCHAR(40),
  Email NVARCHAR(100), Fax NVARCHAR(40), Logo IMAGE, Web NVARCHAR(255), Surveyor NVARCHAR(75), Certificate NVARCHAR(40), CertificateImage IMAGE);
CREATE TABLE Projects (ProjectName NVARCHAR(255) NOT NULL COLLATE NOCASE, ProjectLocation NVARCHAR(1000));
CREATE TABLE General (ActiveContractor NVARCHAR(40), License NVARCHAR(100), EvaluationDays INT);
CREATE TABLE DistanceReaderProfile (ID INTEGER PRIMARY KEY AUTOINCREMENT, ProfileName NVARCHAR(75) NOT NULL, ProfileDriver NVARCHAR(20) NOT NULL,
  Circumference NUMERIC(10,5), Cpr INT NOT NULL);
INSERT INTO General (ActiveContractor) VALUES ('');
-- The demo projects ship in the data folder; an empty location means <data folder>\<name>.
INSERT INTO Projects VALUES ('Metric Demo Project', '');
INSERT INTO Projects VALUES ('Albemarle Terrace', '');
