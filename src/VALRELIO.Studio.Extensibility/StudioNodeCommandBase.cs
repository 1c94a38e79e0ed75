/*
 * Base for node commands: subclasses supply ID, Text, visibility and the Execute body, the host
 * injects the Studio environment through the explicit IStudioEnviromentAware method, and a
 * subclass reports completion by calling InvokeExecuteCompleted.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Studio.Extensibility.Service.Interfaces;
namespace VALRELIO.Studio.Extensibility
{
    /// <summary>
    /// 所有开发者继承这个类
    /// </summary>
    public abstract class StudioNodeCommandBase : IStudioNodeCommand, IStudioEnviromentAware
    {
        #region IStudioEnviromentAware 成员

        /// <summary>
        /// Null until the host calls SetStudioEnviroment; because that method is implemented
        /// explicitly, outside code can reach it only through the interface.
        /// </summary>
        protected IStudioEnviroment StudioEnviroment
        {
            get;
            set;
        }

        void IStudioEnviromentAware.SetStudioEnviroment(IStudioEnviroment studioEnviroment)
        {
            this.StudioEnviroment = studioEnviroment;
        }

        #endregion

        #region IStudioNodeCommand 成员

        public abstract string ID
        {
            get;
        }

        public abstract string Text
        {
            get;
        }

        /// <summary>
        /// Plain settable property, independent of the node types tested by IsVisable and
        /// AccessNodeType.
        /// </summary>
        public ExtenMetadataNodeType ExecuteNodeType
        {
            get;
            set;
        }

        /// <summary>
        /// 执行命令，传入的元数据对象是只读的不可改变里面的内容，该命令不指示改变数据对象。
        /// 需要改变数据对象必须开启新线程得到对象的拷贝。
        /// </summary>
        public abstract void Execute(IRootMetadataObject[] metadataObjects, IMetadataEngine engine, params object[] args);

        /// <summary>
        /// 当WebTem界面上该菜单可见操作可见时该方法被调用
        /// </summary>
        public abstract bool IsVisable(ExtenMetadataNodeType nodeType);


        public abstract bool AccessNodeType( ExtenMetadataNodeType nodeType);

        /// <summary>
        /// 优先级
        /// </summary>
        public virtual uint Priority
        {
            // Every command has priority 0 unless a subclass overrides this.
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// 所有命令全部执行完成后
        /// </summary>
        public delegate void ExecuteCompleted(object sender, ExecuteCommandResult arg);

        public event ExecuteCompleted OnExecuteCompleted;

        protected void InvokeExecuteCompleted(ExecuteCommandResult arg)
        {
            // Raises OnExecuteCompleted only when a handler is attached, passing this command as
            // sender.
            if (this.OnExecuteCompleted != null)
            {
                this.OnExecuteCompleted(this, arg);
            }
        } 
        #endregion
    }
}
