using System;
using System.Globalization;
using System.Text;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// String helpers.
	/// </summary>
	public sealed class StringUtils
	{
		/// <summary>
		/// Characters that NormalizeString treats as word separators, like white space.
		/// </summary>
		private const string SEPARATORS = ",.;:";

		private StringUtils()
		{
		}

		/// <summary>
		/// True when the string is null or has no characters.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static bool StringIsNullOrEmpty(string value)
		{
			return (null == value) || (0 == value.Length);
		}

		/// <summary>
		/// Normalizes an address for comparison and display: upper case, commas, full stops,
		/// semicolons and colons turned into spaces, each run of white space made one space,
		/// and no space at either end. For example, " 1, High St.\n Anytown " gives
		/// "1 HIGH ST ANYTOWN". Null gives an empty string.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string NormalizeString(string value)
		{
			if (null == value)
			{
				return "";
			}

			string strUpper = value.ToUpper(CultureInfo.InvariantCulture);
			StringBuilder result = new StringBuilder(strUpper.Length);
			bool bPendingSpace = false;

			for (int nIndex = 0; nIndex < strUpper.Length; nIndex++)
			{
				char c = strUpper[nIndex];
				if (Char.IsWhiteSpace(c) || (SEPARATORS.IndexOf(c) >= 0))
				{
					// A space is written only before the next kept character, so runs collapse
					// and none is left at either end.
					bPendingSpace = (result.Length > 0);
				}
				else
				{
					if (bPendingSpace)
					{
						result.Append(' ');
						bPendingSpace = false;
					}
					result.Append(c);
				}
			}

			return result.ToString();
		}
	}
}
