/*
 * Carries the outcome of a Studio command: a success flag plus either a return value or an error
 * message, built through the two factory methods so only the matching field is set.
 */
namespace VALRELIO.Studio.Extensibility
{
    public class ExecuteCommandResult
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }

        public object ReturnValue { get; set; }

        /// <summary>
        /// 创建成功结果
        /// </summary>
        public static ExecuteCommandResult SuccessResult(object returnValue = null)
        {
            return new ExecuteCommandResult() { Success = true, ReturnValue = returnValue };
        }

        /// <summary>
        /// 创建失败结果
        /// </summary>
        public static ExecuteCommandResult FailResult(string errorMessage)
        {
            return new ExecuteCommandResult() { Success = false, ErrorMessage = errorMessage };
        }
    }
}
