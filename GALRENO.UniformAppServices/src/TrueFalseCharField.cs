using System;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// The values of a true/false field. Null is the blank state.
	/// </summary>
	public enum TrueFalseFieldValue
	{
		Null = 0,
		True = 1,
		False = 2
	}

	/// <summary>
	/// A true/false field stored as one character: "T", "F", or null when blank. The default
	/// value of the struct is blank.
	/// </summary>
	[Serializable]
	public struct TrueFalseCharField
	{
		private TrueFalseFieldValue m_value;

		private TrueFalseCharField(TrueFalseFieldValue value)
		{
			m_value = value;
		}

		/// <summary>
		/// Gets/Sets the value.
		/// </summary>
		public TrueFalseFieldValue Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		/// <summary>
		/// Wraps a value as a field.
		/// </summary>
		public static implicit operator TrueFalseCharField(TrueFalseFieldValue value)
		{
			return new TrueFalseCharField(value);
		}

		/// <summary>
		/// The stored character: "T", "F", or null when blank.
		/// </summary>
		/// <returns></returns>
		public string ToDbString()
		{
			switch (m_value)
			{
				case TrueFalseFieldValue.True:
					return "T";
				case TrueFalseFieldValue.False:
					return "F";
				default:
					return null;
			}
		}

		/// <summary>
		/// Reads a stored character. "T" and "F" (in either case, white space ignored) give True
		/// and False; null or anything else gives blank.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static TrueFalseCharField FromDbString(string value)
		{
			TrueFalseCharField result = new TrueFalseCharField(TrueFalseFieldValue.Null);
			if (null != value)
			{
				string strValue = value.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
				if ("T" == strValue)
				{
					result.m_value = TrueFalseFieldValue.True;
				}
				else if ("F" == strValue)
				{
					result.m_value = TrueFalseFieldValue.False;
				}
			}
			return result;
		}
	}
}
