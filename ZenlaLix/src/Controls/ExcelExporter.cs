/*
 * Exports to Excel in three steps that must run in order: Init asks for a target file and keeps
 * its name only on OK, CreateWorkbook shows a wait cursor and creates a workbook whose format
 * follows the file extension, and SaveWorkbook writes it and reports the outcome with localized
 * messages. A static helper reads the installed Excel version.
 */
using System;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using ZenlaLix.Errors;
using Infragistics.Documents.Excel;
using Obbera.Base;

namespace ZenlaLix.Controls
{
	public class ExcelExporter
	{
		private Workbook		_wb;
		private string			_fileName;
		private ResourceManager	_rm;

		public ExcelExporter()
		{
			_rm = new ResourceManager(
				"ZenlaLix.ZenlaLix",
				GetType().Assembly);
		} // constructor

		/// <summary>
		/// Callers go on only when this returns OK; otherwise no file name is stored for the later
		/// steps.
		/// </summary>
		public DialogResult Init()
		{
			DialogResult dRes	= DialogResult.None;
			SaveFileDialog saveFileDlg = new SaveFileDialog();		
			saveFileDlg.Filter = Localize.GetText(_rm, "ExcelFile2007") + " (*.xlsx)|*.xlsx|" + Localize.GetText(_rm, "ExcelFile") + " (*.xls)|*.xls";
			saveFileDlg.DefaultExt = "xls";
			dRes = saveFileDlg.ShowDialog();
			if (dRes == DialogResult.OK)
				_fileName	= saveFileDlg.FileName;
			return dRes;
		} // Init

		public Workbook	CreateWorkbook()
		{
			Cursor.Current = Cursors.WaitCursor;
			_wb = new Workbook();

			// Init must have returned OK first. The check ignores case: "Report.XLSX" gives the
			// 2007 format, while "report.xls" or any other ending gives 97 to 2003.
			if (_fileName.ToUpperInvariant().EndsWith(".XLSX"))
				_wb.SetCurrentFormat(WorkbookFormat.Excel2007);
			else
				_wb.SetCurrentFormat(WorkbookFormat.Excel97To2003);

			return _wb;
		} // CreateWorkbook

		public void SaveWorkbook()
		{
			try
			{
				_wb.Save(_fileName);
				Cursor.Current = Cursors.Default;
				Error.showInfo(_rm, 27017);
			}
			catch (System.IO.IOException)
			{
				Error.showError(_rm, 27016);
				Cursor.Current = Cursors.Default;
				
			}
		}

		public static int GetExcelVersionFromRegistry()
		{
			int iVersion = 0;
            try
            {
                Microsoft.Win32.RegistryKey key;
                key = Microsoft.Win32.Registry.ClassesRoot;
                Microsoft.Win32.RegistryKey subKey;
                subKey = key.OpenSubKey("Excel.Application\\CurVer", false);
                // A CurVer value of "Excel.Application.16" becomes "16" and then 16; a missing key
                // or a non-numeric value leaves the result at 0.
                String sExcelVersion = subKey.GetValue("").ToString().Replace("Excel.Application.", "");
                subKey.Close();
                iVersion = int.Parse(sExcelVersion);
            }
            catch (Exception)
            {
            }
			return iVersion;
		}

	}
}
