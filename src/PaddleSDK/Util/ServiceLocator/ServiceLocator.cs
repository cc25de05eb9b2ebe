/*
 * Holds one lazily created StructureMap container that maps each SDK interface to its
 * implementation. Callers reach it through the static Locator and resolve types with GetInstance.
 */
using PaddleSDK.Analytics;
using PaddleSDK.Analytics.Internal;
using PaddleSDK.Api;
using PaddleSDK.IO;
using PaddleSDK.Web;
using StructureMap;

namespace PaddleSDK.Util.ServiceLocator
{
    internal class ServiceLocator
    {
        public Container Container { get; set; }
        private static ServiceLocator locator;
        public static ServiceLocator Locator
        {
            get
            {
                // The first read of Locator builds the container, and later reads return that same
                // object.
                if (locator == null)
                {
                    locator = new ServiceLocator();
                }
                return locator;
            }
        }

        public ServiceLocator()
        {
            Container = new Container(a =>
            {
                // Types registered without Singleton, such as the web client and browser, get a
                // new instance per GetInstance call; Singleton ones are shared for the container's
                // lifetime.
                a.For<IWebClient>().Use<PaddleWebClient>();
                a.For<IWebBrowser>().Use<PaddleWebBrowser>();
                a.For<ITlsChecker>().Singleton().Use<Tls>();
                a.For<IPaypalHelper>().Singleton().Use<PaypalHelper>();
                a.For<IPaddleApi>().Singleton().Use<PaddleApi>();
                a.For<ITracker>().Singleton().Use<Tracker>();
                a.For<IRegistryHelper>().Singleton().Use<RegistryHelper>();
                a.For<IAnalyticsHelper>().Singleton().Use<AnalyticsHelper>();
                a.For<IInternalTracker>().Singleton().Use<InternalTracker>();
                a.For<IAnalyticsApi>().Singleton().Use<InternalAnalyticsApi>();
                a.For<IAnalyticsConfig>().Singleton().Use<AnalyticsConfig>();
                a.For<IDeviceInfo>().Singleton().Use<DeviceInfo>();
                a.For<ICredentialManager>().Singleton().Use<CredentialManager>();
                a.For<IFile>().Use<File>().Ctor<string>();
            });
        }

        public T GetInstance<T>()
        {
            return Container.GetInstance<T>();
        }
    }
}
