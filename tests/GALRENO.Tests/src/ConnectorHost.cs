using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace GALRENO.Tests
{
	/// <summary>
	/// Starts the Planning Connector with its host script (fastcgi-mono-server4 behind nginx) on a
	/// free loopback port, on a fresh stand-in database, with the SMTP stand-in on 127.0.0.1:25,
	/// and stops them. It serves a copy of the web folder, whose Web.config a test may change.
	/// </summary>
	public class ConnectorHost : IDisposable
	{
		public const string StateFolder = "/tmp/planning-connector";
		public const string Database = StateFolder + "/uniform.db";
		public const string Log = StateFolder + "/connector.log";

		private static string Top = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
		private string m_Script = Path.Combine(Top, "GALRENO.Web.Connectors.Planning/host/connector.sh");
		private string m_Web = Path.Combine(Path.GetTempPath(), "planning-connector-tests-web");
		private string m_Url;
		private Process m_Smtp;
		private StringBuilder m_Mail = new StringBuilder();

		public ConnectorHost()
		{
			Run("stop", 0);
			File.Delete(Database);
			File.Delete(Log);
			CopyFolder(Path.Combine(Top, "GALRENO.Web.Connectors.Planning/web"), m_Web);
			StartSmtp();
			int port = FreePort();
			m_Url = Run("start", port).Trim();
			// the first request compiles the application
			for (int i = 0; i < 60; i++)
			{
				try
				{
					using (WebClient client = new WebClient())
					{
						client.DownloadString(m_Url + "?wsdl");
					}
					return;
				}
				catch (WebException)
				{
					Thread.Sleep(1000);
				}
			}
			throw new Exception("The connector did not answer at " + m_Url);
		}

		public string Url
		{
			get { return m_Url; }
		}

		public string WebConfig
		{
			get { return Path.Combine(m_Web, "Web.config"); }
		}

		/// <summary>
		/// What the SMTP stand-in printed of the messages it received.
		/// </summary>
		public string Mail
		{
			get
			{
				Thread.Sleep(500);
				lock (m_Mail)
				{
					return m_Mail.ToString();
				}
			}
		}

		public void StartSmtp()
		{
			ProcessStartInfo start = new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:25");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			m_Smtp = Process.Start(start);
			m_Smtp.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e)
			{
				lock (m_Mail)
				{
					m_Mail.AppendLine(e.Data);
				}
			};
			m_Smtp.BeginOutputReadLine();
			Thread.Sleep(1000);
		}

		public void StopSmtp()
		{
			m_Smtp.Kill();
			m_Smtp.WaitForExit();
		}

		public void Dispose()
		{
			Run("stop", 0);
			if (!m_Smtp.HasExited)
			{
				StopSmtp();
			}
		}

		private string Run(string command, int port)
		{
			ProcessStartInfo start = new ProcessStartInfo("bash", m_Script + " " + command + " " + port);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.EnvironmentVariables["CONNECTOR_WEB"] = m_Web;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		/// <summary>
		/// A loopback port that is free, with the next one (the FastCGI port) free too.
		/// </summary>
		private static int FreePort()
		{
			while (true)
			{
				TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				int port = ((IPEndPoint)listener.LocalEndpoint).Port;
				listener.Stop();
				try
				{
					TcpListener next = new TcpListener(IPAddress.Loopback, port + 1);
					next.Start();
					next.Stop();
					return port;
				}
				catch (SocketException)
				{
				}
			}
		}

		private static void CopyFolder(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
			{
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
			}
			foreach (string folder in Directory.GetDirectories(from))
			{
				CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
			}
		}
	}

	/// <summary>
	/// A SOAP 1.1 client with its own session cookie.
	/// </summary>
	public class SoapClient
	{
		public const string Common = "http://www.galreno-solutions.co.uk/webservices/connectors/common/";
		public const string ConnectorTypes = "http://www.galreno-solutions.co.uk/schema/uniform/72b/common/connectortypes";
		public const string Planning = "http://www.vendor.example/webservices/connectors/planning/";
		public const string DcTypes = "http://www.galreno-solutions.co.uk/schema/uniform/72b/planning/dc/dctypes";

		private string m_Url;
		private CookieContainer m_Cookies = new CookieContainer();
		private XmlNamespaceManager m_Namespaces;

		public SoapClient(string url)
		{
			m_Url = url;
		}

		public string SessionID
		{
			get { return m_Cookies.GetCookies(new Uri(m_Url))["ASP.NET_SessionId"].Value; }
		}

		/// <summary>
		/// Posts the envelope; the response document, a fault's included.
		/// </summary>
		public XmlDocument PostEnvelope(string soapAction, string envelope)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_Url);
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			request.Headers.Add("SOAPAction", "\"" + soapAction + "\"");
			request.CookieContainer = m_Cookies;
			byte[] body = Encoding.UTF8.GetBytes(envelope);
			using (Stream stream = request.GetRequestStream())
			{
				stream.Write(body, 0, body.Length);
			}
			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch (WebException err)
			{
				response = (HttpWebResponse)err.Response;
				if (response == null)
				{
					throw;
				}
			}
			XmlDocument document = new XmlDocument();
			using (response)
			{
				document.Load(response.GetResponseStream());
			}
			m_Namespaces = new XmlNamespaceManager(document.NameTable);
			m_Namespaces.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
			return document;
		}

		/// <summary>
		/// Calls a common connector method: the body is the method element's content.
		/// </summary>
		public XmlDocument Call(string method, string content)
		{
			return PostEnvelope(Common + "actions/" + method, "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
				+ "<" + method + " xmlns=\"" + Common + "messagetypes\">" + content + "</" + method + "></soap:Body></soap:Envelope>");
		}

		/// <summary>
		/// Calls a planning method: the body is the method element's content.
		/// </summary>
		public XmlDocument CallPlanning(string method, string content)
		{
			return PostEnvelope(Planning + "actions/" + method, "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
				+ "<" + method + " xmlns=\"" + Planning + "messagetypes\">" + content + "</" + method + "></soap:Body></soap:Envelope>");
		}

		public XmlDocument Logon(string user, string password)
		{
			return Call("LogonToConnector", "<UniformLoginCredentials xmlns=\"" + ConnectorTypes + "\"><DatabaseID>UNIFORM</DatabaseID>"
				+ "<UniformUserName>" + user + "</UniformUserName><UniformPassword>" + password + "</UniformPassword></UniformLoginCredentials>");
		}

		/// <summary>
		/// The fault string of a fault response, or null.
		/// </summary>
		public string FaultString(XmlDocument response)
		{
			XmlNode fault = response.SelectSingleNode("//soap:Fault/faultstring", m_Namespaces);
			return fault == null ? null : fault.InnerText;
		}

		/// <summary>
		/// The text of the first element of that local name, or null.
		/// </summary>
		public static string Text(XmlDocument response, string localName)
		{
			XmlNode node = response.SelectSingleNode("//*[local-name()='" + localName + "']");
			return node == null ? null : node.InnerText;
		}
	}
}
