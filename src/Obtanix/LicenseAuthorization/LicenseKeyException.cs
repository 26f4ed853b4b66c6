namespace Obtanix.LicenseAuthorization
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Contains the exception streamming for license key.
    /// </summary>
    public class LicenseKeyException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseKeyException"/> class.
        /// </summary>
        /// <param name="message">Contains the message information for license key.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LicenseKeyException(string message)
            : base(message)
        {
        }
    }
}
