using System;
using System.Runtime.Serialization;
using GALRENO.UniformAppServices;

namespace GALRENO.Modules.PR {
	#region class PropertyDatabaseLinkException
	/// <summary>
	/// Contains information about an error that occurred when dealing with the Property Database Link when doing stuff to UPRNs.
	/// </summary>
	[Serializable]
	public class PropertyDatabaseLinkException : UniformException {		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PropertyDatabaseLinkException() : base () { }
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message"></param>
		public PropertyDatabaseLinkException(string message) : base(message) { }
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="inner"></param>
		public PropertyDatabaseLinkException(string message, Exception inner) : base(message, inner) {	}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public PropertyDatabaseLinkException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
	#endregion
}
