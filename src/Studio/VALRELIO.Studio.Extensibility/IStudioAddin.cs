using VALRELIO.Studio.Extensibility.Service;

namespace VALRELIO.Studio.Extensibility
{
    /// <summary>
    /// 定义扩展设计器节点命令的接口
    /// </summary>
    public interface IStudioAddin
    {
        /// <summary>
        /// 查询扩展节点命令
        /// </summary>
        /// <returns>返回扩展节点命令的数组</returns>
        IStudioNodeCommand[] QueryCommands();

        /// <summary>
        /// 内部的服务集 , 以供外部扩充使用
        /// </summary>
        /// <returns></returns>
        IStudioServiceProvider GetServiceProvider();
    }
}
