using System;
using NullableTypes;
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;

namespace GALRENO.Modules.PR 
{
	#region class BlpuAdditionalInfo
	/// <summary>
	/// Holds a Simple class to represent the BLPU additional information.
	/// </summary>
	public class BlpuAdditionalInfo : IHasRowLevelAuditing
	{
		/// <summary>
		/// PropertyKeyVal As String
		/// </summary>
		public string PropertyKeyVal;
		/// <summary>
		/// U_VERSION As String
		/// </summary>
		public string U_VERSION;
		/// <summary>
		/// PropertyStatusCode As String
		/// </summary>
		public string PropertyStatusCode;
		/// <summary>
		/// PropertyStatusText As String	
		/// </summary>
		public string PropertyStatusText;
		/// <summary>
		/// PropertyTypeCode As String
		/// </summary>
		public string PropertyTypeCode;
		/// <summary>
		/// PropertyTypeText As String
		/// </summary>
		public string PropertyTypeText;
		/// <summary>
		/// SiteArea As NullableDecimal
		/// </summary>
		public NullableDecimal SiteArea;
 		/// <summary>
		/// DateCreated As NullableDateTime
		/// </summary>
		public NullableDateTime DateCreated;
		/// <summary>
		/// DateUpdated As NullableDateTime
		/// </summary>
		public NullableDateTime DateUpdated;
		/// <summary>
		/// ParishCode As String
		/// </summary>
		public string ParishCode;
		/// <summary>
		/// ParishName As String
		/// </summary>
		public string ParishName;
		/// <summary>
		/// WardCode As String
		/// </summary>
		public string WardCode;
		/// <summary>
		/// WardName As String
		/// </summary>
		public string WardName;

		#region IHasRowLevelAuditing Members

		/// <summary>
		/// Explicit, set-only members: the auditing layer can stamp dates only through
		/// IHasRowLevelAuditing, and the stamps land in DateUpdated and DateCreated. Code holding a
		/// BlpuAdditionalInfo reads the dates from those public fields.
		/// </summary>
		NullableDateTime IHasRowLevelAuditing.UpdateDate
		{
			set
			{
				DateUpdated = value;
			}
		}
    
		/// <summary>
		/// The creation stamp from the auditing layer goes into DateCreated.
		/// </summary>
		NullableDateTime IHasRowLevelAuditing.CreateDate	
		{	
			set
			{
				DateCreated = value;
			}
		}
		#endregion
	}
	#endregion
}
