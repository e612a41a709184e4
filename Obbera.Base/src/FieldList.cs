using System;
using System.Collections.Generic;

namespace Obbera.Base
{
    /// <summary>
    /// Ordered list of name/value pairs. Names are compared case-insensitively; values are never null.
    /// </summary>
    public class FieldList
    {
        private readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

        public int Count
        {
            get { return m_fields.Count; }
        }

        public string this[int i]
        {
            get { return GetField(i); }
        }

        public void AddField(string name, string value)
        {
            m_fields.Add(new KeyValuePair<string, string>(name, value ?? ""));
        }

        /// <summary>
        /// Sets the value of the first field of that name; adds the field where there is none.
        /// </summary>
        public void SetField(string name, string value)
        {
            int i = IndexOf(name);
            if (i < 0)
                AddField(name, value);
            else
                m_fields[i] = new KeyValuePair<string, string>(m_fields[i].Key, value ?? "");
        }

        public string GetField(int i)
        {
            return m_fields[i].Value;
        }

        /// <summary>
        /// The value of the first field of that name, "" where there is none.
        /// </summary>
        public string GetField(string name)
        {
            int i = IndexOf(name);
            return i < 0 ? "" : m_fields[i].Value;
        }

        public string GetFieldName(int i)
        {
            return m_fields[i].Key;
        }

        public bool IsAvailable(string name)
        {
            return IndexOf(name) >= 0;
        }

        public void Clear()
        {
            m_fields.Clear();
        }

        private int IndexOf(string name)
        {
            return m_fields.FindIndex(f => string.Equals(f.Key, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
