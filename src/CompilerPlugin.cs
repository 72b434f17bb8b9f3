using System;

namespace CompilerPluginNamespace
{
    ///<summary>
    ///<para>Every RhinoCommon .rhp assembly must have one and only one PlugIn-derived
    ///class. DO NOT create instances of this class yourself. It is the
    ///responsibility of Rhino to create an instance of this class.</para>
    ///</summary>
    public class CompilerPlugin : Rhino.PlugIns.PlugIn
    {
        /// <summary>
        /// Called at the start of every command run. The flag makes repeat calls return at once, so
        /// the body runs only on the first call in a session.
        /// </summary>
        internal static void LoadLibraries()
        {
            if (librariesLoaded)
                return;
            librariesLoaded = true;
            
        }
        private static bool librariesLoaded = false;
        /// <summary>
        /// Load succeeds or fails exactly as the base plug-in decides. Its return code is passed
        /// back unchanged.
        /// </summary>
        protected override Rhino.PlugIns.LoadReturnCode OnLoad(ref string errorMessage)
        {
            Rhino.PlugIns.LoadReturnCode rc = base.OnLoad(ref errorMessage);
            string message = String.Empty;
            if (!String.IsNullOrWhiteSpace(message))
            {
                Rhino.RhinoApp.WriteLine(message);
            }
            return rc;
        }
    }
}
