// Stand-in for PageGeneratorUtil of the VALRELIO runtime (VALRELIO.Runtime.Metadata.dll): only MergeJs, which FileUtils.MergeJsFile calls.
using System;

namespace VALRELIO.Runtime.Metadata.CodeGen.Generator
{
    /// <summary>
    /// 页面生成辅助类
    /// </summary>
    public static class PageGeneratorUtil
    {
        /// <summary>
        /// 把源脚本合并到目标脚本之后，目标脚本已包含源脚本时原样返回
        /// </summary>
        public static string MergeJs(string srcContent, string destContent)
        {
            if (destContent.Contains(srcContent))
            {
                return destContent;
            }
            return destContent + Environment.NewLine + srcContent;
        }
    }
}
