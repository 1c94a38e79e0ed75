/*
 * Looks services up across every registered IStudioServiceProvider, held in one static list shared
 * by the whole process; the list starts empty, so lookups find nothing until RegistServiceProvider
 * has been called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VALRELIO.Studio.Extensibility.Service
{
    ///不直接反射实现类，寻找服务
    ///给外部提供寻找服务的方法
    public class StudioServiceManager
    {
        private static readonly IList<IStudioServiceProvider> _serviceProviders = new List<IStudioServiceProvider>();

        /// <summary>
        /// Concatenates results in provider registration order, skipping a provider that returns
        /// null.
        /// </summary>
        public static T[] GetServices<T>()
        {
            List<T> ts = new List<T>();
            foreach (var item in _serviceProviders)
            {
                var tempResult = item.GetService<T>();
                if (tempResult != null)
                {
                    ts.AddRange(tempResult);
                }
            }
            return ts.ToArray();
        }

        /// <summary>
        /// 得到指定接口的服务，如果存在多个默认使用第一个
        /// </summary>
        public static T GetService<T>()
        {
            // Returns the first element from the first provider with a non-empty result, and
            // default(T), null for a reference type, when no provider has one.
            foreach (var item in _serviceProviders)
            {
                var ts = item.GetService<T>();
                if (ts != null && ts.Length > 0)
                {
                    return ts[0];
                }
            }
            return default(T);
        }

        /// <summary>
        /// 注册服务的提供方
        /// </summary>
        public static void RegistServiceProvider(IStudioServiceProvider serviceProvider)
        {
            // Contains uses the provider's Equals, so registering the same provider again is
            // ignored.
            if (!_serviceProviders.Contains(serviceProvider))
            {
                _serviceProviders.Add(serviceProvider);
            }
        }

        /// <summary>
        /// 注销服务的提供方
        /// </summary>
        public static void UnRegistServiceProvider(IStudioServiceProvider serviceProvider)
        {
            _serviceProviders.Remove(serviceProvider);
        }
    }
}
