using System;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Raised when a field holds a value that is not valid, such as a badly formed UPRN.
	/// </summary>
	[Serializable]
	public class InvalidFieldValueException : UniformException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message"></param>
		public InvalidFieldValueException(string message) : base(message)
		{
		}
	}
}
