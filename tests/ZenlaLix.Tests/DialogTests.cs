/*
 * xUnit tests that open each dialog modally and drive it from inside its own message loop, using
 * the Ui helpers. Because ShowDialog blocks until the dialog closes, every test attaches its
 * driving code first, as a Shown handler or a Ui.WhenOpen timer, and that code ends by clicking a
 * button that closes the dialog. Assertions on captured values and dialog properties run only
 * after ShowDialog has returned. The exporter test works the same way: it queues answers for the
 * Save As dialog and the result message box before the calls that open them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using ZenlaLix.Climate;
using ZenlaLix.Controls;
using ZenlaLix.Forms;
using Xunit;

namespace ZenlaLix.Tests
{
    public class DialogTests
    {
        [Fact]
        public void SimpleEntryRefusesAnEmptyEntry()
        {
            using (SimpleEntry entry = new SimpleEntry { TextLabel = "Name of the location" })
            {
                // Each flag starts at the opposite of its expected value, so the asserts fail if
                // the Shown handler never runs.
                bool okAtStart = true, okWithText = false, okEmptied = true;
                entry.Shown += delegate
                {
                    TextBox box = Ui.Find<TextBox>(entry).Single();
                    Button ok = Ui.Button(entry, "OK");
                    okAtStart = ok.Enabled;
                    box.Text = "Boiler room";
                    okWithText = ok.Enabled;
                    // Emptying the box again checks that OK is disabled again, not only before the
                    // first entry.
                    box.Text = "";
                    okEmptied = ok.Enabled;
                    box.Text = "Cellar";
                    ok.PerformClick();
                };
                Assert.Equal(DialogResult.OK, entry.ShowDialog());
                Assert.False(okAtStart);
                Assert.True(okWithText);
                Assert.False(okEmptied);
                Assert.Equal("Cellar", entry.TextEntry);
                // The caption stays "Entry" whatever TextLabel is set to.
                Assert.Equal("Entry", entry.Text);
            }
        }

        [Fact]
        public void TextEnterDialogReturnsTheEnteredText()
        {
            using (TextEnterDialog dialog = new TextEnterDialog("Rename", "Enter the new name.", "Old name"))
            {
                // typed where the dialog has put the focus, as the keyboard types
                Ui.WhenOpen(f => f == dialog, f =>
                {
                    Assert.Equal("Enter the new name.", Ui.Find<TInfoBox>(dialog).Single().Text);
                    // The text goes to whichever control holds the focus, so the later assert also
                    // checks that the prefilled "Old name" does not remain alongside the typed
                    // text.
                    Ui.Type(dialog.ActiveControl, "New name");
                    Ui.Button(dialog, "OK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal("New name", dialog.TextEntered);
            }
            // A fresh dialog is needed for the cancel path because the first one is disposed at
            // the end of its using block.
            using (TextEnterDialog dialog = new TextEnterDialog("Rename", "Enter the new name.", "Old name"))
            {
                dialog.Shown += delegate { Ui.Button(dialog, "Cancel").PerformClick(); };
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
            }
        }

        [Fact]
        public void WaitDialogsCloseAfterTheirTimeAndStopCounting()
        {
            // The dialog is not in a using block, because it is still needed after ShowDialog
            // returns; it is disposed at the end.
            WaitSomeSeconds wait = new WaitSomeSeconds(2);
            TInfoBox info = Ui.Find<TInfoBox>(wait).Single();
            Assert.Equal("Please wait 2 seconds.", info.Text);
            DateTime start = DateTime.Now;
            wait.ShowDialog();
            double seconds = (DateTime.Now - start).TotalSeconds;
            // The wide range around the 2 seconds allows for timer and scheduling delays.
            Assert.InRange(seconds, 1.5, 8);
            Assert.Equal("Please wait 0 seconds.", info.Text);
            int closings = 0;
            wait.FormClosing += delegate { closings++; };
            // Pumping messages after the close shows whether the countdown timer is still running:
            // the text must stay at 0 and no second FormClosing may occur.
            Ui.Pump(1500);
            Assert.Equal("Please wait 0 seconds.", info.Text);
            Assert.Equal(0, closings);
            wait.Dispose();

            using (WaitUSBDialog usb = new WaitUSBDialog())
            {
                Assert.Equal("Data transfer", usb.Text);
                start = DateTime.Now;
                usb.ShowDialog();
                Assert.InRange((DateTime.Now - start).TotalSeconds, 0.5, 6);
            }
        }

        [Fact]
        public void SelectPrinterDialogOpensWithTheInstalledPrinters()
        {
            using (SelectPrinterDialog dialog = new SelectPrinterDialog())
            {
                int printers = 0;
                dialog.Shown += delegate
                {
                    // The count depends on the printers installed, so the asserts compare against
                    // whether any printer exists, not a fixed number.
                    printers = Ui.Find<ListBox>(dialog).Single().Items.Count;
                    Assert.Equal(printers > 0, Ui.Button(dialog, "OK").Enabled);
                    Ui.Button(dialog, "Cancel").PerformClick();
                };
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                Assert.Equal("Select printer", dialog.Text);
                // Even after Cancel, SelectedPrinter is expected to be non-empty whenever printers
                // exist.
                Assert.Equal(printers > 0, dialog.SelectedPrinter.Length > 0);
            }
        }

        [Fact]
        public void ClimateDialogFindsTheCityByZip()
        {
            using (ClimateDialog dialog = new ClimateDialog())
            {
                dialog.Shown += delegate
                {
                    TextBox zip = Ui.Find<TextBox>(dialog).Single();
                    TDataList list = Ui.Find<TDataList>(dialog).Single();
                    // a click on the City header leaves the list in ZIP order
                    typeof(ListView).GetMethod("OnColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(list, new object[] { new ColumnClickEventArgs(1) });
                    // Typing a ZIP prefix selects the matching row; its second column holds the
                    // city.
                    zip.Text = "5066";
                    Assert.Equal("Köln", list.SelectedItems[0].SubItems[1].Text);
                    // The asserted temperature and degree-day values come from the row selected by
                    // the prefix "80".
                    zip.Text = "80";
                    Ui.Button(dialog, "OK").PerformClick();
                };
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal(-16f, dialog.SelectedMinTemp());
                Assert.Equal(4000f, dialog.SelectedHeizgradtage());
            }
        }

        private static void ChooseFile(string path)
        {
            // Registered before Init opens the Save As dialog. The file-name box is the plain
            // ComboBox whose text contains no "(*." filter pattern.
            Ui.WhenOpen(f => f.Text == "Save As", dialog =>
            {
                Ui.Find<ComboBox>(dialog).First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("(*.")).Text = path;
                Ui.Button(dialog, "Save").PerformClick();
            });
        }

        [Fact]
        public void ExcelExporterWritesWorkbooksThatExcelReadersOpen()
        {
            // A unique temporary folder keeps runs apart; it is removed recursively in the finally
            // block.
            string folder = Path.Combine(Path.GetTempPath(), "zenlalix-excel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The names differ in extension and case: "Report.XLSX" must still give the XSSF
                // format and "report.xls" the HSSF format.
                foreach (string name in new[] { "Report.XLSX", "report.xls" })
                {
                    string path = Path.Combine(folder, name);
                    ExcelExporter exporter = new ExcelExporter();
                    ChooseFile(path);
                    Assert.Equal(DialogResult.OK, exporter.Init());
                    exporter.CreateWorkbook();
                    string message = null;
                    // Queued before SaveWorkbook, which shows a modal message box that would
                    // otherwise block.
                    Ui.AnswerMessageBox("OK", text => message = text);
                    exporter.SaveWorkbook();
                    Assert.Contains("The Excel file has been saved.", message);
                    using (FileStream stream = File.OpenRead(path))
                    {
                        // Reading the file back with WorkbookFactory shows the real format on
                        // disk, whatever the extension says.
                        IWorkbook workbook = WorkbookFactory.Create(stream);
                        Assert.Equal(name.EndsWith(".XLSX") ? "XSSFWorkbook" : "HSSFWorkbook", workbook.GetType().Name);
                        Assert.Equal(1, workbook.NumberOfSheets);
                    }
                }

                ExcelExporter failing = new ExcelExporter();
                // The subfolder is never created, so the save fails, while Init still returns OK
                // because the file dialog itself is answered.
                ChooseFile(Path.Combine(folder, "missing", "report.xlsx"));
                Assert.Equal(DialogResult.OK, failing.Init());
                failing.CreateWorkbook();
                string error = null;
                Ui.AnswerMessageBox("OK", text => error = text);
                failing.SaveWorkbook();
                Assert.Contains("The Excel file could not be saved.", error);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
