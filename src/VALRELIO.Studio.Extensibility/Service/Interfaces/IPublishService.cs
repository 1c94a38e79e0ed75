/*
 * Describes a publish outcome as a success flag and a failure message; the parameterless
 * constructor leaves them false and null until they are set.
 */
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Runtime.Metadata.Engine;

namespace VALRELIO.Studio.Extensibility.Service.Interfaces
{
    /// <summary>
    /// 发布服务结果对象
    /// </summary>
    public class PublishResult
    {
        public PublishResult() { }

        public PublishResult(bool sucessed, string failMsg)
        {
            this.Sucessed = sucessed;
            this.FailMessage = failMsg;
        }

        public bool Sucessed { get; set; }
        public string FailMessage { get; set; }
    }
}
