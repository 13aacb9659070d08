using System;
using GALRENO.Persistence;
using GALRENO.Persistence.ORMetadata;
using GALRENO.CentralServices.SC;
using GALRENO.CentralServices.SC.Authentication;

namespace GALRENO.CentralServices
{
	/// <summary>
	/// Fills the generated keys of a new record before it is inserted.
	/// </summary>
	public class PrimaryKeyGenerator
	{
		private PrimaryKeyGenerator()
		{}

		/// <summary>
		/// Every key member of the record's mapping that is null or "" gets a new technical key;
		/// then every mapped member with a counter that is null or "" gets a new reference value
		/// of that counter and syntax. Values already set are kept.
		/// </summary>
		/// <param name="record">A record of a mapped type.</param>
		/// <param name="session">The session whose transaction the counters are incremented in.</param>
		/// <param name="user">The user the record is made for.</param>
		/// <exception cref="GALRENO.UniformAppServices.UniformException">The type is not mapped, or a counter does not exist.</exception>
		public static void PopulatePrimaryKeyValues(object record, PersistenceSession session, UniformUser user)
		{
			TypeMapping mapping = TypeMapping.GetTypeMapping(record.GetType());
			foreach (MemberMapping member in mapping.KeyMembers)
			{
				if (IsEmpty(member.GetValue(record)))
				{
					member.SetValue(record, TechnicalKeyGenerator.GenerateTechnicalKeyValue(user, session));
				}
			}
			foreach (MemberMapping member in mapping.Members)
			{
				if (member.Counter != null && member.Counter != "" && IsEmpty(member.GetValue(record)))
				{
					CounterName counter = new CounterName();
					counter.CntrName = member.Counter;
					counter.RefValSyntax = member.Syntax;
					member.SetValue(record, ReferenceValueGenerator.MakeNewUniformReferenceValue(session, counter, record));
				}
			}
		}

		private static bool IsEmpty(object value)
		{
			return value == null || (value is string && (string)value == "");
		}
	}
}
