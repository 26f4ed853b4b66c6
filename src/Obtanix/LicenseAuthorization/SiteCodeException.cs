using System;

namespace Obtanix.LicenseAuthorization
{
	/// <summary>
	/// Exception thrown by the Site Code generation.
	/// </summary>
	public class SiteCodeException : Exception
	{
		/// <summary>
		/// The message is passed through unchanged as the exception's Message.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SiteCodeException(string message):base(message)
		{

		}
	}
}
