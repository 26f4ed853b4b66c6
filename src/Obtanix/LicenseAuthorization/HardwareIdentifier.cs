using System.Collections.Generic;

namespace Obtanix.LicenseAuthorization
{
	/// <summary>
	/// Hardware identifier of a Site Code.
	/// </summary>
	public sealed class HardwareIdentifier
	{
		readonly byte[] hash;

		/// <summary>
		/// Holds the hardware identifier bytes of a Site Code.
		/// </summary>
		/// <param name="hash">The hardware identifier bytes.</param>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal HardwareIdentifier(byte[] hash)
		{
			this.hash = hash;
		}

		/// <summary>
		/// Appends the hardware identifier bytes in order.
		/// </summary>
		/// <param name="destination">List the bytes are added to.</param>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void AddTo(List<byte> destination)
		{
			destination.AddRange(hash);
		}

		/// <summary>
		/// Determines whether two hardware identifiers hold the same bytes.
		/// </summary>
		/// <param name="other">Second Hardware Identifier object to compare.</param>
		/// <returns>
		/// true if the current Hardware Identifier is equal to the other parameter; otherwise, false.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Equals(object other)
		{
			if (!(other is HardwareIdentifier))
			{
				return false;
			}
			return SiteCode.CompareBytes(((HardwareIdentifier)other).hash, hash);
		}

		/// <summary>
		/// Returns the hash code for this Hardware Identifier.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer hash code.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetHashCode()
		{
			int returnValue = 0;
			foreach (byte value in hash)
			{
				returnValue = returnValue * 31 + value;
			}
			return returnValue;
		}
	}
}
