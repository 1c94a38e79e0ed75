using System;

namespace VALRELIO.Studio.Extensibility
{
    /// <summary>
    /// 发布解决方案的上下文
    /// </summary>
    public class PublishContext : ICloneable
    {
        /// <summary>
        /// 是否进行完整的代码生成
        /// </summary>
        public bool GenerateCode { get; set; }
        /// <summary>
        /// 发布权限
        /// </summary>
        public bool PublishAuth { get; set; }
        /// <summary>
        /// 发布数据字典
        /// </summary>
        public bool PublishDataDict { get; set; }
        /// <summary>
        /// 发布菜单
        /// </summary>
        public bool PublishPortalMenu { get; set; }
        /// <summary>
        /// 发布向导是否选择目标路径
        /// </summary>
        public bool SelectDeployDir { get; set; }

        /// <summary>
        /// 是否选择创建表
        /// </summary>
        public bool CreateTable { get; set; }
        /// <summary>
        /// 是否显示创建表时的错误信息
        /// </summary>
        public bool ShowCreateTableWarning { get; set; }
        /// <summary>
        /// 是否是在IDE环境中发布解决方案
        /// </summary>
        public bool IsIStudioEnv { get; set; }
        /// <summary>
        /// 是否隐藏部署向导
        /// </summary>
        public bool HideWizard { get; set; }
        /// <summary>
        /// 是否隐藏部署输出窗格
        /// </summary>
        public bool HideOutputWinPane { get; set; }
        /// <summary>
        /// 只发布当前的项目
        /// </summary>
        public bool DeployCurrProjOnly { get; set; }
        /// <summary>
        /// 发布到用户目录
        /// </summary>
        public bool DeployToUserDir { get; set; }
        /// <summary>
        /// 完成后是否显示对话框
        /// </summary>
        public bool HideCompletedDialog { get; set; }

        /// <summary>
        /// 忽略预验证结果
        /// </summary>
        public bool IgnoreValidateFailed { get; set; }

        /// <summary>
        /// 忽略生成代码失败时的结果
        /// </summary>
        public bool IgnoreGenerateCodeFailed { get; set; }

        #region ICloneable 成员

        /// <summary>
        /// 克隆 VALRELIO.Studio.Extensibility.PublishContext 对象
        /// </summary>
        /// <returns>返回一个 object 对象</returns>
        public object Clone()
        {
            // Every property is a bool, so the memberwise copy shares no state and changing the
            // clone never affects this instance. If a reference-type member is added, that object
            // would be shared by both copies.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
