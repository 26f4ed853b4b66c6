namespace Obtanix.LicenseAuthorization
{
	/// <summary>
	/// Separator class.
	/// </summary>
	internal sealed class Separator
	{
		/// <summary>
		/// Directions of a separator.
		/// </summary>
		internal enum Directions
		{
		}
	}
}
