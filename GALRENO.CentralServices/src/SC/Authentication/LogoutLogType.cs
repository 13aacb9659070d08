using System;

namespace GALRENO.CentralServices.SC.Authentication
{
	/// <summary>
	/// Why a user was logged out, as written to the log.
	/// </summary>
	public enum LogoutLogType
	{
		/// <summary>
		/// The user asked to log out.
		/// </summary>
		LOGOUTLOG_STANDARD,

		/// <summary>
		/// The session the user logged in from ended.
		/// </summary>
		LOGOUTLOG_SESSIONEND
	}
}
