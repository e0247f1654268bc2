/*
 * Renders the observations of one pipe, the rows of dtObs whose HeaderIndex matches, as bitmap
 * charts. Each chart has a table of rows on the left and a vertical pipe at x 500 on the right,
 * with a leader line joining each row to its scaled position along the pipe. DrawChart splits the
 * rows into pages of 30 and appends one bitmap per page to the caller's list, while
 * DrawContinuousChart puts every row on a single bitmap. Both methods find each row's grade,
 * display text and junction flag in the dsObs "Codes" table by code, colour the row text by grade,
 * and draw junction markers from GetLineJunction, placed by clock position and flow direction.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using Lorvolia.Properties;

namespace Lorvolia
{
    /// <summary>
    /// Holds only static drawing helpers with no shared state; every Bitmap they create is returned
    /// or added to a list for the caller to own.
    /// </summary>
    public class PipeUi
    {
        /// <summary>
        /// Draws the pages from page 0 upward, and each page rescans the whole sorted row list,
        /// skipping the rows that earlier pages already drew. The returned pageCount is one less
        /// than the number of bitmaps added to bmps.
        /// </summary>
        public static int DrawChart(double pipeLen, DataTable dtObs, DataSet dsObs, int headerIndex, ref ArrayList bmps, Font font, string sFlow)
        {
            // pageCount is an integer division, and the loop runs until page reaches pageCount +
            // 1. For example, 45 rows give pageCount 1 and two bitmaps, while 60 rows give three
            // bitmaps, the last holding only the header, pipe, arrow and labels.
            int rowCount = dtObs.Select("HeaderIndex = " + (object)headerIndex, "Posistion", DataViewRowState.CurrentRows).Length;
            int pageCount = rowCount / 30;
            float rowY = 0.0f;
            string startLabel = "";
            string endLabel = "";
            double pageEnd = 0.0;
            double pageStart = 0.0;
            int page = 0;
            // rowsDone counts the rows drawn on all pages so far, rowCursor counts the rows passed
            // in the current page's scan, and rowsOnPage counts the rows drawn on this page.
            int rowCursor = 0;
            int rowsOnPage = 0;
            int rowsDone = 0;
            do
            {
                // These counters and the row offset restart for every page, but rowsDone,
                // pageStart and the labels carry over from the page before.
                rowCursor = 0;
                rowsOnPage = 0;
                rowY = 0.0f;
                Pen linePen = new Pen((Brush)Brushes.AntiqueWhite, 10f);
                Pen pipePen = new Pen((Brush)new LinearGradientBrush(new Rectangle(1, 1, 10, 600),
                    Color.Gray, Color.White, LinearGradientMode.Horizontal), 10f);
                // Full pages are 600 pixels tall, enough for 30 rows at 19 pixels each plus the
                // header. Only the final page is sized to its own rows.
                int height = 600;
                if (page == pageCount)
                {
                    height = dtObs.Select("HeaderIndex = " + (object)headerIndex, "Posistion",
                        DataViewRowState.CurrentRows).Length;
                    // For example, 45 rows leave a remainder of 15, which gives 285 pixels. That
                    // is raised to the 342 minimum, and adding 20 makes the height 362.
                    int remainder = height % 30;
                    int rowsHeight = remainder * 19;
                    if (rowsHeight < 342)
                        rowsHeight = 342;
                    height = rowsHeight + 20;
                }

                // Every page is 550 pixels wide: the table takes x 0 to 450, leader lines run to
                // 483, the pipe sits around 500, and the flow arrow and labels start at 505 to
                // 510.
                Bitmap bmp = new Bitmap(550, height, PixelFormat.Format24bppRgb);
                bmp.SetResolution(300f, 300f);
                Graphics graphics = Graphics.FromImage((Image)bmp);
                graphics.Clear(Color.White);
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                graphics.TextContrast = 1;
                // This draws the 10-pixel gradient pipe down the full height at x 500, so it
                // covers roughly x 495 to 505. The junction offsets below are placed against these
                // edges.
                graphics.DrawLine(pipePen, 500, height, 500, 0);
                linePen.Color = Color.Black;
                linePen.Width = 1f;
                // linePen is reused as the 1-pixel black pen for the leader lines.
                Bitmap image = new Bitmap((Image)Resources.flow);
                image.SetResolution(300f, 300f);
                // The arrow bitmap is turned 180 degrees for any sFlow value other than this exact
                // forward string.
                if (sFlow != ">>>> Flow >>>>")
                    image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                // The arrow is drawn to the right of the pipe, 20 pixels above the vertical middle
                // of the page.
                graphics.DrawImage((Image)image, 510, height / 2 - 20);
                string header = "Position | Code |                Observation                | Grade |     Specifics     | Image ";
                graphics.DrawString(header,
                    new Font("Arial", 12f, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Document), Brushes.Black,
                    0.0f, 0.0f, StringFormat.GenericTypographic);
                // Rows are sorted by Posistion, then ObservationIndex, so that observations at the
                // same position keep a fixed order across the scans of each page.
                foreach (DataRow dataRow in dtObs.Select("HeaderIndex = " + (object)headerIndex, "Posistion, ObservationIndex"))
                {
                    if (dataRow.RowState != DataRowState.Deleted)
                    {
                        // This skips, without drawing, the rows already drawn on earlier pages,
                        // until rowCursor catches up with rowsDone.
                        if (rowCursor != rowsDone)
                        {
                            ++rowCursor;
                        }
                        else
                        {
                            // The first row drawn on a page labels the top of the pipe with
                            // pageStart, which is the position of the last row on the page before.
                            // On the very first row of page 0, rowCursor is still 0, so the label
                            // becomes "0m".
                            if (rowsOnPage == 0)
                                startLabel = pageStart.ToString() + "m";
                            if (rowCursor == 0)
                                startLabel = "0m";
                            // The end label follows each drawn row, so after the loop it holds the
                            // last drawn row's position. It is also written in the row's position
                            // column below.
                            endLabel = dataRow["Posistion"]?.ToString() + "m";
                            try
                            {
                                // The scale for this page ends at the position of its 30th row, at
                                // index (page + 1) * 30 - 1 in the sorted selection. On a page
                                // with fewer rows, that index is past the end, the lookup throws,
                                // and the scale runs to the full pipe length.
                                pageEnd = Convert.ToDouble(
                                    dtObs.Select(
                                            "HeaderIndex = " + (object)headerIndex, "Posistion")[
                                            (page + 1) * 30 - 1]["Posistion"]);
                            }
                            catch
                            {
                                pageEnd = pipeLen;
                            }

                            double posistion = Convert.ToDouble(dataRow["Posistion"]);
                            // Rows.Find looks up the Codes row by its primary key, the observation
                            // code. The integer Grade selects a colour that is used, fully opaque,
                            // for every text cell in this row.
                            System.Drawing.Pen gradePen = new System.Drawing.Pen(DataManager.GetGradeColour((int)
                                dsObs.Tables["Codes"].Rows.Find(dataRow["Code"])["Grade"]));
                            // The first row lands at y 19, below the header at y 0. Each row box
                            // is 15 pixels tall, with a 4-pixel gap before the next.
                            rowY += 19f;
                            graphics.DrawRectangle(Pens.Black, 0.0f, rowY, 450f, 15f);
                            string text = "";
                            // Position strings of 10 or more characters are cut to 8, so a value
                            // of exactly 9 characters is kept whole. The shortened value also
                            // stays in endLabel and can become the pipe's end label.
                            if (endLabel.Length > 9)
                                endLabel = endLabel.Substring(0, 8);
                            graphics.DrawString(endLabel,
                                new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Document),
                                (Brush)new SolidBrush(
                                    Color.FromArgb(byte.MaxValue, gradePen.Color)),
                                new RectangleF(0.0f, rowY, 50f, 15f),
                                StringFormat.GenericTypographic);
                            text = dataRow["Code"].ToString();
                            // The same pattern limits each column to its cell width: codes longer
                            // than 6 become 5 characters, ReportAs text longer than 43 becomes 42,
                            // and Specifics longer than 19 becomes 18.
                            if (text.Length > 6)
                                text = text.Substring(0, 5);
                            graphics.DrawString(text,
                                new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Document),
                                (Brush)new SolidBrush(
                                    Color.FromArgb(byte.MaxValue, gradePen.Color)),
                                new RectangleF(55f, rowY, 23f, 15f),
                                StringFormat.GenericTypographic);
                            text = dsObs.Tables["Codes"].Rows.Find((object)dataRow["Code"].ToString())["ReportAs"]
                                .ToString();
                            if (text.Length > 43)
                                text = text.Substring(0, 42);
                            graphics.DrawString(text,
                                new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Document),
                                (Brush)new SolidBrush(
                                    Color.FromArgb(byte.MaxValue, gradePen.Color)),
                                new RectangleF(90f, rowY, 200f, 15f),
                                StringFormat.GenericTypographic);
                            text = dsObs.Tables["Codes"].Rows.Find((object)dataRow["Code"].ToString())["Grade"]
                                .ToString();
                            graphics.DrawString(text,
                                new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Document),
                                (Brush)new SolidBrush(
                                    Color.FromArgb(byte.MaxValue, gradePen.Color)),
                                new RectangleF(293f, rowY, 10f, 15f),
                                StringFormat.GenericTypographic);
                            text = dataRow["Specifics"].ToString();
                            if (text.Length > 19)
                                text = text.Substring(0, 18);
                            graphics.DrawString(text,
                                new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Document),
                                (Brush)new SolidBrush(
                                    Color.FromArgb(byte.MaxValue, gradePen.Color)),
                                new RectangleF(305f, rowY, 105f, 15f),
                                StringFormat.GenericTypographic);
                            // The line ends at height × (posistion − pageStart) / (pageEnd −
                            // pageStart). For example, with pageStart 0, pageEnd 120, a position
                            // of 30 and a height of 600, it ends at y 150, a quarter of the way
                            // down the pipe.
                            graphics.DrawLine(linePen, 450f, rowY + 10f, 483f,
                                (float)(height * ((posistion - pageStart) / (pageEnd - pageStart))));
                            string code = dataRow["Code"].ToString();
                            Bitmap junctionImage = null;
                            bool isJunction;
                            // A Junction column in Codes, when present, decides which codes are
                            // junctions. Without that column, only the five listed codes count as
                            // junctions.
                            if (dsObs.Tables["Codes"].Columns.Contains("Junction"))
                            {
                                isJunction = (bool)dsObs.Tables["Codes"].Rows.Find(dataRow["Code"])["Junction"];
                            }
                            else if (code == "JN" || code == "JX" || code == "JXB" || code == "JXD" || code == "JXP")
                            {
                                isJunction = true;
                            }
                            else
                            {
                                isJunction = false;
                            }

                            if (isJunction)
                            {
                                // Clock positions 3 to 5 and 7 to 9 are side connections, drawn as
                                // a flat bar on one side of the pipe. Every other value, including
                                // 6 and 12, is drawn as a round marker over the pipe.
                                int clock = (int)dataRow["ClockFromAt"];
                                int offset = 0;
                                if (clock < 6 && clock > 2)
                                {
                                    junctionImage = PipeUi.GetLineJunction(false);
                                    if (sFlow == ">>>> Flow >>>>")
                                    {
                                        // An offset of -4 puts the 10-pixel bar at x 486 to 496,
                                        // over the pipe's left edge, and 14 puts it at 504 to 514,
                                        // over the right edge. Reversing the flow direction swaps
                                        // these sides.
                                        offset = -4;
                                    }
                                    else
                                    {
                                        offset = 14;
                                    }
                                }
                                else if (clock < 10 && clock > 6)
                                {
                                    junctionImage = PipeUi.GetLineJunction(false);
                                    if (sFlow == ">>>> Flow >>>>")
                                    {
                                        offset = 14;
                                    }
                                    else
                                    {
                                        offset = -4;
                                    }
                                }
                                else
                                {
                                    junctionImage = PipeUi.GetLineJunction(true);
                                    // An offset of 5 places the 10-pixel circle at x 495 to 505,
                                    // centred on the pipe.
                                    offset = 5;
                                }

                                // The marker's top-left corner uses the same scaled y as the
                                // leader line, so the marker sits where the line meets the pipe.
                                PointF point = new PointF((float)(490 + offset),
                                    (float)(height * ((posistion - pageStart) / (pageEnd - pageStart))));
                                graphics.DrawImage((Image)junctionImage, point);
                            }

                            ++rowsOnPage;
                            ++rowCursor;
                            ++rowsDone;
                            // After the 30th row, the page stops and records that row's position
                            // as the start of the next page's scale, matching the pageEnd used on
                            // this page.
                            if (rowsOnPage == 30)
                            {
                                pageStart = Convert.ToDouble(dataRow["Posistion"]);
                                break;
                            }
                        }
                    }
                }

                // A page that ends short of 30 rows is the last page with rows, so its bottom
                // label is the full pipe length instead of the last row's position.
                if (rowsOnPage != 30)
                    endLabel = pipeLen.ToString() + "m";
                // The labels use a 2.5-point font at 300 dpi, so they are small. The start label
                // sits at the top of the pipe and the end label sits 15 pixels above the bottom.
                graphics.DrawString(startLabel, new Font(FontFamily.GenericSansSerif, 2.5f), Brushes.Black, 505f, 0.0f,
                    StringFormat.GenericDefault);
                graphics.DrawString(endLabel, new Font(FontFamily.GenericSansSerif, 2.5f), Brushes.Black, 505f,
                    (float)(height - 15), StringFormat.GenericDefault);
                // The bitmap is added to the caller's list before the Graphics is disposed, and
                // the list then owns the page image.
                bmps.Add((object)bmp);
                ++page;
                graphics.Dispose();
            } while (page != pageCount + 1);

            // Callers receive pageCount and not the number of bitmaps, which is pageCount + 1.
            return pageCount;
        }

        /// <summary>
        /// Draws the same chart as a single page holding every row, returning one bitmap sized to
        /// the row count.
        /// </summary>
        public static Bitmap DrawContinuousChart(double pipeLen, DataTable dtObs, DataSet dsObs, int headerIndex,
            Font font, string sFlow)
        {
            int rowCount = dtObs.Select("HeaderIndex = " + (object)headerIndex, "Posistion", DataViewRowState.CurrentRows)
                .Length;
            float rowY = 0.0f;
            string startLabel = "";
            string endLabel = "";
            double pageEnd = 0.0;
            double pageStart = 0.0;
            Bitmap chart = null;
            int page = 0;
            int rowsOnPage = 0;
            int rowCursor = 0;
            int rowsDone = 0;
            Pen linePen = new Pen((Brush)Brushes.AntiqueWhite, 10f);
            Pen pipePen = new Pen((Brush)new LinearGradientBrush(new Rectangle(1, 1, 10, 600),
                Color.Gray, Color.White, LinearGradientMode.Horizontal), 10f);
            // The image is 19 pixels per row, with a minimum of 100, plus 20 for the header. For
            // example, 10 rows give 210 pixels and 3 rows give 120.
            int height = rowCount * 19;
            if (height < 100)
                height = 100;
            height += 20;
            chart = new Bitmap(550, height, PixelFormat.Format24bppRgb);
            chart.SetResolution(300f, 300f);
            Graphics graphics = Graphics.FromImage((Image)chart);
            graphics.Clear(Color.White);
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            graphics.TextContrast = 1;
            graphics.DrawLine(pipePen, 500, height, 500, 0);
            linePen.Color = Color.Black;
            linePen.Width = 1f;
            Bitmap image = new Bitmap((Image)Resources.flow);
            image.SetResolution(300f, 300f);
            if (sFlow != ">>>> Flow >>>>")
                image.RotateFlip(RotateFlipType.Rotate180FlipNone);
            graphics.DrawImage((Image)image, 510, height / 2 - 20);
            string header = "Position | Code |                Observation                | Grade |     Specifics     | Image ";
            graphics.DrawString(header,
                new Font("Arial", 12f, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Document),
                Brushes.Black, 0.0f, 0.0f, StringFormat.GenericTypographic);
            foreach (DataRow dataRow in dtObs.Select("HeaderIndex = " + (object)headerIndex, "Posistion, ObservationIndex"))
            {
                if (dataRow.RowState != DataRowState.Deleted)
                {
                    // rowCursor and rowsDone start at 0 and rise together here, so no row is
                    // skipped and every non-deleted row is drawn once.
                    if (rowCursor != rowsDone)
                    {
                        ++rowCursor;
                    }
                    else
                    {
                        // pageStart stays 0 for the whole drawing, so the top label always reads
                        // "0m" from the first row.
                        if (rowsOnPage == 0)
                            startLabel = pageStart.ToString() + "m";
                        if (rowCursor == 0)
                            startLabel = "0m";
                        endLabel = dataRow["Posistion"]?.ToString() + "m";
                        try
                        {
                            // The scale ends at the 30th row's position, or at the last row's
                            // position when there are more. With fewer than 30 rows the index is
                            // out of range and the whole pipe length is used.
                            pageEnd = Convert.ToDouble(
                                dtObs.Select("HeaderIndex = " + (object)headerIndex, "Posistion")[
                                        Math.Max(30, rowCount) - 1][
                                    "Posistion"]);
                        }
                        catch
                        {
                            pageEnd = pipeLen;
                        }

                        double posistion = Convert.ToDouble(dataRow["Posistion"]);
                        System.Drawing.Pen gradePen = new System.Drawing.Pen(DataManager.GetGradeColour(
                            (int)dsObs.Tables["Codes"].Rows.Find(dataRow["Code"])["Grade"]));
                        rowY += 19f;
                        graphics.DrawRectangle(Pens.Black, 0.0f, rowY, 450f, 15f);
                        string text = "";
                        if (endLabel.Length > 9)
                            endLabel = endLabel.Substring(0, 8);
                        graphics.DrawString(endLabel,
                            new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Document),
                            (Brush)new SolidBrush(
                                Color.FromArgb(byte.MaxValue, gradePen.Color)),
                            new RectangleF(0.0f, rowY, 50f, 15f), StringFormat.GenericTypographic);
                        text = dataRow["Code"].ToString();
                        if (text.Length > 6)
                            text = text.Substring(0, 5);
                        graphics.DrawString(text,
                            new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Document),
                            (Brush)new SolidBrush(
                                Color.FromArgb(byte.MaxValue, gradePen.Color)),
                            new RectangleF(55f, rowY, 23f, 15f), StringFormat.GenericTypographic);
                        text = dsObs.Tables["Codes"].Rows.Find((object)dataRow["Code"].ToString())["ReportAs"]
                            .ToString();
                        if (text.Length > 43)
                            text = text.Substring(0, 42);
                        graphics.DrawString(text,
                            new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Document),
                            (Brush)new SolidBrush(
                                Color.FromArgb(byte.MaxValue, gradePen.Color)),
                            new RectangleF(90f, rowY, 200f, 15f), StringFormat.GenericTypographic);
                        text = dsObs.Tables["Codes"].Rows.Find((object)dataRow["Code"].ToString())["Grade"]
                            .ToString();
                        graphics.DrawString(text,
                            new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Document),
                            (Brush)new SolidBrush(
                                Color.FromArgb(byte.MaxValue, gradePen.Color)),
                            new RectangleF(293f, rowY, 10f, 15f), StringFormat.GenericTypographic);
                        text = dataRow["Specifics"].ToString();
                        if (text.Length > 19)
                            text = text.Substring(0, 18);
                        graphics.DrawString(text,
                            new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Document),
                            (Brush)new SolidBrush(
                                Color.FromArgb(byte.MaxValue, gradePen.Color)),
                            new RectangleF(305f, rowY, 105f, 15f), StringFormat.GenericTypographic);
                        // Because pageStart is 0, the ratio is simply posistion / pageEnd. For
                        // example, a row at 25 with pageEnd 100 on a 970-pixel image ends at y
                        // 242.5.
                        graphics.DrawLine(linePen, 450f, rowY + 10f, 483f,
                            (float)(height * ((posistion - pageStart) / (pageEnd - pageStart))));
                        string code = dataRow["Code"].ToString();
                        Bitmap junctionImage = null;
                        bool isJunction;
                        if (dsObs.Tables["Codes"].Columns.Contains("Junction"))
                        {
                            isJunction = (bool)dsObs.Tables["Codes"].Rows.Find(dataRow["Code"])["Junction"];
                        }
                        else if (code == "JN" || code == "JX" || code == "JXB" || code == "JXD" || code == "JXP")
                        {
                            isJunction = true;
                        }
                        else
                        {
                            isJunction = false;
                        }

                        if (isJunction)
                        {
                            int clock = (int)dataRow["ClockFromAt"];
                            int offset = 0;
                            if (clock < 6 && clock > 2)
                            {
                                junctionImage = GetLineJunction(false);
                                offset = !(sFlow == ">>>> Flow >>>>") ? 14 : -4;
                            }
                            else if (clock < 10 && clock > 6)
                            {
                                junctionImage = GetLineJunction(false);
                                offset = !(sFlow == ">>>> Flow >>>>") ? -4 : 14;
                            }
                            else
                            {
                                junctionImage = GetLineJunction(true);
                                offset = 5;
                            }

                            PointF point = new PointF((float)(490 + offset),
                                (float)(height * ((posistion - pageStart) / (pageEnd - pageStart))));
                            graphics.DrawImage((Image)junctionImage, point);
                        }

                        ++rowsOnPage;
                        ++rowCursor;
                        ++rowsDone;
                        // The loop stops once the count of drawn rows equals rowCount, which is
                        // after the last row.
                        if (rowsOnPage == rowCount)
                        {
                            pageStart = Convert.ToDouble(dataRow["Posistion"]);
                            break;
                        }
                    }
                }
            }

            // With fewer than 30 rows, the bottom label shows the pipe length, which matches the
            // scale set in the catch above. Otherwise it keeps the last row's position, possibly
            // shortened to 8 characters.
            if (rowsOnPage < 30)
                endLabel = pipeLen.ToString() + "m";
            graphics.DrawString(startLabel, new Font(FontFamily.GenericSansSerif, 2.5f), Brushes.Black, 505f, 0.0f,
                StringFormat.GenericDefault);
            graphics.DrawString(endLabel, new Font(FontFamily.GenericSansSerif, 2.5f), Brushes.Black, 505f,
                (float)(height - 15), StringFormat.GenericDefault);
            ++page;
            graphics.Dispose();
            // The caller owns the returned bitmap.
            return chart;
        }

        /// <summary>
        /// Builds a fresh junction marker each call: a 10×6 bar for side connections, or a 10×10
        /// image holding a 9×9 white circle when middle is true.
        /// </summary>
        public static Bitmap GetLineJunction(bool middle)
        {
            Bitmap bmp;
            if (!middle)
            {
                // The bar is filled entirely with a vertical gray-to-white gradient. The gradient
                // rectangle starts at (1,1), so the blend is shifted by one pixel relative to the
                // fill.
                bmp = new Bitmap(10, 6, PixelFormat.Format24bppRgb);
                bmp.SetResolution(300f, 300f);
                Graphics graphics = Graphics.FromImage((Image)bmp);
                graphics.Clear(Color.Black);
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                Brush brush = (Brush)new LinearGradientBrush(new Rectangle(1, 1, 10, 6),
                    Color.Gray, Color.White, LinearGradientMode.Vertical);
                graphics.FillRectangle(brush, 0, 0, 10, 6);
            }
            else
            {
                bmp = new Bitmap(10, 10, PixelFormat.Format24bppRgb);
                bmp.SetResolution(300f, 300f);
                Graphics graphics = Graphics.FromImage((Image)bmp);
                graphics.Clear(Color.Transparent);
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                // The circle is drawn within the 10×10 bitmap, leaving its last row and column
                // outside the ellipse.
                graphics.FillEllipse(Brushes.White, 0, 0, 9, 9);
            }

            return bmp;
        }
    }
}
