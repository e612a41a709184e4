/*
 * Builds the ZenlaLix WinForms controls, hosts them in forms through the Ui helpers and drives
 * them by setting properties, invoking protected event methods and clicking buttons in dialogs.
 * Results are read from properties, raised events or painted bitmaps. ColorScheme.Instance is
 * shared state: tests that change its scheme or scale factor restore it in finally. Parallel runs
 * are disabled for the whole assembly, so the singleton and the focus are never contended. Dialog
 * actions are registered with Ui.WhenOpen before the call that opens the dialog.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Obbera.Base;
using ZenlaLix.Controls;
using ZenlaLix.DisplayOrder;
using ZenlaLix.Favorites;
using ZenlaLix.Graph;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenlaLix.Tests
{
    /// <summary>
    /// Hosted forms are disposed in finally so that a failing assertion leaves no window behind for
    /// the next test.
    /// </summary>
    public class ControlTests
    {
        /// <summary>
        /// Captions and texts are read from the ZenlaLix.ZenlaLix resources of the assembly that
        /// holds ColorScheme, as the controls themselves read them.
        /// </summary>
        private static readonly ResourceManager Resources = new ResourceManager("ZenlaLix.ZenlaLix", typeof(ColorScheme).Assembly);

        [Fact]
        public void ColorSchemeSwitchRaisesColorsChangedAndSetsTheColours()
        {
            // The radio button is created before the switch, so it shows whether existing controls
            // follow a scheme change.
            TRadioButton radio = new TRadioButton();
            int raised = 0;
            EventHandler handler = delegate { raised++; };
            ColorScheme.Instance.ColorsChanged += handler;
            try
            {
                ColorScheme.Instance.ColorSchemeType = ColorSchemeType.Office2007User;
                // A single assignment raises ColorsChanged exactly once.
                Assert.Equal(1, raised);
                Assert.Equal(Color.FromArgb(239, 244, 249), UIDefaults.BackColor);
                Assert.Equal(Color.FromArgb(76, 83, 92), radio.ForeColor);

                // The scale factor is passed on to UIDefaults and to the size of buttons created
                // afterwards. At 1.25, this button measures 162 by 28.
                ColorScheme.Instance.ScaleFactor = 1.25f;
                Assert.Equal(1.25f, UIDefaults.ScaleFactor);
                using (TButtonEx button = new TButtonEx(Resources, "OK", TButtonEx.Schemes.Blue))
                    Assert.Equal(new Size(162, 28), button.Size);
            }
            finally
            {
                // Unhooking comes first, so the counter is not affected by the reset. The scale is
                // then reset before the scheme.
                ColorScheme.Instance.ColorsChanged -= handler;
                ColorScheme.Instance.ScaleFactor = 1.0f;
                ColorScheme.Instance.ColorSchemeType = ColorSchemeType.Standard;
            }
            // After Standard is assigned, the scheme reads back as SystemColor, and the radio
            // button is black again.
            Assert.Equal(ColorSchemeType.SystemColor, ColorScheme.Instance.ColorSchemeType);
            Assert.Equal(Color.Black, radio.ForeColor);
        }

        [Fact]
        public void ColorBandsPaintTheirScales()
        {
            ColorBand band = new ColorBand { Value = 0.5f, LowerBound = 0.2f, HigherBound = 0.8f, Text = "CO", Labels = new[] { "L", "M", "H" } };
            using (Bitmap bitmap = band.Bitmap)
            {
                // The bitmap has the same 4000 by 700 size whatever the band's bounds are.
                Assert.Equal(new Size(4000, 700), bitmap.Size);
                // x = 600 and 3400 are 15 % and 85 % of the width, near the two ends of the scale.
                Color left = bitmap.GetPixel(600, 200), right = bitmap.GetPixel(3400, 200);
                Assert.True(left.G > left.R, "green at the low end: " + left);
                Assert.True(right.R > right.G, "red at the high end: " + right);
            }

            ColorBandEx bandEx = new ColorBandEx { Value = 0.3f, LowerBound1 = 0.1f, HigherBound1 = 0.4f, LowerBound2 = 0.5f, HigherBound2 = 0.9f, TextRange1 = "A", TextRange2 = "B" };
            using (Bitmap bitmap = bandEx.Bitmap)
            {
                Color left = bitmap.GetPixel(600, 550), right = bitmap.GetPixel(3400, 550);
                Assert.True(left.B > left.R && right.R > right.B, "blue to red: " + left + " " + right);
                // the first range bar covers 0.1 to 0.4 of the scale above it, not beyond
                Assert.NotEqual(bitmap.GetPixel(1000, 550), bitmap.GetPixel(1000, 200));
                Assert.Equal(bitmap.GetPixel(3000, 550), bitmap.GetPixel(3000, 200));
            }

            // a single label is drawn too
            band.Labels = bandEx.Labels = new[] { "M" };
            band.Bitmap.Dispose();
            bandEx.Bitmap.Dispose();
        }

        [Fact]
        public void AlphaControlReportsTheChosenLetter()
        {
            TAlphaControl alpha = new TAlphaControl();
            Form host = Ui.Host(alpha);
            try
            {
                // The "*" tab plus 26 others.
                Assert.Equal(27, alpha.Tabs.Count);
                Assert.Equal("All", alpha.Tabs["*"].Text);
                Assert.Equal("*", alpha.SelectedTab);
                string clicked = null;
                // The handler records the letter that ItemClicked reports.
                alpha.ItemClicked += (s, e) => clicked = e.Text;

                // Setting SelectedTab in code raises ItemClicked as well.
                alpha.SelectedTab = "B";
                Assert.Equal("B", clicked);
                ((TabControl)alpha).SelectedIndex = 3; // as a click on the tab "C"
                Assert.Equal("C", clicked);
                Assert.Equal("C", alpha.SelectedTab);
            }
            finally
            {
                host.Dispose();
            }
        }

        [Fact]
        public void ButtonsTakeCaptionAndTheirLookFromTheResources()
        {
            // The caption comes from the resource key "AddAll".
            using (TButtonX button = new TButtonX(Resources, "AddAll"))
                Assert.Equal("Add all >>", button.Text);

            TButtonEx buttonEx = new TButtonEx(Resources, "OK", TButtonEx.Schemes.Green);
            TButtonXInfragistics ultra = new TButtonXInfragistics(Resources, "Cancel");
            Form host = Ui.Host(buttonEx, ultra);
            try
            {
                Assert.Equal("OK", buttonEx.Text);
                // the notched outline keeps the button's pixels (Mono shows nothing for an empty region)
                Assert.NotEmpty(buttonEx.Region.GetRegionScans(new System.Drawing.Drawing2D.Matrix()));
                // The corner pixel lies outside the notched region, whereas the centre lies inside
                // it.
                Assert.False(buttonEx.Region.IsVisible(0, 0));
                Assert.True(buttonEx.Region.IsVisible(buttonEx.Width / 2, buttonEx.Height / 2));
                Assert.Equal("Cancel", ultra.Text);
                Assert.Equal(ColorScheme.Instance.ButtonNormalBegin, ultra.Appearance.BackColor);
                using (Bitmap normal = Ui.Paint(buttonEx))
                {
                    // Invoking OnMouseEnter puts the button into its hover look before it is
                    // painted a second time.
                    Ui.Mouse(buttonEx, "OnMouseEnter");
                    Bitmap hover = Ui.Paint(buttonEx);
                    // The pixels are sampled 10 px from the left and 4 px above the bottom edge,
                    // inside the gradient.
                    Color bottomNormal = normal.GetPixel(10, buttonEx.Height - 4);
                    Color bottomHover = hover.GetPixel(10, buttonEx.Height - 4);
                    Assert.True(bottomNormal.G > bottomNormal.R + 50, "green gradient: " + bottomNormal);
                    // When hovered, the gradient at the bottom is less saturated than in the
                    // normal look.
                    Assert.True(bottomHover.GetSaturation() < bottomNormal.GetSaturation(), bottomHover + " " + bottomNormal);
                    hover.Dispose();
                }
            }
            finally
            {
                host.Dispose();
            }
        }

        [Fact]
        public void ColorButtonPicksFromThePaletteAndCancelRestores()
        {
            // With LivePreview on, the button takes on the colour under the mouse while the dialog
            // is still open.
            TColorButton button = new TColorButton { LivePreview = true };
            Form host = Ui.Host(button);
            try
            {
                int changes = 0;
                button.ColorChanged += delegate { changes++; };
                Ui.WhenOpen(f => f.GetType().Name == "TColorDialog", dialog =>
                    Ui.Mouse(dialog.Controls.OfType<Panel>().First(p => p.BackColor == Color.Red), "OnMouseUp"));
                button.PerformClick();
                Assert.Equal(Color.Red, button.ColorButton);
                Assert.Equal(1, changes);

                Ui.WhenOpen(f => f.GetType().Name == "TColorDialog", dialog =>
                {
                    Ui.Mouse(dialog.Controls.OfType<Panel>().First(p => p.BackColor == Color.Navy), "OnMouseEnter");
                    // Hovering over navy already changes ColorButton and counts as a change.
                    Assert.Equal(Color.Navy, button.ColorButton);
                    ((Form)dialog).CancelButton.PerformClick();
                });
                button.PerformClick();
                Assert.Equal(Color.Red, button.ColorButton);
                // Three changes: red from the first pick, navy as preview, and red again when the
                // cancel restores it.
                Assert.Equal(3, changes);
            }
            finally
            {
                host.Dispose();
            }
        }

        [Fact]
        public void ComboBoxCompletesTypedTextAndStaysDirty()
        {
            TComboBox combo = new TComboBox();
            combo.Items.AddRange(new object[] { "Berlin", "Bremen", "Hamburg" });
            Form host = Ui.Host(combo);
            try
            {
                // An empty text is the clean starting state.
                combo.Text = "";
                Assert.False(combo.IsDirty());
                combo.Focus();
                // Typing "Ham" completes to the only matching item.
                Ui.Type(combo, "Ham");
                Assert.Equal("Hamburg", combo.Text);
                Assert.True(combo.IsDirty());

                combo.ErrorString = "Unknown city";
                // A non-empty ErrorString turns the background beige.
                Assert.Equal(Color.Beige, combo.BackColor);
                // With the active control cleared, Focus enters the box anew, which is what shows
                // the balloon.
                host.ActiveControl = null;
                combo.Focus(); // entering shows the error in a balloon
                // Messages are pumped for 50 ms so that the balloon is actually shown before the
                // error is cleared.
                Ui.Pump(50);
                combo.ErrorString = "";
                // Clearing the error gives the box back a background other than beige.
                Assert.NotEqual(Color.Beige, combo.BackColor);
            }
            finally
            {
                host.Dispose();
            }
        }

        private static TDataList CityList()
        {
            TDataList list = new TDataList();
            // The header text comes from the resource key. The later columns pass a null
            // ResourceManager and use their text as it is.
            list.AddColumn(Resources, "Column.ZIP.Text", "ZIP", 60, "ZIP", TColumnOrder.alphanumeric);
            list.AddColumn(null, "Degree days", "Days", 80, "Days", TColumnOrder.numeric);
            list.AddColumn(null, "Checked", "Checked", 80, "Checked", TColumnOrder.date);
            // The three rows are out of order in every column, so each sort has to move them.
            string[,] rows = { { "80331", "4000", "2024-03-01" }, { "10115", "900", "2023-12-24" }, { "50667", "3200", "2024-01-15" } };
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                FieldList row = new FieldList();
                row.AddField("ZIP", rows[i, 0]);
                row.AddField("Days", rows[i, 1]);
                row.AddField("Checked", rows[i, 2]);
                list.AddRow(row);
            }
            return list;
        }

        private static string[] Column(TDataList list, int column)
        {
            // Reads one column's cell texts in the order the list currently shows its rows.
            return list.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
        }

        [Fact]
        public void DataListSortsByTheClickedColumnInItsOrder()
        {
            TDataList list = CityList();
            Form host = Ui.Host(list);
            try
            {
                Assert.Equal("ZIP", list.Columns[0].Text);
                // Invoking the protected OnColumnClick stands in for a click on the column header.
                Action<int> click = column => typeof(ListView).GetMethod("OnColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(list, new object[] { new ColumnClickEventArgs(column) });
                click(1);
                // Compared as text, "900" would come last.
                Assert.Equal(new[] { "900", "3200", "4000" }, Column(list, 1));   // numeric, not "3200" < "4000" < "900"
                click(0);
                Assert.Equal(new[] { "10115", "50667", "80331" }, Column(list, 0));

                // a cell that is no date goes first, wherever it stood (here second, by the days)
                FieldList unknown = new FieldList();
                unknown.AddField("ZIP", "01067");
                unknown.AddField("Days", "2000");
                unknown.AddField("Checked", "n.a.");
                list.AddRow(unknown);
                // Sorting by days first puts the new row (2000) second, so the date sort below has
                // to move it to the top.
                click(1);
                click(2);
                Assert.Equal(new[] { "n.a.", "2023-12-24", "2024-01-15", "2024-03-01" }, Column(list, 2));
            }
            finally
            {
                host.Dispose();
            }
        }

        [Fact]
        public void DataListSelectionHandsOnTheRowAndAdaptColumnsHidesTheUnticked()
        {
            TDataList list = CityList();
            Form host = Ui.Host(list);
            try
            {
                FieldList selected = null;
                // SelectionChanged hands over the FieldList of the selected row.
                list.SelectionChanged += (s, e) => selected = e.FieldList;
                list.Items[2].Selected = true;
                Assert.Equal("50667", selected.GetField("ZIP"));
                Assert.Equal("3200", selected.GetField("Days"));

                Ui.WhenOpen(f => f.GetType().Name == "AdaptColumnsDialog", dialog =>
                {
                    CheckBox[] boxes = Ui.Find<CheckBox>(dialog).ToArray();
                    Assert.Equal(3, boxes.Length);
                    Assert.True(boxes.All(b => b.Checked));
                    boxes[1].Checked = false;
                    Ui.Button(dialog, "OK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, list.AdaptColumns());
                // The unticked column is hidden by setting its width to 0, while the others keep
                // theirs.
                Assert.Equal(new[] { 60, 0, 80 }, list.Columns.Cast<ColumnHeader>().Select(c => c.Width).ToArray());

                Ui.WhenOpen(f => f.GetType().Name == "AdaptColumnsDialog", dialog =>
                {
                    CheckBox[] boxes = Ui.Find<CheckBox>(dialog).ToArray();
                    // The dialog opens with the current state, so the second column is still
                    // unticked.
                    Assert.False(boxes[1].Checked);
                    boxes[1].Checked = true;
                    boxes[2].Checked = false;
                    Ui.Button(dialog, "Cancel").PerformClick();
                });
                Assert.Equal(DialogResult.Cancel, list.AdaptColumns());
                // Cancel throws away both changes made in the dialog.
                Assert.Equal(new[] { 60, 0, 80 }, list.Columns.Cast<ColumnHeader>().Select(c => c.Width).ToArray());
            }
            finally
            {
                host.Dispose();
            }
        }

        [Fact]
        public void DisplayFieldShowsValueMeanMinimumAndMaximum()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The invariant culture makes "10.5" parse and the results format with a point.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                TDisplayField field = new TDisplayField { Unit = "ppm" };
                // The history holds 10.5, *12.5, 8.0 and "n.a."; the star marks a value.
                field.Value = "10.5";
                field.Value = "*12.5";
                field.Value = "8.0";
                field.Value = "n.a.";
                string[] shown = new string[4];
                for (int type = 0; type < 4; type++)
                {
                    field.Type = type;
                    shown[type] = field.DisplayValue;
                }
                // Type 0 is the latest value. Type 1 is the mean of the three numbers, 31 / 3 ≈
                // 10.3. Types 2 and 3 are the minimum 8.0 and the maximum 12.5. Because one of the
                // values is starred, the star is carried into all three results.
                Assert.Equal(new[] { "n.a.", "*10.3", "*8.0", "*12.5" }, shown);

                // Reset clears the history, so the mean of the single value 3.25 is shown
                // unrounded and without a star.
                field.Reset();
                field.Value = "3.25";
                field.Type = 1;
                Assert.Equal("3.25", field.DisplayValue);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DisplayListKeepsLinesAndLinksMailAddresses()
        {
            TDisplayList list = new TDisplayList { Width = 400, Height = 200 };
            Form host = Ui.Host(list);
            try
            {
                // The "<bold>" prefix draws the label in bold and is not part of the text that
                // GetLines returns.
                list.AddLine("<bold>Customer", "Muster GmbH");
                list.AddLine("Mail", "info@muster.de");
                list.AddLine("Phone", "", "(office)");
                // The line is found again by its label, including the prefix.
                list.UpdateLine("<bold>Customer", "Muster AG");
                // The bold line joins label and value with one space, and the plain line pads its
                // label to 9 characters. The phone line with an empty value is not returned.
                Assert.Equal(new[] { "Customer Muster AG", "Mail".PadRight(9) + "info@muster.de" }, list.GetLines());

                Ui.Paint(list).Dispose();
                // The address in the second line is a link: the hand cursor over it, a click
                // hands it to the mail program (none here, which the link survives).
                int nameWidth = TextRenderer.MeasureText("Customer", new Font(list.Font, FontStyle.Bold)).Width;
                // 1.5 line heights plus 2 px lands in the middle of the second line.
                int y = list.Font.Height * 3 / 2 + 2;
                // 25 px beyond the width of the bold label lies within the mail address.
                Ui.Mouse(list, "OnMouseMove", nameWidth + 25, y);
                Assert.Equal(Cursors.Hand, Cursor.Current);
                Ui.Mouse(list, "OnMouseDown", nameWidth + 25, y);
                Ui.Mouse(list, "OnMouseUp", nameWidth + 25, y);
                // At x = 5 the mouse is over the label, and the cursor falls back to the default.
                Ui.Mouse(list, "OnMouseMove", 5, y);
                Assert.Equal(Cursors.Default, Cursor.Current);
            }
            finally
            {
                host.Dispose();
            }
        }

        [Fact]
        public void ListBoxInsertsInAlphabeticalOrder()
        {
            TListBox list = new TListBox();
            foreach (string city in new[] { "München", "berlin", "Köln", "Aachen" })
                list.AddOrdered(city);
            // The order ignores case, so "berlin" sits between "Aachen" and "Köln".
            Assert.Equal(new[] { "Aachen", "berlin", "Köln", "München" }, list.Items.Cast<string>().ToArray());
        }

        [Fact]
        public void ProgressControlFillsThePhasesUpToTheValue()
        {
            TProgressControl progress = new TProgressControl { Width = 230, Height = 60, BackColor = Color.White };
            Form host = Ui.Host(progress);
            try
            {
                foreach (float tick in new[] { 0f, 0.25f, 0.5f, 1f })
                    progress.AddTick(tick, tick.ToString());
                progress.Value = 0.75f;
                progress.Value = 1.5f; // out of range: ignored
                Assert.Equal(0.75f, progress.Value);
                using (Bitmap bitmap = Ui.Paint(progress))
                {
                    // 200 px wide from x = 15: green to 65, black to 115, blue to 165, white after.
                    Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(40, 45).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(90, 45).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(140, 45).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(190, 45).ToArgb());
                }
            }
            finally
            {
                host.Dispose();
            }
        }

        [Fact]
        public void DisplayOrderPanelMovesChannelsAndKeepsAlarmLimits()
        {
            DisplayOrderPanel panel = new DisplayOrderPanel(true, true) { Width = 650, Height = 400 };
            Form host = Ui.Host(panel);
            try
            {
                FieldList groups = new FieldList();
                groups.AddField("Flue", "<Group><Channel><ID>O2</ID><CanID>0</CanID><Selected>1</Selected></Channel>"
                    + "<Channel><ID>CO</ID><CanID>2</CanID><Selected>1</Selected></Channel>"
                    + "<Channel><ID>NO</ID><CanID>0</CanID><Selected>0</Selected></Channel></Group>");
                // In the group, O2 and CO are selected and NO is not.
                panel.InstrumentGroups = groups;
                panel.PreferedInstrumentGroup = "Flue";
                int changes = 0;
                panel.OrderChanged += delegate { changes++; };
                panel.AvailableChannels = new[] { "O2 (1)", "CO (2)", "CO (3)", "NO (1)" };
                // Of the four channels offered, only O2 (1) and CO (2) are kept.
                Assert.Equal(new[] { "O2 (1)", "CO (2)" }, panel.AvailableChannels);
                Assert.Equal(new[] { "O2 (1)", "CO (2)" }, panel.DisplayChannels);

                // The second ListView is the list of displayed channels.
                ListView display = panel.Controls.OfType<ListView>().ElementAt(1);
                display.Items[1].Selected = true;
                Ui.Button(panel, "Up").PerformClick();
                Assert.Equal(new[] { "CO (2)", "O2 (1)" }, panel.DisplayChannels);

                display.Items[0].Selected = true;
                panel.Controls.OfType<TRadioButton>().Single(r => r.Text == "Lower limit").Checked = true;
                panel.Controls.OfType<TTextBox>().Single().Text = "50";
                // A lower limit is stored with a "#" in front of the number, under the channel's
                // name.
                Assert.Equal("#50", panel.AlarmLimits.GetField("CO (2)"));

                Ui.Button(panel, "< Remove").PerformClick();
                Assert.Equal(new[] { "O2 (1)" }, panel.DisplayChannels);
                // Only a lower bound on the count is asserted, not which steps raised the event.
                Assert.True(changes >= 3);
            }
            finally
            {
                host.Dispose();
            }
        }

        [Fact]
        public void DecimalMaskLetsOnlyANumberThrough()
        {
            TTextBox box = new TTextBox { Masked = TTextBox.Mask.DecimalNumber };
            Form host = Ui.Host(box);
            try
            {
                box.Focus();
                // Using the current culture's separator lets the test pass under any culture.
                string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                Ui.Type(box, "-1a2" + separator + "5" + separator + "-");
                // The letter, the second separator and the minus that is not at the start are all
                // dropped.
                Assert.Equal("-12" + separator + "5", box.Text);
            }
            finally
            {
                host.Dispose();
            }
        }

        [Fact]
        public void FavoritesRaiseClickedWithTheItemIndex()
        {
            TFavorites favorites = new TFavorites();
            // The third argument is the number that Clicked reports, here 7 and 3, not the item's
            // position.
            favorites.Items.Add(new Bitmap(16, 16), "Customers", 7);
            favorites.Items.Add(new Bitmap(16, 16), "Devices", 3);
            Form host = Ui.Host(favorites);
            try
            {
                int clicked = -1;
                favorites.Clicked += (s, e) => clicked = e.Index;
                ToolStripItem devices = ((ToolStrip)favorites).Items.Cast<ToolStripItem>().Single(i => i.Text == "Devices");
                Assert.NotNull(devices.Image);
                devices.PerformClick();
                Assert.Equal(3, clicked);
            }
            finally
            {
                host.Dispose();
            }
        }

        [Fact]
        public void GraphItemsAutoscaleAndZoom()
        {
            TGraph graph = new TGraph();
            // The list holds x, y pairs, here (0, 3.2), (1, 20.9) and (2, 7.4).
            TGraphItem o2 = graph.Items.Add(new ArrayList { 0.0, 3.2, 1.0, 20.9, 2.0, 7.4 }, "%");
            o2.SetYScaleAuto();
            // On a grid of 2, the lowest y of 3.2 goes down to 2 and the highest of 20.9 goes up
            // to 22.
            Assert.Equal(2, o2.Min, 6);   // 3.2 to 20.9 on a grid of 2
            Assert.Equal(22, o2.Max, 6);

            o2.SetZoomInScale(5.03, 7.26);
            // On a grid of 0.5, 5.03 goes down to 5.0 and 7.26 goes up to 7.5.
            Assert.Equal(5.0, o2.Min, 6); // grid of 0.5
            Assert.Equal(7.5, o2.Max, 6);
            o2.SetNoZoom();
            Assert.Equal(22, o2.Max, 6);
        }

        /// <summary>
        /// Stands in for the designer: GetService returns this object for any type. DropDownControl
        /// plays the user by unticking the first entry and ticking the third in the list the editor
        /// shows.
        /// </summary>
        private class DropDownService : System.Windows.Forms.Design.IWindowsFormsEditorService, IServiceProvider, System.ComponentModel.ITypeDescriptorContext
        {
            public object Instance { get; set; }
            public object GetService(Type serviceType) { return this; }
            public void DropDownControl(Control control)
            {
                CheckedListBox list = (CheckedListBox)control;
                list.SetItemChecked(0, false);
                list.SetItemChecked(2, true);
            }
            public void CloseDropDown() { }
            /// <summary>
            /// Any dialog the editor opens is answered with None.
            /// </summary>
            public DialogResult ShowDialog(Form dialog) { return DialogResult.None; }
            public System.ComponentModel.IContainer Container { get { return null; } }
            public System.ComponentModel.PropertyDescriptor PropertyDescriptor { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
        }

        [Fact]
        public void TrackBarEditorSetsTheOwnerDrawnParts()
        {
            TTrackBar trackBar = new TTrackBar { OwnerDrawParts = TrackBarOwnerDrawParts.Ticks | TrackBarOwnerDrawParts.Thumb };
            var editor = (System.Drawing.Design.UITypeEditor)System.ComponentModel.TypeDescriptor
                .GetProperties(trackBar)["OwnerDrawParts"].GetEditor(typeof(System.Drawing.Design.UITypeEditor));
            Assert.IsType<TrackDrawModeEditor>(editor);
            DropDownService service = new DropDownService { Instance = trackBar };
            object value = editor.EditValue(service, service, trackBar.OwnerDrawParts);
            // Ticks and Thumb go in and Thumb and Channel come out, so the first entry stands for
            // Ticks and the third for Channel.
            Assert.Equal(TrackBarOwnerDrawParts.Thumb | TrackBarOwnerDrawParts.Channel, value);
        }

        [Fact]
        public void TabPagesAreAddedWithTheirTextAndTheFirstIsSelected()
        {
            Infragistics.Win.UltraWinTabControl.UltraTabControl tabs = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            // The page text comes from the resource key, and the second argument is left empty.
            var first = UTTabPage.AddPage(Resources, tabs, "Header.Wait.Text", "");
            var second = UTTabPage.AddPage(Resources, tabs, "Header.Climate.Text", "");
            Assert.Equal("Please wait", first.Text);
            Assert.Equal("Climate data", second.Text);
            // Adding pages leaves the first page selected.
            Assert.Same(first, ((TabControl)tabs).SelectedTab);
        }

        [Fact]
        public void InfoBoxPaintsItsProgressBar()
        {
            TInfoBox box = new TInfoBox { Width = 220, Height = 80, ShowProgress = true, Text = "Reading the analyser" };
            Form host = Ui.Host(box);
            try
            {
                box.Progress = 50;
                using (Bitmap bitmap = Ui.Paint(box))
                {
                    // the bar runs from x = 11 for 50 % of 198 px, 21 px above the bottom
                    Assert.Equal(SystemColors.Highlight.ToArgb(), bitmap.GetPixel(100, 65).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(150, 65).ToArgb());
                }
            }
            finally
            {
                host.Dispose();
            }
        }

        [Fact]
        public void TabBackgroundIsLightenedFromTheBaseColour()
        {
            // The base colour 212, 208, 200 is expected to turn into F7, F3, E9.
            Assert.Equal(Color.FromArgb(0xf7, 0xf3, 0xe9).ToArgb(), ZenlaLix.Common.TColorHelper.TabBackgroundFromBaseColor(Color.FromArgb(212, 208, 200)).ToArgb());
            // the screen under Xvfb has more than 16 bits, so colours are not dithered
            Assert.Equal(Color.FromArgb(128, 192, 255).ToArgb(), ZenlaLix.Common.TColorHelper.TabBackgroundFromBaseColor(Color.FromArgb(0, 128, 255)).ToArgb());
        }

        [Fact]
        public void ControlHelperRemovesChildrenWithTheFocus()
        {
            Panel panel = new Panel();
            TextBox focused = new TextBox();
            panel.Controls.AddRange(new Control[] { focused, new Label(), new Button() });
            Form host = Ui.Host(panel);
            try
            {
                // The child to be removed holds the focus.
                focused.Focus();
                ZenlaLix.Common.TControlHelper.RemoveAll(panel);
                Assert.Empty(panel.Controls);
                // After removal, the focused child is not placed on the hosting form either.
                Assert.DoesNotContain(focused, host.Controls.Cast<Control>());
            }
            finally
            {
                host.Dispose();
            }
        }
    }
}
