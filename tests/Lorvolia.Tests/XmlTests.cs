using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Lorvolia.Tests
{
    public class XmlTests : IClassFixture<DataFolder>
    {
        private static string Sample(string name) => Path.Combine(Path.GetDirectoryName(typeof(XmlTests).Assembly.Location), "data", "xml", name);

        /// <summary>
        /// The rows FrmXMLImport lists for an import, as "start|direction|finish|road|town|" and then "ok" for a row
        /// checked for import or the reason it is not.
        /// </summary>
        private static string[] Listed(IXMLImport import)
        {
            using (var form = new FrmXMLImport(import))
            {
                return ((ListView)form.Controls["_lvHeaders"]).Items.Cast<ListViewItem>()
                    .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text)) + "|" + (i.Checked ? "ok" : i.SubItems[5].Text))
                    .ToArray();
            }
        }

        [Fact]
        public void Mscc5ImportListsSectionsWithCodesAndDistances()
        {
            var import = new XMLImport(Sample("mscc5.xml"));
            Assert.Equal(new[] { "SK1001|D|SK1002|High Street|Eastwick|ok", "SK1002|U|SK1003|Mill Lane|Eastwick|ok" }, Listed(import));
            var survey = import.SurveyData.Survey[1];
            Assert.Equal(41.05m, survey.Header.ExpectedLength);
            Assert.Equal(new object[] { "MH", "DES", "MHF" }, survey.Observations.Select(o => o.GetValueFor(ItemsChoiceType.Code)));
            Assert.Equal(12.6m, survey.Observations[1].GetValueFor(ItemsChoiceType.Distance));
        }

        [Fact]
        public void Mscc4ImportListsSectionsWithCodesAndDistances()
        {
            var import = new XMLImportMSCC4(Sample("mscc4.xml"));
            Assert.Equal(new[] { "ST4001|D|ST4002|Church Road|Westby|ok" }, Listed(import));
            var survey = import.SurveyData.Survey.Single();
            Assert.Equal(18.5m, survey.Header.ExpectedLength);
            Assert.Equal(new[] { "MH", "JDM", "MHF" }, survey.Observations.Select(o => o.Code));
            Assert.Equal(4.8m, survey.Observations[1].Distance);
        }

        [Fact]
        public void ScanProbeImportListsSectionsWithCodesAndPositions()
        {
            var import = new XMLImportWincanLiteScanProbe(Sample("scanprobe.xml"));
            Assert.Equal(new[] { "MP01|D|MP02|Station Road|Northam|ok" }, Listed(import));
            var inspection = import.SurveyData.section.Single().sectioninspection;
            Assert.Equal(9.6, (double)inspection.PIDLengthEstimated);
            Assert.Equal(new[] { "MH", "CL", "MHF" }, inspection.sectionobservation.Select(o => o.podcode));
            Assert.Equal(3.4m, inspection.sectionobservation[1].poddistance);
            Assert.Equal(new TimeSpan(0, 1, 10), inspection.sectionobservation[1].podmpegposition.TimeOfDay);
        }

        [Fact]
        public void MiniCamImportListsSectionsAndRefusesOneWithoutAStartNode()
        {
            var import = new XMLImportWincanLiteMiniCam(Sample("minicam.xml"));
            Assert.Equal(new[] { "MC10|D|MC11|Park Avenue|Southby|ok", "MC11|U|MC12|Park Avenue|Southby|Start/End node type not recognized." }, Listed(import));
            var observations = import.SurveyData.section[0].sectioninspection.sectionobservation;
            Assert.Equal(new[] { "MH", "RF", "MHF" }, observations.Select(o => o.podcode));
            Assert.Equal("6.20", observations[1].poddistance);
        }
    }
}
