using System;

namespace Common.Tools
{
    /// <summary>
    /// The environment the program runs in. Handed in by the program.
    /// </summary>
    public interface IEnvironmentProvider
    {
        /// <summary>
        /// True when the program works against the vendor's test services.
        /// </summary>
        bool IsTestEnvironment { get; }

        /// <summary>
        /// The address of the vendor's payment server.
        /// </summary>
        Uri PaymentServerUri { get; }
    }
}
