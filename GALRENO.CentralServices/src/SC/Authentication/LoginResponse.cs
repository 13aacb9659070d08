using System;

namespace GALRENO.CentralServices.SC.Authentication
{
	/// <summary>
	/// The outcome of a login attempt: whether it succeeded and a message for the caller. A web
	/// method returns it, so it is a plain struct of two public fields that XML-serialises.
	/// </summary>
	public struct LoginResponse
	{
		/// <summary>
		/// Whether the user is now logged in.
		/// </summary>
		public bool LogonSuccessful;

		/// <summary>
		/// When the user logged in, or why the login was refused.
		/// </summary>
		public string Message;
	}
}
