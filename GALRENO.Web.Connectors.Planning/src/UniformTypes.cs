/*
 * Defines XML-serializable data classes for the parts of a planning application and for a
 * submitted neighbour consultation, all typed in the dctypes namespace. Optional numeric and date
 * fields come paired with an [XmlIgnore] bool named after them plus "Specified". XmlSerializer
 * writes the element only when that flag is true, and sets the flag to true when it reads the
 * element. The Submitted* classes are smaller variants of the full types that carry fewer
 * elements. SubmittedNeighbourConsultationType can be a document root. Its
 * MakeNeighbourConsultationDomainObject method, with
 * SubmittedContactDetailType.BuildNeighbourContactDomainObject, copies the deserialized data into
 * domain objects.
 */
using System;
using System.Xml.Serialization;

namespace GALRENO.Web.Connectors.Planning
{
    #region Planning Connector Application Types
    //---------------------------------------------------
    //
    // Planning Connector Specific Application Types
    //
    //---------------------------------------------------
 
    //--------------------------------------------------
    //
    // Planning Connector Application Data Objects
    //
    // These classes's are direct mappings of the
    //  Planning Application XML structure to *typed*
    //  objects.
    //
    // The structure of the Planning App is documented
    //  in the Schema Repository
    //"Uniform Planning Schema Repository Documentation v1.0.xls"
    //---------------------------------------------------    
   
    #region DcApplication (UniformPlanning)

    #region SubTypes
   
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class EmploymentDetailsType
    {
        /// <summary>
        /// The flag separates "absent" from "zero": with NumberOfNewJobs = 0 and
        /// NumberOfNewJobsSpecified = false no element is written, while with the flag true an
        /// element holding 0 is written.
        /// </summary>
        public decimal NumberOfNewJobs;
        [XmlIgnore]
        public bool NumberOfNewJobsSpecified;
        public decimal TotalNumberOfJobs;
        [XmlIgnore]
        public bool TotalNumberOfJobsSpecified;
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class LandUseType
    {
        /// <summary>
        /// Each value field here has a matching _Text field, and both are serialized as separate
        /// sibling elements. Nothing in this class keeps the pair consistent.
        /// </summary>
        public string ProposedMainLandUse;
        public string ProposedMainLandUse_Text;
        public string ExistingMainLandUse;
        public string ExistingMainLandUse_Text;
        public decimal AreaOfProperty;
        [XmlIgnore]
        public bool AreaOfPropertySpecified;
        public decimal AreaOfMainLandUse;
        [XmlIgnore]
        public bool AreaOfMainLandUseSpecified;
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class FloorspaceDetailsType
    {
        public decimal NewFloorspace;
        [XmlIgnore]
        public bool NewFloorspaceSpecified;
        public decimal NetGainFloorspace;
        [XmlIgnore]
        public bool NetGainFloorspaceSpecified;
    }
    /// <summary>
    /// NetHousingGain, HousingDensity and TotalNumberNewResidentialUnits are plain stored fields.
    /// Nothing here works them out from the individual counts, so callers must set them and their
    /// flags themselves.
    /// </summary>
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class ResidentialDetailsType
    {
        public decimal NumberOfNewBungalows;
        [XmlIgnore]
        public bool NumberOfNewBungalowsSpecified;
        public decimal NumberOfNewFlats;
        [XmlIgnore]
        public bool NumberOfNewFlatsSpecified;
        public decimal NumberOfNewHouses;
        [XmlIgnore]
        public bool NumberOfNewHousesSpecified;
        public decimal NumberOfNewSheltered;
        [XmlIgnore]
        public bool NumberOfNewShelteredSpecified;
        public decimal NetHousingGain;
        [XmlIgnore]
        public bool NetHousingGainSpecified;
        public decimal SiteAreaMetresSquared;
        [XmlIgnore]
        public bool SiteAreaMetresSquaredSpecified;
        public decimal HousingDensity;
        [XmlIgnore]
        public bool HousingDensitySpecified;
        public decimal TotalNumberNewResidentialUnits;
        [XmlIgnore]
        public bool TotalNumberNewResidentialUnitsSpecified;
        public decimal NumberOfHabitableRooms;
        [XmlIgnore]
        public bool NumberOfHabitableRoomsSpecified;
        public decimal UnitsOfAffordableHousing;
        [XmlIgnore]
        public bool UnitsOfAffordableHousingSpecified;
        public decimal NumberOfHousesDemolished;
        [XmlIgnore]
        public bool NumberOfHousesDemolishedSpecified;
    }
    /// <summary>
    /// Has the same fields as ResidentialDetailsType except NetHousingGain, HousingDensity and
    /// TotalNumberNewResidentialUnits. A submitted application therefore cannot carry those
    /// elements.
    /// </summary>
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class SubmittedAppResidentialDetailsType
    {
        public decimal NumberOfNewBungalows;
        [XmlIgnore]
        public bool NumberOfNewBungalowsSpecified;
        public decimal NumberOfNewFlats;
        [XmlIgnore]
        public bool NumberOfNewFlatsSpecified;
        public decimal NumberOfNewHouses;
        [XmlIgnore]
        public bool NumberOfNewHousesSpecified;
        public decimal NumberOfNewSheltered;
        [XmlIgnore]
        public bool NumberOfNewShelteredSpecified;
        public decimal SiteAreaMetresSquared;
        [XmlIgnore]
        public bool SiteAreaMetresSquaredSpecified;
        public decimal NumberOfHabitableRooms;
        [XmlIgnore]
        public bool NumberOfHabitableRoomsSpecified;
        public decimal UnitsOfAffordableHousing;
        [XmlIgnore]
        public bool UnitsOfAffordableHousingSpecified;
        public decimal NumberOfHousesDemolished;
        [XmlIgnore]
        public bool NumberOfHousesDemolishedSpecified;
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class ClassifiedRoadsType
    {
        /// <summary>
        /// flag to specify if on a classified road or not
        /// </summary>
        public GALRENO.Web.Connectors.Common.UniformXsdTypes.YesNoField IsOnClassifiedRoad;
        /// <summary>
        /// the classified road - usually the nearest one
        /// </summary>
        public string ClassifiedRoadNumber;//e.g.B4556
        /// <summary>
        /// an additional classified road
        /// </summary>
        public string AdditionalClassifiedRoadNumber;//e.g. A4151
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class ParkingProvisionType
    {
        /// <summary>
        /// Space counts are decimals like the other numeric fields. Each count is written only when
        /// its paired flag is true.
        /// </summary>
        public decimal ProposedCarParkingSpaces;
        [XmlIgnore]
        public bool ProposedCarParkingSpacesSpecified;
        public decimal ExistingCarParkingSpaces;
        [XmlIgnore]
        public bool ExistingCarParkingSpacesSpecified;
        public decimal ProposedHgvParkingSpaces;
        [XmlIgnore]
        public bool ProposedHgvParkingSpacesSpecified;
        public decimal ExistingHgvParkingSpaces;
        [XmlIgnore]
        public bool ExistingHgvParkingSpacesSpecified;
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class AdministrationDetailsType
    {
        public string ApplicationStatus;
        public string ApplicationStatus_Text;
        public string CaseOfficer;
        public string CaseOfficer_Name;
        /// <summary>
        /// DataType "date" makes XmlSerializer write only the calendar date, with no time of day.
        /// Any time part on the DateTime is lost in a write and read round trip.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime TargetReportDate;
        [XmlIgnore]
        public bool TargetReportDateSpecified;
        public string DcAreaTeam;
        public string DcAreaTeam_Text;
        public string DistrictOffice;
        public string DistrictOffice_Text;
        [XmlElement(DataType = "date")]
        public DateTime DateApplicationReceived;
        [XmlIgnore]
        public bool DateApplicationReceivedSpecified;
        [XmlElement(DataType = "date")]
        public DateTime DateApplicationValidated;
        [XmlIgnore]
        public bool DateApplicationValidatedSpecified;
        [XmlElement(DataType = "date")]
        public DateTime DateNotifiedInvalid;
        [XmlIgnore]
        public bool DateNotifiedInvalidSpecified;
        public string InvalidityLetterCode;
        public string InvalidityLetterCode_Text;
        [XmlElement(DataType = "date")]
        public DateTime DateApplicationAcknowledged;
        [XmlIgnore]
        public bool DateApplicationAcknowledgedSpecified;
        [XmlElement(DataType = "date")]
        public DateTime DateApplicationReturned;
        [XmlIgnore]
        public bool DateApplicationReturnedSpecified;
        [XmlElement(DataType = "date")]
        public DateTime DateofMostRecentAmendment;
        [XmlIgnore]
        public bool DateofMostRecentAmendmentSpecified;
        public string ReceivingOfficer;
        public string ReceivingOfficer_Name;
        [XmlElement(DataType = "date")]
        public DateTime EightWeekDate;
        [XmlIgnore]
        public bool EightWeekDateSpecified;
        [XmlElement(DataType = "date")]
        public DateTime DateClockStarted;
        [XmlIgnore]
        public bool DateClockStartedSpecified;
        [XmlElement(DataType = "date")]
        public DateTime DateClockStopped;
        [XmlIgnore]
        public bool DateClockStoppedSpecified;
        public string ReasonClockStopped;
        public string ReasonClockStopped_Text;
       
        /// <summary>
        /// Never appears in the XML. The value lives only on the in-memory object.
        /// </summary>
        [XmlIgnore]
        public string U_VERSION;

        public string LocalLibrary;
        public string LocalLibrary_Text;

        /// <summary>
        /// Cassys System specifier added on serialisation of UniformPlanningApp
        /// </summary>
        [XmlIgnore] 
        public string CASSYS{get{return "DC"; } set{ } }
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class ApplicationFeeType
    {
        public decimal FeeAmount;
        [XmlIgnore]
        public bool FeeAmountSpecified;
        /// <summary>
        /// Unlike FeeAmount, the reference is a string, so a null value is simply left out without
        /// needing a flag.
        /// </summary>
        public string PaymentReference;
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class SubmittedApplicationFeeType
    {
        public decimal FeeAmount;
        [XmlIgnore]
        public bool FeeAmountSpecified;
        public GALRENO.Web.Connectors.Common.UniformXsdTypes.PaymentDetailsType PaymentDetails;
        /// <summary>
        /// Makes sure PaymentDetails is never null on a newly built object. When deserializing,
        /// XmlSerializer runs this constructor first and replaces PaymentDetails only if the
        /// element is present. An input without that element therefore ends up with an empty
        /// PaymentDetails, which is then written back as an element.
        /// </summary>
        public SubmittedApplicationFeeType()
        {
            PaymentDetails = new GALRENO.Web.Connectors.Common.UniformXsdTypes.PaymentDetailsType();
        }
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class AgentType
    {
        public string AgentName;
        public string AgentPhoneNumber;
        public string AgentAddress;
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class ApplicantType
    {
        public string ApplicantName;
        public string ApplicantPhoneNumber;
        public string ApplicantAddress;
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class TypeOfApplicationType
    {
        public string ApplicationType;
        public string ApplicationType_Text;
        public string RevisedApplicationType;
        public string RevisedApplicationType_Text;
        public string DevelopmentTypeCode;
        public string DevelopmentTypeCode_Text;
        public string DevelopmentTypeCodeNumber;
        public string DevelopmentTypeCodeNumber_Text;
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class SubmittedTypeOfApplicationType
    {
        public string ApplicationType;
        public string ApplicationType_Text;
        public string DevelopmentTypeCode;
        public string DevelopmentTypeCode_Text;
        public string DevelopmentTypeCodeNumber;
        public string DevelopmentTypeCodeNumber_Text;
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class SiteLocationType
    {
        /// <summary>
        /// Values not mapped directly from the DcApplication
        /// </summary>
        [XmlIgnore]
        public string PropertyKeyVal;

        public string UPRN;
        public string Address;
        public string Parish;
        public string Parish_Text;
        public string Ward;
        public string Ward_Text;
        public string PropertyType;
        public string PropertyType_Text;
        public string PropertyStatus;
        public string PropertyStatus_Text;
        /// <summary>
        /// Map coordinates are kept as strings and written exactly as given, with no numeric
        /// parsing or checking.
        /// </summary>
        public string MapEastings;
        public string MapNorthings;
        public string MapBaseReference;
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    public class SubmittedAppSiteLocationType
    {
        /// <summary>
        /// Carries only the property identifier and address out of the full SiteLocationType
        /// fields.
        /// </summary>
        public string UPRN;
        public string Address;
    }

    #endregion

    
   
    #region SubmittedNeighbourConsultation

    /// <summary>
    /// The root attribute lets a document whose top element is SubmittedNeighbourConsultation in
    /// the dctypes namespace be deserialized directly into this class.
    /// </summary>
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    [XmlRootAttribute("SubmittedNeighbourConsultation", Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES, IsNullable = false)]
    public class SubmittedNeighbourConsultationType
    {    
        public ExistingApplicationIdentificationType ExistingApplicationIdentification;
        public NameType Name;
        public string Address;
        public string UPRN;
        /// <summary>
        /// Contact details are written inside a ContactDetails wrapper, one SubmittedContactDetail
        /// element per entry. Because IsNullable is false, null entries are left out rather than
        /// written as nil elements.
        /// </summary>
        [XmlArrayItemAttribute("SubmittedContactDetail", IsNullable = false)]
        public SubmittedContactDetailType[] ContactDetails; 
        public string Comments;
        public string ContributorType;

        /// <summary>
        /// Method needed to build a NeighbourConsultation Domain object
        ///  from serialised xml form converted to a .NET type via XmlSerialization.
        /// </summary>
        /// <returns>A NeighbourConsilitation Domain object</returns>
        public GALRENO.Modules.DC.NeighbourConsultation MakeNeighbourConsultationDomainObject()
        {
            GALRENO.Modules.DC.NeighbourConsultation consultation = new GALRENO.Modules.DC.NeighbourConsultation();
            if (this.Name != null)
            {
                consultation.Title = this.Name.Title;
                consultation.Forename = this.Name.Forenames;
                consultation.Surname = this.Name.Surname;
                if (GALRENO.UniformAppServices.StringUtils.StringIsNullOrEmpty(this.Name.FullName))
                {
                    consultation.Name = consultation.Title + " " + consultation.Forename + " " + consultation.Surname;
                }
                else
                {
                    consultation.Name = this.Name.FullName;
                }

            }
            // ExistingApplicationIdentification is not copied. The domain object only receives the
            // name, address, UPRN, comments, contributor type and contact details.
            consultation.ContributorType = this.ContributorType;
            consultation.Address = this.Address;
            consultation.Uprn = this.UPRN;
            consultation.AdditionalComments = this.Comments;
            //contact details
            if (this.ContactDetails != null)
            {
                // A null ContactDetails leaves NeighbourContactDetails unset, while an empty array
                // gives an empty ArrayList. Entries are converted in array order. A null entry
                // would raise NullReferenceException at the call below.
                consultation.NeighbourContactDetails = new System.Collections.ArrayList();
                foreach (SubmittedContactDetailType ctd in this.ContactDetails)
                {
                    consultation.NeighbourContactDetails.Add(ctd.BuildNeighbourContactDomainObject());
                }
            }            
            return consultation;
        }

    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    [XmlRootAttribute("ExistingApplicationIdentification", Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES, IsNullable = false)]
    public class ExistingApplicationIdentificationType
    {
        /// <summary>
        /// Holds a single value that can come from any one of four element names. On reading,
        /// XmlSerializer records which name it met in ItemElementName. On writing, ItemElementName
        /// decides which element name is used for Item, so the two fields must be set together.
        /// </summary>
        [XmlElement("AlternativeReference", typeof(string))]
        [XmlElement("ApplicantOrAgentReference", typeof(string))]
        [XmlElement("ApplicationKeyValue", typeof(string))]
        [XmlElement("ReferenceValue", typeof(string))]
        [XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item;
        [XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName;       
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    [XmlRootAttribute("Name", Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES, IsNullable = false)]
    public class NameType
    {        
        /// <summary>
        /// FullName, when non-empty, takes priority over the separate parts when the domain object
        /// is built.
        /// </summary>
        public string FullName;
        public string Forenames;
        public string Surname;
        public string Title;
    }
    [XmlTypeAttribute(Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
    [XmlRootAttribute("SubmittedContactDetail", Namespace = PlanningConnectorNamespaceConstants.XMLNS_DCTYPES, IsNullable = false)]
    public class SubmittedContactDetailType
    {
        
        public string ContactTypeCode;
        public string ContactAddress;

        /// <summary>
        /// Copies the two fields into a new NeighbourContact each time it is called, with
        /// ContactAddress going to the domain object's Address property.
        /// </summary>
        public GALRENO.Modules.DC.NeighbourContact BuildNeighbourContactDomainObject()
        {
            GALRENO.Modules.DC.NeighbourContact contact = new GALRENO.Modules.DC.NeighbourContact();
            contact.ContactTypeCode = this.ContactTypeCode;
            contact.Address = this.ContactAddress;            
            return contact;
        }
    }    
    
    #endregion

   
    #endregion

    #endregion
}
