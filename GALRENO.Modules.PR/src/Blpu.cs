using System;
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;

namespace GALRENO.Modules.PR 
{
	#region class Blpu
	/// <summary>
	/// This class holds a Blpu Details as a structure.
	/// </summary>
	public class Blpu 
	{
		/// <summary>
		/// KeyVal As String
		/// </summary>
		public string KeyVal;
		/// <summary>
		/// UPRN As String
		/// </summary>
		public string UPRN;
		/// <summary>
		/// MapEast As String
		/// </summary>
		public string MapEast;
		/// <summary>
		/// MapNorth As String
		/// </summary>
		public string MapNorth;
	}
	#endregion
}
