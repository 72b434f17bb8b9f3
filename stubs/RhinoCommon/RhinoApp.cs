// Stand-in for Rhino.RhinoApp and Rhino.RhinoDoc from RhinoCommon, Rhino's SDK: not Rhino's code.
// The command line is the console.
using System;

namespace Rhino
{
    public static class RhinoApp
    {
        public static void Write(string message)
        {
            Console.Out.Write(message);
        }

        public static void WriteLine(string message)
        {
            Console.Out.WriteLine(message);
        }

        public static void WriteLine(string format, object arg0)
        {
            Console.Out.WriteLine(format, arg0);
        }
    }

    /// <summary>
    /// A model document. It holds no geometry here, only the number that tells it from others.
    /// </summary>
    public sealed class RhinoDoc
    {
        private static uint s_lastSerialNumber;

        private RhinoDoc()
        {
            RuntimeSerialNumber = ++s_lastSerialNumber;
        }

        public uint RuntimeSerialNumber { get; private set; }

        public static RhinoDoc CreateHeadless(string file3dmTemplatePath)
        {
            return new RhinoDoc();
        }
    }
}
