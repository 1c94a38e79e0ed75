using VALRELIO.Runtime.Metadata.Model;

namespace VALRELIO.Studio.Extensibility.Service.Interfaces
{
    /// <summary>
    /// 定义 IDE 发布服务
    /// </summary>
    public interface IStudioPublishService
    {
        /// <summary>
        /// 发布
        /// </summary>
        /// <param name="metadatas"></param>
        /// <param name="address">The addr.</param>
        /// <returns></returns>
        PublishResult Publish(IRootMetadataObject[] metadatas, RemoteAddress address);

        /// <summary>
        /// 取消发布
        /// </summary>
        /// <param name="metadatas"></param>
        /// <param name="address">The addr.</param>
        /// <returns></returns>
        PublishResult UnPublish(IRootMetadataObject[] metadatas,RemoteAddress address);
    }
}
