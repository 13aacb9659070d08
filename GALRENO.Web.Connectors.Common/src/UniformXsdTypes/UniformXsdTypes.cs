//---------------------------------------------------------------------------
/// <summary>
/// Contains the declaration of supporting XML-to-/C#-Class-Value-types, which 
/// allow the XML to C# mapping via predefined values and properties.
/// </summary> 
//---------------------------------------------------------------------------

using GALRENO.Modules.XP;
using NullableTypes;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
    using System.Xml.Serialization;
    
    using GALRENO.CentralServices.CN;
    using GALRENO.UniformAppServices;
    using GALRENO.UniformAppServices.LogService;
    using GALRENO.CentralServices.SC.Authentication;
    using GALRENO.CentralServices;
    using System;

    
    /// <summary>
    /// Wraps the Domain object CnAlternativeReference in a Type XML structure for further processing within this connector code.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes")]
    public class AlternativeReferenceType {
        public string ReferenceValue;
        public string ReferenceType;
    
        /// <summary>
        /// Static factory method to create an AlternativeReferenceType from the specified domain object.
        /// </summary>
        /// <param name="altRef">The domain object.</param>
        public static AlternativeReferenceType InstantiateFromDomainObject(CnAlternativeReference altRef)
        {
            // altRef must not be null. Values are copied as they are, and a null string is left
            // out of the serialized XML.
            AlternativeReferenceType altRefT = new AlternativeReferenceType();
            altRefT.ReferenceType = altRef.ReferenceTypeCode;
            altRefT.ReferenceValue = altRef.AlternativeReference;
            return altRefT;
        }
    }
    
    /// <summary>
    /// Wraps the Domain object CnCodeList in a Type XML structure for further processing within this connector code.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes")]
    public class CnCodeListType {
        public string ListName;
        public string ListText;
        /// <summary>
        /// With IsNullable false, null entries in CodeList are skipped when writing rather than
        /// written as nil elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("CnCode", IsNullable=false)]
        public CnCodeType[] CodeList;
        
        /// <summary>
        /// Static factory method to create a CnCodeListType from the specified domain object.
        /// </summary>
        /// <param name="codeList">The domain object.</param>
        public static CnCodeListType InstantiateFromDomainObject(CnCodeList codeList)
        {
            CnCodeListType codeListType = new CnCodeListType();
            codeListType.ListName = codeList.ListName;
            codeListType.ListText = codeList.ListText;
            // Every element of CodeValues must be a CnCode for the typed array to build. An empty
            // list gives a zero-length CodeList, not null.
            CnCode[] codeNativeArray = (CnCode[])codeList.CodeValues.ToArray(typeof(CnCode));
            codeListType.CodeList = CnCodeType.InstantiateArrayFromDomainObjects(codeNativeArray);
            return codeListType;
        }
    }
    
    /// <summary>
    /// Wraps the Domain object CnCode in a Type XML structure for further processing within this connector code.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes")]
    public class CnCodeType {
        public string CodeValue;
        public string CodeText;
        public string ExtraText;
    
        /// <summary>
        /// Static factory method to create a CodeType from the specified domain object.
        /// </summary>
        /// <param name="cnCode">The domain object.</param>
        public static CnCodeType InstantiateFromDomainObject(CnCode cnCode)
        {
            CnCodeType codeType = new CnCodeType();
            codeType.CodeText = cnCode.CodeText;
            codeType.CodeValue = cnCode.CodeValue;
            codeType.ExtraText = cnCode.ExtraText;
            return codeType;
        }

        public static CnCodeType[] InstantiateArrayFromDomainObjects(CnCode[] cnCodes)
        {
            // Output order matches input order. An empty input gives an empty array, and a null
            // input throws.
            CnCodeType[] cnCodeTypes = new CnCodeType[cnCodes.Length];
            for(int i=0; i<cnCodes.Length; i++)
            {
                cnCodeTypes[i] = InstantiateFromDomainObject(cnCodes[i]);
            }
            return cnCodeTypes;
        }
    }

    /// <summary>
    /// Supports the UNIFORM schema type for PaymentDetails.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes")]
    public class PaymentDetailsType {
        public decimal AmountReceived;
        /// <summary>
        /// XmlSerializer writes AmountReceived only while this is true, and sets it true when the
        /// element is read. A zero amount therefore still counts as received when the element was
        /// sent.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AmountReceivedSpecified;
        public string PaymentMethod;
        public string PayerName;
        public string PayerAddress;
        public string NameOnCheque;

        public AmountsReceived MakePaymentDomainObject()
        {
            // Without an amount there is no payment, and null is returned even when payer fields
            // are set.
            if (this.AmountReceivedSpecified)
            {
                AmountsReceived amtsReceived = new AmountsReceived();
                // The received date is the server's local time at conversion; nothing in the
                // message supplies it.
                amtsReceived.DateReceived = System.DateTime.Now;
                amtsReceived.AmountReceived = this.AmountReceived;
                amtsReceived.NameOnCheque = this.NameOnCheque;
                amtsReceived.PayerAddress = this.PayerAddress;
                amtsReceived.PayerName = this.PayerName;
                amtsReceived.PaymentMethod = this.PaymentMethod;
                return amtsReceived;
            }
            return null;
        }
    }

    /// <summary>
    /// Supports the UNIFORM schema type for AssociatedDocument.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes")]
    public class AssociatedDocumentType {
    
        public string DocumentRef;
    
        public string Description;
    
        public string MimeType;
    
        public string OriginalFilename;
    
        /// <summary>
        /// Item holds one of three choices, and its runtime type picks the element name.
        /// ExternalDocument and AttachedDocument map to their wrapper types, and a byte array is
        /// written as base64 under InlineDocumentBlob. Any other type fails serialization.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ExternalDocument", typeof(AssociatedDocumentTypeExternalDocument))]
        [System.Xml.Serialization.XmlElementAttribute("AttachedDocument", typeof(AssociatedDocumentTypeAttachedDocument))]
        [System.Xml.Serialization.XmlElementAttribute("InlineDocumentBlob", typeof(byte[]), DataType="base64Binary")]
        public object Item;
    }
    
    /// <summary>
    /// This is the AttachedDocument choice of AssociatedDocumentType.Item.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes")]
    public class AssociatedDocumentTypeAttachedDocument {
    
        public string InternalDocumentRef;
    }
    
    /// <summary>
    /// This is the ExternalDocument choice of AssociatedDocumentType.Item.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes")]
    public class AssociatedDocumentTypeExternalDocument {
    
        public string ExternalDocumentLink;
    }

	/// <summary>
	/// This class represents the UNIFORM type with the same name.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/connectortypes")]
	public class UniformLogoffResponseType
	{
		public bool LogoffSuccessful;
		public string Message;
	}//end of UniformLogoffResponseType class declaration
	
	
	/// <summary>
	/// This class represents the UNIFORM type with the same name.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galreno-solutions.co.uk/schema/uniform/72b/common/connectortypes")]
	public class LoginCredentials
	{
		public string DatabaseID;
		public string UniformUserName;
		public string UniformPassword;
	}//end of LoginCredentials class declaration

	/// <summary>
	/// This converter can convert between YesNoField and YesNoCharField.
	/// </summary>
	public sealed class YesNoFieldConverter
	{
		public static YesNoField FromYesNoCharField(YesNoCharField yesNoCharField)
		{
			// Null is the default, so any value outside the listed cases also maps to Null.
			YesNoField result = YesNoField.Null;

			switch (yesNoCharField.Value)
			{
				case YesNoFieldValue.No:
					result = YesNoField.No;
					break;
				case YesNoFieldValue.Yes:
					result = YesNoField.Yes;
					break;
				case YesNoFieldValue.Unspecified:
					result = YesNoField.Null;
					break;
			}
			return result;
		}

		public static YesNoCharField ToYesNoCharField(YesNoField yesNoField)
		{
			// The result starts as Unspecified, so a YesNoField outside the three cases maps to
			// Unspecified. Null and Unspecified correspond in both directions.
			YesNoCharField result = YesNoFieldValue.Unspecified;
			switch (yesNoField)
			{
				case YesNoField.No:
					result.Value = YesNoFieldValue.No;
					break;
				case YesNoField.Yes:
					result.Value = YesNoFieldValue.Yes;
					break;
				case YesNoField.Null:
					result.Value = YesNoFieldValue.Unspecified;
					break;
			}
			return result;
		}

	}//end of YesNoFieldConverter

	/// <summary>
	/// This converter can convert between TrueFalseField and TrueFalseCharField.
	/// </summary>
	public sealed class TrueFalseFieldConverter
	{
		public static TrueFalseField FromTrueFalseCharField(TrueFalseCharField trueFalseCharField)
		{
			// Null is the default, so any value outside the listed cases also maps to Null.
			TrueFalseField result = TrueFalseField.Null;

			switch (trueFalseCharField.Value)
			{
				case TrueFalseFieldValue.False:
					result = TrueFalseField.False;
					break;
				case TrueFalseFieldValue.True:
					result = TrueFalseField.True;
					break;
				case TrueFalseFieldValue.Null:
					result = TrueFalseField.Null;
					break;
			}
			return result;
		}

		public static TrueFalseCharField ToTrueFalseCharField(TrueFalseField trueFalseField)
		{
			// The result starts as Null, so an unlisted TrueFalseField value maps to Null.
			TrueFalseCharField result = TrueFalseFieldValue.Null;
			switch (trueFalseField)
			{
				case TrueFalseField.False:
					result.Value = TrueFalseFieldValue.False;
					break;
				case TrueFalseField.True:
					result.Value = TrueFalseFieldValue.True;
					break;
				case TrueFalseField.Null:
					result.Value = TrueFalseFieldValue.Null;
					break;
			}
			return result;
		}

	}//end of TrueFalseFieldConverter
	

}
