/*
 * Drives the planning web methods over SOAP through a connector host that runs for the whole test
 * collection, and checks the database and the e-mail that host captures. The host and its mailbox
 * persist across tests, so mail checks first take a baseline count with Mails(subject, 0) and then
 * wait for baseline plus the expected number. A second class tests, in memory, the conversions
 * between the connector's XML types and DcApplication.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Xml;
using GALRENO.Modules.DC;
using GALRENO.Web.Connectors.Common.UniformXsdTypes;
using GALRENO.Web.Connectors.Planning;
using Xunit;

namespace GALRENO.Tests
{
	/// <summary>
	/// The planning web methods and their e-mail notifications, through the running connector.
	/// </summary>
	[Collection("Connector host")]
	public class PlanningServiceTests
	{
		private ConnectorHost m_Host;
		/// <summary>
		/// Replaced by a new client and logon whenever the host's configuration or SMTP server is
		/// changed.
		/// </summary>
		private SoapClient m_Client;

		public PlanningServiceTests(ConnectorHost host)
		{
			m_Host = host;
			m_Client = new SoapClient(host.Url);
			// Every test starts from a logged-on session; later calls depend on it.
			Assert.Equal("true", SoapClient.Text(m_Client.Logon("PLANNER", "secret"), "LogonSuccessful"));
		}

		/// <summary>
		/// A null UPRN or proposal leaves that element out entirely, rather than sending an empty
		/// one. The payment fragment is inserted inside ApplicationFee after FeeAmount; pass "" for
		/// an unpaid application.
		/// </summary>
		private static string Submission(string uprn, string proposal, string payment)
		{
			return "<SubmittedDcApplication xmlns=\"http://www.vendor.example/schema/uniform/72b/planning/dc/dctypes\">"
				+ "<ApplicationIdentification xmlns=\"" + SoapClient.DcTypes + "\"><AlternativeReference>WEBREF-9</AlternativeReference></ApplicationIdentification>"
				+ "<SiteLocation xmlns=\"" + SoapClient.DcTypes + "\">" + (uprn == null ? "" : "<UPRN>" + uprn + "</UPRN>") + "<Address>1 High Street</Address></SiteLocation>"
				+ "<TypeOfApplication xmlns=\"" + SoapClient.DcTypes + "\"><ApplicationType>HOU</ApplicationType></TypeOfApplication>"
				+ (proposal == null ? "" : "<Proposal xmlns=\"" + SoapClient.DcTypes + "\">" + proposal + "</Proposal>")
				+ "<ApplicantDetails xmlns=\"" + SoapClient.DcTypes + "\"><ApplicantName>A Applicant</ApplicantName><ApplicantPhoneNumber>01234 111222</ApplicantPhoneNumber></ApplicantDetails>"
				+ "<ApplicationFee xmlns=\"" + SoapClient.DcTypes + "\"><FeeAmount>462</FeeAmount>" + payment + "</ApplicationFee>"
				+ "</SubmittedDcApplication>";
		}

		/// <summary>
		/// Pays the full fee of 462, so a paid submission leaves no balance.
		/// </summary>
		private const string Payment = "<PaymentDetails><AmountReceived xmlns=\"http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes\">462</AmountReceived>"
			+ "<PaymentMethod xmlns=\"http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes\">CARD</PaymentMethod></PaymentDetails>";

		/// <summary>
		/// How many received messages have the subject, once there are at least that many or some
		/// seconds have passed.
		/// </summary>
		private int Mails(string subject, int atLeast)
		{
			int count = 0;
			for (int i = 0; i < 20; i++)
			{
				// Splitting on the subject marker yields one more piece than the number of
				// matches; for example, two messages give three pieces, so the count is 2.
				count = m_Host.Mail.Split(new string[] {"Subject: " + subject}, StringSplitOptions.None).Length - 1;
				// Stops as soon as the target is reached; with atLeast 0 the first read returns at
				// once, which is how callers take a baseline.
				if (count >= atLeast)
				{
					break;
				}
			}
			return count;
		}

		[Fact]
		public void ApplicationsAreCreatedAndNotified()
		{
			int mails = Mails("New planning application", 0);
			XmlDocument paid = m_Client.CallPlanning("CreateDcApplication", Submission("100010001001", "Rear extension", Payment));
			string key = SoapClient.Text(paid, "ApplicationKeyValue");
			Assert.Equal(13, key.Length);
			// The configured counter gives a WEB/<year>/ reference, as in DevelopmentControlTests,
			// and the mail body quotes that reference.
			Assert.StartsWith("WEB/" + DateTime.Now.Year + "/", SoapClient.Text(paid, "ReferenceValue"));
			Assert.Equal("OFF2", StandInDatabase.Scalar(ConnectorHost.Database, "select CASEOFFICER from DCAPPL where KEYVAL = '" + key + "'"));
			Assert.Equal(1L, StandInDatabase.Scalar(ConnectorHost.Database, "select count(*) from XPAMTRECV where AMOUNTRECEIVED = 462"));
			Assert.Contains("Application Reference Value: " + SoapClient.Text(paid, "ReferenceValue"), m_Host.Mail);

			// An unpaid submission with no UPRN must still succeed. It is the second application,
			// hence the expected baseline + 2 messages.
			XmlDocument unpaid = m_Client.CallPlanning("CreateDcApplication", Submission(null, "Garage", ""));
			Assert.Null(m_Client.FaultString(unpaid));
			Assert.Equal(mails + 2, Mails("New planning application", mails + 2));
		}

		[Fact]
		public void SubmissionWithoutAProposalIsAFaultAndNotified()
		{
			int mails = Mails("Planning Connector error", 0);
			// The missing Proposal is a SOAP fault, and it also sends one error notification.
			XmlDocument response = m_Client.CallPlanning("CreateDcApplication", Submission(null, null, ""));
			Assert.Contains("A Proposal must be specified", m_Client.FaultString(response));
			Assert.Equal(mails + 1, Mails("Planning Connector error", mails + 1));
		}

		[Fact]
		public void ApplicationsAreFoundByReferenceKeyAndAlternativeReference()
		{
			XmlDocument byReference = m_Client.CallPlanning("GetDcApplicationByReferenceValue", "<ReferenceValue>24/00001/DC</ReferenceValue>");
			Assert.Equal("DC0000000001", SoapClient.Text(byReference, "ApplicationKeyValue"));
			Assert.Equal("01234 567890", SoapClient.Text(byReference, "ApplicantPhoneNumber"));
			Assert.Equal("Millbrook Parish", SoapClient.Text(byReference, "Parish_Text"));
			Assert.Equal("Householder application", SoapClient.Text(byReference, "ApplicationType_Text"));

			XmlDocument byKey = m_Client.CallPlanning("GetDcApplicationByTechnicalKey", "<TechnicalKeyValue>DC0000000002</TechnicalKeyValue>");
			Assert.Equal("24/00002/DC", SoapClient.Text(byKey, "ReferenceValue"));
			XmlDocument byAlternative = m_Client.CallPlanning("GetDcApplicationsByAlternativeReference", "<AlternativeReference>OWNREF-1</AlternativeReference>");
			Assert.Equal(2, byAlternative.SelectNodes("//*[local-name()='DcApplication']").Count);

			// An unknown reference is not a fault; the response simply has no application in it.
			XmlDocument unknown = m_Client.CallPlanning("GetDcApplicationByReferenceValue", "<ReferenceValue>99/99999/DC</ReferenceValue>");
			Assert.Null(m_Client.FaultString(unknown));
			Assert.Null(SoapClient.Text(unknown, "ApplicationKeyValue"));

			XmlDocument status = m_Client.CallPlanning("GetDcApplicationStatus", "<TechnicalKeyValue>DC0000000002</TechnicalKeyValue>");
			Assert.Equal("REC", SoapClient.Text(status, "CodeValue"));
			Assert.Equal("Received", SoapClient.Text(status, "CodeText"));
		}

		/// <summary>
		/// Leaving out the identification omits ExistingApplicationIdentification entirely. The
		/// test below expects that to be a fault.
		/// </summary>
		private XmlDocument AddConsultation(string identification)
		{
			return m_Client.CallPlanning("AddNeighbourConsultation", "<SubmittedNeighbourConsultation xmlns=\"http://www.vendor.example/schema/uniform/72b/planning/dc/dctypes\">"
				+ (identification == null ? "" : "<ExistingApplicationIdentification xmlns=\"" + SoapClient.DcTypes + "\">" + identification + "</ExistingApplicationIdentification>")
				+ "<Name xmlns=\"" + SoapClient.DcTypes + "\"><FullName>N Neighbour</FullName></Name>"
				+ "<Address xmlns=\"" + SoapClient.DcTypes + "\">3 High Street</Address>"
				+ "<ContributorType xmlns=\"" + SoapClient.DcTypes + "\">OBJ</ContributorType>"
				+ "</SubmittedNeighbourConsultation>");
		}

		[Fact]
		public void NeighbourConsultationsAreAddedByEachIdentification()
		{
			int mails = Mails("New neighbour consultation", 0);
			// Each of the four identification forms points at a seeded application. Each adds its
			// own consultation and notification, hence baseline + 4 messages.
			string[] identifications = new string[] {
				"<ApplicationKeyValue>DC0000000001</ApplicationKeyValue>", "<ReferenceValue>24/00001/DC</ReferenceValue>",
				"<AlternativeReference>OWNREF-1</AlternativeReference>", "<ApplicantOrAgentReference>AGENT-REF-7</ApplicantOrAgentReference>"};
			foreach (string identification in identifications)
			{
				string key = SoapClient.Text(AddConsultation(identification), "ConsultationTechnicalKey");
				Assert.Equal(1L, StandInDatabase.Scalar(ConnectorHost.Database, "select count(*) from DCOBJECTION where KEYVAL = '" + key + "'"));
			}
			Assert.Equal(mails + 4, Mails("New neighbour consultation", mails + 4));
			Assert.NotNull(m_Client.FaultString(AddConsultation(null)));
		}

		[Fact]
		public void NotificationsLeftOutOrUndeliverableFailNoMethod()
		{
			string config = File.ReadAllText(m_Host.WebConfig);
			// Cuts out the whole NewNeighbourConsultationEmailNotification element, including its
			// closing tag, so the section is missing rather than empty.
			int start = config.IndexOf("<NewNeighbourConsultationEmailNotification>");
			int end = config.IndexOf("</NewNeighbourConsultationEmailNotification>") + "</NewNeighbourConsultationEmailNotification>".Length;
			try
			{
				File.WriteAllText(m_Host.WebConfig, config.Remove(start, end - start));
				// Waits two seconds, then opens a new client and logs on again, so the
				// consultation below runs against the edited file.
				Thread.Sleep(2000);
				m_Client = new SoapClient(m_Host.Url);
				Assert.Equal("true", SoapClient.Text(m_Client.Logon("PLANNER", "secret"), "LogonSuccessful"));
				int mails = Mails("New neighbour consultation", 0);
				Assert.NotNull(SoapClient.Text(AddConsultation("<ApplicationKeyValue>DC0000000002</ApplicationKeyValue>"), "ConsultationTechnicalKey"));
				// With the section missing, the consultation is still added but no mail is sent,
				// so the count stays at the baseline.
				Assert.Equal(mails, Mails("New neighbour consultation", mails + 1));
			}
			finally
			{
				// Puts the original file back even if an assertion failed, because later tests in
				// the shared host rely on the notification section.
				File.WriteAllText(m_Host.WebConfig, config);
				Thread.Sleep(2000);
			}

			// With the SMTP server stopped, a notification cannot be delivered; the create must
			// still return no fault. The finally block restarts the server for the other tests.
			m_Host.StopSmtp();
			try
			{
				m_Client = new SoapClient(m_Host.Url);
				Assert.Equal("true", SoapClient.Text(m_Client.Logon("PLANNER", "secret"), "LogonSuccessful"));
				XmlDocument created = m_Client.CallPlanning("CreateDcApplication", Submission(null, "Shed", ""));
				Assert.Null(m_Client.FaultString(created));
			}
			finally
			{
				m_Host.StartSmtp();
			}
		}
	}

	/// <summary>
	/// The connector's conversions between its XML types and the domain objects.
	/// </summary>
	public class PlanningConversionTests
	{
		[Fact]
		public void SubmittedApplicationBecomesADomainObject()
		{
			// NumberOfNewFlats is set without its Specified flag, while NumberOfNewHouses has
			// NumberOfNewHousesSpecified set. The assertions show that only specified numbers are
			// carried over.
			SubmittedDcApplicationType submitted = new SubmittedDcApplicationType();
			submitted.ApplicantDetails.ApplicantPhoneNumber = "01234 111222";
			submitted.ClassifiedRoads.IsOnClassifiedRoad = YesNoField.No;
			submitted.ResidentialDetails.NumberOfNewFlats = 4;
			submitted.ResidentialDetails.NumberOfNewHouses = 7;
			submitted.ResidentialDetails.NumberOfNewHousesSpecified = true;
			// The phone number becomes a PHONE contact in ApplicantContactDetails. A value left
			// out, such as the fee, becomes a Null nullable.
			DcApplication app = submitted.MakeDcApplicationDomainObject();

			DCContact phone = (DCContact)app.ApplicantContactDetails[0];
			Assert.Equal("PHONE", phone.ContactTypeCode);
			Assert.Equal("01234 111222", phone.Address);
			Assert.Equal(GALRENO.UniformAppServices.YesNoFieldValue.No, app.IsOnClassifiedRoad.Value);
			Assert.True(app.NumberOfNewFlats.IsNull);
			Assert.Equal(7m, app.NumberOfNewHouses.Value);
			Assert.True(app.FeeAmount.IsNull);
			// With no amount or method set, the payment details convert to no payment at all.
			Assert.Null(submitted.ApplicationFee.PaymentDetails.MakePaymentDomainObject());
		}

		[Fact]
		public void DomainObjectBecomesItsXmlType()
		{
			DcApplication app = new DcApplication();
			app.FeeAmount = 462m;
			DCContact email = new DCContact();
			email.ContactTypeCode = "EMAIL";
			email.Address = "a@example.org";
			DCContact phone = new DCContact();
			phone.ContactTypeCode = "PHONE";
			phone.Address = "01234 111222";
			// The e-mail contact comes first, so the phone number must be found by its contact
			// type, not by its position.
			app.ApplicantContactDetails = new ArrayList(new object[] {email, phone});
			app.ConditionalConsentGiven = GALRENO.UniformAppServices.YesNoFieldValue.Yes;

			DcApplicationType xml = new DcApplicationType();
			xml.ConstructFromDcApplicationDomainObject(app);
			Assert.Equal("01234 111222", xml.ApplicantDetails.ApplicantPhoneNumber);
			Assert.True(xml.ApplicationFee.FeeAmountSpecified);
			Assert.Equal(YesNoField.Yes, xml.DecisionDetails.ConditionalConsentGiven);
			// A yes/no value that was never set maps to YesNoField.Null, not to No.
			Assert.Equal(YesNoField.Null, xml.DecisionDetails.IsDraftDecision);
		}
	}
}
