using System;
using System.Collections;
using GALRENO.Persistence;
using GALRENO.Persistence.QueryObjects;
using GALRENO.UniformAppServices;

namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// Reads the code lists (CNCODELIST and CNCODE) and checks values against them.
	/// </summary>
	public class CnCodeManager
	{
		private CnCodeManager()
		{}

		/// <summary>
		/// The code list of the name with all its codes in the order given, or null when there
		/// is no list of that name.
		/// </summary>
		/// <param name="session">The session to read with.</param>
		/// <param name="listName">The CODENAME of the list.</param>
		/// <param name="orderBys">The order of the codes (may be null or empty).</param>
		public static CnCodeList GetCnCodeListFromDb(PersistenceSession session, string listName, OrderBys orderBys)
		{
			return GetCnCodeList(session, listName, null, orderBys);
		}

		/// <summary>
		/// As GetCnCodeListFromDb, with only the codes of the category.
		/// </summary>
		/// <param name="session">The session to read with.</param>
		/// <param name="listName">The CODENAME of the list.</param>
		/// <param name="category">The CATEGORY of the codes.</param>
		/// <param name="orderBys">The order of the codes (may be null or empty).</param>
		public static CnCodeList GetCnCodeListByCategoryFromDb(PersistenceSession session, string listName, string category, OrderBys orderBys)
		{
			return GetCnCodeList(session, listName, category, orderBys);
		}

		/// <summary>
		/// A null or empty value passes; any other value must be a code of the list named by
		/// the field.
		/// </summary>
		/// <param name="session">The session to read with.</param>
		/// <param name="fieldName">The CODENAME of the list the field takes its codes from.</param>
		/// <param name="value">The value of the field.</param>
		/// <exception cref="InvalidFieldValueException">The value is not a code of the list.</exception>
		public static void ValidateCnCodeValueByFieldName(PersistenceSession session, string fieldName, string value)
		{
			if (StringUtils.StringIsNullOrEmpty(value))
			{
				return;
			}
			Hashtable parameters = new Hashtable();
			parameters["codename"] = fieldName;
			parameters["codevalue"] = value;
			object count = session.ExecuteScalar("SELECT COUNT(*) FROM CNCODE WHERE CODENAME = :codename AND CODEVALUE = :codevalue", parameters);
			if (Convert.ToInt64(count) == 0)
			{
				throw new InvalidFieldValueException("The value \"" + value + "\" of the field " + fieldName + " is not one of its valid codes.");
			}
		}

		/// <summary>
		/// The list with its codes, only those of the category when one is given; null when the
		/// list does not exist.
		/// </summary>
		private static CnCodeList GetCnCodeList(PersistenceSession session, string listName, string category, OrderBys orderBys)
		{
			Hashtable parameters = new Hashtable();
			parameters["codename"] = listName;
			// No row gives null; a row with no text gives DBNull.
			object listText = session.ExecuteScalar("SELECT LISTTEXT FROM CNCODELIST WHERE CODENAME = :codename", parameters);
			if (listText == null)
			{
				return null;
			}
			CnCodeList list = new CnCodeList();
			list.ListName = listName;
			list.ListText = listText is DBNull ? null : listText.ToString();

			string whereSql = "CODENAME = :codename";
			if (category != null)
			{
				whereSql += " AND CATEGORY = :category";
			}
			whereSql += orderBys.ToSql();
			SelectStatement select = SelectStatementBuilder.BuildStatementWithWhereSql(typeof(CnCode), whereSql);
			select.AddParameter("codename", listName);
			if (category != null)
			{
				select.AddParameter("category", category);
			}
			list.CodeValues.AddRange(session.RetrieveObjectList(select, typeof(CnCode)));
			return list;
		}
	}
}
