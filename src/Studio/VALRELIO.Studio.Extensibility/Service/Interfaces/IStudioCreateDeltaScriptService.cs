using VALRELIO.Runtime.Metadata.Model.Table;

namespace VALRELIO.Studio.Extensibility.Service.Interfaces
{
    /// <summary>
    /// 创建增量式脚本服务
    /// </summary>
    public interface IStudioCreateDeltaScriptService
    {
        /// <summary>
        /// 获取程序集中指定表
        /// </summary>
        /// <param name="fullName">表名(包括模式)</param>
        /// <returns></returns>
        IDataTableInfo GetDeltaAssemblyTable(string fullName);
    }
}
