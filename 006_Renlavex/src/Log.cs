/*
 * Appends lines stamped with the time to a log file under GameplayLogs in the working directory,
 * named by the date and by Id; an Id of "3" gives a name ending in "(3).log". WriteStartGame
 * creates the folder, which WriteLine does not do.
 */
using System;
using System.IO;
using UnityEngine;

public class Log
{
    /// <summary>
    /// Fixed once, when the class is initialized, so a session that runs past midnight keeps
    /// writing to the first day's file.
    /// </summary>
    static string filename = DateTime.Now.ToString("yyyy-MM-dd");
    public static string Id = "0";
    public static string path => $"GameplayLogs/{filename}({Id}).log";

    public static void WriteStartGame()
    {
        if (!Directory.Exists("GameplayLogs"))
            Directory.CreateDirectory("GameplayLogs");
        File.AppendAllText(path, "\\\\----------------------------------------------------------------\r\n");
        WriteLine("START GAME");
    }

    public static void WriteEndGame()
    {
        WriteLine("END GAME");
    }

    public static void WriteLine(string contents)
    {
        string date = DateTime.Now.ToString("HH:mm:ss.fffff yyyy-MM-dd");
        File.AppendAllText(path, date + "\t" +contents + "\r\n");
    }
}
