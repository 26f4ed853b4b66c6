/*
 * Parses each command-line argument as a SiteCode and prints its encryption identifier, software
 * identifier bytes and written-back text, or the refusal message. The first accepted code becomes
 * the reference that each later accepted code is compared with.
 */
using System;
using Obtanix.LicenseAuthorization;

namespace Example
{
	/// <summary>
	/// Reads the site codes given on the command line and prints what they hold.
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			SiteCode first = null;
			foreach (string text in args)
			{
				Console.WriteLine("Site code: " + text);
				SiteCode code;
				try
				{
					code = new SiteCode(text);
				}
				catch (SiteCodeException e)
				{
					Console.WriteLine("  refused: " + e.Message);
					// A refused code is skipped, so it can never become the reference code.
					continue;
				}
				Console.WriteLine("  encryption identifier: " + code.EncryptionIdentifier);
				Console.WriteLine("  software identifier: " + BitConverter.ToString(code.SoftwareIdentifier));
				Console.WriteLine("  written back: " + code);
				if (first == null)
				{
					first = code;
					continue;
				}
				Console.WriteLine("  equals the first code: " + code.Equals(first));
				Console.WriteLine("  same hardware as the first code: " + code.HardwareIdentifier.Equals(first.HardwareIdentifier));
			}
		}
	}
}
