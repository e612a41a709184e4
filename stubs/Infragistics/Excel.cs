// Stand-in for the Infragistics Excel document library (not served here): a workbook that hands
// on to NPOI, XSSF for the 2007 format (.xlsx) and HSSF for 97 to 2003 (.xls).
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Infragistics.Documents.Excel
{
    public enum WorkbookFormat
    {
        Excel97To2003,
        Excel2007
    }

    public class Workbook
    {
        private IWorkbook m_workbook = new HSSFWorkbook();

        /// <summary>Starts the workbook anew in the given file format.</summary>
        public void SetCurrentFormat(WorkbookFormat format)
        {
            m_workbook = format == WorkbookFormat.Excel2007 ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
        }

        /// <summary>Writes the workbook; a workbook without sheets gets an empty "Sheet1".</summary>
        public void Save(string fileName)
        {
            if (m_workbook.NumberOfSheets == 0)
                m_workbook.CreateSheet("Sheet1");
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                m_workbook.Write(stream);
        }
    }
}
