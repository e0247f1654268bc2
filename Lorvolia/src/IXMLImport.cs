namespace Lorvolia
{
    /// <summary>
    /// A survey XML file read by one of the importers (MSCC5, MSCC4, WinCan ScanProbe or MiniCam).
    /// FrmXMLImport lists its surveys by the standard it reports and reloads it after an edit.
    /// </summary>
    public interface IXMLImport
    {
        string GetStandard();

        string GetPath();

        void SetPath(string path);

        void LoadProject();
    }
}
