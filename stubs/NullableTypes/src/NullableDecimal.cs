// Stand-in for the NullableTypes library: a decimal that may be null, with only the members the code uses.
using System;
using System.Globalization;

namespace NullableTypes
{
	/// <summary>
	/// A decimal value that may be null. The default value of the struct is the null state.
	/// </summary>
	[Serializable]
	public struct NullableDecimal
	{
		/// <summary>
		/// The null value.
		/// </summary>
		public static readonly NullableDecimal Null = new NullableDecimal();

		private bool m_bHasValue;
		private decimal m_value;

		private NullableDecimal(decimal value)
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
		public decimal Value
		{
			get
			{
				if (!m_bHasValue)
				{
					throw new InvalidOperationException("The NullableDecimal is null and has no value.");
				}
				return m_value;
			}
		}

		/// <summary>
		/// Wraps a decimal (and so any integer) as a non-null value.
		/// </summary>
		public static implicit operator NullableDecimal(decimal value)
		{
			return new NullableDecimal(value);
		}

		/// <summary>
		/// Adds two values. If either is null the result is null.
		/// </summary>
		public static NullableDecimal operator +(NullableDecimal x, NullableDecimal y)
		{
			if (x.IsNull || y.IsNull)
			{
				return Null;
			}
			return new NullableDecimal(x.m_value + y.m_value);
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
