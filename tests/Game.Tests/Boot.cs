using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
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
        Achivements.singleton = null;
        Helpers.DataCont = null;
        GunDefinition.allMyGuns = null;
        if (scene >= 0) Host.Start(scene);
    }

    static readonly PropertyInfo[] modes = typeof(Constants).GetProperties(BindingFlags.Public | BindingFlags.Static);
    static object[] fromSettings;

    [ModuleInitializer]
    internal static void Read() => fromSettings = modes.Select(p => p.GetValue(null)).ToArray();

    // Puts the modes back as the settings file has them, after a test that changed them.
    public static void Modes()
    {
        for (int i = 0; i < modes.Length; i++) if (modes[i].CanWrite) modes[i].SetValue(null, fromSettings[i]);
    }
}
