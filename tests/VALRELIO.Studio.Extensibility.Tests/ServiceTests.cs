/*
 * Tests service lookup through the single DefaultServiceProvider.Instance and the static
 * StudioServiceManager, whose registrations persist from one test to the next. The classes mark
 * their interface with StudioServiceAttribute, and FreshService asks for a new instance on each
 * lookup. OtherGreetProvider is a hand-written provider that answers only IGreetService and
 * returns null for anything else. The manager test unregisters its providers in finally so that
 * later tests start clean.
 */
using System;
using VALRELIO.Studio.Extensibility.Service;
using Xunit;

// DefaultServiceProvider.Instance 与 StudioServiceManager 是进程内共享的，测试依次运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALRELIO.Studio.Extensibility.Tests
{
    public interface IGreetService { }
    public interface IFreshService { }
    public interface IUnknownService { }

    [StudioService(InterfaceType = typeof(IGreetService))]
    public class GreetService : IGreetService { }

    [StudioService(InterfaceType = typeof(IFreshService), SingleInstance = false)]
    public class FreshService : IFreshService { }

    public class OtherGreetProvider : IStudioServiceProvider
    {
        public readonly IGreetService Greet = new GreetService();

        public T[] GetService<T>()
        {
            // Returning null, not an empty array, for other types checks that the manager
            // tolerates null answers.
            return typeof(T) == typeof(IGreetService) ? new[] { (T)(object)Greet } : null;
        }
    }

    public class ServiceTests
    {
        /// <summary>
        /// This refers to the shared instance, so services added in one test are still visible in
        /// the others.
        /// </summary>
        private readonly DefaultServiceProvider _provider = DefaultServiceProvider.Instance;

        [Fact]
        public void RegistServices_GivesOneInstancePerClass_SharedOnlyWhenSingleInstance()
        {
            // Scanning the assembly registers each marked class. IUnknownService has no
            // implementation, so its lookup yields an empty array, not null.
            _provider.RegistServices(typeof(GreetService).Assembly);

            IGreetService[] greets = _provider.GetService<IGreetService>();
            Assert.IsType<GreetService>(Assert.Single(greets));
            // A single-instance service returns the same object on every lookup, while
            // FreshService yields a new object per call.
            Assert.Same(greets[0], _provider.GetService<IGreetService>()[0]);
            Assert.NotSame(_provider.GetService<IFreshService>()[0], _provider.GetService<IFreshService>()[0]);
            Assert.Empty(_provider.GetService<IUnknownService>());
        }

        [Fact]
        public void AddService_IgnoresRepeatsAndUnmarkedTypes_RemoveServiceUnregisters()
        {
            // The repeated FreshService and the unmarked ServiceTests add nothing, and null is
            // ignored, so exactly one registration remains even if another test already added
            // FreshService.
            _provider.AddService(typeof(FreshService), typeof(FreshService), typeof(ServiceTests));
            _provider.AddService(null);
            Assert.Single(_provider.GetService<IFreshService>());

            // Removal is by implementing class, and removing null is ignored.
            _provider.RemoveService(typeof(FreshService));
            _provider.RemoveService(null);
            Assert.Empty(_provider.GetService<IFreshService>());
        }

        [Fact]
        public void StudioServiceManager_GathersFromEveryProvider_GetServiceTakesTheFirst()
        {
            var other = new OtherGreetProvider();
            // This makes sure GreetService is registered no matter which test ran first.
            _provider.AddService(typeof(GreetService));
            StudioServiceManager.RegistServiceProvider(_provider);
            // Registering the same provider twice still yields only two services, so repeats are
            // ignored. The results follow registration order, with the default provider first.
            StudioServiceManager.RegistServiceProvider(other);
            StudioServiceManager.RegistServiceProvider(other);
            try
            {
                IGreetService[] greets = StudioServiceManager.GetServices<IGreetService>();
                Assert.Equal(2, greets.Length);
                Assert.Same(other.Greet, greets[1]);
                // GetService returns the first entry that GetServices would give.
                Assert.Same(greets[0], StudioServiceManager.GetService<IGreetService>());

                StudioServiceManager.UnRegistServiceProvider(_provider);
                Assert.Same(other.Greet, StudioServiceManager.GetService<IGreetService>());
                // When no provider offers a type, GetService gives null and GetServices gives an
                // empty array.
                Assert.Null(StudioServiceManager.GetService<IStudioServiceProvider>());
                Assert.Empty(StudioServiceManager.GetServices<IStudioServiceProvider>());
            }
            finally
            {
                // The default provider is unregistered a second time here, so a repeated
                // unregister must be harmless.
                StudioServiceManager.UnRegistServiceProvider(_provider);
                StudioServiceManager.UnRegistServiceProvider(other);
            }
        }
    }
}
