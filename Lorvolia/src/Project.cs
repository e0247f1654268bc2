using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Lorvolia
{
    class Project
    {
        public static bool ProjectNameIsUnique(string name)
        {
           
            // The match is exact and case-sensitive, so names differing only in case or spacing
            // count as unique.
            ArrayList alp = new ArrayList();

            DataManager.GetProjectCount(ref alp);//Gets all the project details into this ArrayList object

            /// Cast, Any and Lambda expressions....
            /// (prj) => name == prj.StrName

            return !(alp.Cast<Utils.ProjectDetails>().Any(prj => name == prj.StrName));
           
        }
    }
}
