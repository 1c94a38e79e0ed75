using System;

namespace VALRELIO.Studio.Extensibility
{
    /// <summary>
    /// 用于标识适用于程序1[Solution ,Project ,MetadataProject]树中的插件。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class StudioAddinAttribute : Attribute
    {
       
    }
}
