// Example of the ZenlaLix controls: a letter tab strip, a data list of cities, a measured-value
// field, a phase progress bar, the colour button and one button per dialog.
// Run: xvfb-run -a mono examples/ZenlaLix/bin/Debug/net48/ZenlaLixExample.exe
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Obbera.Base;
using ZenlaLix;
using ZenlaLix.Climate;
using ZenlaLix.Controls;
using ZenlaLix.Forms;

namespace ZenlaLixExample
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // The scheme is set before the form is built, because the form's BackColor comes from
            // UIDefaults.BackColor, which reads ColorScheme.Instance.
            ColorScheme.Instance.ColorSchemeType = ColorSchemeType.Office2007Blue;
            Application.Run(new ExampleForm());
        }
    }

    internal class ExampleForm : Form
    {
        /// <summary>
        /// One status label is shared by every handler on the form, and each event overwrites its
        /// text.
        /// </summary>
        private readonly TLabel m_status = new TLabel("Choose a letter, a city or a dialog.", 10, 420);

        public ExampleForm()
        {
            // The base name is looked up in the assembly that holds ColorScheme. The resource keys
            // handed to AddColumn below come from it.
            ResourceManager rm = new ResourceManager("ZenlaLix.ZenlaLix", typeof(ColorScheme).Assembly);
            Text = "ZenlaLix example";
            ClientSize = new Size(760, 450);
            BackColor = UIDefaults.BackColor;

            TAlphaControl alpha = new TAlphaControl { Location = new Point(10, 10), Width = 740, Height = 46 };
            alpha.ItemClicked += (s, e) => m_status.Text = "Letter: " + e.Text;

            TDataList cities = new TDataList { Location = new Point(10, 64), Size = new Size(400, 180) };
            cities.AddColumn(rm, "Column.ZIP.Text", "ZIP", 70, "ZIP", TColumnOrder.alphanumeric);
            cities.AddColumn(rm, "Column.City.Text", "City", 170, "City", TColumnOrder.alphanumeric);
            cities.AddColumn(rm, "Column.MinTemp.Text", "MinTemp", 150, "MinTemp", TColumnOrder.numeric);
            // Each row's field names match the field names given to AddColumn above. MinTemp holds
            // negative numbers as strings, which is why its column takes the numeric order.
            foreach (string[] city in new[] { new[] { "80331", "München", "-16" }, new[] { "10115", "Berlin", "-14" }, new[] { "50667", "Köln", "-10" } })
            {
                FieldList row = new FieldList();
                row.AddField("ZIP", city[0]);
                row.AddField("City", city[1]);
                row.AddField("MinTemp", city[2]);
                cities.AddRow(row);
            }
            cities.SelectionChanged += (s, e) => m_status.Text = "City: " + e.FieldList.GetField("City");

            TDisplayField co2 = new TDisplayField { Location = new Point(420, 64), Size = new Size(330, 80), Unit = "%", Type = 1 };
            co2.Value = "9.8";
            co2.Value = "10.2";

            TProgressControl progress = new TProgressControl { Location = new Point(420, 150), Size = new Size(330, 60) };
            // Tick positions are fractions of the bar from 0 to 1. A Value of 0.8 lies between
            // Measure at 0.6 and End at 1.
            progress.AddTick(0f, "Start");
            progress.AddTick(0.3f, "Zero");
            progress.AddTick(0.6f, "Measure");
            progress.AddTick(1f, "End");
            progress.Value = 0.8f;

            TColorButton colour = new TColorButton { Location = new Point(420, 216), Size = new Size(130, 28), Text = "Colour", ColorButton = Color.SteelBlue };
            // Color.SteelBlue has the name "SteelBlue", but a colour built from ARGB values
            // reports its hex ARGB as its name.
            colour.ColorChanged += (s, e) => m_status.Text = "Colour: " + colour.ColorButton.Name;

            PictureBox band = new PictureBox { Location = new Point(560, 216), Size = new Size(190, 40), SizeMode = PictureBoxSizeMode.StretchImage };
            // The band's bitmap is made once here with the value 0.35 between the bounds 0.2 and
            // 0.7. The PictureBox stretches it to 190 by 40.
            band.Image = new ColorBand { Value = 0.35f, LowerBound = 0.2f, HigherBound = 0.7f }.Bitmap;

            Controls.AddRange(new Control[] { alpha, cities, co2, progress, colour, band, m_status });

            // AddDialogButton moves x and y on after each button, so the calls below lay the
            // buttons out in call order.
            int x = 10, y = 260;
            AddDialogButton("Simple entry...", ref x, ref y, () =>
            {
                // TextEntry is read inside the using block, before the dialog is disposed.
                // ShowDialog's result prints as its name, such as OK.
                using (SimpleEntry entry = new SimpleEntry { TextLabel = "Name of the location:" })
                    return entry.ShowDialog(this) + " " + entry.TextEntry;
            });
            AddDialogButton("Text entry...", ref x, ref y, () =>
            {
                using (TextEnterDialog dialog = new TextEnterDialog("Rename", "Enter the new name of the measurement.", "Boiler 1"))
                    return dialog.ShowDialog(this) + " " + dialog.TextEntered;
            });
            AddDialogButton("Columns...", ref x, ref y, () => cities.AdaptColumns().ToString());
            AddDialogButton("Climate data...", ref x, ref y, () =>
            {
                using (ClimateDialog dialog = new ClimateDialog())
                    return dialog.ShowDialog(this) + " " + dialog.SelectedMinTemp() + " °C";
            });
            AddDialogButton("Printer...", ref x, ref y, () =>
            {
                using (SelectPrinterDialog dialog = new SelectPrinterDialog())
                    return dialog.ShowDialog(this) + " " + dialog.SelectedPrinter;
            });
            AddDialogButton("Wait 3 seconds", ref x, ref y, () =>
            {
                using (WaitSomeSeconds wait = new WaitSomeSeconds(3))
                    wait.ShowDialog(this);
                return "waited";
            });
            AddDialogButton("USB transfer", ref x, ref y, () =>
            {
                using (WaitUSBDialog wait = new WaitUSBDialog())
                    wait.ShowDialog(this);
                return "transferred";
            });
            AddDialogButton("Excel export...", ref x, ref y, () =>
            {
                ExcelExporter exporter = new ExcelExporter();
                // Any result of Init other than OK ends here without creating or saving a
                // workbook.
                if (exporter.Init() != DialogResult.OK)
                    return "not exported";
                // The workbook is created before it is saved.
                exporter.CreateWorkbook();
                exporter.SaveWorkbook();
                return "exported";
            });
        }

        /// <summary>
        /// Buttons are 175 wide at steps of 185, and a new row starts 36 lower once x passes 600.
        /// Starting at x = 10, buttons go at 10, 195, 380 and 565, after which x = 750 wraps. So
        /// there are four per row, and the eight buttons fill rows at y 260 and 296.
        /// </summary>
        private void AddDialogButton(string text, ref int x, ref int y, Func<string> open)
        {
            TButtonEx button = new TButtonEx(null, null, TButtonEx.Schemes.Blue) { Text = text, Location = new Point(x, y), Size = new Size(175, 28) };
            // The click runs open only when pressed and adds its returned text after the button's
            // caption.
            button.Click += delegate { m_status.Text = text + " " + open(); };
            Controls.Add(button);
            x += 185;
            if (x > 600)
            {
                x = 10;
                y += 36;
            }
        }
    }
}
