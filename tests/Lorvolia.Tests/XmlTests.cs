using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Lorvolia.Tests
{
    public class XmlTests
    {
        private static string Sample(string name) => Path.Combine(Path.GetDirectoryName(typeof(XmlTests).Assembly.Location), "data", "xml", name);

        [Fact]
        public void Mscc5ImportReadsSectionsCodesAndDistances()
        {
            var import = new XMLImport(Sample("mscc5.xml"));
            var surveys = import.SurveyData.Survey;
            Assert.Equal(new[] { "SK1001", "SK1002" }, surveys.Select(s => s.Header.StartNodeRef));
            Assert.Equal(41.05m, surveys[1].Header.ExpectedLength);
            Assert.Equal(new object[] { "MH", "DES", "MHF" }, surveys[1].Observations.Select(o => o.GetValueFor(ItemsChoiceType.Code)));
            Assert.Equal(12.6m, surveys[1].Observations[1].GetValueFor(ItemsChoiceType.Distance));
        }

        [Fact]
        public void Mscc4ImportReadsSectionsCodesAndDistances()
        {
            var import = new XMLImportMSCC4(Sample("mscc4.xml"));
            var survey = import.SurveyData.Survey.Single();
            Assert.Equal("ST4002", survey.Header.FinishNodeRef);
            Assert.Equal(18.5m, survey.Header.ExpectedLength);
            Assert.Equal(new[] { "MH", "JDM", "MHF" }, survey.Observations.Select(o => o.Code));
            Assert.Equal(4.8m, survey.Observations[1].Distance);
        }

        [Fact]
        public void ScanProbeImportReadsSectionsCodesAndPositions()
        {
            var import = new XMLImportWincanLiteScanProbe(Sample("scanprobe.xml"));
            var section = import.SurveyData.section.Single();
            Assert.Equal("MP02", section.PCDEndNode);
            Assert.Equal(9.6, (double)section.sectioninspection.PIDLengthEstimated);
            var observations = section.sectioninspection.sectionobservation;
            Assert.Equal(new[] { "MH", "CL", "MHF" }, observations.Select(o => o.podcode));
            Assert.Equal(3.4m, observations[1].poddistance);
            Assert.Equal(new TimeSpan(0, 1, 10), observations[1].podmpegposition.TimeOfDay);
        }

        [Fact]
        public void MiniCamImportReadsSectionsCodesAndPositions()
        {
            var import = new XMLImportWincanLiteMiniCam(Sample("minicam.xml"));
            var section = import.SurveyData.section.Single();
            Assert.Equal("MC10", section.PCDStartNode.Value);
            var observations = section.sectioninspection.sectionobservation;
            Assert.Equal(new[] { "MH", "RF", "MHF" }, observations.Select(o => o.podcode));
            Assert.Equal("6.20", observations[1].poddistance);
        }
    }
}
