// Stands in for MvvmCross's IoC container: singletons by instance or lazy factory, types built per
// resolve, and construction through the public constructor whose parameters the container can fill.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace MvvmCross.IoC
{
    public class MvxIoCProvider : IMvxIoCProvider
    {
        private static IMvxIoCProvider _instance;

        private readonly ConcurrentDictionary<Type, Func<object>> _resolvers = new ConcurrentDictionary<Type, Func<object>>();

        public static IMvxIoCProvider Instance => _instance ?? Initialize();

        /// <summary>
        /// Starts over with an empty container, as a fresh process would.
        /// </summary>
        public static IMvxIoCProvider Initialize()
        {
            // Each call here builds a new container, while MvvmCross's Initialize returns the
            // existing one once a container has been made.
            _instance = new MvxIoCProvider();
            return _instance;
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
            => RegisterSingleton(typeof(TInterface), theObject);

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
            => RegisterSingleton(typeof(TInterface), () => theConstructor());

        public void RegisterSingleton(Type tInterface, object theObject)
            => _resolvers[tInterface] = () => theObject;

        public void RegisterSingleton(Type tInterface, Func<object> theConstructor)
        {
            var lazy = new Lazy<object>(theConstructor, true);
            _resolvers[tInterface] = () => lazy.Value;
        }

        public void RegisterType<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => RegisterType(typeof(TInterface), typeof(TType));

        public void RegisterType(Type tInterface, Type tType)
            => _resolvers[tInterface] = () => IoCConstruct(tType);

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (_resolvers.TryGetValue(type, out var resolver))
            {
                return resolver();
            }
            // Here and in IoCConstruct this stub throws InvalidOperationException, where MvvmCross
            // throws MvxIoCResolveException.
            throw new InvalidOperationException($"Failed to resolve type {type.FullName}");
        }

        public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

        public bool CanResolve(Type type) => _resolvers.ContainsKey(type);

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        public object IoCConstruct(Type type)
        {
            // The constructor with the most parameters that can all be filled wins; a parameter
            // the container does not know may still take its default value.
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length)
                .ToList();
            var constructor = constructors.FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p.ParameterType) || p.HasDefaultValue));

            if (constructor == null)
            {
                var missing = constructors.SelectMany(c => c.GetParameters()).Select(p => p.ParameterType).Where(t => !CanResolve(t)).Distinct();
                throw new InvalidOperationException($"Failed to construct {type.FullName}: cannot resolve {string.Join(", ", missing.Select(t => t.Name))}");
            }

            var arguments = constructor.GetParameters()
                .Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue)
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
