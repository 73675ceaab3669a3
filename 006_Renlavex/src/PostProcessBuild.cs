#if UNITY_EDITOR
using UnityEngine;
using UnityEditor;
using UnityEditor.Callbacks;
using System.IO;

public static class PostProcessBuild
{
    [PostProcessBuild]
    private static void MoveStartupScript(BuildTarget target, string pathToBuiltProject)
    {
        // This path is relative to the working directory. An existing script at the build location
        // is never overwritten.
        var source = "../StartupScript/StartRenlavex.cmd";
        var targetLocation = Path.GetDirectoryName(pathToBuiltProject);
        if(!File.Exists(targetLocation+"/StartRenlavex.cmd"))
            File.Copy(source, targetLocation + "/StartRenlavex.cmd");


    }
}
#endif
