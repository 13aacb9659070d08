using System;
using System.Collections;
using GALRENO.Persistence;
using GALRENO.Persistence.ORMetadata;
using GALRENO.Persistence.QueryObjects;

namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// Reads the initial values (CNINITVAL) configured for a group and a matched value.
	/// </summary>
	public class InitialValuesGenerator
	{
		private InitialValuesGenerator()
		{}

		/// <summary>
		/// The initial values of the group for the value: one row per ROWNO, in ROWNO order,
		/// each with its named values in VALNO order. Never null: nothing matched, or a null
		/// match value, gives an empty set.
		/// </summary>
		/// <param name="session">The session to read with.</param>
		/// <param name="group">The IVGROUP of the values.</param>
		/// <param name="matchValue">The MATCHVAL of the values.</param>
		public static MatchedValueSet GetMatchedValueSet(PersistenceSession session, string group, string matchValue)
		{
			MatchedValueSet valueSet = new MatchedValueSet();
			OrderBys orderBys = new OrderBys();
			orderBys.AppendOrderBy("ROWNO", OrderByDirection.Ascending);
			orderBys.AppendOrderBy("VALNO", OrderByDirection.Ascending);
			SelectStatement select = SelectStatementBuilder.BuildStatementWithWhereSql(typeof(InitialValue), "IVGROUP = :ivgroup AND MATCHVAL = :matchval" + orderBys.ToSql());
			select.AddParameter("ivgroup", group);
			select.AddParameter("matchval", matchValue);
			ArrayList values = session.RetrieveObjectList(select, typeof(InitialValue));
			bool first = true;
			int rowNo = 0;
			foreach (InitialValue value in values)
			{
				if (first || value.RowNo != rowNo)
				{
					valueSet.AddRow();
					rowNo = value.RowNo;
					first = false;
				}
				valueSet.AddValue(value.ValName, value.Value);
			}
			return valueSet;
		}
	}

	/// <summary>
	/// A CNINITVAL row, as read by InitialValuesGenerator.
	/// </summary>
	internal class InitialValue
	{
		public int RowNo;
		public string ValName;
		public string Value;
	}
}
