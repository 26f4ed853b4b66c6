using System;
using System.Runtime.CompilerServices;

namespace Obtanix.LicenseAuthorization
{
    /// <summary>
    /// Represents a hardware IdentifyException.
    /// </summary>
    public class HardwareIdentifierException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareIdentifierException"/> class.
        /// </summary>
        /// <param name="message">The message for this exception.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HardwareIdentifierException(string message) : base(message)
        {
        }
    }
}
