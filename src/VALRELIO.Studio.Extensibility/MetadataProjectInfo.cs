namespace VALRELIO.Studio.Extensibility
{
    /// <summary>
    /// 元数据项目信息
    /// </summary>
    public class MetadataProjectInfo
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 命名空间
        /// </summary>
        public string RootNamespace { get; set; }

        /// <summary>
        /// 项目路径
        /// </summary>
        public string Path { get; set; }
    }
}
