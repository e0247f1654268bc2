/*
 * Checks inspection header rows for missing or badly formed values and collects the findings into
 * a ListView for display. The constructor builds a map from header column names to the labels
 * shown to the user. Only mapped columns are reported as missing, and the same map supplies labels
 * for the format checks. ValidateHeader walks the requested headers one by one and adds one item
 * per problem; the format, length and open continuous defect checks run only when justRequired is
 * false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Lorvolia
{
	internal class HeaderValidation
	{
		/// <summary>
		/// Keys must match Headers column names exactly. The format checks index this map directly,
		/// so removing StartRef, EndRef, Node1Ref, Node3Ref, PipeLengthReference or Length would
		/// throw KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<string, string> _filter;
		private List<Tuple<string, string, string>> _results;

		public HeaderValidation()
		{
			_filter = new Dictionary<string, string>()
			{
				{"Place", "Location Town"},
				{"Location", "Location Type"},
				{"Road", "Location Road"},
				{"Weather", "Weather"},
				{"Length", "Length"},
				{"Shape", "Shape"},
				{"Diameter", "Diameter"},
				{"Width", "Width"},
				{"YearLaid", "Year Laid"},
				{"Lining", "Lining"},
				{"Material", "Material"},
				{"Use", "Use"},
				{"Operator", "Operator"},
				{"Date", "Date"},
				{"StartTime", "StartTime"},
				{"Cleansed", "Cleansed"},
				{"Purpose", "Purpose of Inspection"},
				{"JobNumber", "Job Reference"},
				{"InspectionMethod", "Inspection Method"},
				{"PipeUnitLength", "Pipe unit Length"},
				{"Temperature", "Temperature"},
				{"Standard", "Standard"},
				{"VideoImageStorage", "Video Image Storage"},
				{"VideoImageLocationSystem", "Video Image Location System"},
				{"VideoImageVolume", "Video Image Volume"},
				{"PhotographicStorage", "Photgraphic Storage"},
				{"PhotographicVolume", "Photgraphic Volume"},
				{"Depth", "Depth"},
				{"DrainageArea", "Drainage Area"},
				{"Division", "Division"},
				{"DepthAtFinish", "DepthAtFinish"},
				{"PipeLengthReference", "Pipe Length Reference"},
				{"CriticalDrain", "Critical Drain"},
				{"DrainType", "Drain Type"},
				{"LiningType", "Lining Type"},
				{"Client", "Client"},
				{"ClientJobRef", "Client Job Reference"},
				{"FlowControl", "Flow Control"},
				{"StartNodeCoord", "Start Node Coordinate"},
				{"FinishNodeCoord", "Finish Node Coordinate"},
				{"LandOwnership", "Land Ownership"},
				{"InspectionStage", "Inspection Stage"},
				{"VideoImageFilename", "Video Image Filename"},
				{"ImageStorageFormat", "ImageStorageFormat"},
				{"VideoImageFormat", "VideoImageFormat"},
				{"Node1Ref", "Node 1 Reference"},
				{"Node3Ref", "Node 3 Reference"},
				{"Node3Coord", "Node 3 Coord"},
				{"StartRef", "Start Node Reference"},
				{"EndRef", "Finish Node Reference"},
				{"LateralInspectionStartPoint", "Lateral Inspection Start point"},
				{"LongitudinalStartOfLateral", "Longitudinal Start of Lateral"},
				{"CircumreferentialStartOfLateral", "Circumreferential Start of Lateral"},
				{"Node1Coord", "Node 1 Coordinate"}
			};
		}

		/// <summary>
		/// Each item's text is "order: start to end", followed by subitems for the label, the
		/// current value and a message. Format and consistency findings get a light pink
		/// background, while missing-value findings keep the default colour.
		/// </summary>
		public ListView ValidateHeader(DataSet inspectionData, List<int> headerIndexs, bool justRequired = true)
		{
			ListView lvw = new ListView();
			// A typed working copy of the Headers table is used so rows can be found and read
			// through typed members.
			ProjectDS.HeadersDataTable dtbl = new ProjectDS.HeadersDataTable();
			// A column's DataType can only change while the table holds no rows, so Cleansed is
			// retyped to string before the merge.
			dtbl.Columns["Cleansed"].DataType = typeof(string);
			dtbl.Merge(inspectionData.Tables["Headers"]);
			foreach (int headerIndex in headerIndexs)
			{
				// FindByHeaderIndex returns null for an index not in the table, and the column
				// loop then throws NullReferenceException.
				ProjectDS.HeadersRow row = dtbl.FindByHeaderIndex(headerIndex);
				foreach (DataColumn dc in row.Table.Columns)
				{
					// DBNull and the empty string both count as missing, so the value subitem is
					// blank for these items.
					if (row[dc.ColumnName] == DBNull.Value || row[dc.ColumnName].ToString() == "")
					{
						if (_filter.ContainsKey(dc.ColumnName))
						{
							lvw.Items.Add(row.HeaderOrder.ToString() + ": " + row.StartRef + " to " + row.EndRef);
							lvw.Items[lvw.Items.Count - 1].SubItems.Add(_filter[dc.ColumnName]);
							lvw.Items[lvw.Items.Count - 1].SubItems.Add(row[dc.ColumnName].ToString());
							lvw.Items[lvw.Items.Count - 1].SubItems.Add("No data entered");
						}
					}
					else
					{
						// Non-empty values are only format-checked in the full validation mode.
						if (!justRequired)
						{
							if (new string[]{"StartRef", "EndRef", "Node1Ref", "Node3Ref"}.Contains(dc.ColumnName))
							{
								// Any non-empty text returned by ValidationUtility.NodeReference
								// counts as a failure. That text is not shown; the message is
								// fixed.
								if (ValidationUtility.NodeReference(row[dc.ColumnName].ToString()) != "")
								{
									lvw.Items.Add(row.HeaderOrder.ToString() + ": " + row.StartRef + " to " + row.EndRef);
									lvw.Items[lvw.Items.Count - 1].BackColor = System.Drawing.Color.LightPink;
									lvw.Items[lvw.Items.Count - 1].SubItems.Add(_filter[dc.ColumnName]);
									lvw.Items[lvw.Items.Count - 1].SubItems.Add(row[dc.ColumnName].ToString());
									lvw.Items[lvw.Items.Count - 1].SubItems.Add("This may not conform to the STC25  referencing system");
								}
							}
							if (dc.ColumnName == "PipeLengthReference")
							{
								if (ValidationUtility.PipeLineLengthRef(row[dc.ColumnName].ToString()) != "")
								{
									lvw.Items.Add(row.HeaderOrder.ToString() + ": " + row.StartRef + " to " + row.EndRef);
									lvw.Items[lvw.Items.Count - 1].BackColor = System.Drawing.Color.LightPink;
									lvw.Items[lvw.Items.Count - 1].SubItems.Add(_filter[dc.ColumnName]);
									lvw.Items[lvw.Items.Count - 1].SubItems.Add(row[dc.ColumnName].ToString());
									lvw.Items[lvw.Items.Count - 1].SubItems.Add("This may not conform to the STC25  referencing system");
								}
							}
							if (dc.ColumnName == "Length")
							{
								// The limits themselves pass: lengths of exactly 0.1 and 999.9 are
								// accepted.
								if (row.Length < 0.1 || row.Length > 999.9)
								{
									lvw.Items.Add(row.HeaderOrder.ToString() + ": " + row.StartRef + " to " + row.EndRef);
									lvw.Items[lvw.Items.Count - 1].BackColor = System.Drawing.Color.LightPink;
									lvw.Items[lvw.Items.Count - 1].SubItems.Add(_filter[dc.ColumnName]);
									lvw.Items[lvw.Items.Count - 1].SubItems.Add(row[dc.ColumnName].ToString());
									lvw.Items[lvw.Items.Count - 1].SubItems.Add("The expected length should be between 0.1 and 999.9");
								}
							}
						}
					}
				}
				if (!justRequired)
				{
					int obsIndex = -1;
					// One header-wide item is added, with blank label and value subitems, when
					// ContinuousDefectsAreClosed returns false.
					if (!Observations.ContinuousDefectsAreClosed(row.HeaderIndex, inspectionData.Tables["Observations"], ref obsIndex))
					{
						lvw.Items.Add(row.HeaderOrder.ToString() + ": " + row.StartRef + " to " + row.EndRef);
						lvw.Items[lvw.Items.Count - 1].BackColor = System.Drawing.Color.LightPink;
						lvw.Items[lvw.Items.Count - 1].SubItems.Add("");
						lvw.Items[lvw.Items.Count - 1].SubItems.Add("");
						lvw.Items[lvw.Items.Count - 1].SubItems.Add("This header contains continuous defects that must be closed");
					}
				}
			}
			return lvw;
		}
	}
}
