/*
 * Minimal IServiceProvider keyed by the static type argument of AddService; registering one type
 * twice throws, and an unknown type yields null.
 */
using System;
using System.Collections.Generic;

namespace VVVV.Lib.Graphics.Xna
{
    public class ServiceContainer : IServiceProvider
    {
        Dictionary<Type, object> services = new Dictionary<Type, object>();
        public void AddService<T>(T service)
        {
            services.Add(typeof(T), service);
        }
        public object GetService(Type serviceType)
        {
            object obj;
            services.TryGetValue(serviceType, out obj);
            return obj;
        }
    }
}
