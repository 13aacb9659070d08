using System;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Raised when a field that must be given is empty.
	/// </summary>
	[Serializable]
	public class MissingRequiredFieldException : UniformException
	{
		private string m_FieldName;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="fieldName">Name of the missing field.</param>
		/// <param name="message"></param>
		public MissingRequiredFieldException(string fieldName, string message) : base(message)
		{
			m_FieldName = fieldName;
		}

		/// <summary>
		/// Name of the missing field.
		/// </summary>
		public string FieldName
		{
			get { return m_FieldName; }
		}
	}
}
