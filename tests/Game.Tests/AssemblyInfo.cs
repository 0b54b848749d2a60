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
    }
}
