using System;
using System.Web.Mail;

namespace GALRENO.UniformAppServices.Email
{
	/// <summary>
	/// Base of the helpers that send notification e-mails: the name of the application that
	/// sends them, the SMTP server they go through, a footer for the body and the sending itself.
	/// </summary>
	public abstract class EmailNotificationHelperBase
	{
		/// <summary>
		/// The SMTP server used when none is set.
		/// </summary>
		private const string DEFAULT_SMTP_SERVER = "127.0.0.1";

		private string m_strApplicationName = "";
		private string m_strSmtpServer = DEFAULT_SMTP_SERVER;

		/// <summary>
		/// Constructor.
		/// </summary>
		protected EmailNotificationHelperBase()
		{
		}

		/// <summary>
		/// The name of the sending application, given in the footer.
		/// </summary>
		public string ApplicationName
		{
			set
			{
				m_strApplicationName = value;
			}
		}

		/// <summary>
		/// The SMTP server the messages are sent through; "127.0.0.1" unless set. It is passed
		/// as it is to System.Web.Mail.SmtpMail.SmtpServer, which takes a host name or address
		/// only ("host:port" is not understood): the server is reached on port 25.
		/// </summary>
		public string SmtpServer
		{
			set
			{
				m_strSmtpServer = value;
			}
		}

		/// <summary>
		/// The closing lines of a message body: which application sent it, from which machine and
		/// when.
		/// </summary>
		/// <returns></returns>
		protected string makeFooter()
		{
			string footer = "--\n";
			footer += "This message was sent automatically by " + m_strApplicationName + "\n";
			footer += "Machine: " + Environment.MachineName + "\n";
			footer += "Sent: " + DateTime.Now.ToString() + "\n";
			return footer;
		}

		/// <summary>
		/// Sends the message through SmtpServer. Failures are not caught here: the caller decides
		/// whether they matter.
		/// </summary>
		/// <param name="mail"></param>
		protected void sendMail(MailMessage mail)
		{
			// SMTP lines end in CR LF; a body built with bare line feeds would reach the server
			// as one overlong line.
			if (mail.Body != null)
			{
				mail.Body = mail.Body.Replace("\r\n", "\n").Replace("\n", "\r\n");
			}
			SmtpMail.SmtpServer = m_strSmtpServer;
			SmtpMail.Send(mail);
		}
	}
}
