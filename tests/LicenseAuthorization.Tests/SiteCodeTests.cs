using Obtanix.LicenseAuthorization;
using Xunit;

namespace LicenseAuthorization.Tests
{
	public class SiteCodeTests
	{
		// Encryption identifier A, format byte 01, hardware 0A0B0C0D0E, software 01020304, checksum 1D2A.
		const string Valid = "A010A0B0C0D0E010203041D2A";

		[Fact]
		public void ReadsACodeAndWritesItBack()
		{
			SiteCode code = new SiteCode(Valid);

			Assert.Equal('A', code.EncryptionIdentifier);
			Assert.Equal(new byte[] { 1, 2, 3, 4 }, code.SoftwareIdentifier);
			Assert.Equal(Valid, code.ToString());
		}

		[Theory]
		[InlineData("A010A0B0C0D0E010203041D2B")] // wrong checksum
		[InlineData("A010A0B0C0D0E01020304051D2A")] // eleven bytes; the odd last byte leaves the checksum as it is
		[InlineData("A020A0B0C0D0E010203041E2A")] // format byte 02, with its own checksum
		public void RefusesABadCode(string text)
		{
			Assert.Throws<SiteCodeException>(() => new SiteCode(text));
		}

		[Fact]
		public void ComparesCodes()
		{
			SiteCode code = new SiteCode(Valid);
			SiteCode same = new SiteCode(Valid);

			Assert.Equal(code, same);
			Assert.Equal(code.GetHashCode(), same.GetHashCode());
			Assert.Equal(code.HardwareIdentifier, same.HardwareIdentifier);
			Assert.NotEqual(code, new SiteCode("A010A0B0C0D0F010203041D2B")); // other hardware
			Assert.NotEqual(code.HardwareIdentifier, new SiteCode("A010A0B0C0D0F010203041D2B").HardwareIdentifier);
			Assert.NotEqual(code, new SiteCode("A010A0B0C0D0E010203051D2B")); // other software
			Assert.NotEqual(code, new SiteCode("B010A0B0C0D0E010203041D2A")); // other encryption
		}

		[Fact]
		public void ChecksumReadsBigEndianPairsAndKeepsSixteenBits()
		{
			// 01FF + 4 * FFFF = 401FB, cut to 01FB; little-endian pairs would give FEFD.
			const string wrapped = "A01FFFFFFFFFFFFFFFFFF01FB";

			Assert.Equal(wrapped, new SiteCode(wrapped).ToString());
			Assert.Throws<SiteCodeException>(() => new SiteCode("A01FFFFFFFFFFFFFFFFFFFEFD"));
		}
	}
}
