using VALRELIO.Runtime.Metadata.ModelTree;

namespace VALRELIO.Studio.Extensibility.Service.Interfaces
{
    /// <summary>
    /// 定义 IDE 模块树服务
    /// </summary>
    public interface IStudioModuleTreeService
    {
        /// <summary>
        /// 获取模块树
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        IModelTree GetModuleTree(RemoteAddress address);

        /// <summary>
        /// 获取指定模块下的树节点
        /// </summary>
        /// <param name="address"></param>
        /// <param name="parentFullName">The parent full name.</param>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        /// <returns></returns>
        IModelTreeNode[] GetModuleTreeNodes(RemoteAddress address, string parentFullName,bool recursive=false);
    }
}
