-- Albemarle Terrace: one private drain surveyed from a rodding eye.
UPDATE Project SET Date = '2020-07-15 14:00:00', Comments = 'Sample project', Metric = 1;
UPDATE Client SET Name = 'Householder', Location = '12 Albemarle Terrace', City = 'Westbury', Zip = 'WB3 3CC';
UPDATE Site SET Name = '12 Albemarle Terrace', Location = 'Albemarle Terrace', City = 'Westbury', Zip = 'WB3 3CC';
INSERT INTO Headers (HeaderIndex, HeaderOrder, StartRef, EndRef, Road, Place, Location, Length, Diameter, Shape, Material, Use, Flow, Weather,
  Cleansed, Purpose, Standard, Date, StartTime, Video, StartNodeType, EndNodeType) VALUES
  (1, 1, 'RE1', 'MH1', 'Albemarle Terrace', 'Westbury', '[GDN]:Gardens (within private property)', 9.6, 100, '[C]:Circular',
   '[VC]:Vitrified Clay (i.e. all clayware)', '[F]:Foul', '[D]:Downstream', '[D]:Dry', '[N]:No', '[D]:Suspected structural defect',
   '[MSCC5]:MSCC5', '2020-07-15 00:00:00', '2020-07-15 14:20:00', '', 'RE', 'MHF');
INSERT INTO Observations (ObservationIndex, HeaderIndex, Code, Posistion, Specifics, Comments, ClockFromAt, ClockFromTo, Percentage, mm1, mm2,
  ChagesTo, IsContinous, DefectEnd, Joint, VideoRef) VALUES
  (0, 1, 'RE', 0, 'Beginning of Survey', 'RE1', 0, 0, 0, 0, 0, NULL, 0, 0, 0, '0:00:00'),
  (1, 1, 'WL', 0, 'Start Water Level', '', 0, 0, 0, 0, 0, NULL, 0, 0, 0, '0:00:00'),
  (2, 1, 'OJM', 2.1, '', '', 0, 0, 0, 0, 0, NULL, 0, 0, 1, '0:00:40'),
  (3, 1, 'D', 5.8, '', 'Pipe deformed', 12, 3, 10, 0, 0, NULL, 0, 0, 0, '0:01:35'),
  (9999, 1, 'MHF', 9.6, 'Pending', 'MH1', 0, 0, 0, 0, 0, NULL, 0, 0, 0, '0:02:30');
