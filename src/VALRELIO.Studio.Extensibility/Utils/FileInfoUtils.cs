/*
 * Returns a file's associated shell icon, resized to the system's small icon size.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VALRELIO.Studio.Extensibility.Utils
{
    /// <summary>
    /// 文件信息辅助类
    /// </summary>
    public static class FileInfoUtils
    {
        /// <summary>
        /// 获取文件关联的小图标
        /// </summary>
        /// <param name="fileName">文件路径</param>
        /// <returns></returns>
        public static Icon GetSmallIcon(string fileName)
        {
            // The full-size icon is disposed on leaving this block, so the caller owns only the
            // new resized icon.
            using (Icon icon = Icon.ExtractAssociatedIcon(fileName))
            {
                // This picks the closest size the source icon contains.
                return new Icon(icon, SystemInformation.SmallIconSize);
            }
        }
    }
}
