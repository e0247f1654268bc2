using System.Xml.Serialization;

namespace Lorvolia
{
	/// <summary>
	/// The exportdata file written by a WinCan ScanProbe (MaxProbe, cnameprefix="maxprobe"), laid
	/// out like WincanMiniCamXML. Here the section, inspection and observation values are plain
	/// element text, typed as the import reads them.
	/// </summary>
	public class ScanprobeWincanXML {

		/// <summary>
		/// No ElementName is given, so the root element must be named exportdata. Because Namespace
		/// is empty, it must also carry no namespace.
		/// </summary>
		[XmlType(AnonymousType=true)]
		[XmlRoot(Namespace="", IsNullable=false)]
		public class exportdata {

			/// <summary>
			/// Each section element sits directly under the root, with no wrapping element around
			/// the list.
			/// </summary>
			[XmlElement("section")]
			public exportdataSection[] section { get; set; }
		}

		[XmlType(AnonymousType=true)]
		public class exportdataSection {

			public string PCDStartNode { get; set; }

			public string PCDEndNode { get; set; }

			public string PCDStartStreetName { get; set; }

			public string PCDCityName { get; set; }

			public string PCDPipeMaterial { get; set; }

			/// <summary>
			/// The element must hold a whole number from 0 to 65535, or deserialization fails.
			/// </summary>
			public ushort PCDPipeDimension1 { get; set; }

			public string PCDPipeShape { get; set; }

			public string PCDUsage { get; set; }

			public decimal PCDStartDepth { get; set; }

			public decimal PCDEndDepth { get; set; }

			public string PCDType { get; set; }

			public string PCDFlowControl { get; set; }

			public exportdataSectionSectioninspection sectioninspection { get; set; }
		}

		[XmlType(AnonymousType=true)]
		public class exportdataSectionSectioninspection {

			public string PIDDirection { get; set; }

			public decimal PIDLengthEstimated { get; set; }

			public string PIDWeather { get; set; }

			/// <summary>
			/// Only a date is read here, so the time of day stays at midnight.
			/// </summary>
			[XmlElement(DataType="date")]
			public System.DateTime PIDDate { get; set; }

			public string PIDPurpose { get; set; }

			public string PIDOperator { get; set; }

			public string PIDClient { get; set; }

			/// <summary>
			/// Only the time of day is meaningful here, because the element carries no date.
			/// </summary>
			[XmlElement(DataType="time")]
			public System.DateTime PIDTime { get; set; }

			/// <summary>
			/// Each sectionobservation sits directly under sectioninspection, with no wrapping
			/// element.
			/// </summary>
			[XmlElement("sectionobservation")]
			public exportdataSectionSectioninspectionSectionobservation[] sectionobservation { get; set; }
		}

		/// <summary>
		/// podmpegposition is the video position as a time of day, e.g. 00:01:23.
		/// </summary>
		[XmlType(AnonymousType=true)]
		public class exportdataSectionSectioninspectionSectionobservation {

			public decimal poddistance { get; set; }

			public string podcode { get; set; }

			public string podtext { get; set; }

			public string podmovie { get; set; }

			[XmlElement(DataType="time")]
			public System.DateTime podmpegposition { get; set; }

			public string PODPicture1 { get; set; }

			public string PODFromClock { get; set; }

			public string PODToClock { get; set; }

			public string PODQuantification1 { get; set; }

			public string PODQuantification2 { get; set; }

			public string PODRemarks { get; set; }
		}
	}
}
