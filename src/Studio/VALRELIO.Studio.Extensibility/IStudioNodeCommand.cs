using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Studio.Extensibility
{
    /// <summary>
    /// 定义 IDE 节点命令的接口 
    /// </summary>
    public interface IStudioNodeCommand
    {
        /// <summary>
        /// 命令标识
        /// </summary>
        string ID { get; }

        /// <summary>
        /// 命令名称
        /// </summary>
        string Text { get; }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="metadataObjects">当前节点对象</param>
        /// <param name="engine">引擎</param>
        /// <param name="args">当前节点上的其他信息</param>
        void Execute(IRootMetadataObject[] metadataObjects, IMetadataEngine engine,params object[] args);

        /// <summary>
        /// 向菜单中添加命令
        /// </summary>
        /// <param name="nodeType">树节点的类型</param>
        /// <returns></returns>
        bool IsVisable(ExtenMetadataNodeType nodeType);

        /// <summary>
        /// 根据树节点类型判断是否可以访问该树节点
        /// </summary>
        /// <param name="nodeType">传入树节点类型</param>
        /// <returns>树节点类型为true;无权访问时为false</returns>
        bool AccessNodeType(ExtenMetadataNodeType nodeType);

        /// <summary>
        /// 优先级
        /// </summary>
        uint Priority { get; }

        /// <summary>
        /// 命令执行的节点类型(自动)
        /// </summary>
        ExtenMetadataNodeType ExecuteNodeType { get; set; }
    }
}
