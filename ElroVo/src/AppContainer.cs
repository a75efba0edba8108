/*
 * Static wrapper over the FreshTinyIoC container that holds the app's registrations. Build must
 * run before any Resolve. It loads the environment from an embedded resource and registers it,
 * then auto-registers service classes from the app and shared assemblies and registers the
 * platform localization service. Next it lets the mapper add its own dependencies, and finally it
 * creates four backend API clients from the environment's base addresses. The Register and Resolve
 * helpers pass straight through to the container.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Linq;
using Newtonsoft.Json;
using FreshTinyIoC;
using Talteto.Backend.Context;
using ElroVo.Helpers;
using Talteto.Backend.Admin;
using Talteto.Backend.Weblog;
using Talteto.Shared;
using Talteto.Shared.Interfaces;
using Talteto.Shared.i18n;
using Talteto.Shared.Handlers;
using Xamarin.Forms;
using Constants = ElroVo.Helpers.Constants;

namespace ElroVo
{
    public static class AppContainer
    {
        private static DependencyMapper _dependencyMapper;
        /// <summary>
        /// FreshTinyIoCContainer.Current is captured when this type initializes, so every helper
        /// here acts on that one instance.
        /// </summary>
        private static FreshTinyIoCContainer _container = FreshTinyIoCContainer.Current;

        public static void Build(DependencyMapper mapper)
        {
            _dependencyMapper = mapper;

            var env = LoadTaltetoEnvironment();
            Register<ITaltetoEnvironment>(env);

            //Register all core services
            var services = typeof(App).Assembly;
            // Only types whose full name starts with "ElroVo" and whose name ends in "Service"
            // are registered; both checks are ordinal and case-sensitive.
            _container.AutoRegister(new[] { services },
                t => t.FullName.StartsWith("ElroVo", StringComparison.Ordinal) && 
                     t.Name.EndsWith("Service", StringComparison.Ordinal));

            //Register Shared services
            var sharedServices = typeof(TaltetoEnvironment).Assembly;
            _container.AutoRegister(new[] { sharedServices },
                t => t.FullName.StartsWith("Talteto.Shared", StringComparison.Ordinal) && 
                     t.Name.EndsWith("Service", StringComparison.Ordinal));

            #region Platform Services
            // Looks up the platform implementation registered with the Xamarin.Forms
            // DependencyService.
            Register(DependencyService.Get<ILocalizationService>());
            #endregion

            var environment = Resolve<ITaltetoEnvironment>();

            // Let client initialize child dependencies from here
            _dependencyMapper.LoadChildDependencies();

            // new Uri throws when an environment address is null or relative, so each base address
            // must be absolute.
            Register(new ContextClient(new Uri(environment.ContextApiBaseAddress), Constants.ConnectionTimeOut, Resolve<TaltetoContextAuthHandler>()));
            Register(new WeblogClient(new Uri(environment.TaltetoApiBaseAddress), Constants.ConnectionTimeOut, Resolve<TaltetoWeblogAuthHandler>()));
            Register(new AdminClient(new Uri(environment.AdminApiBaseAddress), Constants.ConnectionTimeOut, Resolve<TaltetoWeblogAuthHandler>()));
            Register(new Talteto.Backend.Driver.TransportClient(new Uri(environment.TransportApiBaseAddress), Constants.ConnectionTimeOut, Resolve<TaltetoTransportAuthHandler>()));
        }

        public static void Register<T>()
            where T : class
        {
            _container.Register<T>();
        }

        public static void Register<T>(T instance)
           where T : class
        {
            _container.Register<T>(instance);
        }

        public static void Register<T, I>()
            where T : class where I : class, T
        {
            _container.Register<T, I>();
        }

        /// <summary>
        /// The default empty name resolves the unnamed registration.
        /// </summary>
        public static T Resolve<T>(string name = "")
            where T : class
        {
            return _container.Resolve<T>(name);
        }

        private static TaltetoEnvironment LoadTaltetoEnvironment()
        {
            var assembly = typeof(App).Assembly;

            // Single throws unless exactly one manifest resource name ends with
            // "environment.json", compared without regard to case.
            var resourceName = assembly.GetManifestResourceNames()
                                       .Single(r => r.EndsWith("environment.json", StringComparison.OrdinalIgnoreCase));

            using (var reader = new StreamReader(assembly.GetManifestResourceStream(resourceName)))
            {
                return (TaltetoEnvironment)JsonConvert.DeserializeObject(reader.ReadToEnd(), typeof(TaltetoEnvironment));
            }
        }
    }

    /// <summary>
    /// Passed into App's constructor and on to Build, which calls LoadChildDependencies after the
    /// shared registrations and before the API clients are created.
    /// </summary>
    public abstract class DependencyMapper
    {
        /// <summary>
        /// Register Depedency Mapping for Child Platforms
        /// </summary>
        public abstract void LoadChildDependencies();
    }
}
