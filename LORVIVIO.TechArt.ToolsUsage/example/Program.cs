using System;
using LORVIVIO.TechArt.ToolsUsage;

/// <summary>
/// Records one tool use: ToolsUsageExample toolName toolPath userName userType location project
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        new Utility().AddToolUsageRecord(args[0], args[1], args[2], args[3], args[4], args[5], DateTime.Now);
    }
}
