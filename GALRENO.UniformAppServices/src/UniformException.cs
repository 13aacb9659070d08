using System;
using System.Runtime.Serialization;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Base of the exceptions raised by UNI-form application code.
	/// </summary>
	[Serializable]
	public class UniformException : Exception
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public UniformException()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message"></param>
		public UniformException(string message) : base(message)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="inner"></param>
		public UniformException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// Constructor used by deserialization.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected UniformException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
