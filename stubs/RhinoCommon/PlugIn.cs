// Stand-in for Rhino.PlugIns from RhinoCommon, Rhino's SDK: not Rhino's code.
namespace Rhino.PlugIns
{
    public enum LoadReturnCode
    {
        Success,
        ErrorShowDialog,
        ErrorNoDialog
    }

    /// <summary>
    /// The one class of a plug-in that Rhino creates and loads.
    /// </summary>
    public abstract class PlugIn
    {
        protected virtual LoadReturnCode OnLoad(ref string errorMessage)
        {
            return LoadReturnCode.Success;
        }

        /// <summary>
        /// Called by the host once, after it has created the plug-in.
        /// </summary>
        internal LoadReturnCode Load(ref string errorMessage)
        {
            return OnLoad(ref errorMessage);
        }
    }
}
