using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obbera.Base;

namespace ZenlaLix.Controls
{
    /// <summary>
    /// Entry mask: lines of a label and an entry, stacked from the top; the mask grows with each
    /// line. Fill sets the entries from a FieldList by key, Read writes them into one.
    /// </summary>
    public class TEntryMask : Panel
    {
        private const int LineHeight = 24;
        private const int EntryWidth = 40;

        private class Line
        {
            public string Key;
            public CheckBox CheckBox;
        }

        private readonly List<Line> m_lines = new List<Line>();

        public TEntryMask()
        {
            BackColor = System.Drawing.Color.Transparent;
            Width = 0;
            Height = 0;
        }

        public void Clear()
        {
            foreach (Line line in m_lines)
                line.CheckBox.Dispose();
            Controls.Clear();
            m_lines.Clear();
            Width = 0;
            Height = 0;
        }

        /// <summary>
        /// Adds a line with a label of <paramref name="labelWidth"/> and a checkbox, stored under
        /// <paramref name="key"/>; <paramref name="help"/> and <paramref name="readOnly"/> are not used.
        /// </summary>
        public CheckBox AddLineCheckBox(string key, string text, int labelWidth, string help, bool readOnly)
        {
            int top = m_lines.Count * LineHeight;
            TLabel label = new TLabel(text, 0, top + 3);
            label.AutoSize = false;
            label.Width = labelWidth;
            Controls.Add(label);

            CheckBox checkBox = new TCheckBox();
            checkBox.Location = new System.Drawing.Point(labelWidth + 5, top);
            checkBox.Width = EntryWidth;
            Controls.Add(checkBox);

            m_lines.Add(new Line { Key = key, CheckBox = checkBox });
            Width = Math.Max(Width, checkBox.Right);
            Height = m_lines.Count * LineHeight;
            return checkBox;
        }

        /// <summary>Ticks each line whose field is "1"; lines without a field stay.</summary>
        public void Fill(FieldList fields)
        {
            foreach (Line line in m_lines)
            {
                if (!fields.IsAvailable(line.Key))
                    continue;
                string value = fields.GetField(line.Key).Trim();
                line.CheckBox.Checked = value == "1";
            }
        }

        /// <summary>Writes key → "1" or "0" for every line, in line order.</summary>
        public void Read(FieldList fields)
        {
            foreach (Line line in m_lines)
                fields.SetField(line.Key, line.CheckBox.Checked ? "1" : "0");
        }
    }
}
