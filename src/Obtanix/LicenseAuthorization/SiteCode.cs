using System;
using System.Collections.Generic;
using Obtanix.Encryption;

namespace Obtanix.LicenseAuthorization
{
	/// <summary>
	/// Site Code class.
	/// </summary>
	public sealed class SiteCode
	{
		#region Site Code members

		/// <summary>
		/// Site code layout:
		/// 1 byte: format identifier
		/// 5 bytes: hardware identifier
		/// 4 bytes: software identifier
		/// </summary>
		internal const int SiteCodeLength = 10;

		private const byte OutputFormat = 1;

		private const int FormatOffset = 0;
		private const int DestinationOffset = 0;
		private const int HardwareIdentifierOffset = 1;
		private const int FormatLength = 1;
		private const int HardwareIdentifierLength = 5;
		private const int SoftwareIdentifierOffset = 6;
		private const int SoftwareIdentifierLength = 4;
		private const int DataLength = 10;
		private const int ChecksumLength = 2;

		HardwareIdentifier hardwareIdentifier;
		readonly byte[] softwareIdentifier;
		readonly char encryptionIdentifier;

		/// <summary>
		/// Reads a Site Code from its text form.
		/// </summary>
		/// <param name="siteCode">
		/// The encryption identifier followed by the encoded identifier and its checksum.</param>
		/// <exception cref="SiteCodeException"/>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SiteCode(string siteCode)
		{
			softwareIdentifier = new byte[SoftwareIdentifierLength];
			encryptionIdentifier = siteCode[0];
			byte[] ssCode = Encoding.Decode(siteCode.Substring(1));
			if (!VerifySiteCode(ssCode))
			{
				throw new SiteCodeException(LicenseGuard.DecodeBase64Text("SQBuAGMAbwByAHIAZQBjAHQAIABzAGkAdABlACAAYwBvAGQAZQAgAGMAaABlAGMAawBzAHUAbQA="));
			}
			byte[] data = new byte[ssCode.Length - ChecksumLength];
			CopyArray(ssCode, data, data.Length);
			constructFromByteArray(data);
		}

		/// <summary>
		/// Reads the hardware and software identifiers from a site code.
		/// </summary>
		/// <param name="ssCode">Site Code as a byte array.</param>
		/// <exception cref="SiteCodeException"/>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void constructFromByteArray(byte[] ssCode)
		{
			// The length must be exactly 10 bytes, with no checksum attached.
			if (ssCode.Length != SiteCodeLength)
			{
				throw new SiteCodeException(LicenseGuard.DecodeBase64Text("SQBuAGMAbwByAHIAZQBjAHQAIABzAGkAdABlACAAYwBvAGQAZQAgAGwAZQBuAGcAdABoAA=="));
			}
			// Only format identifier 1 is accepted, which is the same byte that BuildIdentifier
			// writes.
			if (ssCode[FormatOffset] != OutputFormat)
			{
				throw new SiteCodeException(LicenseGuard.DecodeBase64Text("VQBuAHMAdQBwAHAAbwByAHQAZQBkACAAZgBvAHIAbQBhAHQAIABpAGQAZQBuAHQAaQBmAGkAZQByAC4A"));
			}
			byte[] hash = new byte[HardwareIdentifierLength];
			// Bytes 1 to 5 hold the hardware identifier, and bytes 6 to 9 hold the software
			// identifier.
			CopyBytes(ssCode, HardwareIdentifierOffset, hash, DestinationOffset, HardwareIdentifierLength);
			hardwareIdentifier = new HardwareIdentifier(hash);
			CopyBytes(ssCode, SoftwareIdentifierOffset, softwareIdentifier, DestinationOffset, SoftwareIdentifierLength);
		}

		/// <summary>
		/// Checks the checksum held in the last two bytes of a site code.
		/// </summary>
		/// <param name="ssCode">Site Code with trailing checksum.</param>
		/// <returns>true if the checksum matches; otherwise, false.</returns>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool VerifySiteCode(byte[] ssCode)
		{
			byte[] checksum = new byte[ChecksumLength];
			// The last two bytes hold the stored checksum, so the input must be at least two bytes
			// long or the copy throws.
			CopyBytes(ssCode, ssCode.Length - ChecksumLength, checksum, DestinationOffset, ChecksumLength);
			byte[] data = new byte[ssCode.Length - ChecksumLength];
			CopyArray(ssCode, data, data.Length);
			// The checksum is recomputed over every byte before the stored checksum, with the same
			// routine that ToString uses.
			byte[] computed = GetChecksumBytes(data);
			return CompareBytes(checksum, computed);
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool arraysEqual(byte[] first, byte[] second)
		{
			// Arrays of different lengths are never equal, and two empty arrays are equal.
			if (first.Length != second.Length)
			{
				return false;
			}
			for (int i = 0; i < first.Length; i++)
			{
				if (first[i] != second[i])
				{
					return false;
				}
			}
			return true;
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		internal byte[] BuildIdentifier()
		{
			List<byte> returnValue = new List<byte>();
			// The format byte leads, followed by the hardware identifier and then the software
			// identifier, in the same order that constructFromByteArray reads them.
			returnValue.Add(OutputFormat);
			hardwareIdentifier.AddTo(returnValue);
			returnValue.AddRange(softwareIdentifier);
			return ListToArray(returnValue);
		}

		#region Properties

		/// <summary>
		/// The software identifier of the Site Code.
		/// </summary>
		public byte[] SoftwareIdentifier
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return softwareIdentifier;
			}
		}

		/// <summary>
		/// The hardware identifier of the Site Code.
		/// </summary>
		public HardwareIdentifier HardwareIdentifier
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return hardwareIdentifier;
			}
		}

		/// <summary>
		/// The encryption identifier of the Site Code.
		/// </summary>
		public char EncryptionIdentifier
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return encryptionIdentifier;
			}
		}

		#endregion

		/// <summary>
		/// Computes a 16-bit checksum as the sum of the big-endian byte pairs.
		/// </summary>
		/// <param name="ssCode">Site Code as a byte array.</param>
		/// <returns>16-bit checksum in big-endian byte order.</returns>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static byte[] ComputeChecksum(byte[] ssCode)
		{
			// The sum is kept in 32 bits and cut to its low 16 bits below, so overflow wraps. For
			// example, bytes 01 02 03 04 give 0x0102 + 0x0304 = 0x0406, returned as 04 06.
			UInt32 sum = 0;
			// Bytes are read in pairs, so with an odd length the last byte is never added to the
			// sum.
			for (int i = 0; i < ssCode.Length - 1; i += 2)
			{
				// The first byte of each pair is the high byte, so the pairs are read as
				// big-endian values.
				UInt16 pair = ssCode[i];
				pair <<= 8;
				pair |= ssCode[i + 1];
				sum += pair;
			}
			byte[] checksum = UInt16ToBytes((UInt16)sum);
			// BitConverter follows the machine's byte order, so on little-endian machines the
			// bytes are swapped to put the high byte first.
			if (BitConverter.IsLittleEndian)
			{
				ReverseBytes(checksum);
			}
			return checksum;
		}

		/// <summary>
		/// Determines whether two site codes are equal.
		/// </summary>
		/// <param name="other">Second Site Code object to compare.</param>
		/// <returns>
		/// true if the current Site Code is equal to the other parameter; otherwise, false.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Equals(object other)
		{
			// Any object that is not a SiteCode, including null, compares unequal.
			if (!(other is SiteCode))
			{
				return false;
			}
			SiteCode otherSiteCode = other as SiteCode;
			if (!otherSiteCode.encryptionIdentifier.Equals(encryptionIdentifier))
			{
				return false;
			}
			// Hardware identifiers are compared with their own Equals, and software identifiers
			// are compared byte by byte.
			if (!otherSiteCode.hardwareIdentifier.Equals(hardwareIdentifier))
			{
				return false;
			}
			return CompareBytes(otherSiteCode.softwareIdentifier, softwareIdentifier);
		}

		/// <summary>
		/// Returns the hash code for this Site Code.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer hash code.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetHashCode()
		{
			// Only the encryption identifier feeds the hash, so codes that are equal under Equals
			// always share a hash code.
			return ComputeHash(encryptionIdentifier);
		}

		/// <summary>
		/// Site Code object as a string.
		/// </summary>
		/// <returns>
		/// The encryption identifier followed by the encoded identifier and its checksum.</returns>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			List<byte> siteCodeBytes = new List<byte>(BuildIdentifier());
			// The checksum is computed over the format byte and both identifiers, then appended to
			// them, which is the layout VerifySiteCode expects.
			siteCodeBytes.AddRange(GetChecksumBytes(ListToArray(siteCodeBytes)));
			string encoded = EncodeText(ListToArray(siteCodeBytes));
			// The encryption identifier character comes first, ahead of the encoded bytes.
			return ConcatStrings(encryptionIdentifier, encoded);
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CopyBytes(Array source, int sourceIndex, Array destination, int destinationIndex, int length)
		{
			Array.Copy(source, sourceIndex, destination, destinationIndex, length);
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void CopyArray(Array source, Array destination, int length)
		{
			Array.Copy(source, destination, length);
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static byte[] GetChecksumBytes(byte[] ssCode)
		{
			return ComputeChecksum(ssCode);
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool CompareBytes(byte[] first, byte[] second)
		{
			return arraysEqual(first, second);
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static byte[] ListToArray(List<byte> list)
		{
			return list.ToArray();
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static byte[] UInt16ToBytes(UInt16 value)
		{
			return BitConverter.GetBytes(value);
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ReverseBytes(Array value)
		{
			Array.Reverse(value);
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int ComputeHash(object value)
		{
			return value.GetHashCode();
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static string EncodeText(byte[] bytes)
		{
			return Encoding.Encode(bytes);
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static string ConcatStrings(object first, object second)
		{
			return string.Concat(first, second);
		}
		#endregion // Site Code members
	}
}
