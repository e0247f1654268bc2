/*
 * Turns an observation row and its code-definition row into display text: full code strings, long
 * readable descriptions and compact short descriptions. Code rows drive the format through flags
 * such as Change, Loss, Diameter and Clock, while observation rows supply the values: clock
 * positions, percentages, sizes, positions and the ChagesTo item. Items of the form "[code]:text"
 * are split by GetCodeFromItem and RemoveCodeFromItem, which the other methods call. The two
 * Generate methods catch any exception and return an empty string, so a missing or mistyped column
 * gives no text rather than an error.
 */
using Lorvolia;
using System;
using System.Data;
using System.Linq;

namespace Lorvolia
{
    class ObservationCode
    {
        /// <summary>
        /// Builds the code label from the code row's Code, appending the bracketed code from
        /// ChagesTo when AppendChangeToCode is true and a J when the observation is at a joint;
        /// with no code row it falls back to the observation's own Code. For example code "XY",
        /// ChagesTo "[PVC]:Plastic" and Joint true give "XYPVCJ".
        /// </summary>
        public static string FullCode(DataRow drObservation, DataRow drCode)
        {
            if (drCode == null) return drObservation["Code"].ToString();
            // The cast needs Code to hold a string; DBNull here throws, and this method has no
            // catch.
            string strFC = (string)drCode["Code"];
            if (drCode["AppendChangeToCode"] != DBNull.Value && (bool)drCode["AppendChangeToCode"] && drObservation["ChagesTo"] != DBNull.Value)
            {
                strFC = strFC + GetCodeFromItem(drObservation["ChagesTo"].ToString());
            }
            if (drObservation["Joint"] != DBNull.Value && (bool)drObservation["Joint"])
            {
                strFC = strFC + "J";
            }
            return strFC;
        }

        /// <summary>
        /// Returns the full code, including any code extensions.
        /// </summary>
        /// <param name="drObservation"></param>
        /// <param name="drCode"></param>
        /// <returns></returns>
        public static string FullCodeAndExtension(DataRow drObservation, DataRow drCode)
        {
            if (drCode == null) return drObservation["Code"].ToString();
            string strFC = (string)drCode["Code"];
            if (drCode["AppendChangeToCode"] != DBNull.Value && (bool)drCode["AppendChangeToCode"] && drObservation["ChagesTo"] != DBNull.Value)
            {
                strFC = strFC + GetCodeFromItem(drObservation["ChagesTo"].ToString());
            }
            if (drObservation["Joint"] != DBNull.Value && (bool)drObservation["Joint"])
            {
                strFC = strFC + "J";
            }
            // A non-empty CodeExtension goes before the code with a space, so "B" and "XYJ" give
            // "B XYJ".
            if (drObservation["CodeExtension"] != DBNull.Value)
            {
                string strCE = (string)drObservation["CodeExtension"];
                if (strCE.Length > 0)
                {
                    strFC = string.Format("{0} {1}", strCE, strFC);
                }
            }
            return strFC;
        }

        /// <summary>
        /// Returns the text between a leading "[" and the first "]:", so "[PVC]:Plastic" gives
        /// "PVC" (index 4, substring from 1 of length 3); an item without that shape gives an empty
        /// string.
        /// </summary>
        public static string GetCodeFromItem(string item)
        {
            int index = item.IndexOf("]:");
            if (index > -1 && item.StartsWith("["))
            {
                item = item.Substring(1, index - 1);
                return item;
            }
            return string.Empty;
        }

        /// <summary>
        /// Drops the "[code]:" prefix, so "[PVC]:Plastic" gives "Plastic"; unlike GetCodeFromItem,
        /// an item without the prefix comes back unchanged rather than empty.
        /// </summary>
        public static string RemoveCodeFromItem(string item)
        {
            int index = item.IndexOf("]:");
            if (index > -1 && item.StartsWith("["))
            {
                item = item.Substring(index + 2);
                return item;
            }
            return item;
        }

        /// <summary>
        /// Builds the long description in this order: ReportAs text, optional position range, clock
        /// position, change text, loss, size and joint. Passing withPosition as false leaves out
        /// the continuous-defect range.
        /// </summary>
        public static string GenerateObservation(DataRow drOb, DataRow drCode, bool withPosition = true)
        {
            string stShow = "";
            if (drOb == null || drCode == null) return stShow;
            string stReportAs;
            int intclock;
            string mmcl;
            string mmclTo;
            bool grpDefect = false;
            try
            {
                stReportAs = ((string)drCode["ReportAs"]).Trim();
                // For the code MC the ReportAs text is left out, as the material-change sentence
                // added below stands in its place; stReportAs is still kept for the clock wording
                // check.
                if (drCode["Code"].ToString() != "MC")
                    stShow = drCode["ReportAs"].ToString().Trim();

                if (withPosition == true)
                {
                    grpDefect = false;
                    // IsContinous counts only when it holds a boxed true; DBNull or any other type
                    // leaves the defect treated as a single point with no range.
                    if (drOb["IsContinous"] is bool && (bool)drOb["IsContinous"] == true)
                    {
                        grpDefect = (bool)drOb["IsContinous"];
                    }
                    if (grpDefect == true)
                    {
                        bool hasEnd = false;
                        if (drOb["CodeExtension"] != DBNull.Value)
                        {
                            string s = (string)drOb["CodeExtension"];
                            if (s.Length > 0)
                            {
                                // A CodeExtension starting with F makes the text read "Defect End"
                                // in place of the metre range.
                                if (s[0] == 'F')
                                    hasEnd = true;
                            }
                        }
                        if (hasEnd == false)
                        {
                            // For example Posistion 12.5 and DefectEnd 15 add " 12.5m - 15m ".
                            stShow += string.Format(" {0}m - {1}m ", drOb["Posistion"], drOb["DefectEnd"]);
                        }
                        else
                        {
                            stShow += string.Format(" {0}", "Defect End");
                        }

                    }
                }
                // check for material of pipe and add change text.
                if ((bool)drCode["Change"] && drCode["Code"].ToString() == "MC")
                {
                    // Only the readable part of ChagesTo is shown; Change must be a bool in the
                    // code row, or the cast throws and the whole result becomes empty.
                    stShow += string.Format("Material of pipe changes to {0} ", RemoveCodeFromItem(drOb["ChagesTo"].ToString()));
                }



                // Clock picks the clock-position format: 1 gives a single position, 2 a from with
                // an optional to, 3 a from-to pair falling back to a single position; any other
                // value adds nothing. Clock must be an int or the cast throws.
                intclock = (int)drCode["Clock"];
                mmcl = "";
                mmclTo = "";

                switch (intclock)
                {
                    case 1:     // Only Is
                        mmcl = "";
                        try { mmcl = drOb["ClockFromAt"].ToString(); }
                        catch { }

                        // An empty value or "0" means no clock position was recorded; one-digit
                        // values are padded, so 3 becomes "03".
                        if (mmcl != "" && mmcl != "0")
                        {
                            if (mmcl.Length == 1)
                                mmcl = "0" + mmcl;
                            // Adds "at" only when ReportAs does not already end in " at" or "
                            // from", so the wording is not doubled.
                            if (stReportAs.ToLower().EndsWith(" at") == false && stReportAs.ToLower().EndsWith(" from") == false)
                                stShow = stShow + " at ";
                            stShow = stShow + " " + mmcl + " o'clock";
                        }
                        break;
                    case 2:     // From and optional TO
                        try { mmcl = drOb["ClockFromAt"].ToString(); }
                        catch { }
                        if (mmcl != "" && mmcl != "0")
                        {
                            if (mmcl.Length == 1)
                                mmcl = "0" + mmcl;
                            // For example ClockFromAt 3 and ClockFromTo 9 give " from 03 o'clock
                            // to 09 o'clock"; the to value is read only once a from value exists.
                            stShow += string.Format(" from {0} o'clock", mmcl);
                            try { mmclTo = drOb["ClockFromTo"].ToString(); }
                            catch { }
                            if (mmclTo != "" && mmclTo != "0")
                            {
                                if (mmclTo.Length == 1)
                                    mmclTo = "0" + mmclTo;
                                stShow += string.Format(" to {0} o'clock", mmclTo);
                            }
                        }
                        break;
                    case 3:     // From and To
                        try { mmcl = drOb["ClockFromAt"].ToString(); }
                        catch { }
                        try { mmclTo = drOb["ClockFromTo"].ToString(); }
                        catch { }
                        // Both ends must be set for the range; with only a from value it reads as
                        // a single "at" position, and with no from value nothing is added.
                        if (mmcl != "" && mmcl != "0" && mmclTo != "0" && mmclTo != "")
                        {
                            if (mmcl.Length == 1)
                                mmcl = "0" + mmcl;
                            if (mmclTo.Length == 1)
                                mmclTo = "0" + mmclTo;
                            stShow += string.Format(" from {0} o'clock to {1} o'clock", mmcl, mmclTo);
                        }
                        else if (mmcl != "" && mmcl != "0")
                        {
                            if (mmcl.Length == 1)
                                mmcl = "0" + mmcl;
                            stShow += string.Format(" at {0} o'clock", mmcl);
                        }
                        break;
                }

                if ((bool)drCode["Change"] && drCode["Code"].ToString() != "MC")
                {
                    // Change codes other than MC add their ChangeText and the readable part of the
                    // new item, e.g. ": Shape Changes To Oval".
                    stShow += string.Format(": {0} Changes To {1} ", drCode["ChangeText"], RemoveCodeFromItem(drOb["ChagesTo"].ToString()));
                }

                // Trim any white space at the end
                stShow = stShow.TrimEnd();

                // Loss codes add the observation's Percentage followed by the code's LossText.
                if ((bool)drCode["Loss"])
                    stShow += string.Format(": {0}% {1} ", drOb["Percentage"], drCode["LossText"]);
                if ((bool)drCode["Diameter"])
                {
                    // DiameterText, compared without case, picks the size format: "between" shows
                    // mm1 and mm2 as a range, "volume number" shows mm1 padded to three digits (7
                    // gives "007"), and any other text shows mm1, an optional "x mm2" and then
                    // DiameterText itself.
                    if (drCode["DiameterText"].ToString().ToLower() == "between")
                    {
                        stShow += string.Format(": Between {0}mm And {1}mm ", drOb["mm1"], drOb["mm2"]);
                    }
                    else if (drCode["DiameterText"].ToString().ToLower() == "volume number")
                    {
                        stShow += string.Format(" : {0:000}", drOb["mm1"]);
                    }
                    else
                    {
                        stShow += string.Format(": {0}mm ", drOb["mm1"]);
                        if (drOb["mm2"] != DBNull.Value)
                        {
                            // mm2 must hold an int here; zero or a negative value is left out, so
                            // 150 and 0 give ": 150mm " only.
                            int ivol2 = (int)drOb["mm2"];
                            if (ivol2 > 0)
                                stShow += string.Format("x {0}mm ", ivol2);
                        }
                        stShow += (string)drCode["DiameterText"];
                    }
                }
                if (drOb["Joint"] != DBNull.Value && (bool)drOb["Joint"])
                {
                    // Keeps one space before "at joint", since the earlier trim may have removed
                    // the trailing space.
                    if (stShow.EndsWith(" ") == false)
                        stShow += " ";
                    stShow += "at joint";
                }
            }
            catch
            {
                // Any failed cast or missing column gives an empty string, never a partly built
                // description.
                stShow = "";
            }
            return stShow;
        }

        /// <summary>
        /// Builds the compact form: ReportAs, clock positions as "03" or "03-09" without "o'clock",
        /// loss and size values, the code extension in front and "at joint" at the end. There is no
        /// null check, so a null row reaches the catch and gives an empty string.
        /// </summary>
        public static string GenerateShortObservation(DataRow drOb, DataRow drCode)
        {
            string stShow = "";
            try
            {
                stShow = drCode["ReportAs"]?.ToString() + " ";
                int intclock = (int)drCode["Clock"];
                string mmcl = "";
                string mmclTo = "";

                switch (intclock)
                {
                    case 1:     // Only Is
                        mmcl = "";
                        try { mmcl = drOb["ClockFromAt"].ToString(); }
                        catch { }

                        if (mmcl != "" && mmcl != "0")
                        {
                            if (mmcl.Length == 1)
                                mmcl = "0" + mmcl;
                            stShow = stShow + " " + mmcl;
                        }
                        break;
                    case 2:     // From and optional TO
                        try { mmcl = drOb["ClockFromAt"].ToString(); }
                        catch { }
                        if (mmcl != "" && mmcl != "0")
                        {
                            if (mmcl.Length == 1)
                                mmcl = "0" + mmcl;
                            stShow = stShow + " " + mmcl;
                            try { mmclTo = drOb["ClockFromTo"].ToString(); }
                            catch { }
                            if (mmclTo != "" && mmclTo != "0")
                            {
                                if (mmclTo.Length == 1)
                                    mmclTo = "0" + mmclTo;
                                stShow = stShow + "-" + mmclTo;
                            }
                        }
                        break;
                    case 3:     // From and To
                        try { mmcl = drOb["ClockFromAt"].ToString(); }
                        catch { }
                        try { mmclTo = drOb["ClockFromTo"].ToString(); }
                        catch { }
                        if (mmcl != "" && mmcl != "0" && mmclTo != "0" && mmclTo != "")
                        {
                            if (mmcl.Length == 1)
                                mmcl = "0" + mmcl;
                            if (mmclTo.Length == 1)
                                mmclTo = "0" + mmclTo;
                            stShow += string.Format(" {0}-{1}", mmcl, mmclTo);
                        }
                        else if (mmcl != "")
                        {
                            // Unlike the long form, this fallback tests only for an empty from
                            // value and appends it unpadded.
                            stShow = stShow + " " + mmcl;
                        }
                        break;
                }

                // Loss and size values are shown only for codes that are not change codes.
                if ((bool)drCode["Change"] == false)              // changes to
                {
                    if ((bool)drCode["Loss"])
                        stShow += string.Format(" {0}%", drOb["Percentage"]);
                    if ((bool)drCode["Diameter"])
                    {
                        if (drCode["DiameterText"].ToString().ToLower() == "between")
                        {
                            stShow += string.Format(" {0}mm - {1}mm", drOb["mm1"], drOb["mm2"]);
                        }
                        else if (drCode["DiameterText"].ToString().ToLower() == "volume number")
                        {
                            stShow += string.Format(" : {0:000}", drOb["mm1"]);
                        }
                        else
                        {
                            stShow += string.Format(" : {0}mm {1} ", drOb["mm1"], drCode["DiameterText"]);
                        }
                    }
                }

                if (drOb["CodeExtension"] != DBNull.Value)
                {
                    string strCE = (string)drOb["CodeExtension"];
                    if (strCE.Length > 0)
                    {
                        // A non-empty CodeExtension goes in front, e.g. "F" gives "F " followed by
                        // the rest of the text.
                        stShow = string.Format("{0} {1}", strCE, stShow);
                    }
                }

                if (drOb["Joint"] != DBNull.Value && (bool)drOb["Joint"])
                {
                    stShow += " at joint";
                }

                // For PVV and VVR every "mm" is removed, so " 5mm - 8mm" becomes " 5 - 8"; this
                // also removes any "mm" inside the ReportAs text.
                if (drCode["Code"].ToString() == "PVV" || drCode["Code"].ToString() == "VVR")
                {
                    stShow = stShow.Replace("mm", "");
                }
            }
            catch
            {
                stShow = "";
            }
            return stShow;
        }

        /// <summary>
        /// Returns ReportAs with a non-empty CodeExtension and a space in front. It has no catch,
        /// so a null row or a CodeExtension that is not a string throws to the caller.
        /// </summary>
        public static string CodeExReportAs(DataRow drOb, DataRow drCode)
        {
            string stCodeExReportAs = "";
            if (drOb["CodeExtension"] != DBNull.Value)
            {
                string strCE = (string)drOb["CodeExtension"];
                if (strCE.Length > 0)
                {
                    stCodeExReportAs = string.Format("{0} ", strCE);
                }
            }
            stCodeExReportAs += drCode["ReportAs"]?.ToString();
            return stCodeExReportAs;
        }
    }
}
