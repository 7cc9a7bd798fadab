// Stand-in for 3ds Max's ManagedServices assembly: 3ds Max is not available here, so each
// command is written as one line to standard output instead of being evaluated.
using System;

namespace ManagedServices
{
    public static class MaxscriptSDK
    {
        public static bool ExecuteMaxscriptCommand(string command)
        {
            Console.WriteLine(command);
            return true;
        }

        public static string ExecuteStringMaxscriptQuery(string query)
        {
            Console.WriteLine(query);
            return "";
        }
    }
}
