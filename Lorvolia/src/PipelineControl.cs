/*
 * Draws a scrolling list of inspection observation rows beside a vertical pipe diagram, tracks a
 * single selected row, and maps pixel heights back to positions along the pipe. LoadObservations
 * stores the DataTable and DataSet, removes the row boxes from any previous load, builds one
 * PictureBox per row from DrawObservation, and paints the pipe bitmap into pbPipe with leader
 * lines and junction glyphs. Mouse handlers and the two SelectedObservationIndex methods share
 * _pbSelected and the PictureBox Tag value "selected" to keep one highlighted row, raising
 * ObservationSelected or ObservationOpen with that row's ObservationIndex.
 * GetObservationPosForPixelY and DrawObsDropHandle read the rows, tables and pipe length stored by
 * LoadObservations, so that method must run first. Grade colours come from DataManager and are
 * cached per grade.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lorvolia.Properties;

namespace Lorvolia
{
    /// <summary>
    /// Each row box keeps its DataRow in Image.Tag, while the box's own Tag marks selection (null
    /// when unselected). The handlers below read both.
    /// </summary>
    public class PipeLineControl : UserControl
    {
        private DataSet _dsObs = null;
        private DataTable _dtObs = null;
        private PictureBox _pbSelected = null;
        private long _pipeImageHeight = 0;
        /// <summary>
        /// Set from GetPipeLen during LoadObservations. GetObservationPosForPixelY uses it when the
        /// pixel lies below the last row box.
        /// </summary>
        private long _pipelen;
        // Performance cache for grade colors to avoid re-computing Color objects
        private readonly Dictionary<int, Color> _gradeColourCache = new Dictionary<int, Color>();

        public PipeLineControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handlers receive the ObservationIndex column of the chosen row, converted to Int32.
        /// </summary>
        public delegate void SelectionEvent(Int32 index);
        public event SelectionEvent ObservationSelected;
        public event SelectionEvent ObservationOpen;
        /// <summary>
        /// Boxes are added in the Select sort order (position, then index) with rising Top values;
        /// GetObservationPosForPixelY relies on that order.
        /// </summary>
        public ArrayList Observations { get; } = new ArrayList();

        private void PipeLineControl_Load(object sender, EventArgs e)
        {
            pbTitle.Image = (Bitmap)DrawHeader();
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// The font uses GraphicsUnit.Document (1/300 inch), and the bitmap is set to 300 dpi, so
        /// size 12 comes out as 12 pixels.
        /// </summary>
        private Bitmap DrawHeader()
        {
            Bitmap bmp = new Bitmap(455, 26, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            bmp.SetResolution(300, 300);
            Graphics g = Graphics.FromImage(bmp);
            g.Clear(Color.White);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBilinear;
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            g.TextContrast = 1;

            string sHeaderLine = "Position | Code |                Observation             | Severity |     Comments ";
            g.DrawString(sHeaderLine, new Font("Arial", 12, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Document), Brushes.Black, 5, 0, StringFormat.GenericTypographic);
            g.Dispose();

            return bmp;
        }

        /// <summary>
        /// The pipeLen argument scales the leader lines and labels the pipe end, while _pipelen
        /// comes separately from the 9999 row via GetPipeLen. A flow value of "U" draws the arrow
        /// rotated 180 degrees, "D" draws it unrotated, and any other value draws no arrow.
        /// </summary>
        public void LoadObservations(double pipeLen, DataTable dtObs, DataSet dsObs, int headerIndex, System.Drawing.Font font, string sFlow)
        {
            _dsObs = dsObs;
            _dtObs = dtObs;
            //Scroll to top
            pnlObservations.VerticalScroll.Value = 0;

            var i = 0;
            // get observation count
            int observations = dtObs.Select("HeaderIndex = " + headerIndex, "Posistion", DataViewRowState.CurrentRows).Length;
            _pipelen = GetPipeLen(headerIndex);

            //Clear the control
            foreach (PictureBox pb in Observations)
                if (pnlObservations.Controls.Contains(pb))
                    pnlObservations.Controls.Remove(pb);
            Observations.Clear();

            string txtPipeLenStart = "";
            string txtPipeLenEnd = "";
            double pipeStart = 0;
            double pipeEnd = 0;
            Bitmap pipe = null;
            int j = 0;
            int k = 0;
            int sJunctionCounter = 0;

            // Created here, but after the pipe body is drawn it is turned into a 1-pixel black pen
            // for the leader lines.
            Pen pipeColour = new Pen(Brushes.AntiqueWhite, 10);
            var pipeLinearBrush = new LinearGradientBrush(new Rectangle(1, 1, 10, 600), Color.Gray, Color.White, LinearGradientMode.Horizontal);
            Pen pipePen = new Pen(pipeLinearBrush, 10);

            // Each row gets 26 pixels, with a floor of 100 plus a 26-pixel margin: 3 rows give 78,
            // raised to 100, then 126; 10 rows give 260 + 26 = 286.
            var pipeMaxHeight = observations * 26;
            if (pipeMaxHeight < 100)
                pipeMaxHeight = 100;

            pipeMaxHeight = pipeMaxHeight + 26;

            pipe = new Bitmap(100, pipeMaxHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            pipe.SetResolution(300f, 300f);

            Graphics g = Graphics.FromImage(pipe);
            g.Clear(Color.White);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBilinear;
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            g.TextContrast = 1;

            g.DrawLine(pipePen, 50, pipeMaxHeight, 50, 0);
            pipeColour.Color = Color.Black;
            pipeColour.Width = 1;

            // The arrow sits at x 60, 20 pixels above the vertical middle of the pipe.
            var flowImage = new Bitmap(Resources.flow);
            flowImage.SetResolution(300, 300);
            if (sFlow == "U")
                flowImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
            if (sFlow == "U" || sFlow == "D")
                g.DrawImage(flowImage, 60, pipeMaxHeight / 2 - 20);

            foreach (DataRow dr in dtObs.Select("HeaderIndex = " + headerIndex, "Posistion, ObservationIndex"))
            {
                if (dr.RowState == DataRowState.Deleted) //skip this row
                    continue;

                PictureBox pb = new PictureBox();
                pb.Padding = pbTitle.Padding;
                pb.Width = pbTitle.Width;
                pb.Height = pbTitle.Height;
                pb.Left = pbTitle.Left;
                // Boxes are stacked 24 pixels apart, starting at 0.
                pb.Top = i;

                var row = dsObs.Tables["Codes"].Rows.Find(dr["Code"].ToString());
                var obsText = ObservationCode.GenerateObservation(dr, row, true);
                // A row whose observation text is empty gets no box and does not advance i, so the
                // next box takes its slot.
                if (obsText == "")
                    continue;
                toolTip1.SetToolTip(pb, obsText);
                pb.Image = (Bitmap)DrawObservation(dr, dsObs);
                // This DataRow is what the click handlers, selection methods and
                // GetObservationPosForPixelY later read back.
                pb.Image.Tag = dr;
                pb.MouseEnter += pb_MouseEnter;
                pb.MouseLeave += pb_MouseLeave;
                pb.MouseClick += pb_MouseClick;
                pb.MouseDoubleClick += pb_MouseDoubleClick;

                pnlObservations.Controls.Add(pb);
                Observations.Add(pb);
                // i is advanced before the leader line is drawn, so i - 12 is the middle of the
                // box just added: the first box has Top 0, and its line starts at y 12.
                i = i + 24;
                
                if (j != k)
                {
                    j++;
                    continue;
                }

                // pipeStart stays 0, so the start label becomes "0m" on the first drawn row.
                if (sJunctionCounter == 0)
                    txtPipeLenStart = pipeStart + "m";
                if (j == 0)
                    txtPipeLenStart = "0m";
                pipeEnd = pipeLen;

                double pos = Convert.ToDouble(dr["Posistion"]);
                // The line runs from the row's middle at x 0 to x 40, at the row's share of the
                // pipe length. For example, a pipe length of 50, a position of 12.5 and a height
                // of 126 give y = 126 × 0.25 = 31.5.
                g.DrawLine(pipeColour, 0, i - 12, 40, (float)(pipeMaxHeight * ((pos - pipeStart) / (pipeEnd - pipeStart))));

                // Overlay junctions on the pipe line.
                var code = dr["Code"].ToString();
                Bitmap junction = null;
                // A Junction column in Codes overrides the built-in list below; Rows.Find needs a
                // primary key on Codes and returns that code's row.
                bool isJunction = dsObs.Tables["Codes"].Columns.Contains("Junction");
                if (isJunction)
                {
                    isJunction = (bool)dsObs.Tables["Codes"].Rows.Find(code)["Junction"];
                }
                else
                {
                    // Codes are compared exactly, including the trailing space in "JN ".
                    if ((code == "JN ") || (code == "JX") || (code == "JXB") || (code == "JXD") || (code == "JXP"))
                        isJunction = true;
                    else
                        isJunction = false;
                }

                if (isJunction)
                {
                    // Clock values 1–5 draw the side glyph at offset -4, 7–11 draw it at offset
                    // 14, and 12 draws the top glyph at offset 5. For 6, 0 or anything else the
                    // offset stays 0 and nothing is drawn. The cast needs an Int32, non-null
                    // ClockFromAt.
                    var junctionClock = (int)dr["ClockFromAt"];
                    var offsetX = 0;
                    if ((junctionClock < 6) && (junctionClock > 0))
                    {
                        junction = PipeUi.GetLineJunction(false);
                        offsetX = -4;
                    }
                    else if ((junctionClock < 12) && (junctionClock > 6))
                    {
                        junction = PipeUi.GetLineJunction(false);
                        offsetX = 14;
                    }
                    else if (junctionClock == 12)
                    {
                        junction = PipeUi.GetLineJunction(true);
                        offsetX = 5;
                    }

                    // A nonzero offset doubles as the sign that a glyph was chosen.
                    if (offsetX != 0)
                    {
                        PointF junctionPoint = new PointF(40 + offsetX, (float)(pipeMaxHeight * ((pos- pipeStart) / (pipeEnd - pipeStart))));
                        g.DrawImage(junction, junctionPoint);
                    }
                }

                sJunctionCounter++;
                j++;
                k++;
            }

            txtPipeLenEnd = pipeLen + "m";

            // A 2.5-point font on a 300 dpi bitmap is about 10.4 pixels tall; the end label is
            // drawn 15 pixels above the bottom.
            g.DrawString(txtPipeLenStart, new Font(FontFamily.GenericSansSerif, 2.5f), Brushes.Black, 55, 0, StringFormat.GenericDefault);
            g.DrawString(txtPipeLenEnd, new Font(FontFamily.GenericSansSerif, 2.5f), Brushes.Black, 55, (pipeMaxHeight - 15), StringFormat.GenericDefault);

            // Growing pbPipe to the bitmap height is what lets the auto-scrolling panel scroll the
            // diagram; BringToFront keeps it above the row boxes.
            pbPipe.Height = pipe.Height;
            pbPipe.Image = pipe;
            pbPipe.BringToFront();

            pnlObservations.Invalidate();
            // Records the panel's height, not the pipe bitmap's.
            _pipeImageHeight = pnlObservations.Height;
        }

        /// <summary>
        /// Selects the row if it is not already selected, then raises ObservationOpen;
        /// ObservationSelected is not raised here.
        /// </summary>
        private void pb_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            if (pb != _pbSelected)
            {
                ClearSelection();
                pb.BackColor = Color.DeepSkyBlue;
                pb.Tag = "selected";
                _pbSelected = pb;
            }

            if (ObservationOpen != null)
                ObservationOpen(Convert.ToInt32(((DataRow)pb.Image.Tag)["ObservationIndex"]));
        }

        /// <summary>
        /// If the stored box is no longer in Observations (for example, after a reload), only the
        /// field is reset and no colours change.
        /// </summary>
        private void ClearSelection()
        {
            if (_pbSelected == null)
                return;

            var index = Observations.IndexOf(_pbSelected);
            if (index != -1)
            {
                ((PictureBox)Observations[index]).Tag = null;
                ((PictureBox)Observations[index]).BackColor = pbTitle.BackColor;
            }

            _pbSelected = null;
        }

        /// <summary>
        /// Matches by comparing ObservationIndex as a string, so "7" does not match "07". Selects,
        /// highlights and scrolls to the row without raising any event. Any exception is caught and
        /// only clears _pbSelected, leaving colours as they were.
        /// </summary>
        public void SelectedObservationIndex(string index)
        {
            try
            {
                foreach (PictureBox pb in Observations)
                {
                    if (((DataRow)pb.Image.Tag)["ObservationIndex"].ToString() == index)
                        // matched
                    {
                        if (pb != _pbSelected)
                            ClearSelection();
                        pb.BackColor = Color.DeepSkyBlue;
                        pb.Tag = "selected";
                        _pbSelected = pb;
                        pnlObservations.ScrollControlIntoView(pb);
                        break;
                    }
                }
            }
            catch
            {
                _pbSelected = null;
            }
        }

        /// <summary>
        /// Same matching as SelectedObservationIndex, but it raises ObservationSelected before
        /// scrolling. An exception from a handler lands in the catch, which clears _pbSelected
        /// while the box keeps its highlight.
        /// </summary>
        public void SelectedObservationIndexRaiseEvent(string index)
        {
            try
            {
                foreach (PictureBox pb in Observations)
                {
                    if (((DataRow)pb.Image.Tag)["ObservationIndex"].ToString() == index)
                        // matched
                    {
                        if (pb != _pbSelected)
                            ClearSelection();
                        pb.BackColor = Color.DeepSkyBlue;
                        pb.Tag = "selected";
                        _pbSelected = pb;
                        if (ObservationSelected != null)
                            ObservationSelected(Convert.ToInt32(((DataRow)pb.Image.Tag)["ObservationIndex"]));
                        pnlObservations.ScrollControlIntoView(pb);
                        break;
                    }
                }
            }
            catch
            {
                _pbSelected = null;
            }
        }

        /// <summary>
        /// Raises ObservationSelected on every click, even when the row was already selected.
        /// </summary>
        private void pb_MouseClick(object sender, MouseEventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            if (pb != _pbSelected)
            {
                ClearSelection();
                pb.BackColor = Color.DeepSkyBlue;
                pb.Tag = "selected";
               _pbSelected = pb;
            }
           
            if (ObservationSelected != null)
                ObservationSelected(Convert.ToInt32(((DataRow)pb.Image.Tag)["ObservationIndex"]));
        }

        /// <summary>
        /// Only unselected boxes (Tag null) revert to the title's background, so the selection
        /// colour survives the pointer leaving.
        /// </summary>
        private void pb_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            if (pb.Tag == null)
            {
                pb.BackColor = pbTitle.BackColor;
            }
        }

        /// <summary>
        /// Hover colour is applied only to unselected boxes, so it never overwrites the selection
        /// colour.
        /// </summary>
        private void pb_MouseEnter(object sender, EventArgs e)
        {
            PictureBox pb = sender as PictureBox;
            if (pb.Tag == null)
            {
                pb.BackColor = Color.ForestGreen;
            }
        }

        /// <summary>
        /// Reads Posistion from the row with ObservationIndex 9999 for this header. Convert.ToInt64
        /// rounds to the nearest whole number, ties to even, so 45.7 becomes 46 and 46.5 becomes
        /// 46. The result is 0 when the table has two rows or fewer, or when no such row exists,
        /// because the index error is swallowed.
        /// </summary>
        private long GetPipeLen(long headerIndex)
        {
            long pipeLen = 0;
            try
            {
                if (_dtObs != null && _dtObs.Rows.Count > 2)
                {
                    var mh_position = _dtObs.Select(string.Format("ObservationIndex = 9999 AND HeaderIndex = {0}", headerIndex))[0]["Posistion"];
                    pipeLen = Convert.ToInt64(mh_position);
                }
            }
            catch
            {
            }

            return pipeLen;
        }

        /// <summary>
        /// Interpolates linearly between the positions of the boxes above and below y. For example,
        /// prev Top 24 at position 10 and next Top 48 at position 20 with y 30 give 6/24 = 0.25, so
        /// the result is 12.5. Below the last box it extrapolates from _pipelen: with prev Top 48,
        /// _pipelen 60 and y 60, the scale is 1.25, so the result is 15 + 60 = 75.
        /// </summary>
        internal decimal GetObservationPosForPixelY(decimal y)
        {
            double obs_pos = 0;
            PictureBox prev = null;
            PictureBox next = null;

            foreach (PictureBox pb in Observations)
            {
                // The test is strict, so a y equal to a box's Top treats that box as the one
                // above.
                if (pb.Top > y)       // found one with a larger top
                {
                    next = pb;
                    break;
                }
                else
                    prev = pb;
            }

            if (next == null)
            {
                double my_scale = prev.Top == 0 ? 0 : _pipelen / Convert.ToDouble(prev.Top);
                double obs_top = Convert.ToDouble(y) - prev.Top;
                try
                {
                    obs_pos = Convert.ToDouble(obs_top * my_scale) + _pipelen;
                }
                catch
                {
                    obs_pos = 0;
                }
            }
            else
            {
                double diffTop = next.Top - prev.Top;       // y in the 'pixel' world
                double percentOfPipeLen = (Convert.ToDouble(y) - prev.Top) / Convert.ToDouble(diffTop);

                try
                {
                    // collect the pipe pos of prev, pipe pos of the next and the percent
                    obs_pos = Convert.ToDouble((Convert.ToDouble(((DataRow)next.Image.Tag)["Posistion"]) - Convert.ToDouble(((DataRow)prev.Image.Tag)["Posistion"])) * percentOfPipeLen) + Convert.ToDouble(((DataRow)prev.Image.Tag)["Posistion"]);
                }
                catch
                {
                    obs_pos = 0;
                }

            }

            // decimal.Round with two places rounds ties to even.
            return decimal.Round(Convert.ToDecimal(obs_pos), 2);
        }

        /// <summary>
        /// Draws a row in the same layout as DrawObservation, but from a code alone. The position
        /// argument is treated as a pixel y and converted through GetObservationPosForPixelY. The
        /// text comes from the code's ReportAs and the colour from its Grade, with no grade or
        /// comment columns.
        /// </summary>
        internal Bitmap DrawObsDropHandle(string code, decimal position)
        {
            Bitmap bmp = new Bitmap(452, 17, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            bmp.SetResolution(300f, 300f);
            Graphics g = Graphics.FromImage(bmp);
            int i = 0;
            double my_scale = (double) position / this._pipeImageHeight;
            var dv = _dtObs.Select(string.Format("Posistion >= {0}", position));
            var obs_pos = GetObservationPosForPixelY(position);
            // The format pads to width 7 with at least two integer digits: 5.5 gives "  05.50m"
            // and 123.456 gives " 123.46m".
            var posText = string.Format("{0,7:00.00}", obs_pos) + "m";

            // Check cache for grade color first
            var grade = (int)_dsObs.Tables["Codes"].Rows.Find(code)["Grade"];
            Color clr;
            if (!_gradeColourCache.TryGetValue(grade, out clr))
            {
                clr = DataManager.GetGradeColour(grade);
                _gradeColourCache.Add(grade, clr);
            }
            Pen pp = new Pen(clr);

            g.Clear(Color.White);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBilinear;
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            g.TextContrast = 1;

            g.DrawRectangle(Pens.Black, 0, i, 450, 15);
            var code_str = "";
            // Text longer than 9 characters is cut to 8, which drops the "m" and trailing digits:
            // 123456.7 gives "123456.70m", shown as "123456.7".
            if (posText.Length > 9)
                posText = posText.Substring(0, 8);
            g.DrawString(posText, new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Document), new SolidBrush(Color.FromArgb(255, pp.Color)), new RectangleF(5, i, 45, 15), StringFormat.GenericTypographic);
            code_str = code;
            // Codes longer than 6 characters are cut to 5, so "ABCDEFG" shows as "ABCDE", while a
            // 6-character code stays whole.
            if (code_str.Length > 6)
                code_str = code_str.Substring(0, 5);
            g.DrawString(code_str, new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Document), new SolidBrush(Color.FromArgb(255, pp.Color)), new RectangleF(55, i, 23, 15), StringFormat.GenericTypographic);
            code_str = _dsObs.Tables["Codes"].Rows.Find(code)["ReportAs"].ToString();
            if (code_str.Length > 43)
                code_str = code_str.Substring(0, 42);
            g.DrawString(code_str, new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Document), new SolidBrush(Color.FromArgb(255, pp.Color)), new RectangleF(90, i, 200, 15), StringFormat.GenericTypographic);

            return bmp;
        }

        /// <summary>
        /// Renders one 452 × 17 row image with position, full code, short observation, grade and
        /// comments in fixed rectangles at x 5, 55, 90, 293 and 305, all in the grade colour.
        /// </summary>
        private Bitmap DrawObservation(DataRow dr, DataSet dsObs)
        {
            Bitmap bmp = new Bitmap(452, 17, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            bmp.SetResolution(300f, 300f);
            Graphics g = Graphics.FromImage(bmp);
            int i = 0;

            // The unboxing cast needs Posistion to be stored as a double.
            var posText = string.Format("{0,7:00.00}", (double)dr["Posistion"]) + "m";

            Color clr = Color.Empty;
            // use the row's computed grade if present, otherwise the grade of the code.
            int grade;
            // A non-null ComputedGrade takes priority over the code's default Grade; the chosen
            // number also sets the colour and is printed in the grade column.
            if (dr["ComputedGrade"] != DBNull.Value)
                grade = (int)dr["ComputedGrade"];
            else
                grade = (int)dsObs.Tables["Codes"].Rows.Find(dr["Code"])["Grade"];

            if (!_gradeColourCache.TryGetValue(grade, out clr))
            {
                clr = DataManager.GetGradeColour(grade);
                _gradeColourCache.Add(grade, clr);
            }
            Pen pp = new Pen(clr);

            g.Clear(Color.White);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBilinear;
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            g.TextContrast = 1;

            g.DrawRectangle(Pens.Black, 0, i, 450, 15);
            var code_str = "";
            if (posText.Length > 9)
                posText = posText.Substring(0, 8);
            g.DrawString(posText, new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Document), new SolidBrush(Color.FromArgb(255, pp.Color)), new RectangleF(5, i, 45, 15), StringFormat.GenericTypographic);
            code_str = ObservationCode.FullCode(dr, dsObs.Tables["Codes"].Rows.Find(dr["Code"].ToString()));
            if (code_str.Length > 6)
                code_str = code_str.Substring(0, 5);
            g.DrawString(code_str, new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Document), new SolidBrush(Color.FromArgb(255, pp.Color)), new RectangleF(55, i, 23, 15), StringFormat.GenericTypographic);
            code_str = ObservationCode.GenerateShortObservation(dr, dsObs.Tables["Codes"].Rows.Find(dr["Code"].ToString()));
            if (code_str.Length > 43)
                code_str = code_str.Substring(0, 42);
            g.DrawString(code_str, new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Document), new SolidBrush(Color.FromArgb(255, pp.Color)), new RectangleF(90, i, 200, 15), StringFormat.GenericTypographic);
            code_str = grade.ToString();
            g.DrawString(code_str, new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Document), new SolidBrush(Color.FromArgb(255, pp.Color)), new RectangleF(293, i, 10, 15), StringFormat.GenericTypographic);
            code_str = dr["Comments"].ToString();
            // Comments longer than 19 characters are cut to 18.
            if (code_str.Length > 19)
                code_str = code_str.Substring(0, 18);
            g.DrawString(code_str, new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Document), new SolidBrush(Color.FromArgb(255, pp.Color)), new RectangleF(305, i, 105, 15), StringFormat.GenericTypographic);

            return bmp;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pbTitle sits at the top, 476 × 22. The auto-scrolling panel starts at y 21 and holds
        /// pbPipe at x 473 and a hidden pbCode. Row boxes copy pbTitle's size, padding and left
        /// edge, so resizing the title here resizes every row.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pbTitle = new System.Windows.Forms.PictureBox();
            this.pnlObservations = new System.Windows.Forms.Panel();
            this.pbCode = new System.Windows.Forms.PictureBox();
            this.pbPipe = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbTitle)).BeginInit();
            this.pnlObservations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPipe)).BeginInit();
            this.SuspendLayout();
            // 
            // pbTitle
            // 
            this.pbTitle.Location = new System.Drawing.Point(0, 0);
            this.pbTitle.Name = "pbTitle";
            this.pbTitle.Padding = new System.Windows.Forms.Padding(15, 2, 0, 2);
            this.pbTitle.Size = new System.Drawing.Size(476, 22);
            this.pbTitle.TabIndex = 0;
            this.pbTitle.TabStop = false;
            // 
            // pnlObservations
            // 
            this.pnlObservations.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlObservations.AutoScroll = true;
            this.pnlObservations.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlObservations.Controls.Add(this.pbCode);
            this.pnlObservations.Controls.Add(this.pbPipe);
            this.pnlObservations.Location = new System.Drawing.Point(0, 21);
            this.pnlObservations.Name = "pnlObservations";
            this.pnlObservations.Size = new System.Drawing.Size(584, 154);
            this.pnlObservations.TabIndex = 1;
            // 
            // pbCode
            // 
            this.pbCode.Location = new System.Drawing.Point(482, -18);
            this.pbCode.Name = "pbCode";
            this.pbCode.Size = new System.Drawing.Size(100, 50);
            this.pbCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbCode.TabIndex = 2;
            this.pbCode.TabStop = false;
            this.pbCode.Visible = false;
            // 
            // pbPipe
            // 
            this.pbPipe.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pbPipe.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbPipe.Location = new System.Drawing.Point(473, 0);
            this.pbPipe.Name = "pbPipe";
            this.pbPipe.Size = new System.Drawing.Size(93, 141);
            this.pbPipe.TabIndex = 0;
            this.pbPipe.TabStop = false;
            // 
            // PipeLineControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlObservations);
            this.Controls.Add(this.pbTitle);
            this.Name = "PipeLineControl";
            this.Size = new System.Drawing.Size(587, 189);
            this.Load += new System.EventHandler(this.PipeLineControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbTitle)).EndInit();
            this.pnlObservations.ResumeLayout(false);
            this.pnlObservations.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPipe)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pbTitle;
        private System.Windows.Forms.PictureBox pbPipe;
        public System.Windows.Forms.Panel pnlObservations;
        public System.Windows.Forms.PictureBox pbCode;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
