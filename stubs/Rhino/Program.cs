// Stand-in for Rhino, the CAD program: not Rhino's code. It loads the plug-in file named on its
// command line, then runs the commands typed at its Command: prompt against one document.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Rhino.Commands;
using Rhino.PlugIns;

namespace Rhino
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: Rhino <plug-in file>");
                return 2;
            }
            Type[] types = Assembly.LoadFrom(Path.GetFullPath(args[0])).GetExportedTypes();
            PlugIn plugIn = (PlugIn)Activator.CreateInstance(types.Single(t => t.IsSubclassOf(typeof(PlugIn))));
            string errorMessage = string.Empty;
            if (plugIn.Load(ref errorMessage) != LoadReturnCode.Success)
            {
                RhinoApp.WriteLine("Unable to load plug-in: {0}", errorMessage);
                return 1;
            }
            List<Command> commands = types.Where(t => t.IsSubclassOf(typeof(Command)) && !t.IsAbstract)
                .Select(t => (Command)Activator.CreateInstance(t)).ToList();
            RhinoDoc doc = RhinoDoc.CreateHeadless(null);

            while (true)
            {
                RhinoApp.Write("Command: ");
                string name = Console.ReadLine();
                if (name == null)
                    return 0;
                name = name.Trim();
                if (name.Length == 0)
                    continue;
                // Command names are matched as Rhino matches them, whatever their case.
                Command command = commands.Find(c => string.Equals(c.EnglishName, name, StringComparison.OrdinalIgnoreCase));
                if (command == null)
                {
                    RhinoApp.WriteLine("Unknown command: {0}", name);
                    continue;
                }
                try
                {
                    // This stub runs every command in RunMode.Interactive, unlike Rhino, which
                    // passes RunMode.Scripted when a command is run from a script or macro.
                    RhinoApp.WriteLine(string.Format("{0}: {1}", command.EnglishName, command.Run(doc, RunMode.Interactive)));
                }
                catch (Exception e)
                {
                    RhinoApp.WriteLine(string.Format("An exception occurred in {0}: {1}: {2}", command.EnglishName, e.GetType().FullName, e.Message));
                }
            }
        }
    }
}
