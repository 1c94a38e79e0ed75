/*
 * Tests the add-in base types with an echo command. RecordingEnviroment collects output-window
 * text and rejects every other open command. EchoCommand forwards args[0] as a command name and
 * the rest as its arguments, and each result is gathered through OnExecuteCompleted. Further tests
 * check the defaults of an add-in with no overrides, and that PublishContext.Clone copies its
 * boolean properties into an independent object.
 */
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.Metadata.Engine;
using VALRELIO.Runtime.Metadata.Model;
using VALRELIO.Studio.Extensibility.Service;
using Xunit;

namespace VALRELIO.Studio.Extensibility.Tests
{
    /// <summary>
    /// Studio 交给命令的环境：记录输出窗口的消息
    /// </summary>
    public class RecordingEnviroment : IStudioEnviroment
    {
        /// <summary>
        /// Holds the first argument of each accepted write, in call order; refused commands add
        /// nothing.
        /// </summary>
        public readonly List<string> Output = new List<string>();

        public IStudioConfig StudioConfig { get; set; }

        public ExecuteCommandResult ExecuteOpenCommand(string commandName, params object[] args)
        {
            if (!HasOpenCommand(commandName))
            {
                // The test expects exactly this prefix followed by the command name, e.g. "未知命令:
                // SaveAllCmdName".
                return ExecuteCommandResult.FailResult("未知命令: " + commandName);
            }
            Output.Add((string)args[0]);
            return ExecuteCommandResult.SuccessResult();
        }

        public bool HasOpenCommand(string commandName)
        {
            return commandName == StudioOpenCmdNames.WriteOutputWindowPaneCmdName;
        }
    }

    public class EchoCommand : StudioNodeCommandBase
    {
        public override string ID { get { return "Echo"; } }

        public override string Text { get { return "回显"; } }

        public override void Execute(IRootMetadataObject[] metadataObjects, IMetadataEngine engine, params object[] args)
        {
            // With (WriteOutputWindowPaneCmdName, "你好"), the environment receives ["你好"] and
            // records it. At least two arguments are needed, because args[1] is read below.
            ExecuteCommandResult result = StudioEnviroment.ExecuteOpenCommand((string)args[0], args.Skip(1).ToArray());
            // On success the second argument becomes the ReturnValue; on failure the environment's
            // result is passed on unchanged, so its message reaches the handler.
            InvokeExecuteCompleted(result.Success ? ExecuteCommandResult.SuccessResult(args[1]) : result);
        }

        public override bool IsVisable(ExtenMetadataNodeType nodeType)
        {
            return nodeType == ExtenMetadataNodeType.Package;
        }

        public override bool AccessNodeType(ExtenMetadataNodeType nodeType)
        {
            // Access follows visibility, so only Package nodes are accepted.
            return IsVisable(nodeType);
        }
    }

    public class EchoAddin : StudioAddinBase
    {
        public override IStudioNodeCommand[] QueryCommands()
        {
            return new IStudioNodeCommand[] { new EchoCommand() };
        }
    }

    /// <summary>
    /// PlainAddin overrides nothing, so it exposes the base class defaults.
    /// </summary>
    public class PlainAddin : StudioAddinBase { }

    public class AddinTests
    {
        [Fact]
        public void Command_RunsThroughTheEnviroment_AndRaisesCompletion()
        {
            IStudioNodeCommand command = new EchoAddin().QueryCommands().Single();
            var env = new RecordingEnviroment();
            ((IStudioEnviromentAware)command).SetStudioEnviroment(env);
            var results = new List<ExecuteCommandResult>();
            ((StudioNodeCommandBase)command).OnExecuteCompleted += (sender, result) => results.Add(result);

            Assert.True(command.IsVisable(ExtenMetadataNodeType.Package));
            Assert.False(command.AccessNodeType(ExtenMetadataNodeType.Entity));
            // Priority is not overridden in EchoCommand, so this checks the base default of 0.
            Assert.Equal(0u, command.Priority);
            command.Execute(null, null, StudioOpenCmdNames.WriteOutputWindowPaneCmdName, "你好");
            // The second call uses a command the environment refuses, so Output keeps one entry
            // and the second result carries the failure message.
            command.Execute(null, null, StudioOpenCmdNames.SaveAllCmdName, "保存");

            Assert.Equal(new[] { "你好" }, env.Output);
            Assert.True(results[0].Success);
            Assert.Equal("你好", results[0].ReturnValue);
            Assert.False(results[1].Success);
            Assert.Equal("未知命令: SaveAllCmdName", results[1].ErrorMessage);
        }

        [Fact]
        public void AddinBase_HasNoCommands_AndServesTheDefaultProvider()
        {
            var addin = new PlainAddin();
            Assert.Empty(addin.QueryCommands());
            // The base class hands out the shared provider instance rather than a new one.
            Assert.Same(DefaultServiceProvider.Instance, addin.GetServiceProvider());
        }

        [Fact]
        public void PublishContext_CloneCopiesEveryFlagIndependently()
        {
            var context = new PublishContext();
            // Setting every public property to true assumes that every property of PublishContext
            // is a writable bool.
            var flags = typeof(PublishContext).GetProperties();
            foreach (var flag in flags)
            {
                flag.SetValue(context, true);
            }

            var copy = (PublishContext)context.Clone();
            Assert.All(flags, flag => Assert.True((bool)flag.GetValue(copy)));

            // Changing the copy leaves the original set, which shows the clone does not share
            // state with it.
            copy.GenerateCode = false;
            Assert.True(context.GenerateCode);
        }
    }
}
