using System;
using System.IO;

// The 3ds Max stand-in writes commands to the one process-wide standard output.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LORVIVIO.TechArt.Tests
{
    internal static class StandardOutput
    {
        public static string[] Capture(Action action)
        {
            TextWriter original = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally, so a throwing action still leaves the console writing to
                // its original output.
                Console.SetOut(original);
            }
            return writer.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
