using System;
using GALRENO.UniformAppServices;

namespace GALRENO.CentralServices.SC
{
	/// <summary>
	/// Raised when a caller is not allowed to go on, such as a session that has not logged in.
	/// </summary>
	[Serializable]
	public class UniformSecurityException : UniformException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message"></param>
		public UniformSecurityException(string message) : base(message)
		{
		}
	}
}
