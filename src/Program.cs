using System;
using System.IO;
using System.Diagnostics;

namespace VissageFrontTest
{
    class Program
    {
        static void Main(string[] args)
        {
            // The heap limit is 0.8 times the memory available, in megabytes. The jar path is
            // quoted so that a current folder with spaces stays one argument.
            string startCommand =@"-Xmx" + (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1048576 * 0.8) + @"m -jar """
                + Directory.GetCurrentDirectory() +Path.DirectorySeparatorChar+ "vissage.jar\" ";

            string[] CommLineFiles = Environment.GetCommandLineArgs();
            // just to check that files were given
            if (CommLineFiles.Length > 1)
            {
                // 1st parameter is the path to the executable
                for (int i = 1; i < CommLineFiles.Length; i++) 
                {
                    if (i > 1) 
                        startCommand += " "; // seperate multiple commands with space
                    startCommand += "\"" + CommLineFiles[i] + "\""; // quoted, so a name with spaces stays one argument
                }
            }
            else
            {
                Console.WriteLine("No Files Given.");
            }

            ProcessStartInfo cmdsi = new ProcessStartInfo();
            // ComSpec names the command interpreter, and "/c" runs one command and then exits.
            cmdsi.FileName = Environment.GetEnvironmentVariable("ComSpec");
            cmdsi.RedirectStandardInput = false;
            cmdsi.RedirectStandardOutput = true;
            cmdsi.UseShellExecute = false;
            cmdsi.CreateNoWindow = true;
            cmdsi.Arguments = "/c path";
            Process cmd = Process.Start(cmdsi);
            // Reading all output before WaitForExit keeps a full output pipe from blocking the
            // child while we wait.
            string output = cmd.StandardOutput.ReadToEnd();
            cmd.WaitForExit();

            
            // The shell prints the search path as "PATH=dir1;dir2", so the part after the first
            // '=' is split into directories on ';'. If the output holds no '=', index 1 throws.
            string[] paths = (output.Split('=')[1]).Split(';');
            string java_exe = "";
            bool found = false;

            //go through each dir in path and stop when java.exe is present
            for(int i = 0; i< paths.Length;i++)
            {
                // An entry may be written in quotes, and the quotes are not part of the folder.
                string entry = paths[i].Trim().Trim('"');
                // A trailing or doubled ';' yields empty entries, and these are skipped.
                if (entry.Length == 0)
                    continue;

                //clean and format the result
                string dir = Path.GetFullPath(entry).Trim();
                // The separator is appended so "java.exe" can be joined straight onto the
                // directory.
                dir = dir + Path.DirectorySeparatorChar;
                
                //check the dir contents for java.exe
                if (File.Exists(dir + "java.exe"))
                {
                    java_exe = dir + "java.exe";
                    found = true;
                    break;
                }

            }

            if (found)
            {

                //start vissage.jar with provided args
                Process.Start(java_exe, startCommand);
            }
            else
            {
                Console.WriteLine("Couldn't find Java...Install it first.");
            }
        }
    }
}
