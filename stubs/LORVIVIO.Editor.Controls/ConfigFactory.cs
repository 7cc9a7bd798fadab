// Stand-in for the studio's tools configuration, which is not available here: the tools root
// is the TOOLSROOT environment variable, else the program's own folder.
using System;

namespace LORVIVIO.Base.Configuration
{
    public interface IConfig
    {
        string ToolsRoot { get; }
    }

    public static class ConfigFactory
    {
        public static IConfig CreateConfig()
        {
            return new Config();
        }

        private class Config : IConfig
        {
            public string ToolsRoot
            {
                get
                {
                    return Environment.GetEnvironmentVariable("TOOLSROOT")
                        ?? AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
                }
            }
        }
    }
}
