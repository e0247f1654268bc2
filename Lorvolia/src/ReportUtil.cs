namespace Lorvolia
{
    /// <summary>
    /// Helpers the report builders share.
    /// </summary>
    public static class ReportUtil
    {
        /// <summary>
        /// The contractor the project names, which the reports show.
        /// </summary>
        public static Utils.Contractor GetActiveContractor(Utils.ProjectDetails prj) => DataManager.GetProjectContractor(prj);
    }
}
