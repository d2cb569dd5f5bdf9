using System;
using Common.Tools;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
    /// <summary>
    /// The contextual-commerce store of the environment: the test store in the test environment,
    /// else the live one.
    /// </summary>
    public class DirectContextualCommerceUriProvider : IUriProvider
    {
        public const string LiveStoreAddress = "https://dravoto.onfastspring.com/popup-dravoto";
        public const string TestStoreAddress = "https://dravoto.test.onfastspring.com/popup-dravoto";

        private readonly IEnvironmentProvider _environmentProvider;

        public DirectContextualCommerceUriProvider(IEnvironmentProvider environmentProvider)
        {
            _environmentProvider = environmentProvider;
        }

        public Uri GetUri()
        {
            return new Uri(_environmentProvider.IsTestEnvironment ? TestStoreAddress : LiveStoreAddress);
        }
    }
}
