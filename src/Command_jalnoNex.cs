/*
 * Runs an embedded Python script as a Rhino command. The first run reads the script resource,
 * decodes and decrypts it with DecryptString, compiles it, and keeps the script host and compiled
 * code in fields. Every run then binds the active document and executes the cached code.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Runtime;
using System.Resources;
using System.Reflection;
using CompilerPluginNamespace;
using System;
using System.Security.Cryptography;
using System.Text;


namespace CompilerPluginNamespace
{
    [CommandStyle(Style.ScriptRunner)]
    public class Command_jalnoNex : Command
    {
        private PythonScript m_script;
        /// <summary>
        /// Stays null until a compile succeeds, so a failed load is tried again on the next run.
        /// </summary>
        private PythonCompiledCode m_compiledCode;
        public override string EnglishName
        {
            get { return "jalnoNex"; }
        }

        protected override Rhino.Commands.Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            CompilerPlugin.LoadLibraries();
            if (m_compiledCode == null)
            {
                ResourceManager resources = new ResourceManager("ScriptCode", Assembly.GetExecutingAssembly());
                string scriptCode = resources.GetString("jalnoNex");
                // A null resource value makes DecryptString throw ArgumentNullException rather
                // than reaching the failure message below.
                scriptCode = DecryptString(scriptCode);
                
                m_script = PythonScript.Create();
                m_compiledCode = m_script.Compile(scriptCode);
            }
            if (m_compiledCode == null)
            {
                RhinoApp.WriteLine("The script code for {0} could not be retrieved or compiled.", EnglishName);
                return Rhino.Commands.Result.Failure;
            }

            m_script.ScriptContextDoc = doc;
            // With __name__ set to __main__, a guarded main block in the script runs as though the
            // script were started directly.
            m_script.SetVariable("__name__", "__main__");
            m_compiledCode.Execute(m_script);
            return Rhino.Commands.Result.Success;
        }

        private string DecryptString(string text)
        {
            if (text == null) throw new ArgumentNullException("text");
            if (text.Length == 0) return string.Empty;
            byte[] buffer = Convert.FromBase64String(text);
            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 128;   // set the keysize
            aes.BlockSize = 128; // and blocksize
            Guid guid = new Guid("a11f8b59-d333-6d84-c1bf-55bc769fc019");
            aes.Key = guid.ToByteArray();
            aes.IV = guid.ToByteArray();
            // Set other params
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            ICryptoTransform dec = aes.CreateDecryptor();
            // Decrypts the whole buffer in one call and strips the PKCS7 padding; a wrong key or
            // damaged data throws here.
            byte[] buffer2 = dec.TransformFinalBlock(buffer, 0, buffer.Length);
            return Encoding.UTF8.GetString(buffer2);
        }
    }
}
