namespace VALRELIO.Studio.Extensibility
{
    /// <summary>
    /// 定义 Studio 设计器的环境接口
    /// </summary>
    public interface IStudioEnviroment
    {
        /// <summary>
        /// 配置文件接口
        /// </summary>
        IStudioConfig StudioConfig { get;  set; }

        /// <summary>
        /// 执行一个操作 IDE 的命令
        /// </summary>
        /// <param name="commandName">命令名称</param>
        /// <param name="args">命令参数，可以为空</param>
        ExecuteCommandResult ExecuteOpenCommand(string commandName, params object[] args);
        
        /// <summary>
        /// 是否具有一个操作 IDE 的命令
        /// </summary>
        /// <param name="commandName">命令名称</param>
        bool HasOpenCommand(string commandName);

    }
}
