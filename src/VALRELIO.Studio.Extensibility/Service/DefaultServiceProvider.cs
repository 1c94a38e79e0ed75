/*
 * Keeps a registry that maps an interface type, taken from StudioServiceAttribute on a class, to
 * the classes implementing it, and creates instances of them on request. AddService and
 * RegistServices feed types through DoAddService, RemoveService takes them out again, and
 * GetService turns each registered entry into an object through CreateTypeInstance.
 * Single-instance entries share one object per implementation class, cached in a second dictionary
 * under a shared lock; other entries get a new object on every call. Only the static Instance
 * exists, since the constructor is private.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VALRELIO.Studio.Extensibility.Service
{
    /// <summary>
    /// 默认的服务提供程序类。
    /// </summary>
    public class DefaultServiceProvider : IStudioServiceProvider
    {
        /// <summary>
        /// 默认实例
        /// </summary>
        public static readonly DefaultServiceProvider Instance = new DefaultServiceProvider();

        /// <summary>
        /// Guards creation of cached single instances; it is static, so every provider shares it,
        /// though only Instance can exist.
        /// </summary>
        private static object LOCK = new object();

        /// <summary>
        /// One registration entry; equality and hash use only the implementation type, so two
        /// entries for the same class match whatever their SingleInstance flag.
        /// </summary>
        private class ServiceType
        {
            private Type _serviceType;
            private bool _isSingleInstance;
            public ServiceType(Type serviceType, bool isSingleInstance)
            {
                _serviceType = serviceType;
                _isSingleInstance = isSingleInstance;
            }

            public Type SType { get { return _serviceType; } }
            public bool IsSingleInstance { get { return _isSingleInstance; } }

            public override bool Equals(object obj)
            {
                if (obj.GetType() != this.GetType())
                {
                    return false;
                }
                return (obj as ServiceType)._serviceType == _serviceType;
            }

            public override int GetHashCode()
            {
                return _serviceType.GetHashCode();
            }
        }

        /// <summary>
        /// Maps an interface type to its implementations in registration order, and GetService
        /// returns them in that order.
        /// </summary>
        private IDictionary<Type, IList<ServiceType>> _services = new Dictionary<Type, IList<ServiceType>>();
        /// <summary>
        /// Cached single instances keyed by implementation class, so a class registered as single
        /// instance under two interfaces yields the same object for both.
        /// </summary>
        private IDictionary<Type, object> _singleInstanceService = new Dictionary<Type, object>();
              
        /// <summary>
        /// 禁止从类的外部创建实例，
        /// 只允许从Instance属性来获取默认实例
        /// </summary>
        private DefaultServiceProvider() { }

        
        /// <summary>
        /// Returns one object per class registered for T, or an empty array when T was never
        /// registered; the cast needs every registered class to be assignable to T.
        /// </summary>
        public T[] GetService<T>()
        {
            Type t = typeof(T);
            if (!_services.ContainsKey(t))
            {
                return new T[] { };
            }
            IList<ServiceType> listSrvTypes = _services[t];
            IList<T> services = new List<T>(listSrvTypes.Count);
            foreach (var serviceType in listSrvTypes)
            {
                object serviceInstance = CreateTypeInstance(serviceType);
                services.Add((T)serviceInstance);
            }

            return services.ToArray();
        }
       
        
        private object CreateTypeInstance(ServiceType serviceType)
        {
            Type type = serviceType.SType;

            // Double check: the outer test skips the lock once the object exists, and the inner
            // one stops a thread that waited on the lock from creating a second object.
            if (serviceType.IsSingleInstance)
            {
                if (!_singleInstanceService.ContainsKey(type))
                {
                    lock (LOCK)
                    {
                        if (!_singleInstanceService.ContainsKey(type))
                        {
                            // Activator.CreateInstance needs a public parameterless constructor on
                            // the class.
                            _singleInstanceService[type] = Activator.CreateInstance(type);
                        }
                    }
                }
                return _singleInstanceService[type];
            }
            else
            {
                return Activator.CreateInstance(type);
            }
        }
        
        /// <summary>
        /// 注册服务
        /// </summary>
        public void AddService(params Type[] type)
        {
            DoAddService(type);
        }

        /// <summary>
        /// 注册服务
        /// </summary>
        public void RegistServices(Assembly assembly)
        {
            // Only public types are scanned; types without StudioServiceAttribute contribute
            // nothing.
            DoAddService( assembly.GetExportedTypes() );
        }

        /// <summary>
        /// 移除服务
        /// </summary>
        public void RemoveService(params Type[] type)
        {
            if (type == null)
            {
                return;
            }
            foreach (Type t in type)
            {
                object[] attrs = t.GetCustomAttributes(typeof(StudioServiceAttribute), false);
                foreach (StudioServiceAttribute serviceAttr in attrs)
                {
                    Type interfaceType = serviceAttr.InterfaceType;
                    bool isSingleInstance = serviceAttr.SingleInstance;

                    if (_services.ContainsKey(interfaceType))
                    {
                        IList<ServiceType> serviceList = _services[interfaceType];
                        var toRemoveServiceType = new ServiceType(t, isSingleInstance);
                        // Matching ignores the flag passed here, since ServiceType equality
                        // compares the class alone; a cached single instance, if any, stays in its
                        // dictionary.
                        if (serviceList.Contains(toRemoveServiceType))
                        {
                            serviceList.Remove(toRemoveServiceType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 注册服务
        /// </summary>
        private void DoAddService(Type[] types)
        {
            if (types == null)
            {
                return;
            }
            foreach (Type t in types)
            {
                object[] attrs = t.GetCustomAttributes(typeof(StudioServiceAttribute), false);
                foreach (StudioServiceAttribute serviceAttr in attrs)
                {
                    Type interfaceType = serviceAttr.InterfaceType;
                    bool isSingleInstance = serviceAttr.SingleInstance;
                     
                    IList<ServiceType> serviceList = null;

                    if (!_services.ContainsKey(interfaceType))
                    {
                        _services[interfaceType] = serviceList = new List<ServiceType>();
                    }
                    else
                    {
                        serviceList = _services[interfaceType];
                    }

                    var toAddServiceType = new ServiceType(t, isSingleInstance);
                    // A class already listed under this interface is not added again, so the
                    // SingleInstance flag of the first registration is kept.
                    if (!serviceList.Contains(toAddServiceType))
                    {
                        serviceList.Add(toAddServiceType);
                    }
                }
            }
        }
        
    }
}
