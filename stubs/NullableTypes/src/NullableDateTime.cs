// Stand-in for the NullableTypes library: a DateTime that may be null, with only the members the code uses.
using System;
using System.Globalization;

namespace NullableTypes
{
	/// <summary>
	/// A DateTime value that may be null. The default value of the struct is the null state.
	/// </summary>
	[Serializable]
	public struct NullableDateTime
	{
		/// <summary>
		/// The null value.
		/// </summary>
		public static readonly NullableDateTime Null = new NullableDateTime();

		private bool m_bHasValue;
		private DateTime m_value;

		private NullableDateTime(DateTime value)
		{
			m_bHasValue = true;
			m_value = value;
		}

		/// <summary>
		/// True when no value is held.
		/// </summary>
		public bool IsNull
		{
			get { return !m_bHasValue; }
		}

		/// <summary>
		/// The value held. Throws InvalidOperationException when null.
		/// </summary>
		public DateTime Value
		{
			get
			{
				if (!m_bHasValue)
				{
					throw new InvalidOperationException("The NullableDateTime is null and has no value.");
				}
				return m_value;
			}
		}

		/// <summary>
		/// Wraps a DateTime as a non-null value.
		/// </summary>
		public static implicit operator NullableDateTime(DateTime value)
		{
			return new NullableDateTime(value);
		}

		/// <summary>
		/// The value in the current culture, or an empty string when null.
		/// </summary>
		public override string ToString()
		{
			if (IsNull)
			{
				return "";
			}
			return m_value.ToString(CultureInfo.CurrentCulture);
		}
	}
}
