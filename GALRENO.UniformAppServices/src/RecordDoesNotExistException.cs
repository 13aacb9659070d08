using System;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Raised when a requested record cannot be found.
	/// </summary>
	[Serializable]
	public class RecordDoesNotExistException : UniformException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message"></param>
		public RecordDoesNotExistException(string message) : base(message)
		{
		}
	}
}
