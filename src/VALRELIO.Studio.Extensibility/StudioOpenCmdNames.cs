using System;

namespace VALRELIO.Studio.Extensibility
{
    /// <summary>
    /// Command names are plain strings, and each value is identical to its field name. The fields
    /// are static readonly rather than const, so other assemblies read the value at run time
    /// instead of compiling in a copy.
    /// </summary>
    public static class StudioOpenCmdNames
    {
        /// <summary>
        /// 显示一个提示框
        /// 成功与否，返回ExecuteCommandResult
        /// 携带信息，类型是System.String
        /// </summary>
        public static readonly string MessageBoxShowErrorCmdName = "MessageBoxShowErrorCmdName";

        /// <summary>
        /// 显示一个提示框
        /// 成功与否，返回ExecuteCommandResult
        /// 携带信息，类型是System.String
        /// </summary>
        public static readonly string MessageBoxShowPromptCmdName = "MessageBoxShowPromptCmdName";

        /// <summary>
        /// 显示一个提示框
        /// 成功与否，返回ExecuteCommandResult
        /// 携带信息，类型是System.String
        /// </summary>
        public static readonly string MessageBoxShowWarnCmdName = "MessageBoxShowWarnCmdName";

        /// <summary>
        /// 在状态栏显示文本
        /// 成功与否，返回ExecuteCommandResult
        /// 携带信息，类型是System.String
        /// </summary>
        public static readonly string ShowPromptInStatusBarCmdName = "ShowPromptInStatusBarCmdName";

        /// <summary>
        /// 打开GSql编辑器，从而在GSql编辑器里执行GSql命令
        /// 成功与否，返回ExecuteCommandResult
        /// </summary>
        public static readonly string OpenGSqlEditorCmdName = "OpenGSqlEditorCmdName";

        /// <summary>
        /// 写日志到输出窗口
        /// 成功与否，返回ExecuteCommandResult
        /// 携带信息，类型是System.String
        /// </summary>
        public static readonly string WriteOutputWindowPaneCmdName = "WriteOutputWindowPaneCmdName";

        /// <summary>
        /// 将文件发布到Web网站上
        /// 成功与否，返回ExecuteCommandResult
        /// 携带信息，类型是System.String
        /// </summary>
        public static readonly string DeployToFolderCmdName = "DeployToFolderCmdName";

        /// <summary>
        /// 获取当前元数据项目信息
        /// 成功与否，返回ExecuteCommandResult
        /// 携带信息，类型是MetadataProjectInfo
        /// </summary>
        public static readonly string GetCurrentMeatadataProjectInfoCmdName = "GetCurrentMeatadataProjectInfoCmdName";

        /// <summary>
        /// 验证当前项目，是否通过
        /// 成功与否，返回ExecuteCommandResult
        /// 携带信息bool
        /// </summary>
        public static readonly string ValidateCurrMetaProjCmdName = "ValidateCurrMetaProjCmdName";

        /// <summary>
        /// 获取当前解决方案的生成配置名
        /// 成功与否，返回ExecuteCommandResult
        /// 携带信息string
        /// </summary>
        public static readonly string GetActiveConfigurationNameCmdName = "GetActiveConfigurationNameCmdName";

        /// <summary>
        /// 显示指定名字的选项框
        /// 成功与否，返回ExecuteCommandResult
        /// 请求参数:Priority string参数类型的变长度参数，第一个是名字，第二个是分支对应的值
        /// </summary>
        public static readonly string ShowOptionPageCmdName = "ShowOptionPageCmdName";

        /// <summary>
        /// 执行GSql
        /// 成功与否，返回ExecuteCommandResult
        /// 请求参数：IRootMetadataObject的一个数组 和一个IMetadataEngine
        /// </summary>
        public static readonly string ExecuteGSqlCmdName = "ExecuteGSqlCmdName";

        /// <summary>
        /// 获取当前WebTem应用程序默认数据库连接
        /// 成功与否，返回ExecuteCommandResult
        /// 携带信息，类型是DbConnection
        /// </summary>
        public static readonly string GetAppDefaultDbConnCmdName = "GetAppDefaultDbConnCmdName";

        /// <summary>
        /// 编译部署项目
        /// 参数：从0个或则n个string类型的变长度的第一个参数表示配置名称，第二个参数为true 或则 false 表示强制生成，将忽略时间戳。
        /// </summary>
        public static readonly string BuildDeployProjectsCmdName = "BuildDeployProjectsCmdName";

        /// <summary>
        /// Studio保存所有更改
        /// 成功与否，返回ExecuteCommandResult
        /// </summary>
        public static readonly string SaveAllCmdName = "SaveAllCmdName";

        /// <summary>
        /// 读取或写入当前项目生成代码的状态
        /// 第一个参数为指示是否是读操作，第二个参数为是否生成代码。
        /// 成功与否，返回ExecuteCommandResult
        /// </summary>
        public static readonly string CurrProjGnrCodeCmdName = "CurrProjGnrCodeCmdName";

        /// <summary>
        /// 强制更新元数据项目到相应的应用程序下
        /// 第一个参数为指示否需要生成代码 Boolean类型。
        /// 成功与否，返回ExecuteCommandResult
        /// </summary>
        public static readonly string DeployFileToAppCmdName = "DeployFileToAppCmdName";
    }
}
