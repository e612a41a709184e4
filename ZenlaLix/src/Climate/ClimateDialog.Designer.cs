using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using ZenlaLix.Controls;

namespace ZenlaLix.Climate
{
	partial class ClimateDialog
	{
		private TButtonX m_buttonOK;
		private TButtonX m_buttonCancel;

		public ClimateDialog()
		{
			InitializeComponent();
			LoadCities();
		}

		private void InitializeComponent()
		{
			ResourceManager rm = new ResourceManager("ZenlaLix.ZenlaLix", GetType().Assembly);
			SuspendLayout();

			Text = Obbera.Base.Localize.GetText(rm, "Header.Climate.Text");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			BackColor = UIDefaults.BackColor;

			TLabel labelZIP = new TLabel(Obbera.Base.Localize.GetText(rm, "Label.ZIP.Text"), 10, 13);
			Controls.Add(labelZIP);

			m_textZIPCode = new TextBox();
			m_textZIPCode.Location = new Point(120, 10);
			m_textZIPCode.Width = 100;
			m_textZIPCode.MaxLength = 5;
			m_textZIPCode.TextChanged += new EventHandler(OnZIPChanged);
			Controls.Add(m_textZIPCode);

			m_listCities = new TDataList();
			m_listCities.Location = new Point(10, 40);
			m_listCities.Size = new Size(480, 240);
			// OnZIPChanged relies on the list staying in ZIP order.
			m_listCities.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			m_listCities.AddColumn(rm, "Column.ZIP.Text", "ZIP", 70, "ZIP", TColumnOrder.alphanumeric);
			m_listCities.AddColumn(rm, "Column.City.Text", "City", 150, "City", TColumnOrder.alphanumeric);
			m_listCities.AddColumn(rm, "Column.MinTemp.Text", "MinTemp", 100, "MinTemp", TColumnOrder.numeric);
			m_listCities.AddColumn(rm, "Column.HeatingDegreeDays.Text", "HeatingDegreeDays", 120, "HeatingDegreeDays", TColumnOrder.numeric);
			Controls.Add(m_listCities);

			m_buttonOK = new TButtonX(rm, "OK");
			m_buttonOK.Location = new Point(10, m_listCities.Bottom + 15);
			m_buttonOK.Click += new EventHandler(OnButtonOK);
			Controls.Add(m_buttonOK);

			m_buttonCancel = new TButtonX(rm, "Cancel");
			m_buttonCancel.Location = new Point(m_buttonOK.Right + 15, m_buttonOK.Top);
			m_buttonCancel.Click += new EventHandler(OnButtonCancel);
			Controls.Add(m_buttonCancel);

			AcceptButton = m_buttonOK;
			CancelButton = m_buttonCancel;
			ClientSize = new Size(m_listCities.Right + 10, m_buttonOK.Bottom + 10);
			ResumeLayout();
		}

		/// <summary>
		/// Fills the list from the shipped Climate.csv (ZIP;city;minimum temperature;heating degree
		/// days), which is sorted by ZIP as OnZIPChanged expects.
		/// </summary>
		private void LoadCities()
		{
			using (Stream stream = GetType().Assembly.GetManifestResourceStream("ZenlaLix.Climate.Climate.csv"))
			using (StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					string[] fields = line.Split(';');
					if (line.StartsWith("#") || fields.Length < 4)
						continue;
					Obbera.Base.FieldList row = new Obbera.Base.FieldList();
					row.AddField("ZIP", fields[0]);
					row.AddField("City", fields[1]);
					row.AddField("MinTemp", fields[2]);
					row.AddField("HeatingDegreeDays", fields[3]);
					m_listCities.AddRow(row);
				}
			}
		}
	}
}
