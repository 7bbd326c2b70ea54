using System;
using System.IO;

namespace OverseerWrapper.Example
{
    /// <summary>
    /// The host's part: reads a key file and a farm input file through EngineWrapper, prints the
    /// engine version, evaluates the farm and prints the output or the engine's message.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string here = AppDomain.CurrentDomain.BaseDirectory;
            string keyFile = args.Length > 0 ? args[0] : Path.Combine(here, "key.xml");
            string farmFile = args.Length > 1 ? args[1] : Path.Combine(here, "farm.xml");

            var wrapper = new EngineWrapper(keyFile, farmFile, Path.GetFileName(farmFile));
            Console.WriteLine("Engine version: " + wrapper.GetVersion());
            try
            {
                Console.WriteLine(wrapper.Evaluate());
                return 0;
            }
            catch (Exception e) when (e is EvaluationException || e is ConversionException)
            {
                Console.WriteLine("The engine did not evaluate the farm: " + e.Message);
                return 1;
            }
        }
    }
}
