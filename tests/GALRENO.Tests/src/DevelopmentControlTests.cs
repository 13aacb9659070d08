/*
 * Tests DcManager as the connector uses it, each against a fresh database copied behind the TEST
 * alias. The constructor seeds the DCCONNECTOR counter at zero, so the first reference any test
 * creates is WEB/<year>/0001. Create opens and disposes one DcManager per application, under the
 * PLANNER credentials and the screen name TESTS. The assertions then count rows with raw SQL to
 * check every table a create, find or neighbour consultation writes or leaves alone. Seeded
 * applications DC0000000001 and DC0000000002 are present before any test runs.
 */
using System;
using System.Collections;
using GALRENO.CentralServices.CN;
using GALRENO.CentralServices.SC.Authentication;
using GALRENO.Modules.DC;
using GALRENO.Modules.XP;
using GALRENO.UniformAppServices;
using NullableTypes;
using Xunit;

namespace GALRENO.Tests
{
	/// <summary>
	/// DcManager as the connector calls it, on the stand-in database behind the TEST alias, with
	/// App.config's DCModuleConfiguration (reference override on, counter DCCONNECTOR).
	/// </summary>
	public class DevelopmentControlTests
	{
		/// <summary>
		/// Name of the database StandInDatabase.CreateForAlias made for this test instance; every
		/// raw query and update goes to it.
		/// </summary>
		private string m_Database;
		/// <summary>
		/// The user PLANNER in office OFF1; the create tests look for these values in
		/// DCAPPL.RECVOFFICER and SCAUDIT.USERID.
		/// </summary>
		private AuthenticationCredentials m_Credentials = new AuthenticationCredentials("TEST", new UniformUser("PLANNER", "secret", "OFF1"));

		public DevelopmentControlTests()
		{
			m_Database = StandInDatabase.CreateForAlias();
			// Seeds the counter the configured reference override reads; because it starts at 0,
			// the first reference created is numbered 0001.
			StandInDatabase.Execute(m_Database, "INSERT INTO SCCOUNTER (CTRNAME, CTRVAL) VALUES ('DCCONNECTOR', 0)");
		}

		/// <summary>
		/// Unboxes the single scalar as long, which is the type every count(*) assertion compares
		/// against (1L, 0L and so on).
		/// </summary>
		private long Count(string sql)
		{
			return (long)StandInDatabase.Scalar(m_Database, sql);
		}

		/// <summary>
		/// Builds an application that passes validation: a proposal, a fee of 462 and an applicant
		/// name. Callers clear one of these to provoke a failure.
		/// </summary>
		private static DcApplication NewApplication(string type, string uprn, string address)
		{
			DcApplication app = new DcApplication();
			app.ApplicationType = type;
			app.UPRN = uprn;
			app.Address = address;
			app.Proposal = "Two storey extension";
			app.FeeAmount = 462m;
			app.ApplicantName = "A Applicant";
			return app;
		}

		/// <summary>
		/// Uses a new manager for each application and disposes it afterwards. ScreenName must be
		/// set before the create call, because it ends up in SCAUDIT.SCREENNAME.
		/// </summary>
		private string Create(DcApplication app, AmountsReceived payment)
		{
			using (DcManager manager = new DcManager(m_Credentials))
			{
				manager.ScreenName = "TESTS";
				return manager.CreateDcApplication(app, payment);
			}
		}

		/// <summary>
		/// Builds a cash payment of the given amount; the amount may be 0.
		/// </summary>
		private static AmountsReceived Payment(decimal amount)
		{
			AmountsReceived payment = new AmountsReceived();
			payment.AmountReceived = amount;
			payment.PaymentMethod = "CASH";
			return payment;
		}

		[Fact]
		public void CreateWithAPropertyWritesEveryRecord()
		{
			DcApplication app = NewApplication("FUL", "100010001001", "1 High Street");
			DCContact phone = new DCContact();
			phone.ContactTypeCode = "PHONE";
			phone.Address = "01234 999999";
			app.ApplicantContactDetails = new ArrayList(new object[] {phone});

			// UPRN 100010001001 resolves to property BLPU000001 in parish P01, which has two
			// constraints. This gives the BLPUKEYVAL, PARISH and DCCONSTRNT expectations below.
			string key = Create(app, Payment(100m));

			// The property link shows up as PERFINDFLAG 'X'. The application is stamped as
			// received by the credentials' office OFF1 with status REC.
			Assert.Equal(1L, Count("select count(*) from DCAPPL where KEYVAL = '" + key + "' and DCSTAT = 'REC' and BLPUKEYVAL = 'BLPU000001' and PARISH = 'P01' and PERFINDFLAG = 'X' and DATEAPRECV is not null and RECVOFFICER = 'OFF1'"));
			Assert.Equal("WEB/" + DateTime.Now.Year + "/0001", StandInDatabase.Scalar(m_Database, "select REFVAL from DCAPPL where KEYVAL = '" + key + "'"));
			// Balance is the fee minus the amount paid: 462 − 100 = 362.
			Assert.Equal(1L, Count("select count(*) from XPAMTDUE where LINKKEYVAL = '" + key + "' and BALANCE = 362"));
			Assert.Equal(1L, Count("select count(*) from XPAMTRECV where AMOUNTRECEIVED = 100"));
			// A create with a payment writes three payment audit rows; the payment tests below
			// show one of them comes without any payment.
			Assert.Equal(3L, Count("select count(*) from XPPAYAUDIT"));
			Assert.Equal(1L, Count("select count(*) from DCPROPLAN where PROPNO = 'BLPU000001'"));
			Assert.Equal(2L, Count("select count(*) from DCCONSTRNT where DCKEYVAL = '" + key + "'"));
			Assert.Equal(4L, Count("select count(*) from DCCONSULT where DCKEYVAL = '" + key + "'"));
			Assert.Equal(1L, Count("select count(*) from DCCONTACT where PKEYVAL = '" + key + "' and CONTTYPE = 'PHONE'"));
			Assert.Equal(1L, Count("select count(*) from DCEIA where DCKEYVAL = '" + key + "'"));
			// The diary key is the application key prefixed with 'DC5-'; it is written only when
			// there is a property (see the next test).
			Assert.Equal(1L, Count("select count(*) from CNDIARY where DIARYKEY = 'DC5-" + key + "'"));
			Assert.Equal(1L, Count("select count(*) from CNAPPLOG where KEYVAL = '" + key + "'"));
			Assert.Equal(1L, Count("select count(*) from CNAPPPROP where KEYVAL = '" + key + "' and PROPKEYVAL = 'BLPU000001'"));
			Assert.Equal(1L, Count("select count(*) from SCAUDIT where UNIQUEID = '" + key + "' and SCREENNAME = 'TESTS' and USERID = 'PLANNER'"));
		}

		[Fact]
		public void CreateWithoutAPropertyWritesNoPropertyRecords()
		{
			// A null UPRN with a null payment: no property-dependent rows are written, but the
			// CNAPPPROP link row is still written with a null property key.
			string key = Create(NewApplication("HOU", null, "Land off Mill Lane"), null);

			// Keys are at most 13 characters, the same limit the finder enforces when it refuses a
			// 14-character key.
			Assert.True(key.Length <= 13);
			Assert.Equal(1L, Count("select count(*) from DCAPPL where KEYVAL = '" + key + "' and UPRN is null and BLPUKEYVAL is null and PERFINDFLAG is null"));
			Assert.Equal(0L, Count("select count(*) from DCCONSTRNT"));
			Assert.Equal(0L, Count("select count(*) from DCEIA"));
			Assert.Equal(0L, Count("select count(*) from CNDIARY"));
			Assert.Equal(1L, Count("select count(*) from CNAPPPROP where KEYVAL = '" + key + "' and PROPKEYVAL is null"));
		}

		[Fact]
		public void UnitTotalsNetGainAndDensityAreWorkedOut()
		{
			DcApplication app = NewApplication("HOU", null, "Land off Mill Lane");
			// Expected values: total units 2 + 10 = 12, net gain 12 − 3 = 9, and density 48, which
			// is 12 units over 2500 m² (0.25 hectare).
			app.NumberOfNewBungalows = 2m;
			app.NumberOfNewFlats = 10m;
			app.NumberOfHousesDemolished = 3m;
			app.SiteAreaMetresSquared = 2500m;
			string key = Create(app, null);
			Assert.Equal(1L, Count("select count(*) from DCAPPL where KEYVAL = '" + key + "' and TOTALNEWUNITS = 12 and NETHOUSINGGAIN = 9 and HOUSINGDENSITY = 48"));

			// With no new units the total is 0 and the net gain is 0 − 3 = −3. The density stays
			// null, so a zero-unit density is never stored.
			app = NewApplication("HOU", null, "Land off Mill Lane");
			app.NumberOfHousesDemolished = 3m;
			app.SiteAreaMetresSquared = 2500m;
			key = Create(app, null);
			Assert.Equal(1L, Count("select count(*) from DCAPPL where KEYVAL = '" + key + "' and TOTALNEWUNITS = 0 and NETHOUSINGGAIN = -3 and HOUSINGDENSITY is null"));
		}

		[Fact]
		public void ReferenceComesFromTheConfiguredCounterOrTheMapping()
		{
			// The configured override takes the reference from the DCCONNECTOR counter seeded in
			// the constructor.
			string first = Create(NewApplication("HOU", null, "1 Mill Lane"), null);
			Assert.Equal("WEB/" + DateTime.Now.Year + "/0001", StandInDatabase.Scalar(m_Database, "select REFVAL from DCAPPL where KEYVAL = '" + first + "'"));

			// without the override, the key generation DcManager runs gives the mapping's reference
			using (GALRENO.Persistence.PersistenceSession session = new GALRENO.Persistence.PersistenceSession("TEST"))
			{
				DcApplication app = new DcApplication();
				// Runs the plain key generation on its own, without the override. It gives the
				// mapping's yy/00001/DC reference and a 13-character key.
				GALRENO.CentralServices.PrimaryKeyGenerator.PopulatePrimaryKeyValues(app, session, m_Credentials.CurrentUniformUser);
				Assert.Equal(DateTime.Now.ToString("yy") + "/00001/DC", app.ReferenceValue);
				Assert.Equal(13, app.ApplicationKeyValue.Length);

				app = new DcApplication();
				app.ReferenceValue = "SET";
				// A reference that is already set is kept, so the generator only fills a missing
				// ReferenceValue.
				GALRENO.CentralServices.PrimaryKeyGenerator.PopulatePrimaryKeyValues(app, session, m_Credentials.CurrentUniformUser);
				Assert.Equal("SET", app.ReferenceValue);
			}
		}

		[Fact]
		public void ConsultationLettersAndTimesFallBackToTheirDefaults()
		{
			string key = Create(NewApplication("FUL", null, "Land off Mill Lane"), null);

			// HWY's own DCCONSULT row supplies both the letter and the period.
			Assert.Equal("CONLET1|21D", StandInDatabase.Scalar(m_Database, "select LETTCODE || '|' || TIMEPERIOD from DCCONSULT where DCKEYVAL = '" + key + "' and CONSULTEE = 'HWY'"));
			// no letter or time in DCCONSULT: the consultee's DCCONLETT letter, then DCAPPL_DEF's Time
			Assert.Equal("CONLET3|35D", StandInDatabase.Scalar(m_Database, "select LETTCODE || '|' || TIMEPERIOD from DCCONSULT where DCKEYVAL = '" + key + "' and CONSULTEE = 'PARISHC'"));
			// The neighbour letter and acknowledgement letter codes are filled in on DCAPPL from
			// defaults as well.
			Assert.Equal("NL1|ACK1", StandInDatabase.Scalar(m_Database, "select NEILETT || '|' || ACKLETT from DCAPPL where KEYVAL = '" + key + "'"));

			// no letter in the consultee's defaults either: the standard letter STDCN
			StandInDatabase.Execute(m_Database, "delete from CNINITVAL where IVGROUP = 'DCCONLETT' and MATCHVAL = 'PARISHC'");
			key = Create(NewApplication("FUL", null, "Land off Mill Lane"), null);
			Assert.Equal("STDCN|35D", StandInDatabase.Scalar(m_Database, "select LETTCODE || '|' || TIMEPERIOD from DCCONSULT where DCKEYVAL = '" + key + "' and CONSULTEE = 'PARISHC'"));
		}

		[Fact]
		public void PropertyPlanningDataIsFilledBothWays()
		{
			DcApplication app = NewApplication("HOU", "100010001002", "2 High Street");
			app.ExistingHgvParkingSpaces = 2m;
			string key = Create(app, null);

			// the application took the stored planning data, the stored data took what it lacked
			Assert.Equal(1L, Count("select count(*) from DCAPPL where KEYVAL = '" + key + "' and AREATEAM = 'NORTH' and EXISTCARSPACES = 4"));
			Assert.Equal(1L, Count("select count(*) from DCPROPLAN where PROPNO = 'BLPU000002' and CARSPACES = 4 and HGVSPACES = 2"));
		}

		[Fact]
		public void PaymentRecordsFollowWhatWasPaid()
		{
			// Payment tables are shared by all three creates, so the counts below are running
			// totals. No payment writes one audit row and no XPAMTRECV row.
			Create(NewApplication("HOU", null, "1 Mill Lane"), null);
			Assert.Equal(0L, Count("select count(*) from XPAMTRECV"));
			Assert.Equal(1L, Count("select count(*) from XPPAYAUDIT"));

			// A zero payment still counts as a payment: one XPAMTRECV row and two more audit rows,
			// 1 + 2 = 3.
			Create(NewApplication("HOU", null, "2 Mill Lane"), Payment(0m));
			Assert.Equal(1L, Count("select count(*) from XPAMTRECV"));
			Assert.Equal(3L, Count("select count(*) from XPPAYAUDIT"));

			// Paying the full 462 leaves a balance of 0. It adds three audit rows, 3 + 3 = 6.
			Create(NewApplication("HOU", null, "3 Mill Lane"), Payment(462m));
			Assert.Equal(1L, Count("select count(*) from XPAMTDUE where BALANCE = 0 and TOTALRECEIVED = 462"));
			Assert.Equal(6L, Count("select count(*) from XPPAYAUDIT"));
		}

		[Fact]
		public void FailedCreateLeavesNoRowBehind()
		{
			// Each case breaks one rule: no proposal (with a UPRN and a payment), no address, an
			// unknown application type, and no fee.
			DcApplication app = NewApplication("FUL", "100010001001", "1 High Street");
			app.Proposal = null;
			Assert.Throws<MissingRequiredFieldException>(delegate { Create(app, Payment(10m)); });
			app = NewApplication("FUL", null, null);
			Assert.Throws<MissingRequiredFieldException>(delegate { Create(app, null); });
			app = NewApplication("ZZZ", null, "1 Mill Lane");
			Assert.Throws<InvalidFieldValueException>(delegate { Create(app, null); });
			app = NewApplication("HOU", null, "1 Mill Lane");
			app.FeeAmount = NullableDecimal.Null;
			Assert.Throws<MissingRequiredFieldException>(delegate { Create(app, null); });

			// The two rows are the seeded applications, so none of the four failed creates left a
			// row behind. Even the case with a property wrote nothing to DCPROPLAN or SCAUDIT.
			Assert.Equal(2L, Count("select count(*) from DCAPPL"));
			Assert.Equal(0L, Count("select count(*) from XPAMTDUE"));
			Assert.Equal(0L, Count("select count(*) from DCPROPLAN where PROPNO = 'BLPU000001'"));
			Assert.Equal(0L, Count("select count(*) from SCAUDIT"));
		}

		[Fact]
		public void ApplicationsAreFoundWithTheirContactsAndCodeTexts()
		{
			using (DcManager manager = new DcManager(m_Credentials))
			{
				// The finder also fills the code texts (status, parish) and loads the contact
				// list, so ApplicantContactDetails[0] is a DCContact.
				DcApplication app = manager.GetDcApplicationByTechnicalKey("DC0000000001");
				Assert.Equal("24/00001/DC", app.ReferenceValue);
				Assert.Equal("Valid", app.ApplicationStatus_Text);
				Assert.Equal("Millbrook Parish", app.Parish_Text);
				Assert.Equal("01234 567890", ((DCContact)app.ApplicantContactDetails[0]).Address);
				Assert.Equal("DC0000000002", manager.GetDcApplicationByReferenceValue("24/00002/DC").ApplicationKeyValue);
				// Alternative and agent/applicant references can match several applications, so
				// these finders return arrays.
				Assert.Equal(2, manager.GetDcApplicationsByAlternativeReference("OWNREF-1").Length);
				Assert.Equal(2, manager.GetDcApplicationsByAgentOrApplicantReference("AGENT-REF-7").Length);
				// A miss gives null for a single-result finder and an empty array for an array
				// finder. The status lookup behaves differently and throws instead.
				Assert.Null(manager.GetDcApplicationByTechnicalKey("NOSUCHKEY"));
				Assert.Empty(manager.GetDcApplicationsByAlternativeReference("NOSUCHREF"));

				CnCodeNameValuePair status = manager.GetDcApplicationStatusByTechnicalKey("DC0000000002");
				Assert.Equal("REC", status.CodeValue);
				Assert.Equal("Received", status.CodeText);
			}
		}

		[Fact]
		public void FindArgumentsAreChecked()
		{
			using (DcManager manager = new DcManager(m_Credentials))
			{
				// Length limits shown by these cases: key 13, reference 20, alternative reference
				// 40, agent reference 32. An empty key is also refused.
				Assert.Throws<ArgumentException>(delegate { manager.GetDcApplicationByTechnicalKey(""); });
				Assert.Throws<ArgumentException>(delegate { manager.GetDcApplicationByTechnicalKey("12345678901234"); });
				Assert.Throws<ArgumentException>(delegate { manager.GetDcApplicationByReferenceValue(new string('R', 21)); });
				Assert.Throws<ArgumentException>(delegate { manager.GetDcApplicationsByAlternativeReference(new string('A', 41)); });
				// A null agent reference raises ApplicationException, not ArgumentException.
				Assert.Throws<ApplicationException>(delegate { manager.GetDcApplicationsByAgentOrApplicantReference(null); });
				Assert.Throws<ArgumentException>(delegate { manager.GetDcApplicationsByAgentOrApplicantReference(new string('A', 33)); });
				Assert.Throws<RecordDoesNotExistException>(delegate { manager.GetDcApplicationStatusByTechnicalKey("NOSUCHKEY"); });
			}
		}

		/// <summary>
		/// Builds a consultation with one e-mail contact; the contributor type is left for the
		/// caller to vary.
		/// </summary>
		private static NeighbourConsultation NewConsultation(string contributorType)
		{
			NeighbourConsultation consultation = new NeighbourConsultation();
			consultation.ContributorType = contributorType;
			consultation.Name = "N Neighbour";
			consultation.Address = "3 High Street";
			NeighbourContact contact = new NeighbourContact();
			contact.ContactTypeCode = "EMAIL";
			contact.Address = "n@example.org";
			consultation.NeighbourContactDetails = new ArrayList(new object[] {contact});
			return consultation;
		}

		[Fact]
		public void NeighbourConsultationIsAddedWithItsContactsAndLetterLog()
		{
			using (DcManager manager = new DcManager(m_Credentials))
			{
				DcApplication app = manager.GetDcApplicationByTechnicalKey("DC0000000001");
				// The returned key is the DCOBJECTION row key. Contacts and the letter log are
				// linked back to it.
				string key = manager.AddNeighbourConsultation(app, NewConsultation("OBJ"));

				Assert.Equal(1L, Count("select count(*) from DCOBJECTION where KEYVAL = '" + key + "' and DCKEYVAL = 'DC0000000001' and ISCONTRIBUTOR = 'T'"));
				Assert.Equal(1L, Count("select count(*) from NCONSULT_CONTOBJ where PKEYVAL = '" + key + "'"));
				Assert.Equal(1L, Count("select count(*) from DCLOG where OBJKEYVAL = '" + key + "'"));
			}
		}

		[Fact]
		public void NeighbourConsultationWithAnUnknownContributorTypeIsRefused()
		{
			using (DcManager manager = new DcManager(m_Credentials))
			{
				DcApplication app = manager.GetDcApplicationByTechnicalKey("DC0000000001");
				// XXX is not a known contributor type; the assertions after the using block show
				// the refused add wrote no objection or contact row.
				Assert.Throws<InvalidFieldValueException>(delegate { manager.AddNeighbourConsultation(app, NewConsultation("XXX")); });
			}
			Assert.Equal(0L, Count("select count(*) from DCOBJECTION"));
			Assert.Equal(0L, Count("select count(*) from NCONSULT_CONTOBJ"));
		}
	}
}
