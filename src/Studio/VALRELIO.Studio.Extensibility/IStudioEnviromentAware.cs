namespace VALRELIO.Studio.Extensibility
{
    /// <summary>
    /// 感知 Studio IDE 设计器的环境
    /// </summary>
    public interface IStudioEnviromentAware
    {
        /// <summary>
        /// 设置 IDE 环境
        /// </summary>
        /// <param name="studioEnviroment"></param>
        void SetStudioEnviroment(IStudioEnviroment studioEnviroment);
    }
}
