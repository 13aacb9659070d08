/*
 * Enumerations serialized in the common uniform types XML namespace, each with a third member,
 * Null, alongside its two boolean-like values.
 */
using System.Web.Services;
using System.Xml.Serialization;

using GALRENO.UniformAppServices;
namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	[XmlTypeAttribute(Namespace = "http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes")]
	public enum TrueFalseField
	{
		True,
		
		False,
		
		Null
	}

	[XmlTypeAttribute(Namespace = "http://www.galreno-solutions.co.uk/schema/uniform/72b/common/uniformtypes")]
	public enum YesNoField
	{
		Yes,
		No,
		Null
	}	
}
