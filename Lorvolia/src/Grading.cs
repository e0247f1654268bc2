/*
 * Turns inspection observations into structural and operational scores and grades, then rolls them
 * up per line into a letter grade. Each per-observation method switches on the observation code,
 * sets a score through its ref parameter and returns a grade, usually 1 to 5. Codes with no case
 * fall back to the code table's Grade. Pipe diameter comes from GetDiameterAtObservation, where
 * the nearest earlier SC observation overrides the header value. The line-level methods read the
 * STRScore and OPScore columns stored on the observations, so they reflect only scores already
 * saved there, while GetPeakGrade and GetDRBGrade use each code's raw Grade instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LorvoliaUtils;
using UnicodeDict = System.Collections.Generic.SortedDictionary<string, string>;

namespace Lorvolia
{
	/// <summary>
	/// All members are static and share no state; each call works only on the rows and DataSet
	/// passed to it.
	/// </summary>
	class Grading
	{
		/// <summary>
		/// Structural grading for brick lines
		/// </summary>
		/// <param name="observationRecord"></param>
		/// <param name="codeRecord"></param>
		/// <param name="headerRecord"></param>
		/// <param name="inspectionData"></param>
		/// <returns></returns>
		public static int GetBrickStructuralGrade(ProjectDS.ObservationsRow observationRecord, ProjectDS.CodesRow codeRecord, ProjectDS.HeadersRow headerRecord, DataSet inspectionData, ref int score)
		{
			// Starting from the code table's grade means codes without a case keep it, and so do
			// cases whose thresholds match nothing; score is reset so those report 0.
			int structuralGrade = codeRecord.Grade;
			score = 0;
			switch (observationRecord.Code)
			{
				case "DB":
					//Deformation of barrel crossectional shape over lowest 180 degrees
					//Minor = Fail - one or two positions only
					//Intermediate = Patch Repair
					//Major = Replacement
					if (!observationRecord.IsClockFromToNull())
					{
						// hour is the number of clock positions the defect spans. A ClockFromTo of
						// 0 counts as one position. When the start is past the end, the span wraps
						// through 12: 10 to 2 gives 12 - 10 + 2 = 4. Otherwise it is the plain
						// difference: 3 to 9 gives 6. Equal positions give 0, which becomes 12, a
						// full circle.
						int hour;
						if (!observationRecord.IsClockFromToNull())
						{
							if (observationRecord.ClockFromTo == 0)
							{
								hour = 1;
							}
							else
							{
								if (observationRecord.ClockFromAt > observationRecord.ClockFromTo)
								{
									hour = 12 - observationRecord.ClockFromAt;
									hour = hour + observationRecord.ClockFromTo;
								}
								else
								{
									hour = Math.Abs(observationRecord.ClockFromAt - observationRecord.ClockFromTo);
								}
							}
							if (hour == 0)
							{
								hour = 12;
							}
						}
						else
						{
							hour = 1;
						}
						// For DB, one position scores 40 (grade 3), 2 to 5 positions score 80
						// (grade 4) and 6 or more score 165 (grade 5); the 10-to-2 span of 4
						// positions lands on grade 4.
						if (hour == 1)
						{
							score = 40;
							structuralGrade = 3;
						}
						else if (hour > 1 && hour < 6)
						{
							score = 80;
							structuralGrade = 4;
						}
						else if (hour > 5)
						{
							score = 165;
							structuralGrade = 5;
						}
					}
					else
					{
						// Without a clock reference the deformation is graded as a single
						// position: score 40, grade 3.
						score = 40;
						structuralGrade = 3;
					}
					break;

				case "MB":
					//Minor = Patch Repair
					//Intermediate = Designated Replacement
					//Major = Immediate Replacement
					//Barrel pionting missing between 180 and 360 over 11 o'clock positions until end of the line
					if (!observationRecord.IsClockFromToNull())
					{
						// Same clock-span calculation as the DB case above.
						int hour;
						if (!observationRecord.IsClockFromToNull())
						{
							if (observationRecord.ClockFromTo == 0)
							{
								hour = 1;
							}
							else
							{
								if (observationRecord.ClockFromAt > observationRecord.ClockFromTo)
								{
									hour = 12 - observationRecord.ClockFromAt;
									hour = hour + observationRecord.ClockFromTo;
								}
								else
								{
									hour = Math.Abs(observationRecord.ClockFromAt - observationRecord.ClockFromTo);
								}
							}
							if (hour == 0)
							{
								hour = 12;
							}
						}
						else
						{
							hour = 1;
						}

						// Spans of 1 or 2 positions score 120 (grade 4); 3 or more, including a
						// full circle of 12, score 165 (grade 5).
						if (hour < 3)
						{
							score = 120;
							structuralGrade = 4;
						}
						else if (hour > 2)
						{
							score = 165;
							structuralGrade = 5;
						}
					}
					else
					{
						// An MB with no clock reference gets 80 at grade 4, a lower score than any
						// MB that has one.
						score = 80;
						structuralGrade = 4;
					}
					break;

				case "MM":
					//Missing Mortar from joint when opposite joint is in good condition.
					//Minor = Fail - one or more joints
					//Intermediatate = Designated Repair
					//Major = Immediate Replacement
					int hi = Math.Max(observationRecord.mm2, observationRecord.mm1);
					// Taking max and min makes the length independent of which of mm1 and mm2 is
					// larger: mm1 40 and mm2 10 give 30.
					int lo = Math.Min(observationRecord.mm2, observationRecord.mm1);
					int len = hi - lo;

					// Lengths of 5 or less match no branch, so score stays 0 and the code table
					// grade is returned. 6 to 15 scores 10 at grade 2, 16 to 50 scores 20 at grade
					// 2, and over 50 scores 40 at grade 3.
					if (len > 5 && len < 16)
					{
						score = 10;
						structuralGrade = 2;
					}
					else if (len > 15 && len < 51)
					{
						score = 20;
						structuralGrade = 2;
					}
					else if (len > 50)
					{
						score = 40;
						structuralGrade = 3;
					}
					break;

				case "RXM":
					//Root breakthrough
					//Minor = Patch Repairs
					//Intermediate = Designated Replacement
					//Major = Immediate
					if (!observationRecord.IsClockFromToNull())
					{
						// Same clock-span calculation as the DB case.
						int hour;
						if (!observationRecord.IsClockFromToNull())
						{
							if (observationRecord.ClockFromTo == 0)
							{
								hour = 1;
							}
							else
							{
								if (observationRecord.ClockFromAt > observationRecord.ClockFromTo)
								{
									hour = 12 - observationRecord.ClockFromAt;
									hour = hour + observationRecord.ClockFromTo;
								}
								else
								{
									hour = Math.Abs(observationRecord.ClockFromAt - observationRecord.ClockFromTo);
								}
							}
							if (hour == 0)
							{
								hour = 12;
							}
						}
						else
						{
							hour = 1;
						}

						// Up to 3 positions scores 80 (grade 4) and 4 or more scores 165 (grade
						// 5); a missing clock reference also gives 80 at grade 4.
						if (hour < 4)
						{
							score = 80;
							structuralGrade = 4;
						}
						else if (hour > 3)
						{
							score = 165;
							structuralGrade = 5;
						}
					}
					else
					{
						score = 80;
						structuralGrade = 4;
					}
					break;

				case "SW":
					//Erosion Minor Weathering
					//Minor = Designated Repair
					//Intermediate = Designated Repair
					//Major = Immediate Repair
					score = 10;
					structuralGrade = 2;
					break;

				case "SS":
					//Erosion Severe Weathering
					score = 40;
					structuralGrade = 3;
					break;

				// The stacked labels give all four calcite codes the same result.
				case "CM":
				case "CS":
				case "CL":
				case "CC":
					//Calcite Minor
					//Minor = Designated Repair
					//Intermediate = Designated Repair
					//Major = Immediate
					score = 20;
					structuralGrade = 2;
					break;

				case "FM":
				case "FS":
				case "FL":
				case "FC":
					//Flint Minor
					//Minor =  Patch Repairs
					//Intermediate =  Designated Replacement
					//Major = Immediate Replacement
					score = 120;
					structuralGrade = 4;
					break;

				case "DI":
					//Delamination/Inverted bricks
					//Minor = Patch Repairs
					//Immediate = Designated Replacement
					//Major = n/a
					score = 80;
					structuralGrade = 4;
					break;

				case "XB":
					//Heading bond lost
					//Minor = Immediate Repair
					//Intermediate = Immediate Repair
					//Major = Immediate Replacement
					score = 165;
					structuralGrade = 5;
					break;

				case "DV":
				case "DH":
				case "D":
					//Longitudinal Crack/Internal crack
					//Minor = Fail - designated replacement out of survey
					//Intermediate = Designated Replacement
					//Major =  Immediate Replacement
					//Horizontal Crack/External delamination
					//Minor = Designated Replacement
					//Intermediate = Designated Replacement
					//Major =  Immediate Replacement
					if (!observationRecord.IsPercentageNull())
					{
						// Below 10 percent scores 20 at grade 2 in both branches. 10 to 14 scores
						// 40 at grade 4, and 15 or more scores 60 at grade 5. A null percentage is
						// graded like a small one.
						if (observationRecord.Percentage < 6)
						{
							score = 20;
							structuralGrade = 2;
						}
						else if (observationRecord.Percentage > 5 && observationRecord.Percentage < 10)
						{
							score = 20;
							structuralGrade = 2;
						}
						else if (observationRecord.Percentage > 9 && observationRecord.Percentage < 15)
						{
							score = 40;
							structuralGrade = 4;
						}
						else if (observationRecord.Percentage > 14)
						{
							score = 60;
							structuralGrade = 5;
						}
					}
					else
					{
						score = 20;
						structuralGrade = 2;
					}
					break;
				// Unlisted codes return the code table grade with score left at 0.
				default:
					structuralGrade = codeRecord.Grade;
					break;
			}
			return structuralGrade;
		}

		/// <summary>
		/// Structural Grading for non brick lines
		/// </summary>
		/// <param name="observationRecord"></param>
		/// <param name="codeRecord"></param>
		/// <param name="headerRecord"></param>
		/// <param name="inspectionData"></param>
		/// <returns></returns>
		public static int GetNonBrickStructuralGrade(
			ProjectDS.ObservationsRow observationRecord,
			ProjectDS.CodesRow codeRecord,
			ProjectDS.HeadersRow headerRecord,
			DataSet inspectionData,
			ref int score)
		{
			// As in the brick version, the code table grade is the fallback and score starts at 0.
			int structuralGrade = codeRecord.Grade;
			score = 0;
			// The diameter is looked up before the switch, so every call queries the Headers and
			// Observations tables, even for codes that never use it. A header index with no
			// Headers row makes this lookup throw.
			int diameter = GetDiameterAtObservation(observationRecord.Posistion, headerRecord.HeaderIndex, inspectionData);
			
			switch (observationRecord.Code)
			{
				case "OJM":
					//Open joint minor
					score = 1;
					structuralGrade = 1;
					break;

				case "OJL":
					//Open joint large
					score = 2;
					structuralGrade = 2;
					break;

				case "OJ":
					//Open joint
					int opj = Convert.ToInt32(((double)observationRecord.mm1 / (double)diameter) * 100.0);
					// Up to 10 percent scores 80 (grade 4); anything above scores 165 (grade 5).
					if (opj < 11)
					{
						score = 80;
						structuralGrade = 4;
					}
					else if (opj > 10)
					{
						score = 165;
						structuralGrade = 5;
					}
					break;

				case "JDM":
					//Joint displayement minor
					score = 1;
					structuralGrade = 1;
					break;

				case "JDL":
					//Joint Displacement large
					score = 2;
					structuralGrade = 1;
					break;

				case "JD":
					//Joint displacement
					int j = Convert.ToInt32(((double)observationRecord.mm1 / (double)diameter) * 100.0);
					if (j < 11)
					{
						score = 40;
						structuralGrade = 3;
					}
					else if (j > 10 && j < 21)
					{
						score = 80;
						structuralGrade = 4;
					}
					else if (j > 20)
					{
						score = 165;
						structuralGrade = 5;
					}
					else
					{
						score = 40;
						structuralGrade = 3;
					}
					break;

				case "CC":
					//Calcite Chips
					score = 10;
					structuralGrade = 1;
					break;

				case "CL":
					//Calcite Layer
					score = 10;
					structuralGrade = 1;
					break;

				case "CM":
					//Calcite Mass
					score = 40;
					structuralGrade = 3;
					break;

				case "CR":
				case "CS":
					//Calcite Run/Cascade
					score = 40;
					structuralGrade = 3;
					break;

				case "DV":
				case "DH":
				case "D":
					// Same percentage bands as the brick grading, but the top two bands score 80
					// and 165 instead of 40 and 60.
					if (!observationRecord.IsPercentageNull())
					{
						// Vertical or Horizontal Crack
						if (observationRecord.Percentage < 6)
						{
							score = 20;
							structuralGrade = 2;
						}
						else if (observationRecord.Percentage > 5 && observationRecord.Percentage < 10)
						{
							score = 20;
							structuralGrade = 2;
						}
						else if (observationRecord.Percentage > 9 && observationRecord.Percentage < 15)
						{
							score = 80;
							structuralGrade = 4;
						}
						else if (observationRecord.Percentage > 14)
						{
							score = 165;
							structuralGrade = 5;
						}
					}
					else
					{
						score = 20;
						structuralGrade = 2;
					}
					break;

				case "FC":
					//Flint Chips
					score = 40;
					structuralGrade = 3;
					break;

				case "FL":
					//Flint Layer Cemented
					score = 40;
					structuralGrade = 3;
					break;

				case "FM":
					//Flint Mass Cemented/Repaired
					score = 80;
					structuralGrade = 4;
					break;

				case "FR":
				case "FS":
					//Flint Cemented/Removed
					score = 80;
					structuralGrade = 4;
					break;

				case "B":
					//Barrel missing
					score = 80;
					structuralGrade = 4;
					break;

				case "H":
					// An H with no clock reference keeps score 0 and the code table grade, whereas
					// RXM below treats a missing reference as one position.
					if (observationRecord.IsClockFromToNull())
					{
						break;
					}
					// Same clock-span calculation as in the brick grading: wrap through 12 when
					// the start is past the end, and 0 becomes 12.
					int hour;
					if (!observationRecord.IsClockFromToNull())
					{
						if (observationRecord.ClockFromTo == 0)
						{
							hour = 1;
						}
						else
						{
							if (observationRecord.ClockFromAt > observationRecord.ClockFromTo)
							{
								hour = 12 - observationRecord.ClockFromAt;
								hour = hour + observationRecord.ClockFromTo;
							}
							else
							{
								hour = Math.Abs(observationRecord.ClockFromAt - observationRecord.ClockFromTo);
							}
						}
						if (hour == 0)
						{
							hour = 12;
						}
					}
					else
					{
						hour = 1;
					}
					// Spans of up to 3 positions score 80 (grade 4); 4 or more score 165 (grade
					// 5).
					if (hour < 4)
					{
						score = 80;
						structuralGrade = 4;
					}
					else if (hour > 3)
					{
						score = 165;
						structuralGrade = 5;
					}
					break;

				case "ID":
				case "IS":
					//Mass/Surface Iron
					score = 50;
					structuralGrade = 3;
					break;

				case "IR":
				case "IG":
					//Iron Run/Girth
					score = 80;
					structuralGrade = 4;
					break;

				case "XP":
					score = 165;
					structuralGrade = 5;
					break;

				case "XB":
					//Barrel Longitudinal
					score = 165;
					structuralGrade = 5;
					break;

				case "SW":
					//Surface Weathering
					score = 5;
					structuralGrade = 1;
					break;

				case "SS":
					//Surface Severe
					score = 20;
					structuralGrade = 2;
					break;

				case "SAV":
					//Surface Attack Vertical
					score = 5;
					structuralGrade = 1;
					break;

				case "SAP":
					//Surface Attack Pattern
					score = 20;
					structuralGrade = 2;
					break;

				case "SRV":
					//Surface Reinforcement Vertical
					score = 80;
					structuralGrade = 4;
					break;

				case "SRP":
					//Surface Reiforcement Pattern
					score = 120;
					structuralGrade = 4;
					break;

				case "SRC":
					//Surface Reinforcement Circumferential
					score = 120;
					structuralGrade = 4;
					break;

				case "SCP":
					//Surface Collapse Pattern
					score = 5;
					structuralGrade = 1;
					break;

				case "SRB":
				case "SR":
				case "SO":
					//Surface Repaired with concrete
					//Surface Roughening/Honeycombing
					//Surface Overspray
					score = 5;
					structuralGrade = 1;
					break;

				case "RXM":
					//RXM = Root breakthrough
					int r;
					// r is the same clock span used as hour in the other cases.
					if (!observationRecord.IsClockFromToNull())
					{

						if (observationRecord.ClockFromTo == 0)
						{
							r = 1;
						}
						else
						{
							if (observationRecord.ClockFromAt > observationRecord.ClockFromTo)
							{
								r = 12 - observationRecord.ClockFromAt;
								r = r + observationRecord.ClockFromTo;
							}
							else
							{
								r = Math.Abs(observationRecord.ClockFromAt - observationRecord.ClockFromTo);
							}
						}
						if (r == 0)
						{
							r = 12;
						}
					}
					else
					{
						// A missing clock reference counts as one position, so it lands in the 80,
						// grade 4 band.
						r = 1;
					}

					if (r < 4)
					{
						score = 80;
						structuralGrade = 4;
					}
					else if (r > 3)
					{
						score = 165;
						structuralGrade = 5;
					}
					break;

				case "WXL":
				case "WXC":
					//Longitudinal Lining
					//Circumferential Lining
					score = 10;
					structuralGrade = 2;
					break;

				case "WXS":
					//Transverse
					score = 20;
					structuralGrade = 3;
					break;

				default:
					structuralGrade = codeRecord.Grade;
					break;
			}
			return structuralGrade;
		}

		/// <summary>
		/// Operational grading scheme, should be the same for brick and non brick lines
		/// </summary>
		/// <param name="observationRecord"></param>
		/// <param name="codeRecord"></param>
		/// <param name="headerRecord"></param>
		/// <param name="inspectionData"></param>
		/// <returns></returns>
		public static int GetOperationalGrade(
			ProjectDS.ObservationsRow observationRecord,
			ProjectDS.CodesRow codeRecord,
			ProjectDS.HeadersRow headerRecord,
			DataSet inspectionData,
			ref int score)
		{
			// The grade set inside the switch is replaced afterwards by mapping any positive score
			// onto the operational grade scale.
			int operationalGrade = codeRecord.Grade;
			score = 0;
			// Only the JD case uses the diameter, but the lookup runs on every call.
			int diameter = GetDiameterAtObservation(observationRecord.Posistion, headerRecord.HeaderIndex, inspectionData);
			switch (observationRecord.Code)
			{
				//1 Leaks and Infiltration
				//Run leaks classified same as percentage defects
				//Run leaks/infiltration with soil deposits grade 4
				//Acitve infiltration of water not categorised as O&M defect
				case "OBB":
				// Each of these OB codes scores 10, which the mapping after the switch turns into
				// grade 5.
				case "OBC":
				case "OBI":
				case "OBM":
				case "OBP":
				case "OBS":
				case "OBX":
				case "OBZ":
					score = 10;
					break;

				case "RF":
					score = 1;
					break;

				case "RT":
					score = 5;
					break;

				case "RM":
					// A null percentage counts as 1, the lowest band. Below 5 scores 2, 5 to 19
					// scores 4, 20 to 49 scores 10, 50 to 74 scores 15, and 75 or more scores 20.
					int r = (observationRecord.IsPercentageNull()) ? 1 : observationRecord.Percentage;
					if (r < 5)
						score = 2;
					else if (r < 20)
						score = 4;
					else if (r < 50)
						score = 10;
					else if (r < 75)
						score = 15;
					else
						score = 20;
					break;

				//Deposits - Grade 5 unless specified
				case "DEC":
				case "DES":
				case "DEX":
				case "DEZ":
				case "DEF":
				case "DEE":
				case "DEG":
				case "DER":
				case "SO":
				case "DE":
					// Below 5 percent scores 1, 5 to 20 scores 2, and over 20 scores 5; so 30
					// percent scores 5, which maps to grade 4.
					int defPerc = (observationRecord.IsPercentageNull()) ? 1 : observationRecord.Percentage;
					if (defPerc < 5)
						score = 1;
					else if (defPerc < 21)
						score = 2;
					else if (defPerc > 20)
						score = 5;
					break;

				//2 Structural incrustation
				case "CXI":
				case "INGS":
				case "INGP":
				case "INGF":
				case "INGG":
				case "INGZ":
                case "CXPI":
                case "CXDI":
                case "CXBI":
                    // Below 5 scores 1, 5 to 19 scores 2, 20 to 49 scores 5, 50 to 75 scores 8,
                    // and 76 or more scores 10.
                    int perc = (observationRecord.IsPercentageNull()) ? 1 : observationRecord.Percentage;
					if (perc < 5)
						score = 1;
					else if (perc < 20)
						score = 2;
					else if (perc < 50)
						score = 5;
					else if (perc < 76)
						score = 8;
					else
						score = 10;
					break;

				// Cemented
				case "SR": 
					score = 5;
					break;

				case "SRB": //Repaired with different sealants
					score = 2;
					break;

				//Cracking
				case "DH":
				case "DV":
				case "D":
					// Cracks use the same percentage bands as incrustation, with null treated as
					// 1.
					int crackPerc = (observationRecord.IsPercentageNull()) ? 1 : observationRecord.Percentage;
					if (crackPerc < 5)
						score = 1;
					else if (crackPerc < 20)
						score = 2;
					else if (crackPerc < 50)
						score = 5;
					else if (crackPerc < 76)
						score = 8;
					else
						score = 10;
					break;

				//Calcite
				case "CM":
				case "CR":
				case "CC":
				case "CL":
				case "CS":
					score = 1;
					break;
					
				//Flint
				case "F":
					score = 1;
					break;

				//Joint Displacement
				case "JDM":
					score = 2;
					break;

				case "JDL":
					score = 5;
					break;

				case "JD":
					// Percentage of diameter as in the structural JD, so a zero diameter throws
					// there too; the bands match the RM case.
					int j = Convert.ToInt32(((double)observationRecord.mm1 / (double)diameter) * 100.0);
					if (j < 5)
						score = 2;
					else if (j < 20)
						score = 4;
					else if (j < 50)
						score = 10;
					else if (j < 75)
						score = 15;
					else
						score = 20;
					break;

				//Surface Reinforcements
				case "FM":
				case "FR":
				case "FC":
				case "FL":
				case "FS":
					score = 1;
					break;

				default:
					operationalGrade = codeRecord.Grade;
					break;
			}

			// Any positive score overrides the grade: score 1 gives grade 2, 2 to 4 give 3, 5 to 9
			// give 4, and 10 or more give 5. This is the same scale as
			// GetPeakOperationalGradeForLine. Unlisted codes keep score 0 and their code table
			// grade.
			if (score > 0)
			{
				if (score < 1)
					operationalGrade = 1;
				else if (score < 2)
					operationalGrade = 2;
				else if (score < 5)
					operationalGrade = 3;
				else if (score < 10)
					operationalGrade = 4;
				else
					operationalGrade = 5;
			}
			return operationalGrade;
		}

		/// <summary>
		/// Exract diameter at observation for calcualting structural scores
		/// </summary>
		/// <param name="observationPos"></param>
		/// <param name="headerIndex"></param>
		/// <param name="inspectionData"></param>
		/// <returns></returns>
		public static int GetDiameterAtObservation(double observationPos, int headerIndex, DataSet inspectionData)
		{
			// Starts from the header's Diameter. Indexing [0] throws IndexOutOfRangeException when
			// no header has this index.
			int varDiameter = Convert.ToInt32(inspectionData.Tables["Headers"].Select("HeaderIndex = " + headerIndex.ToString())[0]["Diameter"]);
			// Finds SC observations on the same header at or before the position, nearest first.
			// The position is formatted with the invariant culture so the filter expression always
			// uses a dot as the decimal separator.
			DataRow[] scRow = (from DataRow res in inspectionData.Tables["Observations"].Select("HeaderIndex = " + headerIndex.ToString() + " AND Code = 'SC' AND Posistion <= " + observationPos.ToString(System.Globalization.CultureInfo.InvariantCulture), "Posistion DESC") select res).ToArray();
			if (scRow.Count() > 0)
			{
				// If mm1 of the nearest SC row cannot be converted, for example DBNull, the error
				// is swallowed and the header diameter is kept.
				try
				{
					varDiameter = Convert.ToInt32(scRow[0]["mm1"]);
				}
				catch
				{
				}
			}
			return varDiameter;
		}

		/// <summary>
		/// Extract material at observation for calcualtion of structural grading scores
		/// </summary>
		/// <param name="observationPos"></param>
		/// <param name="headerIndex"></param>
		/// <param name="inspectionData"></param>
		/// <returns></returns>
		public static string GetMaterialAtObservation(double observationPos, int headerIndex, DataSet inspectionData)
		{
			// Starts from the header's Material and throws the same way as the diameter lookup
			// when the header row is absent.
			string material = inspectionData.Tables["Headers"].Select("HeaderIndex = " + headerIndex.ToString())[0]["Material"].ToString();
			// Same search as the diameter lookup, but for MC observations, whose ChagesTo value
			// replaces the header material.
			DataRow[] mcRow = (from DataRow res in inspectionData.Tables["Observations"].Select("HeaderIndex = " + headerIndex.ToString() + " AND Code = 'MC' AND Posistion <= " + observationPos.ToString(System.Globalization.CultureInfo.InvariantCulture), "Posistion DESC") select res).ToArray();
			if (mcRow.Count() > 0)
			{
				try
				{
					material = mcRow[0]["ChagesTo"].ToString();
				}
				catch
				{
				}
			}
			// Both the header value and any MC replacement pass through
			// ObservationCode.GetCodeFromItem before being returned.
			return ObservationCode.GetCodeFromItem(material);
		}

		/// <summary>
		/// Returns the peak grade for the defects along a line
		/// </summary>
		/// <param name="headerIndex"></param>
		/// <param name="inspectionData"></param>
		/// <param name="codeData"></param>
		/// <returns></returns>
		public static int GetPeakGrade(int headerIndex, DataSet inspectionData, DataSet codeData)
		{
			// Returns 0 when the header has no observations or none of their codes are found.
			int retVal = 0;

			// Rows come in position order, then index order; the order only decides where the
			// early exit happens.
			DataRow[] obs = inspectionData.Tables["Observations"].Select("HeaderIndex = " + headerIndex.ToString(), "Posistion ASC,ObservationIndex");
			foreach (DataRow drObs in obs)
			{
				if (drObs.RowState != DataRowState.Deleted)
				{
					// Rows.Find searches the Codes table by its primary key; observations whose
					// code is absent are skipped.
					DataRow drCode = codeData.Tables["Codes"].Rows.Find(drObs["Code"].ToString());
					if (drCode != null)
					{
						int grade = (int)drCode["Grade"];
						if (grade > retVal)
							retVal = grade;

						// Scanning stops at the first grade 5 found.
						if (grade == 5)
							break;
					}
				}
			}
			
			return retVal;
		}

		/// <summary>
		/// Returns the DRB grade for a line
		/// </summary>
		/// <param name="headerIndex"></param>
		/// <param name="inspectionData"></param>
		/// <param name="codeData"></param>
		/// <returns></returns>
		public static char GetDRBGrade(int headerIndex, DataSet inspectionData, DataSet codeData)
		{
			// A peak of 0, 1 or 2 gives 'A', 3 gives 'B' and anything higher gives 'C'.
			int retVal = GetPeakGrade(headerIndex, inspectionData, codeData);

			if (retVal < 3)
				return 'A';
			else if (retVal == 3)
				return 'B';
			else
				return 'C';
		}

		/// <summary>
		/// Returns a grade string for Drainage Records Branches and a
		/// report grid that contains all the header fields
		/// </summary>
		/// <param name="drHeader"></param>
		/// <param name="inspectionData"></param>
		/// <returns></returns>
		public static string GetDrbGradeForLine(DataRow drHeader, DataSet inspectionData, ref int structuralGrade, ref int operationalGrade, ref int meanOperationalGrade, ref int peakOperationalGrade, ref double meanOpScore, ref int peakStrScore, ref int peakOpScore)
		{
			// Each helper fills its own ref score. The operational grade is the worse of mean and
			// peak, and the letter comes from the worse of that and structural. For example,
			// structural 2, mean 3 and peak 1 give operational 3, overall 3, and so "B".
			structuralGrade = GetPeakStructuralGradeForLine(drHeader, inspectionData, ref peakStrScore);
			meanOperationalGrade = GetMeanOperationalGradeForLine(drHeader, inspectionData, ref meanOpScore);
			peakOperationalGrade = GetPeakOperationalGradeForLine(drHeader, inspectionData, ref peakOpScore);
			operationalGrade = Math.Max(meanOperationalGrade, peakOperationalGrade);
			int peakGrade = Math.Max(operationalGrade, structuralGrade);
			if (peakGrade < 3)
				return "A";
			else if (peakGrade == 3)
				return "B";
			else
				return "C";
		}

		/// <summary>
		/// Averages operational score over the line length: it sums scores weighted by the length
		/// they cover, divides by the header Length, and bands the result into a grade.
		/// </summary>
		public static int GetMeanOperationalGradeForLine(DataRow drHeader, DataSet inspectionData, ref double meanOperationalScore)
		{
			// The untyped header row is copied into a detached typed row only to read HeaderIndex
			// and Length through typed properties.
			ProjectDS.HeadersDataTable headers = new ProjectDS.HeadersDataTable();
			ProjectDS.HeadersRow headerRow = headers.NewHeadersRow();
			headerRow.ItemArray = drHeader.ItemArray;
			double lineIntego = 0;
			double divisor = 0;
			int meanGrade = 1;
			// Observations are merged into a typed table so the selected rows can be cast to
			// ObservationsRow.
			ProjectDS.ObservationsDataTable obsCopy = new ProjectDS.ObservationsDataTable();
			obsCopy.Merge(inspectionData.Tables["Observations"]);
			// Only observations with a positive ObservationIndex on this header are summed, in
			// position order.
			var obs = obsCopy.Select("ObservationIndex > 0 AND HeaderIndex = " + headerRow.HeaderIndex, "Posistion ASC");

			foreach (ProjectDS.ObservationsRow obsRow in obs)
			{
				// A continuous defect with a non-zero DefectEnd, an OPScore and a CodeExtension
				// not starting with "C" is weighted by the length it covers. Other scored
				// observations whose extension doesn't start with "C" add their OPScore once, as
				// if one unit long.
				if (!obsRow.IsIsContinousNull() && obsRow.IsContinous && obsRow.DefectEnd != 0 && !obsRow.IsOPScoreNull() && !obsRow.CodeExtension.StartsWith("C"))
				{
					// Continuation rows are those whose Specifics holds the starting observation's
					// index, taken in position order.
					var contObs = obsCopy.Select("HeaderIndex = " + headerRow.HeaderIndex + " AND Specifics = '" + obsRow.ObservationIndex.ToString() + "'", "Posistion ASC");
					double strPos = obsRow.Posistion;
					int score = obsRow.OPScore;
					// Each segment uses the score of the row at its start, and any segment shorter
					// than 1 counts as 1.
					foreach (ProjectDS.ObservationsRow contRow in contObs)
					{
						if (score > 0)
						{
							double segmentLength = contRow.Posistion - strPos;
							if (segmentLength < 1)
								segmentLength = 1;
							lineIntego = lineIntego + (segmentLength * score);
						}
						strPos = contRow.Posistion;
						score = contRow.OPScore;
					}
					// The last segment runs from the last continuation, or from the start if there
					// are none, to DefectEnd.
					if (score > 0)
					{
						double lastSegmentLength = obsRow.DefectEnd - strPos;
						if (lastSegmentLength < 1)
							lastSegmentLength = 1;
						lineIntego = lineIntego + (lastSegmentLength * score);
					}
				}
				else if (!obsRow.IsOPScoreNull() && !obsRow.CodeExtension.StartsWith("C"))
					lineIntego = lineIntego + obsRow.OPScore;
			}
			// For example, a defect from 10 with score 4, a continuation at 25 with score 2 and an
			// end at 30 gives 15 x 4 + 5 x 2 = 70. On a 50 long line that is 1.4, which is grade
			// 3. A zero Length with a positive sum gives infinity, which is grade 5.
			if (lineIntego > 0)
				divisor = lineIntego / headerRow.Length;

			// A ratio of 0 gives grade 0. Below 0.5 gives 1, below 0.9 gives 2, below 2.4 gives 3,
			// below 4.9 gives 4, and anything higher gives 5.
			if (divisor == 0)
				meanGrade = 0;
			else if (divisor < 0.5)
				meanGrade = 1;
			else if (divisor < 0.9)
				meanGrade = 2;
			else if (divisor < 2.4)
				meanGrade = 3;
			else if (divisor < 4.9)
				meanGrade = 4;
			else
				meanGrade = 5;
			meanOperationalScore = divisor;
			return meanGrade;
		}

		public static int GetPeakOperationalGradeForLine(DataRow drHeader, DataSet inspectionData, ref int peakOPerationalScore)
		{
			ProjectDS.HeadersDataTable headers = new ProjectDS.HeadersDataTable();
			ProjectDS.HeadersRow headerRow = headers.NewHeadersRow();
			headerRow.ItemArray = drHeader.ItemArray;
			ProjectDS.ObservationsDataTable obsCopy = new ProjectDS.ObservationsDataTable();
			obsCopy.Merge(inspectionData.Tables["Observations"]);
			string sortColumn = "OPScore";
			int peakScore = 0;
			int peakOperationalGrade = 0;
			// Rows are sorted by OPScore descending, so the first row holds the peak; rows with a
			// score of 0 or less are excluded.
			var obs = obsCopy.Select(sortColumn + " > 0 AND HeaderIndex = " + headerRow.HeaderIndex, sortColumn + " DESC");
			if (obs.Length > 0)
				peakScore = ((ProjectDS.ObservationsRow)obs[0]).OPScore;

			// Uses the same bands as the per-observation operational mapping: 1 gives 2, 2 to 4
			// give 3, 5 to 9 give 4, and 10 or more give 5. No scored row gives 0.
			if (peakScore == 0)
				peakOperationalGrade = 0;
			else if (peakScore < 2)
				peakOperationalGrade = 2;
			else if (peakScore < 5)
				peakOperationalGrade = 3;
			else if (peakScore < 10)
				peakOperationalGrade = 4;
			else
				peakOperationalGrade = 5;
			peakOPerationalScore = peakScore;
			return peakOperationalGrade;
		}

		public static int GetPeakStructuralGradeForLine(DataRow drHeader, DataSet inspectionData, ref int peakStructuralScore)
		{
			ProjectDS.HeadersDataTable headers = new ProjectDS.HeadersDataTable();
			ProjectDS.HeadersRow headerRow = headers.NewHeadersRow();
			headerRow.ItemArray = drHeader.ItemArray;
			ProjectDS.ObservationsDataTable obsCopy = new ProjectDS.ObservationsDataTable();
			obsCopy.Merge(inspectionData.Tables["Observations"]);
			string sortColumn = "STRScore";
			int peakScore = 0;
			int peakGrade = 0;
			// Peak STRScore for the header, found the same way as the operational peak.
			var obs = obsCopy.Select(sortColumn + " > 0 AND HeaderIndex = " + headerRow.HeaderIndex, sortColumn + " DESC");
			if (obs.Length > 0)
				peakScore = Convert.ToInt32(obs[0][sortColumn]);

			// The bands line up with the structural scores: 165 is grade 5, 80 and 120 are grade
			// 4, 40 to 60 are grade 3, 10 and 20 are grade 2, and 1 to 5 are grade 1.
			if (peakScore == 0)
				peakGrade = 0;
			else if (peakScore < 10)
				peakGrade = 1;
			else if (peakScore < 40)
				peakGrade = 2;
			else if (peakScore < 80)
				peakGrade = 3;
			else if (peakScore < 165)
				peakGrade = 4;
			else
				peakGrade = 5;

			peakStructuralScore = peakScore;
			return peakGrade;
		}

		/// <summary>
		/// Grades a single observation.  Was an essential function 
		/// This now seems to be a redundant function
		/// </summary>
		/// <param name="drObservation"></param>
		/// <param name="drCode"></param>
		/// <param name="drHeader"></param>
		/// <param name="inspectionData"></param>
		/// <returns></returns>
		public static DataRow GetGrade(ref DataRow drObservation, DataRow drCode, DataRow drHeader, DataSet inspectionData)
		{
			// The code row is copied into a typed row only to read Grade. ItemArray is assigned by
			// position, so drCode must have the Codes table's column layout. The grade is written
			// to ComputedGrade and the same observation row is returned.
			ProjectDS.CodesDataTable dtCodes = new ProjectDS.CodesDataTable();
			ProjectDS.CodesRow codesRow = dtCodes.NewCodesRow();
			codesRow.ItemArray = drCode.ItemArray;
			drObservation["ComputedGrade"] = (object)codesRow.Grade;
			return drObservation;
		}
	}
}
