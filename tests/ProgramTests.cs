using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace VissageFrontTest.Tests
{
    public class ProgramTests
    {
        static readonly string Folder = Path.GetFullPath(AppContext.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar);
        static readonly string Stubs = Path.GetFullPath(Path.Combine(Folder, "..", "..", "..", "..", "stubs"));
        // The current folder the program runs in has a space in its name.
        static readonly string Current = Directory.CreateDirectory(Path.Combine(Folder, "current folder")).FullName;

        // Runs the built program as its own process in Current, with ComSpec set to stubs/cmd, and returns its whole output.
        static string Run(string path, params string[] files)
        {
            ProcessStartInfo si = new ProcessStartInfo(Environment.ProcessPath);
            si.ArgumentList.Add(Path.Combine(Folder, "VissageFrontTest.dll"));
            foreach (string file in files)
                si.ArgumentList.Add(file);
            si.WorkingDirectory = Current;
            si.RedirectStandardOutput = true;
            si.Environment["ComSpec"] = Path.Combine(Stubs, "cmd");
            si.Environment["PATH"] = path;
            Process p = Process.Start(si);
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        // stubs/java.exe prints "java" and then each argument on a line of its own.
        static string JavaLines(params string[] files)
        {
            string heap = "-Xmx" + (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1048576 * 0.8) + "m";
            return "java\n" + heap + "\n-jar\n" + Current + "/vissage.jar\n" + string.Concat(Array.ConvertAll(files, f => f + "\n"));
        }

        [Fact]
        public void NoJavaOnPathSaysSoAndStartsNothing()
        {
            Assert.Equal("Couldn't find Java...Install it first.\n", Run("/usr/bin", "a.vis"));
        }

        [Fact]
        public void FilesGivenAreHandedToVissageJarPastEmptyPathEntries()
        {
            Assert.Equal(JavaLines("a b.vis", "c.vis"), Run("/usr/bin::" + Stubs, "a b.vis", "c.vis"));
        }

        [Fact]
        public void NoFilesGivenSaysSoAndStartsVissageJarAlone()
        {
            Assert.Equal("No Files Given.\n" + JavaLines(), Run(Stubs));
        }
    }
}
