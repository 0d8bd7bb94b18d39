// Stands in for MvvmCross's IoC container contract.
using System;

namespace MvvmCross.IoC
{
    /// <summary>
    /// Declares only part of MvvmCross's contract, without TryResolve or child containers.
    /// </summary>
    public interface IMvxIoCProvider
    {
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;

        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;

        void RegisterSingleton(Type tInterface, object theObject);

        void RegisterSingleton(Type tInterface, Func<object> theConstructor);

        void RegisterType<TInterface, TType>() where TInterface : class where TType : class, TInterface;

        void RegisterType(Type tInterface, Type tType);

        T Resolve<T>() where T : class;

        object Resolve(Type type);

        bool CanResolve<T>() where T : class;

        bool CanResolve(Type type);

        T IoCConstruct<T>() where T : class;

        object IoCConstruct(Type type);
    }
}
