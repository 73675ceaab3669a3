/*
 * Passes text messages between the game and a message source. The base Communication reads from
 * and writes to the console of ConsoleExperienceManager and ignores its constructor argument.
 * ExternalCommunication instead starts a process and queues each line of its standard output as it
 * arrives. Read hands out one queued line per call, or null when none is waiting, and Write sends
 * a line to the process's standard input. Close kills the process if it is still running.
 */
using System.IO;
using System.Diagnostics;
using System.Collections;
using Renlavex.Api;


abstract class Communication
{
    internal Communication(string argument)
    {

    }

    internal virtual string Read()
    {
        return ConsoleExperienceManager.Console.Dequeue();
    }

    internal virtual void Write(string message)
    {
        ConsoleExperienceManager.Console.message = message;
    }

    internal virtual void Close() { }
}

class ExternalCommunication : Communication
{
    Process subProcess = null;

    /// <summary>
    /// Synchronized because OnOutputDataReceived is raised on a different thread from the one that
    /// calls Read.
    /// </summary>
    Queue inputQueue = Queue.Synchronized(new Queue());

    internal ExternalCommunication(string argument, string arguments = "", string executionId = "0") : base(argument)
    {
        subProcess = new Process();
        // An existing file is started by its full path; any other argument is taken as a program
        // name and looked up on the search path.
        if (File.Exists(argument))
        {
            string executable = Path.GetFullPath(argument);
            subProcess.StartInfo.FileName = executable;
        }
        else
            subProcess.StartInfo.FileName = argument;
        // The execution id is appended as the last argument only when other arguments are given;
        // for example, "-x" with id "3" gives "-x 3".
        if (arguments != "")
            subProcess.StartInfo.Arguments = arguments + " " + executionId;
        subProcess.StartInfo.CreateNoWindow = false;
        // Redirecting standard input and output requires UseShellExecute to be false.
        subProcess.StartInfo.UseShellExecute = false;
        subProcess.StartInfo.RedirectStandardInput = true;
        subProcess.StartInfo.RedirectStandardOutput = true;
        subProcess.StartInfo.RedirectStandardError = false;
        subProcess.EnableRaisingEvents = true;
        subProcess.OutputDataReceived += new DataReceivedEventHandler(OnOutputDataReceived);
        subProcess.Exited += new System.EventHandler(OnExited);
        subProcess.Start();
        subProcess.BeginOutputReadLine();      
    }
    
    void OnOutputDataReceived(object sender, DataReceivedEventArgs e)
    {
        // A null Data marks the end of the output stream and is not queued.
        if (e.Data != null)
            inputQueue.Enqueue(e.Data);
    }

    void OnExited(object sender, System.EventArgs e)
    {
        // Waits until the last output line has been read, so none is lost when the handler goes.
        subProcess.WaitForExit();
        subProcess.OutputDataReceived -= new DataReceivedEventHandler(OnOutputDataReceived);
        subProcess.Exited -= new System.EventHandler(OnExited);
        InGameConsole.WriteLine("ConsoleCommunication has exited.");
    }

    internal override void Close()
    {
        if (subProcess != null && !subProcess.HasExited)
            subProcess.Kill();
    }

    internal override string Read()
    {
        if (inputQueue.Count > 0)
            return inputQueue.Dequeue() as string;
        else
            return null;
    }

    internal override void Write(string message)
    {
        try
        {
            subProcess.StandardInput.WriteLine(message);
        }
        catch
        {   }
    }
}
