using System;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// The values of a yes/no field. NoValue and Unspecified are one blank state under two
	/// names.
	/// </summary>
	public enum YesNoFieldValue
	{
		NoValue = 0,
		Unspecified = NoValue,
		Yes = 1,
		No = 2
	}

	/// <summary>
	/// A yes/no field stored as one character: "Y", "N", or null when blank. The default value
	/// of the struct is blank.
	/// </summary>
	[Serializable]
	public struct YesNoCharField
	{
		/// <summary>
		/// A field holding Yes.
		/// </summary>
		public static readonly YesNoCharField Yes = new YesNoCharField(YesNoFieldValue.Yes);

		private YesNoFieldValue m_value;

		private YesNoCharField(YesNoFieldValue value)
		{
			m_value = value;
		}

		/// <summary>
		/// Gets/Sets the value.
		/// </summary>
		public YesNoFieldValue Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		/// <summary>
		/// Wraps a value as a field.
		/// </summary>
		public static implicit operator YesNoCharField(YesNoFieldValue value)
		{
			return new YesNoCharField(value);
		}

		/// <summary>
		/// The stored character: "Y", "N", or null when blank.
		/// </summary>
		/// <returns></returns>
		public string ToDbString()
		{
			switch (m_value)
			{
				case YesNoFieldValue.Yes:
					return "Y";
				case YesNoFieldValue.No:
					return "N";
				default:
					return null;
			}
		}

		/// <summary>
		/// Reads a stored character. "Y" and "N" (in either case, white space ignored) give Yes
		/// and No; null or anything else gives blank.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static YesNoCharField FromDbString(string value)
		{
			YesNoCharField result = new YesNoCharField(YesNoFieldValue.NoValue);
			if (null != value)
			{
				string strValue = value.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
				if ("Y" == strValue)
				{
					result.m_value = YesNoFieldValue.Yes;
				}
				else if ("N" == strValue)
				{
					result.m_value = YesNoFieldValue.No;
				}
			}
			return result;
		}
	}
}
