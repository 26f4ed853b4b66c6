using System;
using System.Collections.Generic;

namespace Obtanix.Encryption
{
	/// <summary>
	/// Text form of a Site Code: each byte as two upper-case hexadecimal digits.
	/// </summary>
	internal static class Encoding
	{
		/// <summary>
		/// Writes bytes as text.
		/// </summary>
		/// <param name="value">Bytes to write.</param>
		/// <returns>Two upper-case hexadecimal digits for each byte.</returns>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static string Encode(byte[] value)
		{
			return BitConverter.ToString(value).Replace("-", string.Empty);
		}

		/// <summary>
		/// Reads bytes back from the text that Encode writes.
		/// </summary>
		/// <param name="text">Two hexadecimal digits for each byte.</param>
		/// <returns>The bytes the text stands for.</returns>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static byte[] Decode(string text)
		{
			List<byte> returnValue = new List<byte>();
			for (int i = 0; i < text.Length; i += 2)
			{
				returnValue.Add(Convert.ToByte(text.Substring(i, 2), 16));
			}
			return returnValue.ToArray();
		}
	}
}
