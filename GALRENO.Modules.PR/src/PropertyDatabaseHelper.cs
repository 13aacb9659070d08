using System;
using System.Collections;
using NullableTypes;
using GALRENO.Persistence;
using GALRENO.Persistence.QueryObjects;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.LogService;

namespace GALRENO.Modules.PR {
	#region class PropertyDatabaseHelper
	/// <summary>
	/// Gets information from the property database.
	/// </summary>
	public class PropertyDatabaseHelper {
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="session"></param>
		public PropertyDatabaseHelper(PersistenceSession session) { m_session = session; }

		/// <summary>
		/// Gets basic BLPU information from the database.
		/// </summary>
		/// <param name="strKeyval">The innternal key value of the BLPU.</param>
		/// <returns>A minimal Blpu object containing only key value, UPRN, map east and map north properties, or null if a matching BLPU could not be found.</returns>
		public Blpu GetBlpuByKeyval(string strKeyval) {
			// A missing key value yields null, not an exception. The four public Blpu fields are
			// filled from the matching columns of the row.
			string strSQL = "SELECT * FROM PR_BLPU WHERE KEYVAL='" + SqlFormatter.EscapeApostrophes(strKeyval) + "'";
			SelectStatement select = new SelectStatement(strSQL);

			return (Blpu) m_session.RetrieveObject(select, typeof(Blpu));
		}
		/// <summary>
		/// Gets basic BLPU information from the database.
		/// </summary>
		/// <param name="strUprn">The UPRN of the BLPU.</param>
		/// <returns>A minimal Blpu object containing only key value, UPRN, map east and map north properties, or null if a matching BLPU could not be found.</returns>
		public Blpu GetBlpuByUprn(string strUprn) {
			// UPRN lookup. ValidateUprn relies on the null return for "no such BLPU".
			string strSQL = "SELECT * FROM PR_BLPU WHERE UPRN='" + SqlFormatter.EscapeApostrophes(strUprn) + "'";
			SelectStatement select = new SelectStatement(strSQL);

			return (Blpu) m_session.RetrieveObject(select, typeof(Blpu));
		}
		
		/// <summary>
		/// Gets all LPIs associated with a specified BLPU.
		/// </summary>
		/// <param name="strPropertyKeyVal">The BLPU's internal key value.</param>
		/// <returns>An array of Lpi objects or null.</returns>
		public Lpi[] GetLpisByPropertyKeyVal(string strPropertyKeyVal) {
			// The result is every LPI of the BLPU, in no particular order.
			string strSQL = "SELECT * FROM PR_LPI WHERE PKEYVAL = '" + SqlFormatter.EscapeApostrophes(strPropertyKeyVal) + "'";
			return retrieveLpis( strSQL );
		}

		/// <summary>
		/// Gets all LPIs associated with a specified UPRN.
		/// </summary>
		/// <param name="strUprn">The UPRN.</param>
		/// <returns>An array of Lpi objects or null.</returns>
		public Lpi[] GetLpisByUprn(string strUprn) {
			// The scalar subquery needs UPRN to identify at most one BLPU. With no matching BLPU
			// it yields NULL, and "PKEYVAL = NULL" selects no rows.
			string strSQL = "SELECT * FROM PR_LPI WHERE PKEYVAL = (SELECT KEYVAL FROM PR_BLPU WHERE UPRN='" 
				+ SqlFormatter.EscapeApostrophes(strUprn) + "')";
			return retrieveLpis( strSQL );
		}

		/// <summary>
		/// Gets an LPI by its key value.
		/// </summary>
		/// <param name="strLpiKeyVal">The LPI's key value.</param>
		/// <returns>An Lpi object or null.</returns>
		public Lpi GetLpiByKeyVal(string strLpiKeyVal) {
			string strSQL = "SELECT * FROM PR_LPI WHERE KEYVAL='" + SqlFormatter.EscapeApostrophes(strLpiKeyVal) + "'";
			return (Lpi) m_session.RetrieveObject(strSQL, typeof(Lpi));
		}

		/// <summary>
		/// Common code to retrieve LPIs.
		/// </summary>
		/// <param name="strSql"></param>
		/// <returns></returns>
		private Lpi[] retrieveLpis( string strSql )
		{
			Type lpiType = typeof(Lpi);

			SelectStatement select = new SelectStatement( strSql );

			// The typed array from ToArray(lpiType) lets callers cast to Lpi[]. A plain ToArray()
			// would give object[] and fail that cast.
			ArrayList lpisAsArrayList = m_session.RetrieveObjectList(select, lpiType);

			return (Lpi[]) lpisAsArrayList.ToArray(lpiType);
		}
	
		/// <summary>
		/// Indicates whether a BLPU has an LPI whose address matches a specified address.
		/// </summary>
		/// <param name="strAddress">The address in question.</param>
		/// <param name="strPropertyKeyVal">The key value of a BLPU.</param>
		/// <returns>true if the address matches an LPI for the BLPU and false otherwise.</returns>
		public bool CheckAddressExistsForBlpuKeyVal(string strAddress, string strPropertyKeyVal) {
			Lpi[] arrLpis = this.GetLpisByPropertyKeyVal(strPropertyKeyVal);

			return findAddressInLpiArray(strAddress, arrLpis);
		}
		/// <summary>
		/// Indicates whether a UPRN has an LPI whose address matches a specified address.
		/// </summary>
		/// <param name="strAddress">The address in question.</param>
		/// <param name="strUprn">The UPRN.</param>
		/// <returns>true if the address matches an LPI for the UPRN and false otherwise.</returns>
		public bool CheckAddressExistsForUprn(string strAddress, string strUprn) {
			Lpi[] arrLpis = this.GetLpisByUprn(strUprn);
			
			return findAddressInLpiArray(strAddress, arrLpis);
		}

		/// <summary>
		/// Performs the actual comparison of an address vs. an array of LPIs.  Normalizes the addresses before comparing them.
		/// </summary>
		/// <param name="strMatchAddress">The address to match.</param>
		/// <param name="arrLpis">An array of LPIs, probably for a BLPU.</param>
		/// <returns>true if the address matches an LPI in the array and false otherwise.</returns>
		private bool findAddressInLpiArray(string strMatchAddress, Lpi[] arrLpis) {
			// With no LPIs the address cannot match, so false is returned without normalizing
			// anything.
			if ((null == arrLpis) || (0 == arrLpis.Length))
				return false;

			bool bResult = false;

			string strCurrLpiAddress = null;

			// Both sides go through the same normalization, so the comparison only sees
			// differences that NormalizeString keeps.
			string strNormalizedMatch = StringUtils.NormalizeString( strMatchAddress );

			for (int nIndex = 0; nIndex < arrLpis.Length; nIndex++) {
				Lpi currLpi = arrLpis[nIndex];
				strCurrLpiAddress = StringUtils.NormalizeString( currLpi.Address );
				// This is a prefix test, not equality. For example, normalized "1 HIGH" matches
				// normalized "1 HIGH STREET" (index 0), but "HIGH STREET" does not (index 2). The
				// loop stops at the first LPI that matches.
				if (strCurrLpiAddress.IndexOf( strNormalizedMatch ) == 0) {
					bResult = true;
					break;
				}
			}

			return bResult;
		}

		/// <summary>
		/// Gets the best matching LPI address for a UPRN.
		/// </summary>
		/// <param name="strUprn"></param>
		/// <returns></returns>
		public string GetBestMatchingLpiAddress( string strUprn ) {
			Lpi lpi = GetBestMatchingLpiByUprn( strUprn );

			if ( null == lpi ) {
				return null;
			}

			return lpi.Address;
		}


		/// <summary>
		/// Gets the best matching LPI for a UPRN.
		/// </summary>
		/// <param name="strUprn"></param>
		/// <returns></returns>
		public Lpi GetBestMatchingLpiByUprn( string strUprn ) {
			// "Best" means the first row of this ordering: the highest OFFICIAL_ADDR value first,
			// with ties going to the lowest LOGICAL_STATUS. Changing the ORDER BY changes which
			// address replaces a mismatch.
			string strSql = "SELECT * FROM PR_LPI WHERE " +
				"PKEYVAL = (SELECT KEYVAL FROM PR_BLPU WHERE UPRN='" + SqlFormatter.EscapeApostrophes(strUprn) + "') " +
				"ORDER BY OFFICIAL_ADDR DESC,LOGICAL_STATUS";
			Type lpiType = typeof(Lpi);

			ArrayList lpisAsArrayList = m_session.RetrieveObjectList(strSql, lpiType);
			Lpi[] lpis = (Lpi[]) lpisAsArrayList.ToArray(lpiType);

			if ( lpis.Length == 0 ) {
				return null;
			}

			return lpis[0];
		}

		/// <summary>
		/// Gets the best matching LPI for a particular BLPU,
		/// based on its key value as the identifier.
		/// </summary>
		/// <param name="strPKeyval"></param>
		/// <returns></returns>
		public Lpi GetBestMatchingLpiByPKeyval( string strPKeyval ) {
			// Same ordering as GetBestMatchingLpiByUprn, keyed directly by the BLPU key value;
			// keep the two in step.
			string strSql = "SELECT * FROM PR_LPI WHERE " +
				"PKEYVAL = '" + SqlFormatter.EscapeApostrophes(strPKeyval) + "' " +
				"ORDER BY OFFICIAL_ADDR DESC,LOGICAL_STATUS";
			Type lpiType = typeof(Lpi);

			ArrayList lpisAsArrayList = m_session.RetrieveObjectList(strSql, lpiType);
			Lpi[] lpis = (Lpi[]) lpisAsArrayList.ToArray(lpiType);

			if ( lpis.Length == 0 ) {
				return null;
			}

			return lpis[0];
		}

		/// <summary>
		/// Gets an array of PropertyConstraint classes for the specified BLPU key value.
		/// </summary>
		/// <param name="strPropertyKeyVal"></param>
		/// <returns></returns>
		public PropertyConstraint[] GetBlpuConstraints(string strPropertyKeyVal) {
			// A null or empty key value returns null rather than an empty array, so callers must
			// handle both.
			if ( StringUtils.StringIsNullOrEmpty(strPropertyKeyVal) ) {
				return null;
			}

			// Constraints reach a BLPU through the PRCNLINK table. The IN subquery returns each
			// constraint once even if it is linked more than once.
			string strSql = "SELECT * FROM PRCONSTRNT WHERE KEYVAL IN ("
				+ "SELECT PRCNKEYVAL FROM PRCNLINK WHERE PRPRKEYVAL='" + SqlFormatter.EscapeApostrophes(strPropertyKeyVal) + "')";
			Type propertyConstraintType = typeof(PropertyConstraint);

			ArrayList propertyConstraintArrayList = m_session.RetrieveObjectList(strSql, propertyConstraintType);

			return (PropertyConstraint[]) propertyConstraintArrayList.ToArray(propertyConstraintType);
		}

		/// <summary>
		/// Gets a BlpuAdditionalInfo object for the specified BLPU key value.
		/// </summary>
		/// <param name="strPropertyKeyVal"></param>
		/// <returns></returns>
		public BlpuAdditionalInfo GetBlpuAdditionalInfo(string strPropertyKeyVal) {
			// Same null guard as GetBlpuConstraints. A BLPU with no additional-info row also gives
			// null.
			if ( StringUtils.StringIsNullOrEmpty(strPropertyKeyVal) ) {
				return null;
			}

			string strSql = "SELECT * FROM PR_ADD_BLPU_INFO WHERE PKEYVAL='"
				+ SqlFormatter.EscapeApostrophes(strPropertyKeyVal) + "'";
			Type blpuAdditionalInfoType = typeof(BlpuAdditionalInfo);

			return (BlpuAdditionalInfo) m_session.RetrieveObject(strSql, blpuAdditionalInfoType);
		}

		/// <summary>
		/// Gets a substreet using its ID.
		/// </summary>
		/// <param name="substreetID"></param>
		/// <returns>PrSubstreet</returns>
		public PrSubstreet GetSubstreetByID( NullableDecimal substreetID) 
		{
			// The ID is concatenated as an unquoted number, because SUBSTREETID is compared as a
			// numeric column.
			string strSql = "SELECT * FROM SUBSTREET WHERE SUBSTREETID=" + substreetID.Value;
 
			return (PrSubstreet) m_session.RetrieveObject(strSql, typeof(PrSubstreet));
		}

		/// <summary>
		/// Gets a Street Using its key Value
		/// </summary>
		/// <param name="strStreetKeyVal"></param>
		/// <returns>PrStreet</returns>
		public PrStreet GetStreetByKeyVal(string strStreetKeyVal) 
		{
			string strSql = "SELECT * FROM PR_STREET WHERE KEYVAL='" + SqlFormatter.EscapeApostrophes(strStreetKeyVal) + "'";

			return (PrStreet) m_session.RetrieveObject(strSql, typeof(PrStreet));
		}

		/// <summary>
		/// Gets a street using the LPI object
		/// </summary>
		/// <param name="lpi"></param>
		/// <returns></returns>
		public PrStreet GetStreetByLpi(Lpi lpi) 
		{
			PrStreet street = null;
			// An LPI's street key is a street description key, not a street key. The street is
			// reached through the description's ParentStreetKeyValue. lpi must be non-null.
			PrStreetDescription streetDesc = GetStreetDescriptionByKeyVal(lpi.StreetKeyval);
			//This function may return null if no matching Street Description is found.
			if (streetDesc != null)
			{
				// Runs only when a description exists. Otherwise the method returns null, just as
				// it does when the parent street row is missing.
				street = GetStreetByKeyVal(streetDesc.ParentStreetKeyValue) ;
			}
			return street;
		}

		/// <summary>
		/// Gets a street description by its key value.
		/// </summary>
		/// <param name="strStreetDescKeyVal"></param>
		/// <returns></returns>
		public PrStreetDescription GetStreetDescriptionByKeyVal(string strStreetDescKeyVal) 
		{
			string strSql = "SELECT * FROM PR_ST_DESC WHERE KEYVAL='" + SqlFormatter.EscapeApostrophes(strStreetDescKeyVal) + "'";

			return (PrStreetDescription) m_session.RetrieveObject(strSql, typeof(PrStreetDescription));
		}


		/// <summary>
		/// Gets all the ESU Street link objects for the specified street.
		/// </summary>
		/// <param name="strStreetKeyValue"></param>
		/// <returns>all streetlink object in seperate lines</returns>
		public PrEsuStreetLink[] GetEsuStreetLinksByStreet(string strStreetKeyValue) 
		{
			string strWhereSql = "ST_KEYVAL='" + SqlFormatter.EscapeApostrophes(strStreetKeyValue) + "'";
			Type streetLinkType = typeof(PrEsuStreetLink);

			// The builder supplies the SELECT for the PrEsuStreetLink type. Only the WHERE text is
			// given here, and it already carries its own quoting.
			SelectStatement select = SelectStatementBuilder.BuildStatementWithWhereSql(streetLinkType, strWhereSql);
			return (PrEsuStreetLink[])m_session.RetrieveObjectList(select, streetLinkType).ToArray(streetLinkType);
		}


		/// <summary>
		/// Gets all substreet BLPU objects for the current substreet (if any).
		/// </summary>
		/// <param name="substreetID"></param>
		/// <returns></returns>
		public PrSubstreetBlpu[] GetSubstreetBlpus(decimal substreetID) 
		{
			string strWhereSql = "SUBSTID=" + substreetID.ToString();
			Type type = typeof(PrSubstreetBlpu);

			SelectStatement select = SelectStatementBuilder.BuildStatementWithWhereSql(type, strWhereSql);
			// DISTINCT collapses identical link rows, so each substreet-BLPU pairing appears once
			// in the result.
			select.UseSelectDistinct = true;
			return (PrSubstreetBlpu[])m_session.RetrieveObjectList(select, type).ToArray(type);
		}

		/// <summary>
		/// Local reference to session.
		/// </summary>
		private PersistenceSession m_session;

	}
	#endregion
}
