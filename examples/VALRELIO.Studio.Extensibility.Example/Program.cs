/*
 * Runs a Studio add-in command outside Studio. Main requires exactly three arguments, takes the
 * commands from CopyWebsiteAddin, and gives each one a ConsoleEnviroment and a completion handler
 * before executing it with the raw arguments. CopyWebsiteCommand.Execute reads args[0] as the
 * website directory, args[1] as the root namespace and args[2] as the output directory. It lets
 * the user pick files in a SelectFileTree dialog and copies each checked file, reporting its name
 * and MD5 through the environment's output-window command. The outcome reaches Main only through
 * OnExecuteCompleted, which sets the process exit code.
 */
using System;
using System.IO;
using System.Windows.Forms;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Studio.Extensibility.Controls;
using VALRELIO.Studio.Extensibility.Utils;

namespace VALRELIO.Studio.Extensibility.Example
{
    /// <summary>
    /// 示例插件：为程序集节点提供复制网站文件的命令
    /// </summary>
    [StudioAddin]
    public class CopyWebsiteAddin : StudioAddinBase
    {
        public override IStudioNodeCommand[] QueryCommands()
        {
            return new IStudioNodeCommand[] { new CopyWebsiteCommand() };
        }
    }

    /// <summary>
    /// 选择网站文件并复制到输出目录，参数：网站目录、根命名空间、输出目录
    /// </summary>
    public class CopyWebsiteCommand : StudioNodeCommandBase
    {
        public override string ID { get { return "CopyWebsite"; } }

        public override string Text { get { return "复制网站文件"; } }

        public override bool IsVisable(ExtenMetadataNodeType nodeType)
        {
            return nodeType == ExtenMetadataNodeType.Package;
        }

        public override bool AccessNodeType(ExtenMetadataNodeType nodeType)
        {
            return nodeType == ExtenMetadataNodeType.Package;
        }

        public override void Execute(IRootMetadataObject[] metadataObjects, IMetadataEngine engine, params object[] args)
        {
            // The arguments are cast to string without checks; Main only calls Execute with
            // exactly three command-line strings.
            var webSiteDir = new DirectoryInfo((string)args[0]);
            if (!webSiteDir.Exists)
            {
                // A missing website folder ends with a failure result before any window is built,
                // so Main prints the message and returns 1.
                InvokeExecuteCompleted(ExecuteCommandResult.FailResult("网站目录不存在: " + webSiteDir.FullName));
                return;
            }
            var tree = new SelectFileTree { Dock = DockStyle.Fill };
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // AcceptButton lets Enter close the dialog with OK, and the using block disposes the
            // form only after every file has been copied.
            using (var form = new Form { Text = Text, AcceptButton = ok })
            {
                form.Controls.Add(tree);
                form.Controls.Add(ok);
                // The tree is filled from the website folder first; the two check calls that
                // follow pre-check the common files and the folders matching the root namespace.
                tree.BuildTree(webSiteDir, (string)args[1]);
                tree.CheckCommonNode();
                tree.CheckMetaProjNodes((string)args[1]);
                // Cancelling returns without raising OnExecuteCompleted, so Main keeps its default
                // exit code of 1.
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                foreach (FileInfo file in tree.CheckedNodes)
                {
                    // The file's folder is made relative to the site and placed under the output
                    // folder. For example, site C:\Site, file C:\Site\A\B\Page.aspx and output
                    // D:\Out give "\A\B" after the prefix is cut, then "A\B", so the destination
                    // is D:\Out\A\B. TrimEnd keeps the cut correct when the site path ends with a
                    // separator.
                    string destDir = Path.Combine((string)args[2], file.DirectoryName.Substring(webSiteDir.FullName.TrimEnd(Path.DirectorySeparatorChar).Length).TrimStart(Path.DirectorySeparatorChar));
                    // After each copy, the callback writes the file name and the MD5 of the copied
                    // file to the output window.
                    FileUtils.CopyFile(file, destDir, null, (name, destFile) =>
                        StudioEnviroment.ExecuteOpenCommand(StudioOpenCmdNames.WriteOutputWindowPaneCmdName, name + " " + FileUtils.MD5File(destFile)));
                }
            }
            // Success is reported only once every checked file has been copied without an
            // exception.
            InvokeExecuteCompleted(ExecuteCommandResult.SuccessResult());
        }
    }

    /// <summary>
    /// 示例的 Studio 环境：输出窗口的消息写到控制台
    /// </summary>
    public class ConsoleEnviroment : IStudioEnviroment
    {
        public IStudioConfig StudioConfig { get; set; }

        public ExecuteCommandResult ExecuteOpenCommand(string commandName, params object[] args)
        {
            // Any command other than the output-window write is refused with a failure result.
            if (!HasOpenCommand(commandName))
            {
                return ExecuteCommandResult.FailResult("不支持的命令: " + commandName);
            }
            // Only the first argument is printed; any further arguments are ignored.
            Console.WriteLine(args[0]);
            return ExecuteCommandResult.SuccessResult();
        }

        public bool HasOpenCommand(string commandName)
        {
            return commandName == StudioOpenCmdNames.WriteOutputWindowPaneCmdName;
        }
    }

    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            // A wrong argument count prints usage and exits with 2, apart from the 1 that marks a
            // failed or cancelled copy.
            if (args.Length != 3)
            {
                Console.Error.WriteLine("用法: VALRELIO.Studio.Extensibility.Example.exe <网站目录> <根命名空间> <输出目录>");
                return 2;
            }
            // The exit code stays 1 unless a completion event reports success.
            int exitCode = 1;
            // The environment and handler are attached before Execute, which writes through
            // StudioEnviroment and reports through OnExecuteCompleted. The casts assume every
            // command from the add-in derives from StudioNodeCommandBase and implements
            // IStudioEnviromentAware.
            foreach (IStudioNodeCommand command in new CopyWebsiteAddin().QueryCommands())
            {
                ((IStudioEnviromentAware)command).SetStudioEnviroment(new ConsoleEnviroment());
                ((StudioNodeCommandBase)command).OnExecuteCompleted += (sender, result) =>
                {
                    Console.WriteLine(result.Success ? "完成" : result.ErrorMessage);
                    // The lambda captures exitCode, so the last completion raised decides the
                    // value Main returns.
                    exitCode = result.Success ? 0 : 1;
                };
                // No metadata objects or engine are passed, because the copy command reads only
                // its arguments.
                command.Execute(null, null, args);
            }
            return exitCode;
        }
    }
}
