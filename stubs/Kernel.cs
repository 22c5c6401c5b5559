// Stand-in for the HMI runtime: the document logic contract, tags, logging and the service client.
using System;

namespace Kernel.Logic
{
    using Kernel.Tag;

    /// <summary>Passed by the runtime to the screen's handlers.</summary>
    public interface ILogicalUnit { }

    public delegate void ScreenTagChangingHandler(string screenTag);
    public delegate void ScreenTagChangedHandler(string screenTag);

    /// <summary>What the runtime calls on a screen's logic for its screen tags.</summary>
    public interface IDocumentLogic
    {
        void setScreenTag(string varName, ScriptTagWrapper tag);
        ScriptTagWrapper getScreenTag(string varName);
        object getScreenTagValue(string screenTagExpr);
        event ScreenTagChangingHandler ScreenTagChanging;
        void RegisterOnScreenTagChanging(ScreenTagChangingHandler handler);
        void UnregisterOnScreenTagChanging(ScreenTagChangingHandler handler);
        event ScreenTagChangedHandler ScreenTagChanged;
        void RegisterOnScreenTagChanged(ScreenTagChangedHandler handler);
        void UnregisterOnScreenTagChanged(ScreenTagChangedHandler handler);
    }
}

namespace Kernel.Tag
{
    public class ScriptTagWrapper { public string _Name; }
    public interface ITagProperty { }
}

// The screen logic imports these namespaces but uses none of their types. An empty namespace
// is not written into an assembly, so each holds one internal type to exist for the importer.
namespace Kernel.BindingObjects { internal static class NamespaceMarker { } }
namespace Kernel.Connections { internal static class NamespaceMarker { } }

namespace Kernel.ScriptBindingObjects
{
    public static class ScreenTagItem
    {
        /// <summary>The runtime's tag store, which the stand-in does not hold.</summary>
        public static object NormalizeRuntimeCall(string path)
        {
            throw new NotSupportedException("The stand-in runtime holds no screen tags: " + path);
        }
    }
}

namespace Kernel.Messages
{
    public enum RuntimeSource { User }
}

namespace ConfigSuite.ProjectSettings.LogLevel
{
    public enum MessageSeverity { Error, Info }
}

namespace Kernel.Helpers
{
    using ConfigSuite.ProjectSettings.LogLevel;
    using Kernel.Messages;

    public static class RuntimeLogger
    {
        public static void Log(MessageSeverity severity, RuntimeSource source, string message)
        {
            Console.WriteLine(severity + " [" + source + "] " + message);
        }
    }
}

namespace Kernel.AppClient
{
    public static class RunServiceClientHelper
    {
        /// <summary>The runtime's service client: the stand-in only says that it started it.</summary>
        public static void RunServiceClient(string argument)
        {
            Console.WriteLine("Service client started: " + argument);
        }
    }
}
