-- Metric Demo Project: two sections surveyed from manholes.
UPDATE Project SET Date = '2020-06-01 09:00:00', Comments = 'Demonstration project', Metric = 1;
UPDATE Client SET Name = 'Demo Client', Contact = 'A. Client', Location = '1 High Street', City = 'Westbury', Zip = 'WB1 1AA';
UPDATE Site SET Name = 'Demo Site', Location = 'Station Road', City = 'Westbury', Zip = 'WB2 2BB';
INSERT INTO Headers (HeaderIndex, HeaderOrder, StartRef, EndRef, Road, Place, Length, Diameter, Shape, Material, Use, Flow, Weather, Cleansed,
  Purpose, Standard, Date, StartTime, Video, StartNodeType, EndNodeType) VALUES
  (1, 1, 'MH01', 'MH02', 'Station Road', 'Westbury', 24.5, 150, '[C]:Circular', '[VC]:Vitrified Clay (i.e. all clayware)', '[F]:Foul',
   '[D]:Downstream', '[D]:Dry', '[Y]:Yes', '[F]:Routine inspection of condition', '[MSCC5]:MSCC5', '2020-06-01 00:00:00', '2020-06-01 09:30:00', '', 'MH', 'MHF'),
  (2, 2, 'MH02', 'MH03', 'Station Road', 'Westbury', 18.2, 225, '[C]:Circular', '[CO]:Concrete', '[S]:Surface water',
   '[D]:Downstream', '[D]:Dry', '[N]:No', '[F]:Routine inspection of condition', '[MSCC5]:MSCC5', '2020-06-01 00:00:00', '2020-06-01 10:15:00', '', 'MH', 'MHF');
INSERT INTO Observations (ObservationIndex, HeaderIndex, Code, Posistion, Specifics, Comments, ClockFromAt, ClockFromTo, Percentage, mm1, mm2,
  ChagesTo, IsContinous, DefectEnd, Joint, VideoRef) VALUES
  (0, 1, 'MH', 0, 'Beginning of Survey', 'MH01', 0, 0, 0, 0, 0, NULL, 0, 0, 0, '0:00:00'),
  (1, 1, 'WL', 0, 'Start Water Level', '', 0, 0, 5, 0, 0, NULL, 0, 0, 0, '0:00:00'),
  (2, 1, 'CC', 6.3, '', '', 3, 9, 0, 0, 0, NULL, 0, 0, 1, '0:01:10'),
  (3, 1, 'JN', 11.0, '', '', 2, 0, 0, 100, 0, NULL, 0, 0, 0, '0:02:05'),
  (4, 1, 'FL', 17.4, '', 'Fracture at crown', 12, 0, 0, 0, 0, NULL, 0, 0, 0, '0:03:20'),
  (9999, 1, 'MHF', 24.5, 'Pending', 'MH02', 0, 0, 0, 0, 0, NULL, 0, 0, 0, '0:04:30'),
  (0, 2, 'MH', 0, 'Beginning of Survey', 'MH02', 0, 0, 0, 0, 0, NULL, 0, 0, 0, '0:00:00'),
  (1, 2, 'WL', 0, 'Start Water Level', '', 0, 0, 10, 0, 0, NULL, 0, 0, 0, '0:00:00'),
  (2, 2, 'RF', 8.0, '', '', 11, 1, 5, 0, 0, NULL, 0, 0, 1, '0:01:30'),
  (9999, 2, 'MHF', 18.2, 'Pending', 'MH03', 0, 0, 0, 0, 0, NULL, 0, 0, 0, '0:03:00');
