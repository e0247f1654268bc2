/*
 * Plain data record for one distance reader profile; deviceName defaults to "QSB".
 */
namespace Lorvolia
{
    public class DistanceReaderProfile
    {
        public int id;
        public string profileName;
        public string deviceName = "QSB";
        public double circumference;
        public int cpr;
    }
}
