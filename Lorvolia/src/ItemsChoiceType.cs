namespace Lorvolia
{
    /// <summary>
    /// Names the element each SurveyGroupSurveyObservation.Items entry was read from, so the
    /// members are the observation's element names.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.wrcplc.co.uk/srm/mscc", IncludeInSchema=false)]
    public enum ItemsChoiceType
    {
        ClockRefAtFrom,
        ClockRefTo,
        Code,
        ContinuousDefect,
        Dimension1,
        Dimension2,
        Distance,
        Joint,
        Material,
        Percentage,
        PhotographRefs,
        Remarks,
        VideoRef,
        Band,
    }
}
