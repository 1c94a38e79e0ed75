// Stand-in for the metadata interfaces of the VALRELIO runtime (VALRELIO.Runtime.Metadata.dll): the SDK only passes them on, so they stay empty.
namespace VALRELIO.Runtime.Metadata.Model
{
    /// <summary>
    /// 根元数据对象
    /// </summary>
    public interface IRootMetadataObject
    {
    }
}

namespace VALRELIO.Runtime.Metadata.Model.Table
{
    /// <summary>
    /// 数据表信息
    /// </summary>
    public interface IDataTableInfo
    {
    }
}

namespace VALRELIO.Runtime.Metadata.Engine
{
    /// <summary>
    /// 元数据引擎
    /// </summary>
    public interface IMetadataEngine
    {
    }
}

namespace VALRELIO.Runtime.Metadata.ModelTree
{
    /// <summary>
    /// 模型树
    /// </summary>
    public interface IModelTree
    {
    }

    /// <summary>
    /// 模型树节点
    /// </summary>
    public interface IModelTreeNode
    {
    }
}
