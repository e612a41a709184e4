using System;
using System.Collections.Generic;

namespace DalmeRex
{
	/// <summary>
	/// A list of texts kept in one long setting, one entry a line.
	/// </summary>
	public abstract class LongSettingList : List<string>
	{
		private readonly string m_key;

		protected LongSettingList(Config config, string key)
		{
			m_key = key;
			AddRange(config.getValueLong(key, string.Empty).Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
		}

		public void Save(Config config)
		{
			config.setValueLong(m_key, string.Join("\n", this));
		}
	}
}
