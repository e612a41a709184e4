// Stand-in for the Infragistics Excel document library (not served here).
namespace Infragistics.Documents.Excel
{
    public enum WorkbookFormat
    {
        Excel97To2003,
        Excel2007
    }
}
