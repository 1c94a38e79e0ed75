namespace VALRELIO.Studio.Extensibility
{
    /// <summary>
    /// 选项窗口类型枚举
    /// </summary>
    public enum StudioOptionType
    {
        /// <summary>
        /// 常规
        /// </summary>
        General,
        /// <summary>
        /// 设计环境
        /// </summary>
        IDE,
        /// <summary>
        /// 应用环境
        /// </summary>
        App,
        /// <summary>
        /// 数据源
        /// </summary>
        DataSource,
        /// <summary>
        /// 预验证
        /// </summary>
        Validation
    }
}
