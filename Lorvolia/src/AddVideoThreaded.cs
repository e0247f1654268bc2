/*
 * Runs one DataManager.AddVideo call and records its outcome in public fields for a caller to
 * poll. Work stores the result and new video id, or on an exception stores false and the exception
 * message.
 */
using System;

namespace Lorvolia
{
    public class AddVideoThreaded
    {
        readonly Utils.ProjectDetails _prj;
        readonly string _sActiveVid;

        public bool BComplete;
        public bool BSuccess;
        public string Name = "";
        public string NVidId = "";
        public string SError = "";

        public AddVideoThreaded(string sActiveVid, Utils.ProjectDetails prj, string name)
        {
            _prj = prj;
            _sActiveVid = sActiveVid;
            Name = name;
        }

        public void Work()
        {
            try
            {
                BSuccess = Lorvolia.DataManager.AddVideo(_prj, _sActiveVid, Name, out NVidId);
            }
            catch (Exception e)
            {
                BSuccess = false;
                SError = e.Message;
            }
            finally
            {
                // This runs in finally, so BComplete becomes true whether AddVideo returned or
                // threw; read the other result fields only once it is set.
                BComplete = true;
            }
        }
    }
}
