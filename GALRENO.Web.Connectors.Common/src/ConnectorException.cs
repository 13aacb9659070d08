//---------------------------------------------------------------------------
/// <summary>
/// Contains the declaration of the public 
/// <see cref="GALRENO.Web.Connectors.Common.ConnectorException"/> class.
/// </summary> 
//---------------------------------------------------------------------------

using System;
using System.Runtime.Serialization;

using GALRENO.UniformAppServices;

namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// ConnectorException.
	/// </summary>
	[Serializable]
	public class ConnectorException : UniformException, ISerializable
	{
		#region - constructors -

		/// <summary>
		/// Construct a ConnectorException.
		/// </summary>
		public ConnectorException()
		{
		}

		/// <summary>
		/// Construct a ConnectorException with a specific message.
		/// </summary>
		public ConnectorException( string message )
			: base(message)
		{
		}

		/// <summary>
		/// Construct a ConnectorException with a specific message and inner exception.
		/// </summary>
		public ConnectorException( string message, Exception inner )
			: base(message, inner)
		{
		}

		/// <summary>
		/// Construct a ConnectorException from a serialization. .net requirement 
		/// </summary>
		public ConnectorException( SerializationInfo info, StreamingContext context )
			: base(info, context)
		{
		}

		#endregion
	}
}
