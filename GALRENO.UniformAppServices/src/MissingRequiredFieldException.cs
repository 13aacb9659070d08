using System;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Raised when a field that must be given is empty.
	/// </summary>
	[Serializable]
	public class MissingRequiredFieldException : UniformException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="fieldName">Name of the missing field.</param>
		/// <param name="message"></param>
		public MissingRequiredFieldException(string fieldName, string message) : base(message)
		{
		}
	}
}
