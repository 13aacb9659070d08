/*
 * Keeps a planning application and the saved planning record of its property in step, with the
 * record looked up in DCPROPLAN by the property key. SynchroniseApplicationWithPropertyData
 * returns at once without a UPRN, then loads the record; if it exists its values fill blank fields
 * of the application, otherwise a new record is created for the key. Either way the record's blank
 * fields are then filled from the application, and the record is inserted or updated. Neither
 * direction overwrites a field that already holds a value. Only parking counts, classified road
 * flag and numbers, area team, district office, library, listed building and land use take part;
 * the record's other fields stay as loaded.
 */
using System;

using GALRENO.Persistence;
using GALRENO.UniformAppServices;

namespace GALRENO.Modules.DC
{
	public class PropertyPlanningDataManager
	{
		/// <summary>
		/// Private so the class is never instantiated; every member is static.
		/// </summary>
		private PropertyPlanningDataManager()
		{
		}

		public static void SynchroniseApplicationWithPropertyData(PersistenceSession session, DcApplication dcApp)
		{
			// No point synchronising unless there's a valid UPRN..
			if (StringUtils.StringIsNullOrEmpty(dcApp.UPRN))
			{
				return;
			}
			// The gate above tests UPRN, but the lookup and any new record use PropertyKeyVal.
			DcPropertyPlanningData propertyPlanningData = GetPropertyPlanningData(session,dcApp.PropertyKeyVal);
			bool insert = false;

			if(propertyPlanningData != null)
			{
				populateDcApplicationWithPropertyData(propertyPlanningData,dcApp);
				insert = false;
			}
			else
			{
				propertyPlanningData = new DcPropertyPlanningData();
				propertyPlanningData.PropertyKeyValue = dcApp.PropertyKeyVal;
				insert = true;
			}
			// Runs after the load step so each side ends with the other's values in its blanks:
			// record CarParkingSpaces null and application 4 gives record 4; record 2 and
			// application null gives application 2; record 2 and application 4 leaves each as it
			// was.
			refreshPropertyDataFromDcApplication(propertyPlanningData,dcApp);
			if(insert)
			{
				// A new record is inserted, a loaded one updated, both through the caller's
				// session.
				session.InsertObject(propertyPlanningData);
			}
			else
			{
				session.UpdateObject(propertyPlanningData);
			}
		}

		/// <summary>
		/// Retrieve a saved Property Planning Data Object (if one exists) which matches the
		/// relevant PropertyKeyValue. If one doesn't exist then a value of null is returned.
		/// </summary>
		public static DcPropertyPlanningData GetPropertyPlanningData(PersistenceSession session, string strPropertyKeyValue)
		{
			// A null or empty key returns null without querying, which makes the synchronise
			// method create a new record.
			if(StringUtils.StringIsNullOrEmpty(strPropertyKeyValue))
			{
				return null;
			}

			// Single quotes in the key are doubled before it is placed in the SQL literal, so a
			// key AB'1 becomes PROPNO='AB''1'.
			string strSql = "SELECT * FROM DCPROPLAN WHERE PROPNO='" + strPropertyKeyValue.Replace("'", "''") + "'";
			return (DcPropertyPlanningData)session.RetrieveObject(strSql, typeof(DcPropertyPlanningData));

		}
		
		private static void refreshPropertyDataFromDcApplication(DcPropertyPlanningData propertyPlanningData, DcApplication dcApp)
		{
			// Throws ArgumentException when the keys differ; a record newly created by the
			// synchronise method passes because its key was just copied from the application.
			if(dcApp.PropertyKeyVal != propertyPlanningData.PropertyKeyValue)
			{
				throw new ArgumentException("Property Key Values for the specified Planning Application and the associated Property Planning Record do not match.");
			}
			
			// A record field is filled only when it is blank: IsNull for the parking counts,
			// NoValue for the yes/no flag and null for strings, so an empty string counts as a
			// value and is kept.
			if(propertyPlanningData.CarParkingSpaces.IsNull)
			{
				if(!dcApp.ExistingCarParkingSpaces.IsNull)
				{
					propertyPlanningData.CarParkingSpaces = dcApp.ExistingCarParkingSpaces;
				}
			}

			if(propertyPlanningData.HgvParkingSpaces.IsNull)
			{
				if(!dcApp.ExistingHgvParkingSpaces.IsNull)
				{
					propertyPlanningData.HgvParkingSpaces = dcApp.ExistingHgvParkingSpaces;
				}
			}

			if(propertyPlanningData.IsOnClassifiedRoad.Value == YesNoFieldValue.NoValue)
			{
				if(dcApp.IsOnClassifiedRoad.Value != YesNoFieldValue.NoValue)
				{
					propertyPlanningData.IsOnClassifiedRoad = dcApp.IsOnClassifiedRoad;
				}
			}

			if(propertyPlanningData.ClassifiedRoadNumber == null)
			{
				if(dcApp.ClassifiedRoadNumber != null)
				{
					propertyPlanningData.ClassifiedRoadNumber = dcApp.ClassifiedRoadNumber;
				}
			}

			if(propertyPlanningData.AdditionalClassifiedRoadNumber == null)
			{
				if(dcApp.AdditionalClassifiedRoadNumber != null)
				{
					propertyPlanningData.AdditionalClassifiedRoadNumber = dcApp.AdditionalClassifiedRoadNumber;
				}
			}

			if(propertyPlanningData.DcAreaTeam == null)
			{
				if(dcApp.DcAreaTeam != null)
				{
					propertyPlanningData.DcAreaTeam = dcApp.DcAreaTeam;
				}
			}

			if(propertyPlanningData.DistrictOffice == null)
			{
				if(dcApp.DistrictOffice != null)
				{
					propertyPlanningData.DistrictOffice = dcApp.DistrictOffice;
				}
			}

			if(propertyPlanningData.LocalLibrary == null)
			{
				if(dcApp.LocalLibrary != null)
				{
					propertyPlanningData.LocalLibrary = dcApp.LocalLibrary;
				}
			}

			if(propertyPlanningData.ListedBuildingGrade == null)
			{
				if(dcApp.ListedBuildingGrade != null)
				{
					propertyPlanningData.ListedBuildingGrade = dcApp.ListedBuildingGrade;
				}
			}

			if(propertyPlanningData.ListedBuildingReference == null)
			{
				if(dcApp.ListedBuildingReference != null)
				{
					propertyPlanningData.ListedBuildingReference = dcApp.ListedBuildingReference;
				}
			}

			// Land use goes under different names, with the application's ExistingMainLandUse
			// stored as the record's LandUseClass.
			if(propertyPlanningData.LandUseClass == null)
			{
				if(dcApp.ExistingMainLandUse != null)
				{
					propertyPlanningData.LandUseClass = dcApp.ExistingMainLandUse;
				}
			}

		}

		/// <summary>
		/// Mirror of the refresh method: copies record values into the application only where the
		/// application's field is blank, so values already on the application are kept.
		/// </summary>
		private static void populateDcApplicationWithPropertyData(DcPropertyPlanningData propertyPlanningData, DcApplication dcApp)
		{
			if(dcApp.PropertyKeyVal != propertyPlanningData.PropertyKeyValue)
			{
				throw new ArgumentException("Property Key Values do not match.");
			}

			if(!propertyPlanningData.CarParkingSpaces.IsNull)
			{
				if(dcApp.ExistingCarParkingSpaces.IsNull)
				{
					dcApp.ExistingCarParkingSpaces = propertyPlanningData.CarParkingSpaces;
				}
			}

			if(!propertyPlanningData.HgvParkingSpaces.IsNull)
			{
				if(dcApp.ExistingHgvParkingSpaces.IsNull)
				{
					dcApp.ExistingHgvParkingSpaces = propertyPlanningData.HgvParkingSpaces;
				}
			}

			// A record flag of NoValue has nothing to give, and an application flag that is not
			// NoValue is kept.
			if(propertyPlanningData.IsOnClassifiedRoad.Value != YesNoFieldValue.NoValue)
			{
				if(dcApp.IsOnClassifiedRoad.Value == YesNoFieldValue.NoValue)
				{
					dcApp.IsOnClassifiedRoad = propertyPlanningData.IsOnClassifiedRoad;
				}
			}

			if(propertyPlanningData.ClassifiedRoadNumber != null)
			{
				if(dcApp.ClassifiedRoadNumber == null)
				{
					dcApp.ClassifiedRoadNumber = propertyPlanningData.ClassifiedRoadNumber;
				}
			}

			if(propertyPlanningData.AdditionalClassifiedRoadNumber != null)
			{
				if(dcApp.AdditionalClassifiedRoadNumber == null)
				{
					dcApp.AdditionalClassifiedRoadNumber = propertyPlanningData.AdditionalClassifiedRoadNumber;
				}
			}

			if(propertyPlanningData.DcAreaTeam != null)
			{
				if(dcApp.DcAreaTeam == null)
				{
					dcApp.DcAreaTeam = propertyPlanningData.DcAreaTeam;
				}
			}

			if(propertyPlanningData.DistrictOffice != null)
			{
				if(dcApp.DistrictOffice == null)
				{
					dcApp.DistrictOffice = propertyPlanningData.DistrictOffice;
				}
			}

			if(propertyPlanningData.LocalLibrary != null)
			{
				if(dcApp.LocalLibrary == null)
				{
					dcApp.LocalLibrary = propertyPlanningData.LocalLibrary;
				}
			}

			if(propertyPlanningData.ListedBuildingGrade != null)
			{
				if(dcApp.ListedBuildingGrade == null)
				{
					dcApp.ListedBuildingGrade = propertyPlanningData.ListedBuildingGrade;
				}
			}

			if(propertyPlanningData.ListedBuildingReference != null)
			{
				if(dcApp.ListedBuildingReference == null)
				{
					dcApp.ListedBuildingReference = propertyPlanningData.ListedBuildingReference;
				}
			}

			if(propertyPlanningData.LandUseClass != null)
			{
				if(dcApp.ExistingMainLandUse == null)
				{
					dcApp.ExistingMainLandUse = propertyPlanningData.LandUseClass;
				}
			}

		}
	}

}
