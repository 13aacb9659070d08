/*
 * Tests the property module's lookups and validation against a fresh database behind the TEST
 * alias. Each test gets a new instance, and so a new database and session. PropertyTests calls
 * PropertyDatabaseHelper for BLPUs, LPIs, streets, constraints and address checks, and also tests
 * the session's date stamping and rollback. PropertyValidationTests runs
 * PropertyDatabaseLinkValidator under the rules object PropertyDatabaseLinkValidationRulesLoader
 * supplies. Because those rules are shared, its Dispose puts back the two settings the tests
 * change.
 */
using System;
using GALRENO.Modules.PR;
using GALRENO.Persistence;
using GALRENO.UniformAppServices;
using Xunit;

namespace GALRENO.Tests
{
	/// <summary>
	/// The property module on the stand-in database behind the TEST alias: lookups, UPRN and
	/// address validation, and the persistence rules they rest on.
	/// </summary>
	public class PropertyTests : IDisposable
	{
		private PersistenceSession m_Session;
		private PropertyDatabaseHelper m_Helper;
		private string m_Database;

		/// <summary>
		/// The database is created before the session opens on the alias, so the session sees this
		/// test's copy.
		/// </summary>
		public PropertyTests()
		{
			m_Database = StandInDatabase.CreateForAlias();
			m_Session = new PersistenceSession("TEST");
			m_Helper = new PropertyDatabaseHelper(m_Session);
		}

		/// <summary>
		/// xUnit calls this after each test, releasing the session opened in the constructor.
		/// </summary>
		public void Dispose()
		{
			m_Session.Dispose();
		}

		[Fact]
		public void BlpusAndLpisAreFoundByKeyAndUprn()
		{
			Blpu blpu = m_Helper.GetBlpuByUprn("100010001001");
			Assert.Equal("BLPU000001", blpu.KeyVal);
			Assert.Equal("523210", blpu.MapEast);
			Assert.Equal("100010001002", m_Helper.GetBlpuByKeyval("BLPU000002").UPRN);
			Assert.Null(m_Helper.GetBlpuByUprn("999999999999"));

			// BLPU000001 has three LPIs, and BLPU000002 has two.
			Assert.Equal(3, m_Helper.GetLpisByPropertyKeyVal("BLPU000001").Length);
			Assert.Equal(2, m_Helper.GetLpisByUprn("100010001002").Length);
			Assert.Empty(m_Helper.GetLpisByUprn("999999999999"));
			Assert.Equal("3A HIGH STREET, TOWNVILLE", m_Helper.GetLpiByKeyVal("LPI000032").Address);
			Assert.Null(m_Helper.GetLpiByKeyVal("NOSUCHLPI"));
		}

		[Fact]
		public void BestMatchingLpiFollowsOfficialAddressThenLogicalStatus()
		{
			// The best match is chosen first by official address and then by logical status. A
			// property with no usable LPI gives null for both the LPI and the address.
			Assert.Equal("LPI000013", m_Helper.GetBestMatchingLpiByUprn("100010001001").LPIKeyval);
			Assert.Equal("LPI000022", m_Helper.GetBestMatchingLpiByPKeyval("BLPU000002").LPIKeyval);
			Assert.Equal("3A HIGH STREET, TOWNVILLE", m_Helper.GetBestMatchingLpiAddress("100010001003"));
			Assert.Null(m_Helper.GetBestMatchingLpiByPKeyval("BLPU000004"));
			Assert.Null(m_Helper.GetBestMatchingLpiAddress("100010001004"));
		}

		[Fact]
		public void ConstraintsAndAdditionalInfoOfABlpu()
		{
			PropertyConstraint[] constraints = m_Helper.GetBlpuConstraints("BLPU000001");
			Assert.Equal(2, constraints.Length);
			Assert.Empty(m_Helper.GetBlpuConstraints("BLPU000003"));
			// Three cases: an empty key returns null, while a key with no constraints returns an
			// empty array.
			Assert.Null(m_Helper.GetBlpuConstraints(""));

			BlpuAdditionalInfo info = m_Helper.GetBlpuAdditionalInfo("BLPU000001");
			Assert.Equal("P01", info.ParishCode);
			Assert.Equal("Townville Parish", info.ParishName);
			Assert.Equal("Central Ward", info.WardName);
			Assert.Equal("Occupied", info.PropertyStatusText);
			// SiteArea is a nullable decimal; the next test reads one whose column is null.
			Assert.Equal(0.045m, info.SiteArea.Value);
			Assert.Null(m_Helper.GetBlpuAdditionalInfo("BLPU000003"));
		}

		[Fact]
		public void StreetsEsuLinksAndSubstreets()
		{
			PrStreet street = m_Helper.GetStreetByLpi(m_Helper.GetLpiByKeyVal("LPI000011"));
			Assert.Equal("STREET0001", street.KeyValue);
			Assert.Equal(20001001m, street.Usrn.Value);
			Assert.Equal("HIGH STREET", m_Helper.GetStreetDescriptionByKeyVal("STDESC0001").StreetName);
			Assert.Null(m_Helper.GetStreetByKeyVal("NOSUCHSTREET"));
			Assert.Equal(2, m_Helper.GetEsuStreetLinksByStreet("STREET0001").Length);
			Assert.Empty(m_Helper.GetEsuStreetLinksByStreet("STREET0002"));

			PrSubstreet substreet = m_Helper.GetSubstreetByID(501m);
			Assert.Equal("STREET0001", substreet.ParentStreetKeyValue);
			PrSubstreetBlpu[] blpus = m_Helper.GetSubstreetBlpus(501m);
			Assert.Equal(2, blpus.Length);
			Assert.Empty(m_Helper.GetSubstreetBlpus(502m));
		}

		[Fact]
		public void NullColumnsReadAsNull()
		{
			BlpuAdditionalInfo info = m_Helper.GetBlpuAdditionalInfo("BLPU000002");
			Assert.True(info.SiteArea.IsNull);
			Assert.True(info.DateUpdated.IsNull);
			// Reads through RetrieveObject directly, to show a null column (Buffer) maps to IsNull
			// while a filled date does not.
			PropertyConstraint ceased = (PropertyConstraint)m_Session.RetrieveObject("SELECT * FROM PRCONSTRNT WHERE KEYVAL = 'CN000003'", typeof(PropertyConstraint));
			Assert.True(ceased.Buffer.IsNull);
			Assert.False(ceased.CeasedDate.IsNull);
		}

		[Fact]
		public void AddressMatchIsAPrefixMatchAfterNormalisation()
		{
			// Lower case, the stray full stop and the double space are all normalised before the
			// prefix comparison, so this matches.
			Assert.True(m_Helper.CheckAddressExistsForUprn("flat a. 1 High  Street", "100010001001"));
			Assert.True(m_Helper.CheckAddressExistsForBlpuKeyVal("1 HIGH STREET,TOWNVILLE", "BLPU000001"));
			// "HIGH STREET" is not the start of any of the property's normalised addresses, so
			// there is no match; an unknown UPRN also returns false.
			Assert.False(m_Helper.CheckAddressExistsForUprn("HIGH STREET", "100010001001"));
			Assert.False(m_Helper.CheckAddressExistsForUprn("1 HIGH STREET", "100010001004"));
		}

		[Fact]
		public void InsertAndUpdateStampTheRowDates()
		{
			BlpuAdditionalInfo info = new BlpuAdditionalInfo();
			info.PropertyKeyVal = "BLPU000003";
			info.ParishCode = "P02";
			// InsertObject stamps DateCreated and leaves DateUpdated null. The read fills
			// ParishName from the stored code P02.
			m_Session.InsertObject(info);
			BlpuAdditionalInfo stored = m_Helper.GetBlpuAdditionalInfo("BLPU000003");
			Assert.False(stored.DateCreated.IsNull);
			Assert.True(stored.DateUpdated.IsNull);
			Assert.Equal("Millbrook Parish", stored.ParishName);

			stored.WardCode = "W02";
			// UpdateObject stamps DateUpdated, and the ward name is read back from the new code
			// W02.
			m_Session.UpdateObject(stored);
			stored = m_Helper.GetBlpuAdditionalInfo("BLPU000003");
			Assert.Equal("North Ward", stored.WardName);
			Assert.False(stored.DateUpdated.IsNull);
		}

		[Fact]
		public void RollbackLeavesNoRow()
		{
			// The row inserted inside the transaction is visible to the helper before the rollback
			// and gone after it.
			m_Session.BeginTransaction();
			BlpuAdditionalInfo info = new BlpuAdditionalInfo();
			info.PropertyKeyVal = "BLPU000004";
			m_Session.InsertObject(info);
			Assert.NotNull(m_Helper.GetBlpuAdditionalInfo("BLPU000004"));
			m_Session.RollbackTransaction();
			Assert.Null(m_Helper.GetBlpuAdditionalInfo("BLPU000004"));
		}
	}

	/// <summary>
	/// UPRN and address validation under the rules of App.config's
	/// GALRENO.Uniform/PropertyDatabaseLinkValidationRules section (UseBestMatchingLpiAddress,
	/// empty UPRN allowed, no unknown UPRN), with the property link flag on and off.
	/// </summary>
	public class PropertyValidationTests : IDisposable
	{
		private PersistenceSession m_Session;
		private PropertyDatabaseLinkValidator m_Validator;
		/// <summary>
		/// Taken from the loader, not constructed here; the test classes share this object, so
		/// changes made in a test persist until Dispose resets them.
		/// </summary>
		private PropertyDatabaseLinkValidationRules m_Rules = PropertyDatabaseLinkValidationRulesLoader.GetPropertyDatabaseLinkValidationRules;
		private string m_Database;

		public PropertyValidationTests()
		{
			m_Database = StandInDatabase.CreateForAlias();
			m_Session = new PersistenceSession("TEST");
			m_Validator = new PropertyDatabaseLinkValidator(m_Session);
		}

		public void Dispose()
		{
			// Resets to the configured values the first test asserts (UseBestMatchingLpiAddress,
			// empty UPRN allowed), so changes made in one test do not reach the next.
			m_Rules.AddressUprnMismatchAction = AddressUprnMismatchActionEnum.UseBestMatchingLpiAddress;
			m_Rules.AllowEmptyUprn = true;
			m_Session.Dispose();
		}

		[Fact]
		public void UprnAndAddressAreValidatedUnderTheConfiguredRules()
		{
			Assert.Equal(AddressUprnMismatchActionEnum.UseBestMatchingLpiAddress, m_Rules.AddressUprnMismatchAction);
			Assert.True(m_Rules.AllowEmptyUprn);
			Assert.Equal("BLPU000002", m_Validator.ValidateUprn("100010001002", "DC").KeyVal);
			Assert.True(m_Validator.ValidateAddressUprnPair("100010001002", "Rose Cottage, 2 High Street").AddressUprnPairIsValid);

			// The address does not match UPRN 100010001002. Under UseBestMatchingLpiAddress the
			// result offers the best matching LPI's address as its replacement.
			AddressUprnPairValidationResult result = m_Validator.ValidateAddressUprnPair("100010001002", "7 Low Road");
			Assert.False(result.AddressUprnPairIsValid);
			Assert.True(result.ReplaceAddress);
			Assert.Equal("ROSE COTTAGE, 2 HIGH STREET, TOWNVILLE", result.ReplacementAddress);
		}

		[Fact]
		public void EmptyLongAndUnknownUprnsDependOnTheLinkFlag()
		{
			// With the link flag on, an empty UPRN passes while AllowEmptyUprn is true and throws
			// once it is false; an unknown UPRN also throws.
			Assert.Null(m_Validator.ValidateUprn("", "DC"));
			m_Rules.AllowEmptyUprn = false;
			Assert.Throws<PropertyDatabaseLinkException>(delegate { m_Validator.ValidateUprn("", "DC"); });
			Assert.Throws<PropertyDatabaseLinkException>(delegate { m_Validator.ValidateUprn("999999999999", "DC"); });
			// A 13-digit UPRN is refused as an invalid value whether the link flag is on or off.
			Assert.Throws<InvalidFieldValueException>(delegate { m_Validator.ValidateUprn("1000100010011", "DC"); });

			// Setting the DC module's link flag to N turns off the property checks: empty and
			// unknown UPRNs return null without throwing.
			StandInDatabase.Execute(m_Database, "update SCMODFLAG set FLAGVALUE = 'N' where SUBSYS = 'DC'");
			Assert.Null(m_Validator.ValidateUprn("", "DC"));
			Assert.Null(m_Validator.ValidateUprn("999999999999", "DC"));
			Assert.Throws<InvalidFieldValueException>(delegate { m_Validator.ValidateUprn("1000100010011", "DC"); });
		}

		[Fact]
		public void EachMismatchActionIsFollowed()
		{
			m_Rules.AddressUprnMismatchAction = AddressUprnMismatchActionEnum.RaiseException;
			Assert.Throws<PropertyDatabaseLinkException>(delegate { m_Validator.ValidateAddressUprnPair("100010001001", "7 Low Road"); });

			m_Rules.AddressUprnMismatchAction = AddressUprnMismatchActionEnum.AllowMismatch;
			AddressUprnPairValidationResult result = m_Validator.ValidateAddressUprnPair("100010001001", "7 Low Road");
			// AllowMismatch accepts the pair as it is: the pair is not valid, but nothing is
			// discarded or replaced.
			Assert.False(result.AddressUprnPairIsValid || result.DiscardUprn || result.ReplaceAddress);

			m_Rules.AddressUprnMismatchAction = AddressUprnMismatchActionEnum.DiscardUprn;
			result = m_Validator.ValidateAddressUprnPair("100010001001", "7 Low Road");
			Assert.True(result.DiscardUprn);
			Assert.False(result.ReplaceAddress);

			// An empty address counts as valid. An empty UPRN with an address is an argument error
			// instead.
			Assert.True(m_Validator.ValidateAddressUprnPair("100010001001", "").AddressUprnPairIsValid);
			Assert.Throws<ArgumentException>(delegate { m_Validator.ValidateAddressUprnPair("", "7 Low Road"); });
		}
	}
}
