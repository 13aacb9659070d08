using System;
using System.Collections;
using System.Globalization;

namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// The initial values matched for a group and a value (see InitialValuesGenerator): rows of
	/// named values, both in order. A row, name or index that is not there gives null, so row 0
	/// of an empty set can be read.
	/// </summary>
	public class MatchedValueSet
	{
		/// <summary>
		/// One ArrayList per row, of DictionaryEntry items (name, value).
		/// </summary>
		private ArrayList m_rows = new ArrayList();

		internal MatchedValueSet()
		{
		}

		/// <summary>
		/// The number of rows.
		/// </summary>
		public int RepeatCount
		{
			get { return m_rows.Count; }
		}

		/// <summary>
		/// The value of the name (in any case) in the row, or null.
		/// </summary>
		/// <param name="row">The row, from 0.</param>
		/// <param name="name">The name of the value.</param>
		public string GetValue(int row, string name)
		{
			ArrayList values = GetRow(row);
			if (values == null || name == null)
			{
				return null;
			}
			foreach (DictionaryEntry entry in values)
			{
				if (String.Compare((string)entry.Key, name, true, CultureInfo.InvariantCulture) == 0)
				{
					return (string)entry.Value;
				}
			}
			return null;
		}

		/// <summary>
		/// The value at the position in the row, or null.
		/// </summary>
		/// <param name="row">The row, from 0.</param>
		/// <param name="index">The position of the value in the row, from 0.</param>
		public string GetValue(int row, int index)
		{
			ArrayList values = GetRow(row);
			if (values == null || index < 0 || index >= values.Count)
			{
				return null;
			}
			return (string)((DictionaryEntry)values[index]).Value;
		}

		/// <summary>
		/// Starts a new row; the values added next belong to it.
		/// </summary>
		internal void AddRow()
		{
			m_rows.Add(new ArrayList());
		}

		/// <summary>
		/// Adds a value to the last row.
		/// </summary>
		internal void AddValue(string name, string value)
		{
			((ArrayList)m_rows[m_rows.Count - 1]).Add(new DictionaryEntry(name, value));
		}

		private ArrayList GetRow(int row)
		{
			if (row < 0 || row >= m_rows.Count)
			{
				return null;
			}
			return (ArrayList)m_rows[row];
		}
	}
}
