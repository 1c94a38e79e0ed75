using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace VALRELIO.Studio.Extensibility
{
    /// <summary>
    /// 定义 IDE 的配置文件接口
    /// </summary>
    public interface IStudioConfig
    {
        /// <summary>
        /// 装配件路径
        /// </summary>
        string AssembliesPath
        {
            get;
        }

        /// <summary>
        /// 获取或设置 IDE 当前语言文化特性
        /// </summary>
        CultureInfo CurrentCulture
        {
            // Only a getter is declared, so the IDE culture cannot be changed through this
            // interface.
            get;
        }

        /// <summary>
        /// 获取 IDE 输入法设置状态
        /// </summary>
        ImeMode ImeMode
        {
            get;
        }

        /// <summary>
        /// 资源路径
        /// </summary>
        string[] ResourcePath
        {
            // This holds several paths, unlike AssembliesPath, which is a single string.
            get;
        }

        /// <summary>
        /// 支持的语言项目配置信息
        /// </summary>
        List<CultureInfo> SupportCultures
        {
            get;
        }

        /// <summary>
        /// 应用程序url地址
        /// </summary>
        string AppAddress { get;}
        
        /// <summary>
        /// 应用程序端口
        /// </summary>
        string AppPort { get;  }

        /// <summary>
        /// 应用平台部署路径
        /// </summary>
        string AppInstallPath { get; }

        /// <summary>
        /// 发布上下文
        /// </summary>
        PublishContext PublishContext { get; set; }

        /// <summary>
        /// 获取配置节点对象
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        object GetConfig(string key);
    }
}
