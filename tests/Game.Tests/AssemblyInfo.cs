using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestData
{
    [ModuleInitializer]
    internal static void UseTempDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        // Every WWW request goes to a closed port on this machine: the game takes its offline branch.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
    }
}
