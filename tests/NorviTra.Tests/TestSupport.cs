using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

// The tests share the program's files (Lang\Default.dll, Log\...) in the output folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorviTra.Tests
{
    internal static class TestSupport
    {
        /// <summary>
        /// xunit gives the test domain a base folder with no trailing separator, where the program
        /// always has one and appends file names to it; give it the separator before any test runs.
        /// </summary>
        [ModuleInitializer]
        internal static void EndBaseDirectoryWithSeparator()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            if (!domain.BaseDirectory.EndsWith("/"))
            {
                AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(domain);
                setup.ApplicationBase = domain.BaseDirectory + "/";
            }
        }

        public static string BaseDir => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>The folder that holds NorviTra.sln.</summary>
        public static string RepoRoot
        {
            get
            {
                DirectoryInfo dir = new DirectoryInfo(BaseDir);
                while (!File.Exists(Path.Combine(dir.FullName, "NorviTra.sln")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }

        /// <summary>Today's SimpleLog file, as SimpleLog names it.</summary>
        public static string TodayLog => Path.Combine(BaseDir, "Log", DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("yyyyMMdd") + ".txt");

        /// <summary>Restores a file that a test changes, when the test ends.</summary>
        public sealed class FileRestorer : IDisposable
        {
            private readonly string path;
            private readonly byte[] content;

            public FileRestorer(string path)
            {
                this.path = path;
                content = File.Exists(path) ? File.ReadAllBytes(path) : null;
            }

            public void Dispose()
            {
                if (content != null) File.WriteAllBytes(path, content);
                else File.Delete(path);
            }
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}
