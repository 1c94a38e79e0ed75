/*
 * Marks a class for registration by DefaultServiceProvider under InterfaceType, at most once per
 * class.
 */
using System;
using System.ComponentModel;

namespace VALRELIO.Studio.Extensibility.Service
{
    /// <summary>
    /// Studio服务描述特性类。
    /// </summary>
  
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class StudioServiceAttribute : Attribute 
    {
        /// <summary>
        /// 服务接口
        /// </summary>
        public Type InterfaceType { get; set; }

        /// <summary>
        /// Starts true through this initializer; the DefaultValue attribute below only describes
        /// the default and does not set it.
        /// </summary>
        private bool _singleInstance = true;
        /// <summary>
        /// 是否单例实例
        /// </summary>
        [DefaultValue(true)]
        public bool SingleInstance
        {
            set
            {
                _singleInstance = value;
            }
            get
            {
                return _singleInstance;
            }
        }
    }
}
