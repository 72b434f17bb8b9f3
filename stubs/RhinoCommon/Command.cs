// Stand-in for Rhino.Commands from RhinoCommon, Rhino's SDK: not Rhino's code.
using System;

namespace Rhino.Commands
{
    public enum Result
    {
        Success,
        Failure
    }

    public enum RunMode
    {
        Interactive,
        Scripted
    }

    [Flags]
    public enum Style
    {
        ScriptRunner = 2
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CommandStyleAttribute : Attribute
    {
        public CommandStyleAttribute(Style styles)
        {
        }
    }

    /// <summary>
    /// A command that the host runs when its EnglishName is typed.
    /// </summary>
    public abstract class Command
    {
        public abstract string EnglishName { get; }

        protected abstract Result RunCommand(RhinoDoc doc, RunMode mode);

        /// <summary>
        /// Called by the host each time the command is typed.
        /// </summary>
        internal Result Run(RhinoDoc doc, RunMode mode)
        {
            return RunCommand(doc, mode);
        }
    }
}
