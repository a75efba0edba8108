// Stand-in for FreshMvvm's FreshTinyIoC container (package FreshMvvm, not served here).
// Lifetimes: an instance registered is handed out as it is; a type registration
// (Register<T>(), Register<TRegister,TImpl>(), AutoRegister) gives one shared instance per
// implementation type, made on first use, whichever of its registered types asks for it (the
// app's services hold state and are expected to be shared). A concrete class that is not
// registered (page models, pages, handlers) is built anew on each Resolve. Constructors are
// injected: the public constructor with the most parameters that can all be resolved wins.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace FreshTinyIoC
{
    public class FreshTinyIoCResolutionException : Exception
    {
        public FreshTinyIoCResolutionException(Type type, string reason)
            : base($"Unable to resolve type: {type.FullName} ({reason})") { }
    }

    public sealed class FreshTinyIoCContainer
    {
        public static FreshTinyIoCContainer Current { get; } = new FreshTinyIoCContainer();

        readonly object _lock = new object();
        readonly Dictionary<(Type, string), Func<object>> _registrations = new Dictionary<(Type, string), Func<object>>();
        readonly Dictionary<Type, Lazy<object>> _shared = new Dictionary<Type, Lazy<object>>();

        public void Register<RegisterType>(RegisterType instance) where RegisterType : class
            => Register(typeof(RegisterType), instance);

        public void Register<RegisterType>(RegisterType instance, string name) where RegisterType : class
            => Set(typeof(RegisterType), name, () => instance);

        public void Register(Type registerType, object instance) => Set(registerType, null, () => instance);

        public void Register<RegisterType>() where RegisterType : class
            => Register(typeof(RegisterType), typeof(RegisterType));

        public void Register<RegisterType, RegisterImplementation>()
            where RegisterType : class where RegisterImplementation : class, RegisterType
            => Register(typeof(RegisterType), typeof(RegisterImplementation));

        public void Register(Type registerType, Type implementationType)
            => Set(registerType, null, () => Shared(implementationType));

        public bool Unregister<RegisterType>(string name = null)
        {
            lock (_lock) return _registrations.Remove((typeof(RegisterType), name ?? string.Empty));
        }

        /// <summary>
        /// Registers each concrete class of the assemblies that passes the filter as itself and as
        /// each interface it implements, all sharing one instance. A later registration of the
        /// same type replaces an earlier one.
        /// </summary>
        public void AutoRegister(IEnumerable<Assembly> assemblies, Func<Type, bool> registrationPredicate)
        {
            foreach (var assembly in assemblies)
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }

                foreach (var type in types)
                {
                    if (!type.IsClass || type.IsAbstract || type.IsGenericTypeDefinition || type.Name.Contains("<")
                        || !registrationPredicate(type))
                        continue;
                    Register(type, type);
                    foreach (var contract in type.GetInterfaces())
                        Register(contract, type);
                }
            }
        }

        public ResolveType Resolve<ResolveType>() where ResolveType : class => (ResolveType)Resolve(typeof(ResolveType));

        public ResolveType Resolve<ResolveType>(string name) where ResolveType : class
            => (ResolveType)Resolve(typeof(ResolveType), name);

        public object Resolve(Type resolveType) => Resolve(resolveType, null);

        public object Resolve(Type resolveType, string name)
        {
            var factory = Find(resolveType, name);
            if (factory != null)
                return factory();
            if (!string.IsNullOrEmpty(name) && !IsConstructible(resolveType))
                throw new FreshTinyIoCResolutionException(resolveType, $"nothing registered under the name '{name}'");
            return Construct(resolveType);
        }

        void Set(Type type, string name, Func<object> factory)
        {
            lock (_lock) _registrations[(type, name ?? string.Empty)] = factory;
        }

        Func<object> Find(Type type, string name)
        {
            lock (_lock)
            {
                if (_registrations.TryGetValue((type, name ?? string.Empty), out var factory))
                    return factory;
                // A name that is not registered falls back to the unnamed registration.
                return _registrations.TryGetValue((type, string.Empty), out factory) ? factory : null;
            }
        }

        object Shared(Type implementationType)
        {
            Lazy<object> lazy;
            lock (_lock)
            {
                if (!_shared.TryGetValue(implementationType, out lazy))
                    _shared[implementationType] = lazy = new Lazy<object>(() => Construct(implementationType));
            }
            return lazy.Value;
        }

        static bool IsConstructible(Type type)
            => type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition && type != typeof(string)
               && !typeof(Delegate).IsAssignableFrom(type);

        bool CanConstruct(Type type, HashSet<Type> visiting)
        {
            if (!IsConstructible(type) || !visiting.Add(type))
                return false;
            try
            {
                return type.GetConstructors().Any(c => c.GetParameters().All(p => ParameterResolvable(p, visiting)));
            }
            finally
            {
                visiting.Remove(type);
            }
        }

        bool ParameterResolvable(ParameterInfo parameter, HashSet<Type> visiting)
            => parameter.IsOptional || Find(parameter.ParameterType, null) != null || CanConstruct(parameter.ParameterType, visiting);

        object Construct(Type type)
        {
            if (!IsConstructible(type))
                throw new FreshTinyIoCResolutionException(type, "not registered and not a concrete class");

            var constructor = type.GetConstructors()
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => ParameterResolvable(p, new HashSet<Type> { type })));
            if (constructor == null)
                throw new FreshTinyIoCResolutionException(type, "no public constructor whose parameters can all be resolved");

            var arguments = constructor.GetParameters()
                .Select(p => p.IsOptional && Find(p.ParameterType, null) == null && !CanConstruct(p.ParameterType, new HashSet<Type>())
                    ? p.DefaultValue
                    : Resolve(p.ParameterType))
                .ToArray();
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
