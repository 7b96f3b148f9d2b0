// Stand-in of the CAD program's API (GrxCAD), plain and in memory, for running the plug-in outside the CAD.
// Runtime: command registration, the extension-application contract and the CAD's exception.
using System;

namespace GrxCAD.Runtime
{
    [Flags]
    public enum CommandFlags { Modal = 0, UsePickSet = 2 }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) : this(globalName, CommandFlags.Modal) { }
        public CommandMethodAttribute(string globalName, CommandFlags flags) { GlobalName = globalName; Flags = flags; }
        public string GlobalName { get; }
        public CommandFlags Flags { get; }
    }

    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }

    public class DisposableWrapper : IDisposable
    {
        public bool IsDisposed { get; private set; }
        public virtual void Dispose() { IsDisposed = true; }
    }

    public class RXObject : DisposableWrapper { }

    /// <summary>Runtime class of a database object; DxfName is what selection filters match (code 0).</summary>
    public class RXClass : RXObject
    {
        internal RXClass(string name, string dxfName) { Name = name; DxfName = dxfName; }
        public string Name { get; }
        public string DxfName { get; }
    }
}
