namespace VALRELIO.Studio.Extensibility
{
    /// <summary>
    /// 定义文档类型树节点类型枚举值
    /// </summary>
    public enum ExtenMetadataNodeType
    {
        /// <summary>
        /// 项目节点类型
        /// </summary>
        Project = 0,
        /// <summary>
        /// 实体节点类型
        /// </summary>
        Entity = 1,
        /// <summary>
        /// 枚举节点类型
        /// </summary>
        Enum = 2,
        /// <summary>
        /// 视图节点类型
        /// </summary>
        Query = 3,
        /// <summary>
        /// 实体关系节点类型
        /// </summary>
        Relation = 4,
        /// <summary>
        /// 服务节点类型
        /// </summary>
        Service = 5,
        /// <summary>
        /// 表节点类型
        /// </summary>
        Table = 6,
        /// <summary>
        /// 页面节点类型
        /// </summary>
        Page = 7,
        /// <summary>
        /// 程序集节点类型
        /// </summary>
        Package = 10,
        /// <summary>
        /// 模块节点类型
        /// </summary>
        BizComponent = 17,
        /// <summary>
        /// 增量数据节点类
        /// </summary>
        Resource = 21,
        /// <summary>
        /// 存储过程节点类型
        /// </summary>
        NamedSql = 22,
        /// <summary>
        /// POCO类型节点类型
        /// </summary>
        Poco = 24,
        /// <summary>
        /// 程序集目录节点类型
        /// </summary>
        Packages = 31,
        /// <summary>
        /// 业务维度
        /// </summary>
        BizDim = 32,
        /// <summary>
        /// 数据字典
        /// </summary>
        DataDict = 33,
        /// <summary>
        /// 图表
        /// </summary>
        Diagram = 34,
        /// <summary>
        /// 虚拟节点
        /// </summary>
        VirtualNode = 37,
        /// <summary>
        /// 业务单据
        /// </summary>
        BizForm = 38,
        /// <summary>
        /// 业务单据模板
        /// </summary>
        BizFormTemplate = 39,
        /// <summary>
        /// 未知节点
        /// </summary>
        Unknown = 100
    }
}
