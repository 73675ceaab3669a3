namespace Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;

    /// <summary>
    /// A built program of this repository run as a child process, with its standard input and
    /// output redirected, the way its users run it.
    /// </summary>
    public sealed class ChildProgram : IDisposable
    {
        readonly Process process = new Process();
        readonly BlockingCollection<string> output = new BlockingCollection<string>();

        /// <summary>The lines read so far, in order.</summary>
        public readonly List<string> Lines = new List<string>();

        public ChildProgram(string exe, string arguments = "", string workingDirectory = null)
        {
            process.StartInfo.FileName = exe;
            process.StartInfo.Arguments = arguments;
            process.StartInfo.WorkingDirectory = workingDirectory ?? System.IO.Path.GetDirectoryName(exe);
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            process.OutputDataReceived += (s, e) => { if (e.Data == null) output.CompleteAdding(); else output.Add(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
        }

        /// <summary>
        /// The path of a program built beside the tests: folder is the repository folder, name
        /// the assembly name.
        /// </summary>
        public static string Path(string folder, string name)
        {
            var bin = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));
            var root = bin.Parent.Parent.Parent.Parent.FullName;
            return System.IO.Path.Combine(root, folder, "bin", bin.Parent.Name, bin.Name, name + ".exe");
        }

        public void WriteLine(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        /// <summary>The next line, or null when the output ends or none comes in time.</summary>
        public string ReadLine(int milliseconds = 10000)
        {
            string line;
            if (!output.TryTake(out line, milliseconds))
                return null;
            Lines.Add(line);
            return line;
        }

        /// <summary>Reads until a line that matches; fails the test when none comes in time.</summary>
        public string ReadUntil(Func<string, bool> match, int milliseconds = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (true)
            {
                var line = ReadLine(Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds));
                if (line == null)
                    throw new Xunit.Sdk.XunitException("No matching line; read:\n" + string.Join("\n", Lines));
                if (match(line))
                    return line;
            }
        }

        public bool WaitForExit(int milliseconds = 10000)
        {
            return process.WaitForExit(milliseconds);
        }

        public void Dispose()
        {
            try
            {
                if (!process.HasExited)
                    process.Kill();
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
        }
    }
}
