using GALRENO.Persistence;
using GALRENO.UniformAppServices;

namespace GALRENO.Modules.DC
{
	/// <summary>
	/// This is a spousal table to the Property table. When a planning
	/// application is created then this table is created to store property
	/// specific planning date. I.e. planning check boxes for property.
	/// 
	/// The UPRN is the link between this and the uniform Blpu/Property.
	/// </summary>
	public class DcPropertyPlanningData
	{
		/// <summary>
		/// Matched against DcApplication.PropertyKeyVal and used as the PROPNO lookup in DCPROPLAN.
		/// Synchronisation throws if the two keys differ.
		/// </summary>
		public string PropertyKeyValue;
        /// <summary>
        /// The manager synchronises only parking, classified road, area team, district office,
        /// library, listed building and land use fields with the application. The remaining fields
        /// here are left untouched.
        /// </summary>
        public GALRENO.UniformAppServices.YesNoCharField NearAncientMonumentFlag;
        public string BcAreaTeam;
		/// <summary>
		/// Null means not yet recorded. The manager copies into a field only while it is null, so a
		/// stored count, even zero, is kept.
		/// </summary>
		public NullableTypes.NullableDecimal CarParkingSpaces;
		public NullableTypes.NullableDecimal HgvParkingSpaces;
		public GALRENO.UniformAppServices.YesNoCharField IsOnClassifiedRoad;
        public string ClassifiedRoadNumber;
        public string AdditionalClassifiedRoadNumber;
        public string DcAreaTeam;
        public string DistrictOffice;
        public GALRENO.UniformAppServices.YesNoCharField GasPipeThroughPropertyFlag;
        public string LocalLibrary;
        public string ListedBuildingReference;
		public string ListedBuildingGrade;
		public GALRENO.UniformAppServices.YesNoCharField NearListedBuildingFlag;
		public GALRENO.UniformAppServices.YesNoCharField OverheadPowerLinesFlag;
        public GALRENO.UniformAppServices.YesNoCharField PublicRightOfWayFlag;
        public string U_VERSION;
        public GALRENO.UniformAppServices.YesNoCharField ArchaeologicalSiteFlag;
        public GALRENO.UniformAppServices.YesNoCharField NatureReserveFlag;
        public string LandUseClass;

		public DcPropertyPlanningData() {}
	}
}
