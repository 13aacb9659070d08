using NullableTypes;

namespace GALRENO.CentralServices.CN
{
	/// <summary>
	/// A diary item (a CNDIARY row): an entry dated in an officer's diary about a case.
	/// </summary>
	public class CNDiaryItem
	{
		/// <summary>
		/// The technical key (KEYVAL), generated on insert.
		/// </summary>
		public string TechnicalKey;
		public string DiaryKey;
		/// <summary>
		/// The technical key of the case.
		/// </summary>
		public string CaseNo;
		/// <summary>
		/// The subsystem of the case, such as "DC".
		/// </summary>
		public string CasSys;
		public NullableDateTime DiaryItemDate;
		public string OfficerCode;
		public string Occupier;
		public string Address;
		public string CreatedBy;
		public string Comments;
	}
}
