/*
 * Gives add-ins defaults: no commands, and the shared DefaultServiceProvider instance as their
 * service provider; subclasses override either one.
 */
using VALRELIO.Studio.Extensibility.Service;

namespace VALRELIO.Studio.Extensibility
{
    /// <summary>
    /// Studio插件抽象类
    /// </summary>
    public abstract class StudioAddinBase : IStudioAddin
    {
        /// <summary>
        /// One shared empty array, returned instead of allocating one per call.
        /// </summary>
        protected static readonly IStudioNodeCommand[] EmptyCommands = new IStudioNodeCommand[0];

        /// <summary>
        /// 查询命令 这个方法将在节点可见的情况下，被系统调用
        /// </summary>
        public virtual IStudioNodeCommand[] QueryCommands()
        {
            return EmptyCommands;
        }

        public virtual IStudioServiceProvider GetServiceProvider()
        {
            return DefaultServiceProvider.Instance;
        }
    }
}
