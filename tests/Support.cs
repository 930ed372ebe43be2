using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the player as its host does, on a fresh data folder that holds the tests' own session.</summary>
static class Run
{
    public static string Start(params string[] scenes)
    {
        // A unique folder per run, so screenshots from earlier runs can't break the single-file
        // check.
        string dir = Path.Combine(Path.GetTempPath(), "okscend_test_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "StreamingAssets", "XmlData"));
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "u3d_data.xml"), Path.Combine(dir, "StreamingAssets", "XmlData", "u3d_data.xml"));
        // Host output is dropped during tests.
        Host.Output = line => { };
        Host.Start(dir, scenes);
        return dir;
    }

    /// <summary>A device locale that writes decimals with a comma and groups thousands with a dot.</summary>
    public static CultureInfo Comma()
    {
        // InvariantCulture is read-only, so its separators can only be changed on a clone.
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        return comma;
    }
}
