/*
 * Drives the connector's web methods through a running host over SOAP and plain HTTP, and checks
 * the responses, the faults and the login rows left in the database. The collection fixture gives
 * every test the same host, so all tests share one database and its SCCONNLOGIN rows. Each test
 * builds its own SoapClient, whose SessionID is compared with the CONTEXTID stored for the user.
 * Some tests also read the host's log file or write a page beside its web.config, so they rely on
 * the paths ConnectorHost exposes.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Xunit;

namespace GALRENO.Tests
{
	/// <summary>
	/// Ties this collection name to the ConnectorHost fixture; xunit creates one host for every
	/// class marked with the name and runs those tests one after another.
	/// </summary>
	[CollectionDefinition("Connector host")]
	public class ConnectorHostCollection : ICollectionFixture<ConnectorHost>
	{
	}

	/// <summary>
	/// The connector's common web methods, help page, schema validation and HTTP module, through
	/// the running host.
	/// </summary>
	[Collection("Connector host")]
	public class ConnectorServiceTests
	{
		private ConnectorHost m_Host;

		public ConnectorServiceTests(ConnectorHost host)
		{
			m_Host = host;
		}

		/// <summary>
		/// Fails the test at once if the PLANNER logon is refused.
		/// </summary>
		private SoapClient LoggedOnClient()
		{
			SoapClient client = new SoapClient(m_Host.Url);
			Assert.Equal("true", SoapClient.Text(client.Logon("PLANNER", "secret"), "LogonSuccessful"));
			return client;
		}

		private static object LoginContext(string user)
		{
			// Gives null when the user has no login row.
			return StandInDatabase.Scalar(ConnectorHost.Database, "select CONTEXTID from SCCONNLOGIN where USERID = '" + user + "'");
		}

		[Fact]
		public void AliasesAreListedWithoutConnectionDetails()
		{
			XmlDocument response = new SoapClient(m_Host.Url).Call("GetUniformDatabaseAliases", "");
			Assert.Equal("UNIFORM", SoapClient.Text(response, "DatabaseID"));
			Assert.Equal("Planning system database (stand-in)", SoapClient.Text(response, "Description"));
			// The alias list must not reveal the connection string.
			Assert.DoesNotContain("data source", response.OuterXml);
		}

		[Fact]
		public void LogonStatusAndLogoff()
		{
			SoapClient client = new SoapClient(m_Host.Url);
			XmlDocument wrong = client.Logon("CLERK", "wrong");
			Assert.Equal("false", SoapClient.Text(wrong, "LogonSuccessful"));
			Assert.Equal("Invalid user name or password.", SoapClient.Text(wrong, "Message"));
			Assert.Equal("false", SoapClient.Text(client.Call("GetConnectorLoginStatus", ""), "LoggedIn"));

			Assert.Equal("true", SoapClient.Text(client.Logon("CLERK", "secret2"), "LogonSuccessful"));
			Assert.Equal("true", SoapClient.Text(client.Call("GetConnectorLoginStatus", ""), "LoggedIn"));
			// After logon, the stored context id equals the client's session id.
			Assert.Equal(client.SessionID, LoginContext("CLERK"));
			Assert.Equal("true", SoapClient.Text(client.Call("LogoffFromConnector", ""), "LogoffSuccessful"));
			Assert.Equal("false", SoapClient.Text(client.Call("GetConnectorLoginStatus", ""), "LoggedIn"));
			Assert.Null(LoginContext("CLERK"));

			// Credentials without a DatabaseID element are refused with a fault that names the
			// missing element.
			XmlDocument noAlias = client.Call("LogonToConnector", "<UniformLoginCredentials xmlns=\"" + SoapClient.ConnectorTypes + "\">"
				+ "<UniformUserName>CLERK</UniformUserName><UniformPassword>secret2</UniformPassword></UniformLoginCredentials>");
			Assert.Contains("DatabaseID", client.FaultString(noAlias));
		}

		[Fact]
		public void StaleLoginLogsOnAgainByItself()
		{
			SoapClient first = LoggedOnClient();
			SoapClient second = LoggedOnClient();
			// After the second logon, PLANNER's row holds the second client's session.
			Assert.Equal(second.SessionID, LoginContext("PLANNER"));

			// The first client's login is now stale, yet the call succeeds and its session is
			// stored again, which shows it logged on again by itself.
			XmlDocument list = first.Call("GetCnCodeList", "<ListName>DCSTAT</ListName>");
			Assert.Null(first.FaultString(list));
			Assert.Equal(first.SessionID, LoginContext("PLANNER"));
		}

		[Fact]
		public void CodeListsByNameAndCategory()
		{
			SoapClient client = LoggedOnClient();
			XmlDocument list = client.Call("GetCnCodeList", "<ListName>DCAPPTYP</ListName>");
			XmlNodeList values = list.SelectNodes("//*[local-name()='CodeValue']");
			// The test expects exactly these three values, in this order, at the start of the
			// list.
			Assert.Equal(new string[] {"FUL", "HOU", "OUT"}, new string[] {values[0].InnerText, values[1].InnerText, values[2].InnerText});

			XmlDocument major = client.Call("GetCnCodeListByCategory", "<ListName>DCAPPTYP</ListName><Category>MAJOR</Category>");
			// Two of the list's values belong to category MAJOR.
			Assert.Equal(2, major.SelectNodes("//*[local-name()='CodeValue']").Count);
			XmlDocument categories = client.Call("GetCnCodeCategories", "<CategoryListName>DCAPPCAT</CategoryListName>");
			Assert.Equal("MAJOR", SoapClient.Text(categories, "CodeValue"));
		}

		[Fact]
		public void CodeListErrorsAreFaults()
		{
			SoapClient client = new SoapClient(m_Host.Url);
			// Without a logon the call is a fault, raised before any list is looked up.
			Assert.Contains("has not logged in", client.FaultString(client.Call("GetCnCodeList", "<ListName>DCSTAT</ListName>")));

			client = LoggedOnClient();
			Assert.Contains("ListName", client.FaultString(client.Call("GetCnCodeList", "<ListName></ListName>")));
			Assert.Contains("There is no CnCodeList matching the ListName \"NOSUCHLIST\"", client.FaultString(client.Call("GetCnCodeList", "<ListName>NOSUCHLIST</ListName>")));
		}

		[Fact]
		public void HelpPageListsTheSpecificationDocuments()
		{
			using (WebClient web = new WebClient())
			{
				string page = web.DownloadString(m_Host.Url);
				Assert.Contains("<h1>Planning Connector</h1>", page);
				Assert.Contains("href=\"PlanningConnector.asmx?wsdl\"", page);
				Assert.Contains("wsdl:definitions", web.DownloadString(new Uri(new Uri(m_Host.Url), "PlanningConnector.asmx?wsdl")));
				Assert.Contains("<h2>Schema documents</h2>", page);
				// The schema links are relative and are resolved against the service URL.
				MatchCollection schemas = Regex.Matches(page, "href=\"(xsd/[^\"]+)\"");
				Assert.True(schemas.Count > 0);
				foreach (Match schema in schemas)
				{
					// each link answers: WebClient throws on an error status
					web.DownloadString(new Uri(new Uri(m_Host.Url), schema.Groups[1].Value));
				}
			}
		}

		[Fact]
		public void ServiceDescriptionImportsLeadToTheirDocuments()
		{
			XmlDocument description = new XmlDocument();
			description.Load(m_Host.Url + "?wsdl");
			XmlNodeList imports = description.SelectNodes("//*[local-name()='import']/@location");
			Assert.Equal(2, imports.Count);
			foreach (XmlNode import in imports)
			{
				// Each import is resolved against the service URL, and each schemaLocation inside
				// it against that document's own URL; Load throws if any document cannot be
				// fetched.
				Uri location = new Uri(new Uri(m_Host.Url), import.Value);
				XmlDocument binding = new XmlDocument();
				binding.Load(location.AbsoluteUri);
				foreach (XmlNode schema in binding.SelectNodes("//*[local-name()='import']/@schemaLocation"))
				{
					new XmlDocument().Load(new Uri(location, schema.Value).AbsoluteUri);
				}
			}
		}

		[Fact]
		public void RequestsBreakingTheSchemasAreRefused()
		{
			SoapClient client = new SoapClient(m_Host.Url);
			string body = "<soap:Body><GetUniformDatabaseAliases xmlns=\"" + SoapClient.Common + "messagetypes\"/></soap:Body>";
			XmlDocument refused = client.PostEnvelope(SoapClient.Common + "actions/GetUniformDatabaseAliases",
				"<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Bogus/>" + body + "</soap:Envelope>");
			Assert.NotNull(client.FaultString(refused));
			XmlDocument passed = client.PostEnvelope(SoapClient.Common + "actions/GetUniformDatabaseAliases",
				"<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">" + body + "</soap:Envelope>");
			Assert.Equal("UNIFORM", SoapClient.Text(passed, "DatabaseID"));
			// The same validation applies inside a method's request element.
			Assert.Contains("invalid child element 'Bogus'", client.FaultString(client.Call("GetCnCodeList", "<Bogus>1</Bogus><ListName>DCSTAT</ListName>")));
		}

		[Fact]
		public void LogLinesCarryTheSessionOfTheRequest()
		{
			SoapClient client = new SoapClient(m_Host.Url);
			Assert.Equal("true", SoapClient.Text(client.Logon("BCUSER", "secret3"), "LogonSuccessful"));
			// The log line of LogonToConnector itself already carries the new session id.
			Assert.Contains("[" + client.SessionID + "] Request made to WebMethod LogonToConnector()", File.ReadAllText(ConnectorHost.Log));
		}

		[Fact]
		public void SessionEndLogsTheUserOut()
		{
			SoapClient client = new SoapClient(m_Host.Url);
			Assert.Equal("true", SoapClient.Text(client.Logon("CLERK", "secret2"), "LogonSuccessful"));
			Assert.Equal(client.SessionID, LoginContext("CLERK"));

			// Mono lets no in-process session time out, so the test's page ends it
			File.WriteAllText(Path.Combine(Path.GetDirectoryName(m_Host.WebConfig), "EndSession.aspx"), "<%@ Page Language=\"C#\" %><% Session.Abandon(); %>");
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(m_Host.Url), "EndSession.aspx"));
			// The cookie ties the request to the client's session, so Abandon ends that session
			// and its end removes the login row.
			request.Headers.Add("Cookie", "ASP.NET_SessionId=" + client.SessionID);
			request.GetResponse().Close();
			Assert.Null(LoginContext("CLERK"));
		}
	}
}
