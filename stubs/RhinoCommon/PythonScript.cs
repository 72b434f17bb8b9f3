// Stand-in for Rhino.Runtime.PythonScript from RhinoCommon, Rhino's SDK: not Rhino's code. It hands
// the scripts on to IronPython.
using IronPython.Hosting;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;

namespace Rhino.Runtime
{
    /// <summary>
    /// One script's own scope. All scripts share one engine, and with it the module scriptcontext,
    /// whose doc is the document that the last bound script works on.
    /// </summary>
    public class PythonScript
    {
        private static ScriptEngine s_engine;
        private static ScriptScope s_scriptContext;
        private readonly ScriptScope m_scope;

        private PythonScript()
        {
            m_scope = s_engine.CreateScope();
        }

        public static PythonScript Create()
        {
            if (s_engine == null)
            {
                s_engine = Python.CreateEngine();
                s_scriptContext = Python.CreateModule(s_engine, "scriptcontext");
                // What the scripts print goes to the command line.
                Python.GetSysModule(s_engine).SetVariable("stdout", new CommandLineWriter());
            }
            return new PythonScript();
        }

        public object ScriptContextDoc
        {
            set { s_scriptContext.SetVariable("doc", value); }
        }

        /// <summary>
        /// Returns null when the script does not compile, after writing the error to the command line.
        /// </summary>
        public PythonCompiledCode Compile(string script)
        {
            try
            {
                return new PythonCompiledCode(s_engine.CreateScriptSourceFromString(script, SourceCodeKind.Statements).Compile());
            }
            catch (SyntaxErrorException e)
            {
                RhinoApp.WriteLine(string.Format("{0} (line {1})", e.Message, e.Line));
                return null;
            }
        }

        public void SetVariable(string name, object value)
        {
            m_scope.SetVariable(name, value);
        }

        internal void Execute(CompiledCode code)
        {
            code.Execute(m_scope);
        }

        /// <summary>
        /// The file object that Python's print writes to.
        /// </summary>
        public class CommandLineWriter
        {
            public void write(string text)
            {
                RhinoApp.Write(text);
            }
        }
    }

    public class PythonCompiledCode
    {
        private readonly CompiledCode m_code;

        internal PythonCompiledCode(CompiledCode code)
        {
            m_code = code;
        }

        public void Execute(PythonScript scope)
        {
            scope.Execute(m_code);
        }
    }
}
