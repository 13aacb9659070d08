using System;
using System.Web.Mail;

namespace GALRENO.UniformAppServices.Email
{
	/// <summary>
	/// The addressing of a notification e-mail as it is written in the configuration and read by
	/// XmlSerializer: sender, recipients and subject, one child element each. The body is written
	/// by the code that sends the message.
	/// </summary>
	/// <example>
	/// &lt;NewApplicationEmailNotification&gt;
	///		&lt;From&gt;connector@example.org&lt;/From&gt;
	///		&lt;To&gt;planning@example.org; duty.officer@example.org&lt;/To&gt;
	///		&lt;Subject&gt;New planning application&lt;/Subject&gt;
	/// &lt;/NewApplicationEmailNotification&gt;
	/// </example>
	[Serializable]
	public class SerializableMailMessage
	{
		/// <summary>
		/// The sender's address.
		/// </summary>
		public string From;

		/// <summary>
		/// The recipients' addresses, separated by semicolons.
		/// </summary>
		public string To;

		/// <summary>
		/// The subject line.
		/// </summary>
		public string Subject;

		/// <summary>
		/// A new message with this sender, these recipients and this subject, and no body.
		/// </summary>
		/// <returns></returns>
		public MailMessage MakeCDOMailMessage()
		{
			MailMessage mail = new MailMessage();
			mail.From = From;
			mail.To = To;
			mail.Subject = Subject;
			return mail;
		}
	}
}
