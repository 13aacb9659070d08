namespace GALRENO.Persistence
{
	/// <summary>
	/// Helpers for callers that put string values into SQL text.
	/// </summary>
	public class SqlFormatter
	{
		private SqlFormatter()
		{}

		/// <summary>
		/// Doubles every apostrophe, so the value can stand inside a quoted SQL string.
		/// </summary>
		public static string EscapeApostrophes(string value)
		{
			if (value == null)
			{
				return null;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Wraps the value in apostrophes; it must already be escaped.
		/// </summary>
		public static string WrapStringWithApostrophes(string value)
		{
			return "'" + value + "'";
		}
	}
}
