using System;
using log4net;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Tags the log lines of an ASP.NET request with its session through log4net's NDC (the
	/// stack that the %ndc layout pattern prints).
	/// </summary>
	public sealed class AspLogUtils
	{
		private const string NDC_STACK = "NDC";

		private AspLogUtils()
		{
		}

		/// <summary>
		/// Clears the NDC of this thread, then pushes the session's context ID onto it. Clearing
		/// first keeps a context left by an earlier request on the same pooled thread out of
		/// this one.
		/// </summary>
		/// <param name="uniqueContextID">The session's context ID.</param>
		public static void SetAspSessionNdc(string uniqueContextID)
		{
			ThreadContext.Stacks[NDC_STACK].Clear();
			ThreadContext.Stacks[NDC_STACK].Push(uniqueContextID);
		}

		/// <summary>
		/// Clears the NDC of this thread.
		/// </summary>
		public static void ClearAspSessionNdc()
		{
			ThreadContext.Stacks[NDC_STACK].Clear();
		}
	}
}
