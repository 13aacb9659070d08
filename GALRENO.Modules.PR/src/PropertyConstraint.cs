using System;
using NullableTypes;
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.Persistence.QueryObjects;
using GALRENO.UniformAppServices;

namespace GALRENO.Modules.PR 
{
	/// <summary>
	/// Class to hols PropertyConstraint 
	/// </summary>
	public class PropertyConstraint 
	{
		/// <summary>
		/// KeyVal As String
		/// </summary>
		public string KeyVal;
		/// <summary>
		/// ReferenceValue As String
		/// </summary>
		public string ReferenceValue;
		/// <summary>
		/// ConstraintType As String
		/// </summary>
		public string ConstraintType;
		/// <summary>
		/// Name As String
		/// </summary>
		public string Name;
		/// <summary>
		/// Description As String
		/// </summary>
		public string Description;
		/// <summary>
		/// U_VERSION As String
		/// </summary>
		public string U_VERSION;
		/// <summary>
		/// Status As string
		/// </summary>
		public string Status; 
		/// <summary>
		/// EffectiveDate As NullableDateTime
		/// </summary>
		public NullableDateTime EffectiveDate;
		/// <summary>
		/// CeasedDate As NullableDateTime
		/// </summary>
		public NullableDateTime CeasedDate;
		/// <summary>
		/// Buffer As NullableDecimal
		/// </summary>
		public NullableDecimal Buffer; 
	}
}
