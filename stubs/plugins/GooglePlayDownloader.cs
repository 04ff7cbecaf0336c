// Stands in for the expansion-file (OBB) downloader plug-in (GooglePlayDownloader): the expansion
// file is a file on this machine, named by obbFile (the host's --obb option), else by the
// environment variable GAME_OBB, else ~/.game/main.obb. There is no network: a fetch only logs.
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static string obbFile;

    static string MainFile()
    {
        return Path.GetFullPath(obbFile ?? Environment.GetEnvironmentVariable("GAME_OBB")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game", "main.obb"));
    }

    public static string GetExpansionFilePath()
    {
        return Path.GetDirectoryName(MainFile());
    }

    public static string GetMainOBBPath(string expansionPath)
    {
        string path = Path.Combine(expansionPath, Path.GetFileName(MainFile()));
        return File.Exists(path) ? path : null;
    }

    public static void FetchOBB()
    {
        Engine.Log("[obb] fetch " + MainFile());
    }
}
