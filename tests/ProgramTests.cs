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

        // Runs the built program as its own process, with ComSpec set to stubs/cmd, and returns its whole output.
        static string Run(string path, params string[] files)
        {
            ProcessStartInfo si = new ProcessStartInfo(Environment.ProcessPath);
            si.ArgumentList.Add(Path.Combine(Folder, "VissageFrontTest.dll"));
            foreach (string file in files)
                si.ArgumentList.Add(file);
            si.WorkingDirectory = Folder;
            si.RedirectStandardOutput = true;
            si.Environment["ComSpec"] = Path.Combine(Stubs, "cmd");
            si.Environment["PATH"] = path;
            Process p = Process.Start(si);
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        static string JavaLine(string files)
        {
            return "java -Xmx" + (int)(Environment.SystemPageSize * 0.8) + "m -jar " + Folder + "/vissage.jar" + files + "\n";
        }

        [Fact]
        public void NoJavaOnPathSaysSoAndStartsNothing()
        {
            Assert.Equal("Couldn't find Java...Install it first.\n", Run("/usr/bin", "a.vis"));
        }

        [Fact]
        public void FilesGivenAreHandedToVissageJarPastEmptyPathEntries()
        {
            Assert.Equal(JavaLine(" a.vis b.vis"), Run("/usr/bin::" + Stubs, "a.vis", "b.vis"));
        }

        [Fact]
        public void NoFilesGivenSaysSoAndStartsVissageJarAlone()
        {
            Assert.Equal("No Files Given.\n" + JavaLine(""), Run(Stubs));
        }
    }
}
