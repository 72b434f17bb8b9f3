/*
 * Runs the plug-in's load and its commands through the same internal entry points the host calls,
 * and checks both the Result and the exact text written to the console. Run swaps Console.Out for
 * a StringWriter around each call and restores it in finally, so each test sees only its own run's
 * output and a failed assertion still leaves the real console in place.
 */
using System;
using System.IO;
using CompilerPluginNamespace;
using Rhino;
using Rhino.Commands;
using Rhino.PlugIns;
using Xunit;

namespace CompilerPluginNamespace.Tests
{
    /// <summary>
    /// Runs the plug-in and its commands as the host does, on the test scripts in ScriptCode.resx.
    /// One class, so that no two tests write to the console at once.
    /// </summary>
    public class CompilerPluginTests
    {
        /// <summary>
        /// Returns all that the command wrote during the run. The expected Result is asserted
        /// inside the try, so a mismatch throws only after finally has restored the console.
        /// </summary>
        private static string Run(Command command, RhinoDoc doc, Result expected)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(expected, command.Run(doc, RunMode.Interactive));
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void PlugInLoadsWithTheBaseCode()
        {
            string errorMessage = string.Empty;
            Assert.Equal(LoadReturnCode.Success, new CompilerPlugin().Load(ref errorMessage));
        }

        [Theory]
        [InlineData(typeof(Command_CALMETEC_AnnualDaylight))]
        [InlineData(typeof(Command_CALMETEC_OutdoorWindAnalysis))]
        [InlineData(typeof(Command_CALMETEC_RadiationAnalysis))]
        [InlineData(typeof(Command_CALMETEC_SD_Modeling))]
        [InlineData(typeof(Command_CALMETEC_ShadingFactor))]
        [InlineData(typeof(Command_CALMETEC_ShadowAnalysis))]
        [InlineData(typeof(Command_CALMETEC_TerrainGenerator))]
        [InlineData(typeof(Command_CALMETEC_WindRose))]
        public void CommandRunsItsOwnScriptAsMainOnTheDocument(Type commandType)
        {
            Command command = (Command)Activator.CreateInstance(commandType);
            RhinoDoc doc = RhinoDoc.CreateHeadless(null);
            // The expected text carries the serial number of the document passed in, so output
            // naming any other document fails. A fresh instance is expected to report run 1.
            Assert.Equal(string.Format("{0} ran as __main__ on document {1} run 1\n", command.EnglishName, doc.RuntimeSerialNumber),
                Run(command, doc, Result.Success));
        }

        [Fact]
        public void SecondRunKeepsTheCompiledScriptAndBindsTheNewDocument()
        {
            Command command = new Command_CALMETEC_WindRose();
            // The first run goes to a throwaway document. The second run must name the new
            // document and report run 2, so the same instance carries state from one run to the
            // next.
            Run(command, RhinoDoc.CreateHeadless(null), Result.Success);
            RhinoDoc doc = RhinoDoc.CreateHeadless(null);
            Assert.Equal(string.Format("CALMETEC_WindRose ran as __main__ on document {0} run 2\n", doc.RuntimeSerialNumber),
                Run(command, doc, Result.Success));
        }

        [Fact]
        public void ScriptThatDoesNotCompileFailsOnEveryRun()
        {
            Command command = new Command_jalnoNex();
            // Both runs expect Failure and the same message, so a failed compile must not let a
            // later run succeed.
            for (int run = 0; run < 2; run++)
                Assert.Contains("The script code for jalnoNex could not be retrieved or compiled.",
                    Run(command, RhinoDoc.CreateHeadless(null), Result.Failure));
        }

        [Fact]
        public void MissingEntryThrowsFromDecryptString()
        {
            // Here the exception is expected to escape Run, unlike the Failure result that the
            // jalnoNex test expects.
            Assert.Throws<ArgumentNullException>(() => new Command_CALMETEC_R2R_GenericModel().Run(RhinoDoc.CreateHeadless(null), RunMode.Interactive));
        }
    }
}
