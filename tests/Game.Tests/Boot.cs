using System;
using System.IO;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the engine stand-in on a scene with a fresh PlayerPrefs file for each test.
public static class Boot
{
    public static void Fresh(int scene = -1)
    {
        Host.PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Environment.ProcessId + ".json");
        File.Delete(Host.PrefsPath);
        Host.LogWriter = TextWriter.Null;
        Helpers.DataCont = null;
        GunDefinition.allMyGuns = null;
        if (scene >= 0) Host.Start(scene);
    }
}
