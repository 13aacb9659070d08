/*
 * XML-serializable planning application types, and the mapping between them and the DcApplication
 * domain object. SubmittedDcApplicationType holds what an applicant submits, and
 * MakeDcApplicationDomainObject copies it into a new DcApplication. DcApplicationType goes the
 * other way: ConstructFromDcApplicationDomainObject fills it in place from a stored DcApplication,
 * adding administration and decision details plus descriptive text for coded values. Optional
 * numbers and dates are paired with an XmlIgnore'd Specified flag. On input a value is copied only
 * when its flag is set; on output the flag is set only when the domain value is present.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using GALRENO.UniformAppServices;
using GALRENO.Web.Connectors.Common.UniformXsdTypes;
using GALRENO.Modules.DC;

namespace GALRENO.Web.Connectors.Planning
{
	#region SubmittedDcApplicationType
	/// <summary>
	/// This class represents the SubmittedDcApplicationType.
	/// It contains a number of public instance variables which define the component parts
	/// of the type.
	/// </summary>
	[XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/planning/dc/dctypes")]
	public class SubmittedDcApplicationType
	{
		/// <summary>
		/// A submission's identification holds only the alternative and applicant or agent
		/// references. The key and reference values appear only on ApplicationIdentificationType.
		/// </summary>
		public SubmittedApplicationIdentificationType ApplicationIdentification;
		public SubmittedAppSiteLocationType SiteLocation;
		public SubmittedTypeOfApplicationType TypeOfApplication;
		/// <summary>
		/// Proposal is the only member the constructor does not create, so it stays null unless
		/// set. It is copied to the domain object as is.
		/// </summary>
		public string Proposal;
		public ApplicantType ApplicantDetails;
		public AgentType AgentDetails;
		public SubmittedApplicationFeeType ApplicationFee;
		public ParkingProvisionType ParkingProvision;
		public ClassifiedRoadsType ClassifiedRoads;
		public SubmittedAppResidentialDetailsType ResidentialDetails;
		public FloorspaceDetailsType FloorspaceDetails;
		public LandUseType LandUse;
		public EmploymentDetailsType EmploymentDetails;
		public ListedBuildingType ListedBuilding;
		
		/// <summary>
		/// Creates every nested part so MakeDcApplicationDomainObject can read their members
		/// without null checks. If any of these fields is later set to null, that method throws
		/// NullReferenceException.
		/// </summary>
		public SubmittedDcApplicationType()
		{
			this.ApplicationIdentification = new SubmittedApplicationIdentificationType();
			this.SiteLocation = new SubmittedAppSiteLocationType();
			this.TypeOfApplication = new SubmittedTypeOfApplicationType();
			this.ApplicantDetails = new ApplicantType();
			this.AgentDetails = new AgentType();
			this.ApplicationFee = new SubmittedApplicationFeeType();
			this.ParkingProvision = new ParkingProvisionType();
			this.ClassifiedRoads = new ClassifiedRoadsType();
			this.ResidentialDetails = new SubmittedAppResidentialDetailsType();
			this.FloorspaceDetails = new FloorspaceDetailsType();
			this.LandUse = new LandUseType();
			this.EmploymentDetails = new EmploymentDetailsType();
			this.ListedBuilding = new ListedBuildingType();
		}

		/// <summary>
		/// Builds a new DcApplication on each call, and leaves this object unchanged. Strings and
		/// codes are copied directly, even when null. An optional number is copied only when its
		/// Specified flag is set; otherwise the DcApplication member keeps whatever value it was
		/// created with. No descriptive text is filled in and nothing is validated.
		/// </summary>
		public DcApplication MakeDcApplicationDomainObject()
		{
			DcApplication newDcApp = new DcApplication();

			newDcApp.AgentAddress = this.AgentDetails.AgentAddress;
			newDcApp.AgentName = this.AgentDetails.AgentName;
			newDcApp.AgentPhoneNumber = this.AgentDetails.AgentPhoneNumber;

			// The applicant's phone number has no plain field on the domain object, unlike the
			// agent's above. Instead it is stored as a contact entry.
			newDcApp.ApplicantAddress = this.ApplicantDetails.ApplicantAddress;
			newDcApp.ApplicantName = this.ApplicantDetails.ApplicantName;
			
			// A null or empty number adds no contact, so the contact list is left as the new
			// DcApplication provides it.
			if(!StringUtils.StringIsNullOrEmpty(this.ApplicantDetails.ApplicantPhoneNumber))
			{
				// The list is created only if the domain object has none, so the phone entry is
				// appended rather than replacing existing entries.
				if(newDcApp.ApplicantContactDetails == null)
				{
					newDcApp.ApplicantContactDetails = new ArrayList();
				}

				DCContact applConDetail = new DCContact();
				// ConstructFromDcApplicationDomainObject looks for this same PHONE code when
				// reading the number back. The two codes must match, or the round trip loses the
				// phone number.
				applConDetail.ContactTypeCode = "PHONE";
				// The phone number is carried in the contact's Address member.
				applConDetail.Address = this.ApplicantDetails.ApplicantPhoneNumber;
				newDcApp.ApplicantContactDetails.Add(applConDetail);
			}

			newDcApp.AdditionalClassifiedRoadNumber = this.ClassifiedRoads.AdditionalClassifiedRoadNumber;
			newDcApp.ClassifiedRoadNumber = this.ClassifiedRoads.ClassifiedRoadNumber;
			// Converts the YesNoField to the domain object's character form. The reverse mapping
			// uses FromYesNoCharField.
			newDcApp.IsOnClassifiedRoad = YesNoFieldConverter.ToYesNoCharField(this.ClassifiedRoads.IsOnClassifiedRoad);

			// XmlSerializer sets a Specified flag when the element was present in the XML. Without
			// this guard, a missing element would be copied as the field's default value, such as
			// 0 new jobs instead of no value.
			if(this.EmploymentDetails.NumberOfNewJobsSpecified)
			{
				newDcApp.NumberOfNewJobs = this.EmploymentDetails.NumberOfNewJobs;
			}
			if(this.EmploymentDetails.TotalNumberOfJobsSpecified)
			{
				newDcApp.TotalNumberOfJobs = this.EmploymentDetails.TotalNumberOfJobs;
			}

			if(this.FloorspaceDetails.NetGainFloorspaceSpecified)
			{
				newDcApp.NetGainFloorspace = this.FloorspaceDetails.NetGainFloorspace;
			}
			if(this.FloorspaceDetails.NewFloorspaceSpecified)
			{
				newDcApp.NewFloorspace = this.FloorspaceDetails.NewFloorspace;
			}

			if(this.LandUse.AreaOfMainLandUseSpecified)
			{
				newDcApp.AreaOfMainLandUse = this.LandUse.AreaOfMainLandUse;
			}
			if(this.LandUse.AreaOfPropertySpecified)
			{
				newDcApp.AreaOfProperty = this.LandUse.AreaOfProperty;
			}
			// The land use codes are copied without a guard. Their _Text descriptions are filled
			// only by the reverse mapping.
			newDcApp.ExistingMainLandUse = this.LandUse.ExistingMainLandUse;
			newDcApp.ProposedMainLandUse = this.LandUse.ProposedMainLandUse;

			// Listed building grade and reference are plain strings, copied directly and possibly
			// as null.
			newDcApp.ListedBuildingGrade = this.ListedBuilding.ListedBuildingGrade;
			newDcApp.ListedBuildingReference = this.ListedBuilding.ListedBuildingReference;

			// Each of the four parking counts is guarded separately, so a submission can give
			// existing car spaces without giving proposed ones.
			if(this.ParkingProvision.ExistingCarParkingSpacesSpecified)
			{
				newDcApp.ExistingCarParkingSpaces = this.ParkingProvision.ExistingCarParkingSpaces;
			}
			if(this.ParkingProvision.ExistingHgvParkingSpacesSpecified)
			{
				newDcApp.ExistingHgvParkingSpaces = this.ParkingProvision.ExistingHgvParkingSpaces;
			}
			if(this.ParkingProvision.ProposedCarParkingSpacesSpecified)
			{
				newDcApp.ProposedCarParkingSpaces = this.ParkingProvision.ProposedCarParkingSpaces;
			}
			if(this.ParkingProvision.ProposedHgvParkingSpacesSpecified)
			{
				newDcApp.ProposedHgvParkingSpaces = this.ParkingProvision.ProposedHgvParkingSpaces;
			}

			// Of the site location, a submission supplies only the address and UPRN. Map
			// references, ward, parish and property details are read only from stored
			// applications.
			newDcApp.Proposal = this.Proposal;
			newDcApp.AlternativeReference = this.ApplicationIdentification.AlternativeReference;
			newDcApp.ApplicantOrAgentReference = this.ApplicationIdentification.ApplicantOrAgentReference;
			newDcApp.Address = this.SiteLocation.Address;
			newDcApp.UPRN = this.SiteLocation.UPRN;

			// Application and development type codes are copied without their descriptive text or
			// any revised application type.
			newDcApp.ApplicationType = this.TypeOfApplication.ApplicationType;
			newDcApp.DevelopmentTypeCode = this.TypeOfApplication.DevelopmentTypeCode;
			newDcApp.DevelopmentTypeCodeNumber = this.TypeOfApplication.DevelopmentTypeCodeNumber;

			// Residential counts follow the same Specified rule. This method copies no housing
			// density, net housing gain or total new residential units, all of which the reverse
			// mapping does read.
			if(this.ResidentialDetails.NumberOfHabitableRoomsSpecified)
			{
				newDcApp.NumberOfHabitableRooms = this.ResidentialDetails.NumberOfHabitableRooms;
			}
			if(this.ResidentialDetails.NumberOfHousesDemolishedSpecified)
			{
				newDcApp.NumberOfHousesDemolished = this.ResidentialDetails.NumberOfHousesDemolished;
			}
			if(this.ResidentialDetails.NumberOfNewBungalowsSpecified)
			{
				newDcApp.NumberOfNewBungalows = this.ResidentialDetails.NumberOfNewBungalows;
			}
			if(this.ResidentialDetails.NumberOfNewFlatsSpecified)
			{
				newDcApp.NumberOfNewFlats = this.ResidentialDetails.NumberOfNewFlats;
			}
			if(this.ResidentialDetails.NumberOfNewHousesSpecified)
			{
				newDcApp.NumberOfNewHouses = this.ResidentialDetails.NumberOfNewHouses;
			}
			if(this.ResidentialDetails.NumberOfNewShelteredSpecified)
			{
				newDcApp.NumberOfNewSheltered = this.ResidentialDetails.NumberOfNewSheltered;
			}
			if(this.ResidentialDetails.SiteAreaMetresSquaredSpecified)
			{
				newDcApp.SiteAreaMetresSquared = this.ResidentialDetails.SiteAreaMetresSquared;
			}
			if(this.ResidentialDetails.UnitsOfAffordableHousingSpecified)
			{
				newDcApp.UnitsOfAffordableHousing = this.ResidentialDetails.UnitsOfAffordableHousing;
			}

			// Only the fee amount is taken. A payment reference appears only on the read side,
			// from CentralPaymentsReference.
			if(this.ApplicationFee.FeeAmountSpecified)
			{
				newDcApp.FeeAmount = this.ApplicationFee.FeeAmount;
			}

			return(newDcApp);
		}
	}
	#endregion
		
	#region DcApplicationType
	/// <summary>
	/// This class represents the DcApplicationType.
	/// It contains a number of public instance variables which define the component parts
	/// of the type.
	/// </summary>
	[XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/planning/dc/dctypes")]
	public class DcApplicationType
	{
		/// <summary>
		/// The read-side counterparts of the submitted parts, plus AdministrationDetails and
		/// DecisionDetails, which only this type has.
		/// </summary>
		public ApplicationIdentificationType ApplicationIdentification;
		public SiteLocationType SiteLocation;
		public TypeOfApplicationType TypeOfApplication;
		public string Proposal;
		public ApplicantType ApplicantDetails;
		public AgentType AgentDetails;
		public ApplicationFeeType ApplicationFee;
		public AdministrationDetailsType AdministrationDetails;
		public ParkingProvisionType ParkingProvision;
		public ClassifiedRoadsType ClassifiedRoads;
		public ResidentialDetailsType ResidentialDetails;
		public FloorspaceDetailsType FloorspaceDetails;
		public LandUseType LandUse;
		public EmploymentDetailsType EmploymentDetails;
		public ListedBuildingType ListedBuilding;
		public DecisionDetailsType DecisionDetails;
		
		/// <summary>
		/// Creates every nested part, because ConstructFromDcApplicationDomainObject writes into
		/// their members rather than replacing them. A null part would make that method throw.
		/// </summary>
		public DcApplicationType()
		{
			this.ApplicationIdentification = new ApplicationIdentificationType();
			this.SiteLocation = new SiteLocationType();
			this.TypeOfApplication = new TypeOfApplicationType();
			this.ApplicantDetails = new ApplicantType();
			this.AgentDetails = new AgentType();
			this.ApplicationFee = new ApplicationFeeType();
			this.AdministrationDetails = new AdministrationDetailsType();
			this.ParkingProvision = new ParkingProvisionType();
			this.ClassifiedRoads = new ClassifiedRoadsType();
			this.ResidentialDetails = new ResidentialDetailsType();
			this.FloorspaceDetails = new FloorspaceDetailsType();
			this.LandUse = new LandUseType();
			this.EmploymentDetails = new EmploymentDetailsType();
			this.ListedBuilding = new ListedBuildingType();
			this.DecisionDetails = new DecisionDetailsType();
		}

		/// <summary>
		/// Fills this object in place from a stored DcApplication; dcApp must not be null. String
		/// members are always overwritten, even with null. A guarded number or date whose domain
		/// value is null leaves both its field and its Specified flag unchanged, so refilling an
		/// already used object can keep earlier values for those members.
		/// </summary>
		public void ConstructFromDcApplicationDomainObject(DcApplication dcApp)
		{
			this.AgentDetails.AgentAddress = dcApp.AgentAddress;
			this.AgentDetails.AgentName = dcApp.AgentName;
			this.AgentDetails.AgentPhoneNumber = dcApp.AgentPhoneNumber;

			this.ApplicantDetails.ApplicantAddress = dcApp.ApplicantAddress;
			this.ApplicantDetails.ApplicantName = dcApp.ApplicantName;

			// The contact list may be null. Each PHONE entry overwrites the previous one, so with
			// two PHONE contacts the second one's Address is kept. With none, ApplicantPhoneNumber
			// keeps its earlier value, which is null on a new object. Every element is cast to
			// DCContact, so an element of another type throws InvalidCastException.
			if(dcApp.ApplicantContactDetails != null)
			{
				foreach(DCContact conDetail in dcApp.ApplicantContactDetails)
				{
					if(conDetail.ContactTypeCode == "PHONE")
					{
						this.ApplicantDetails.ApplicantPhoneNumber = conDetail.Address;	
					}
				}
			}

			this.ClassifiedRoads.AdditionalClassifiedRoadNumber = 
				dcApp.AdditionalClassifiedRoadNumber;
			this.ClassifiedRoads.ClassifiedRoadNumber = 
				dcApp.ClassifiedRoadNumber;
			// Converts the domain character form back to YesNoField, the reverse of the conversion
			// in MakeDcApplicationDomainObject.
			this.ClassifiedRoads.IsOnClassifiedRoad =
  				YesNoFieldConverter.FromYesNoCharField(dcApp.IsOnClassifiedRoad);

			// Value is read only after IsNull is found false. Setting the Specified flag makes the
			// serializer write the element; a null domain value leaves the element out of the XML.
			if(!dcApp.NumberOfNewJobs.IsNull)
			{
				this.EmploymentDetails.NumberOfNewJobs = (dcApp.NumberOfNewJobs.Value);
				this.EmploymentDetails.NumberOfNewJobsSpecified = true;
			}
			if(!dcApp.TotalNumberOfJobs.IsNull)
			{
				this.EmploymentDetails.TotalNumberOfJobs = (dcApp.TotalNumberOfJobs.Value);
				this.EmploymentDetails.TotalNumberOfJobsSpecified = true;
			}

			if(!dcApp.NetGainFloorspace.IsNull)
			{
				this.FloorspaceDetails.NetGainFloorspace = 
					(dcApp.NetGainFloorspace.Value);
				this.FloorspaceDetails.NetGainFloorspaceSpecified = true;
			}
			if(!dcApp.NewFloorspace.IsNull)
			{
				this.FloorspaceDetails.NewFloorspace = 
					(dcApp.NewFloorspace.Value);
				this.FloorspaceDetails.NewFloorspaceSpecified = true;
			}

			if(!dcApp.AreaOfMainLandUse.IsNull)
			{
				this.LandUse.AreaOfMainLandUse =
					(dcApp.AreaOfMainLandUse.Value);
				this.LandUse.AreaOfMainLandUseSpecified = true;
			}
			if(!dcApp.AreaOfProperty.IsNull)
			{
				this.LandUse.AreaOfProperty =
					(dcApp.AreaOfProperty.Value);
				this.LandUse.AreaOfPropertySpecified = true;
			}
			// Each land use code is copied together with its description, which the domain object
			// supplies in the matching Text member.
			this.LandUse.ExistingMainLandUse = 
				dcApp.ExistingMainLandUse;
			this.LandUse.ExistingMainLandUse_Text = 
				dcApp.ExistingMainLandUseText;
			this.LandUse.ProposedMainLandUse =
				dcApp.ProposedMainLandUse;
			this.LandUse.ProposedMainLandUse_Text =
				dcApp.ProposedMainLandUseText;
            
			this.ListedBuilding.ListedBuildingGrade = 
				dcApp.ListedBuildingGrade;
			this.ListedBuilding.ListedBuildingReference = 
				dcApp.ListedBuildingReference;

			if(!dcApp.ExistingCarParkingSpaces.IsNull)
			{
				this.ParkingProvision.ExistingCarParkingSpaces =
					(dcApp.ExistingCarParkingSpaces.Value);
				this.ParkingProvision.ExistingCarParkingSpacesSpecified = true;
			}
			
			if(!dcApp.ExistingHgvParkingSpaces.IsNull)
			{
				this.ParkingProvision.ExistingHgvParkingSpaces =
					(dcApp.ExistingHgvParkingSpaces.Value);
				this.ParkingProvision.ExistingHgvParkingSpacesSpecified = true;
			}

			if(!dcApp.ProposedCarParkingSpaces.IsNull)
			{
				this.ParkingProvision.ProposedCarParkingSpaces =
					(dcApp.ProposedCarParkingSpaces.Value);
				this.ParkingProvision.ProposedCarParkingSpacesSpecified = true;
			}

			if(!dcApp.ProposedHgvParkingSpaces.IsNull)
			{
				this.ParkingProvision.ProposedHgvParkingSpaces =
					(dcApp.ProposedHgvParkingSpaces.Value);
				this.ParkingProvision.ProposedHgvParkingSpacesSpecified = true;
			}

			this.Proposal = dcApp.Proposal;
			
			this.ApplicationIdentification.AlternativeReference =
				dcApp.AlternativeReference;
			this.ApplicationIdentification.ApplicantOrAgentReference =
				dcApp.ApplicantOrAgentReference;
			// The key value and reference value exist only on the read side and identify the
			// stored application.
			this.ApplicationIdentification.ApplicationKeyValue =
				dcApp.ApplicationKeyValue;
			this.ApplicationIdentification.ReferenceValue =
				dcApp.ReferenceValue;

			// Site location adds map base reference, eastings, northings, parish, ward and
			// property details with their descriptions, none of which a submission carries.
			this.SiteLocation.Address =
				dcApp.Address;
			this.SiteLocation.MapBaseReference =
				dcApp.MapBaseReference;
			this.SiteLocation.MapEastings =
				dcApp.MapEastings;
			this.SiteLocation.MapNorthings =
				dcApp.MapNorthings;
			this.SiteLocation.Parish =
				dcApp.Parish;
			this.SiteLocation.Parish_Text =
				dcApp.Parish_Text;

			this.SiteLocation.PropertyKeyVal =
				dcApp.PropertyKeyVal;
			this.SiteLocation.PropertyStatus =
				dcApp.PropertyStatus;
			this.SiteLocation.PropertyStatus_Text =
				dcApp.PropertyStatus_Text;
			this.SiteLocation.PropertyType =
				dcApp.PropertyType;
			this.SiteLocation.PropertyType_Text =
				dcApp.PropertyType_Text;

			this.SiteLocation.UPRN =
				dcApp.UPRN;
			this.SiteLocation.Ward  =
				dcApp.Ward;
			this.SiteLocation.Ward_Text =
				dcApp.Ward_Text;

			this.TypeOfApplication.ApplicationType =
				dcApp.ApplicationType;
			this.TypeOfApplication.ApplicationType_Text =
				dcApp.ApplicationTypeText;
			this.TypeOfApplication.DevelopmentTypeCode =
				dcApp.DevelopmentTypeCode;
			// The development type code's text comes from DevelopmentTypePs2LetterText, whose name
			// does not follow the code member's name.
			this.TypeOfApplication.DevelopmentTypeCode_Text =
				dcApp.DevelopmentTypePs2LetterText;
			this.TypeOfApplication.DevelopmentTypeCodeNumber =
				dcApp.DevelopmentTypeCodeNumber;
			this.TypeOfApplication.DevelopmentTypeCodeNumber_Text =
				dcApp.DevelopmentTypeCodeNumberText;
			// The revised application type and its text are read only here; a submission has no
			// way to set them.
			this.TypeOfApplication.RevisedApplicationType = 
				dcApp.RevisedApplicationType;
			this.TypeOfApplication.RevisedApplicationType_Text =
				dcApp.RevisedApplicationType_Text;

			// Residential details add housing density, net housing gain and total new residential
			// units to the counts a submission can set. Each uses the same IsNull and Specified
			// pairing.
			if(!dcApp.HousingDensity.IsNull)	
			{
				this.ResidentialDetails.HousingDensity = (dcApp.HousingDensity.Value);
				this.ResidentialDetails.HousingDensitySpecified = true;
			}
			if(!dcApp.NetHousingGain.IsNull)	
			{
				this.ResidentialDetails.NetHousingGain = (dcApp.NetHousingGain.Value);
				this.ResidentialDetails.NetHousingGainSpecified = true;
			}
			if(!dcApp.NumberOfHabitableRooms.IsNull)	
			{
				this.ResidentialDetails.NumberOfHabitableRooms = (dcApp.NumberOfHabitableRooms.Value);
				this.ResidentialDetails.NumberOfHabitableRoomsSpecified = true;
			}
			if(!dcApp.NumberOfHousesDemolished.IsNull)	
			{
				this.ResidentialDetails.NumberOfHousesDemolished = (dcApp.NumberOfHousesDemolished.Value);
				this.ResidentialDetails.NumberOfHousesDemolishedSpecified = true;
			}
			if(!dcApp.NumberOfNewBungalows.IsNull)	
			{
				this.ResidentialDetails.NumberOfNewBungalows = (dcApp.NumberOfNewBungalows.Value);
				this.ResidentialDetails.NumberOfNewBungalowsSpecified = true;
			}
			if(!dcApp.NumberOfNewFlats.IsNull)	
			{
				this.ResidentialDetails.NumberOfNewFlats = (dcApp.NumberOfNewFlats.Value);
				this.ResidentialDetails.NumberOfNewFlatsSpecified = true;
			}
			if(!dcApp.NumberOfNewHouses.IsNull)	
			{
				this.ResidentialDetails.NumberOfNewHouses = (dcApp.NumberOfNewHouses.Value);
				this.ResidentialDetails.NumberOfNewHousesSpecified = true;
			}
			if(!dcApp.NumberOfNewSheltered.IsNull)	
			{
				this.ResidentialDetails.NumberOfNewSheltered = (dcApp.NumberOfNewSheltered.Value);
				this.ResidentialDetails.NumberOfNewShelteredSpecified = true;
			}
			if(!dcApp.SiteAreaMetresSquared.IsNull)	
			{
				this.ResidentialDetails.SiteAreaMetresSquared = (dcApp.SiteAreaMetresSquared.Value);
				this.ResidentialDetails.SiteAreaMetresSquaredSpecified = true;
			}
			if(!dcApp.UnitsOfAffordableHousing.IsNull)	
			{
				this.ResidentialDetails.UnitsOfAffordableHousing = (dcApp.UnitsOfAffordableHousing.Value);
				this.ResidentialDetails.UnitsOfAffordableHousingSpecified = true;
			}
			if(!dcApp.TotalNumberNewResidentialUnits.IsNull)	
			{
				this.ResidentialDetails.TotalNumberNewResidentialUnits = (dcApp.TotalNumberNewResidentialUnits.Value);
				this.ResidentialDetails.TotalNumberNewResidentialUnitsSpecified = true;
			}

			if(!dcApp.FeeAmount.IsNull)
			{
				this.ApplicationFee.FeeAmount = (dcApp.FeeAmount.Value);
				this.ApplicationFee.FeeAmountSpecified = true;
			}
			// The payment reference is copied without a guard, so it may be null.
			this.ApplicationFee.PaymentReference = dcApp.CentralPaymentsReference;

			// Decision details mix codes with their _Text or _Name companions, YesNoField flags
			// converted from the domain's character form, and guarded dates.
			this.DecisionDetails.ActualDecision = dcApp.ActualDecision;
			this.DecisionDetails.ActualDecision_Text = dcApp.ActualDecision_Text;
			this.DecisionDetails.ConditionalConsentGiven = YesNoFieldConverter.FromYesNoCharField(dcApp.ConditionalConsentGiven);
			if(!dcApp.DateDecisionIssued.IsNull)	
			{
				this.DecisionDetails.DateDecisionIssued = (dcApp.DateDecisionIssued.Value);
				this.DecisionDetails.DateDecisionIssuedSpecified = true;
			}
			if(!dcApp.DateDraftDecisionIssued.IsNull)	
			{
				this.DecisionDetails.DateDraftDecisionIssued = (dcApp.DateDraftDecisionIssued.Value);
				this.DecisionDetails.DateDraftDecisionIssuedSpecified = true;
			}
			if(!dcApp.DecisionDate.IsNull)	
			{
				this.DecisionDetails.DecisionDate = (dcApp.DecisionDate.Value);
				this.DecisionDetails.DecisionDateSpecified = true;
			}
			this.DecisionDetails.DecisionType = dcApp.DecisionType;
			this.DecisionDetails.DecisionType_Text = dcApp.DecisionType_Text;
			this.DecisionDetails.ExpectedDecisionLevel = dcApp.ExpectedDecisionLevel;
			this.DecisionDetails.ExpectedDecisionLevel_Text = dcApp.ExpectedDecisionLevel_Text;
			this.DecisionDetails.IsCommitteeLevelRequested = YesNoFieldConverter.FromYesNoCharField(dcApp.IsCommitteeLevelRequested);
			this.DecisionDetails.IsDecisionToBeIssued = YesNoFieldConverter.FromYesNoCharField(dcApp.IsDecisionToBeIssued);
			this.DecisionDetails.IsDraftDecision = YesNoFieldConverter.FromYesNoCharField(dcApp.IsDraftDecision);
			this.DecisionDetails.OfficerAgreeingRecommendation = dcApp.OfficerAgreeingRecommendation;
			this.DecisionDetails.OfficerAgreeingRecommendation_Name = dcApp.OfficerAgreeingRecommendation_Name;
			this.DecisionDetails.ReasonDelayed = dcApp.ReasonDelayed;
			this.DecisionDetails.ReasonDelayed_Text = dcApp.ReasonDelayed_Text;
			this.DecisionDetails.ReasonNotIssued = dcApp.ReasonNotIssued;
			this.DecisionDetails.ReasonNotIssued_Text = dcApp.ReasonNotIssued_Text;
			// RecommendationAcceptanceFlag stays a plain string, unlike the flags above that are
			// converted to YesNoField.
			this.DecisionDetails.RecommendationAcceptanceFlag = dcApp.RecommendationAcceptanceFlag;
			if(!dcApp.RecommendationDate.IsNull)	
			{
				this.DecisionDetails.RecommendationDate = (dcApp.RecommendationDate.Value);
				this.DecisionDetails.RecommendationDateSpecified = true;
			}
			this.DecisionDetails.RecommendedDecision = dcApp.RecommendedDecision;
			this.DecisionDetails.RecommendedDecision_Text = dcApp.RecommendedDecision_Text;
			this.DecisionDetails.RecommendingOfficer = dcApp.RecommendingOfficer;
			this.DecisionDetails.RecommendingOfficer_Name = dcApp.RecommendingOfficer_Name;

			// Administration details cover status, officers, area team, district office and
			// library, each with its description, plus the guarded processing dates.
			this.AdministrationDetails.ApplicationStatus = dcApp.ApplicationStatus;
			this.AdministrationDetails.ApplicationStatus_Text = dcApp.ApplicationStatus_Text;
			this.AdministrationDetails.CaseOfficer =dcApp.CaseOfficer;
			this.AdministrationDetails.CaseOfficer_Name = dcApp.CaseOfficer_Name;
			if(!dcApp.DateApplicationAcknowledged.IsNull)	
			{
				this.AdministrationDetails.DateApplicationAcknowledged = (dcApp.DateApplicationAcknowledged.Value);
				this.AdministrationDetails.DateApplicationAcknowledgedSpecified = true;
			}
			if(!dcApp.DateApplicationReceived.IsNull)	
			{
				this.AdministrationDetails.DateApplicationReceived = (dcApp.DateApplicationReceived.Value);
				this.AdministrationDetails.DateApplicationReceivedSpecified = true;
			}
			if(!dcApp.DateApplicationReturned.IsNull)	
			{
				this.AdministrationDetails.DateApplicationReturned = (dcApp.DateApplicationReturned.Value);
				this.AdministrationDetails.DateApplicationReturnedSpecified = true;
			}
			if(!dcApp.DateApplicationValidated.IsNull)	
			{
				this.AdministrationDetails.DateApplicationValidated = (dcApp.DateApplicationValidated.Value);
				this.AdministrationDetails.DateApplicationValidatedSpecified = true;
			}
			if(!dcApp.DateClockStarted.IsNull)	
			{
				this.AdministrationDetails.DateClockStarted = (dcApp.DateClockStarted.Value);
				this.AdministrationDetails.DateClockStartedSpecified = true;
			}
			if(!dcApp.DateClockStopped.IsNull)	
			{
				this.AdministrationDetails.DateClockStopped = (dcApp.DateClockStopped.Value);
				this.AdministrationDetails.DateClockStoppedSpecified = true;
			}
			if(!dcApp.DateNotifiedInvalid.IsNull)	
			{
				this.AdministrationDetails.DateNotifiedInvalid = (dcApp.DateNotifiedInvalid.Value);
				this.AdministrationDetails.DateNotifiedInvalidSpecified = true;
			}
			if(!dcApp.DateofMostRecentAmendment.IsNull)	
			{
				this.AdministrationDetails.DateofMostRecentAmendment = (dcApp.DateofMostRecentAmendment.Value);
				this.AdministrationDetails.DateofMostRecentAmendmentSpecified = true;
			}
			this.AdministrationDetails.DcAreaTeam = dcApp.DcAreaTeam;
			this.AdministrationDetails.DcAreaTeam_Text = dcApp.DcAreaTeam_Text;
			this.AdministrationDetails.DistrictOffice = dcApp.DistrictOffice;
			this.AdministrationDetails.DistrictOffice_Text = dcApp.DistrictOffice_Text;
			// The eight-week date follows the same guard as the other dates, so a null value
			// leaves no element in the XML.
			if(!dcApp.EightWeekDate.IsNull)	
			{
				this.AdministrationDetails.EightWeekDate = (dcApp.EightWeekDate.Value);
				this.AdministrationDetails.EightWeekDateSpecified = true;
			}
			this.AdministrationDetails.InvalidityLetterCode = dcApp.InvalidityLetterCode;
			this.AdministrationDetails.InvalidityLetterCode_Text = dcApp.InvalidityLetterCode_Text;
			this.AdministrationDetails.LocalLibrary = dcApp.LocalLibrary;
			this.AdministrationDetails.LocalLibrary_Text = dcApp.LocalLibrary_Text;
			this.AdministrationDetails.ReasonClockStopped = dcApp.ReasonClockStopped;
			this.AdministrationDetails.ReasonClockStopped_Text = dcApp.ReasonClockStopped_Text;
			this.AdministrationDetails.ReceivingOfficer = dcApp.ReceivingOfficer;
			this.AdministrationDetails.ReceivingOfficer_Name = dcApp.ReceivingOfficer_Name;
			if(!dcApp.TargetReportDate.IsNull)	
			{
				this.AdministrationDetails.TargetReportDate = (dcApp.TargetReportDate.Value);
				this.AdministrationDetails.TargetReportDateSpecified = true;
			}
			// U_VERSION is copied unchanged with no guard, as the last step of the mapping.
			this.AdministrationDetails.U_VERSION = dcApp.U_VERSION;
		}
	}
	#endregion

	#region ApplicationIdentificationType
	/// <summary>
	/// This class represents the ApplicationIdentificationType.
	/// It contains a number of public instance variables which define the component parts
	/// of the type.
	/// </summary>
	[XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/planning/dc/dctypes")]
	public class ApplicationIdentificationType
	{
		/// <summary>
		/// Full identification of a stored application. SubmittedApplicationIdentificationType has
		/// only the last two members.
		/// </summary>
		public string ApplicationKeyValue;
		public string ReferenceValue;
		public string AlternativeReference;
		public string ApplicantOrAgentReference;
	}
	#endregion

	#region SubmittedApplicationIdentificationType
	/// <summary>
	/// This class represents the SubmittedApplicationIdentificationType.
	/// It contains a number of public instance variables which define the component parts
	/// of the type.
	/// </summary>
	[XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/planning/dc/dctypes")]
	public class SubmittedApplicationIdentificationType
	{
		/// <summary>
		/// Holds just the two references an applicant can supply; ApplicationKeyValue and
		/// ReferenceValue are absent.
		/// </summary>
		public string AlternativeReference;
		public string ApplicantOrAgentReference;
	}
	#endregion

	#region DecisionDetailsType
	/// <summary>
	/// This class represents the DecisionDetailsType.
	/// It contains a number of public instance variables which define the component parts
	/// of the type.
	/// </summary>
	[XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/planning/dc/dctypes")]
	public class DecisionDetailsType
	{						
		/// <summary>
		/// Each coded decision value has a _Text or _Name companion, filled from the domain
		/// object's description by ConstructFromDcApplicationDomainObject.
		/// </summary>
		public string ActualDecision;
		public string ActualDecision_Text;
		public string DecisionType;
		public string DecisionType_Text;
		/// <summary>
		/// DataType date makes the serializer write an xs:date value without time of day. The
		/// XmlIgnore'd flag after each date decides whether the element is written at all.
		/// </summary>
		[XmlElement(DataType="date")]
		public DateTime DecisionDate;
		[XmlIgnore()]
		public bool DecisionDateSpecified;
		/// <summary>
		/// Set through YesNoFieldConverter.FromYesNoCharField from the domain object's character
		/// field.
		/// </summary>
		public YesNoField IsDecisionToBeIssued;
		[XmlElement(DataType="date")]
		public DateTime DateDecisionIssued;
		[XmlIgnore()]
		public bool DateDecisionIssuedSpecified;
		public string ReasonNotIssued;
		public string ReasonNotIssued_Text;
		public string ReasonDelayed;
		public string ReasonDelayed_Text;
		public string ExpectedDecisionLevel;
		public string ExpectedDecisionLevel_Text;
		public YesNoField IsCommitteeLevelRequested;
		public YesNoField IsDraftDecision;
		[XmlElement(DataType="date")]
		public DateTime DateDraftDecisionIssued;
		[XmlIgnore()]
		public bool DateDraftDecisionIssuedSpecified;
		public string RecommendedDecision;
		public string RecommendedDecision_Text;
		public string RecommendingOfficer;
		public string RecommendingOfficer_Name;
		/// <summary>
		/// Copied as a plain string, unlike the YesNoField flags in this type.
		/// </summary>
		public string RecommendationAcceptanceFlag;
		public string OfficerAgreeingRecommendation;
		public string OfficerAgreeingRecommendation_Name;
		[XmlElement(DataType="date")]
		public DateTime RecommendationDate;
		[XmlIgnore()]
		public bool RecommendationDateSpecified;
		public YesNoField ConditionalConsentGiven;
	}
	#endregion

	#region ListedBuildingType
	/// <summary>
	/// This class represents the ListedBuildingType.
	/// It contains a number of public instance variables which define the component parts
	/// of the type.
	/// </summary>
	[XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/planning/dc/dctypes")]
	public class ListedBuildingType
	{
		/// <summary>
		/// Used by both application types and copied directly in both directions, with no Specified
		/// guard, so either member may be null.
		/// </summary>
		public string ListedBuildingReference;
		public string ListedBuildingGrade;
	}
	#endregion
}
