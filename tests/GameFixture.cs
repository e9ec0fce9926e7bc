using System;
using System.IO;
using System.Reflection;
using System.Threading;
using BepInEx;
using CelticArmory;

namespace CelticArmory.Tests;

/// <summary>
/// Does the host's part once, as the game does: a translation file beside the plug-in, then the
/// loader creates the plug-in and calls Awake, then ZNetScene and ObjectDB wake. The console is
/// kept, for the plug-in's log lines.
/// </summary>
public sealed class GameFixture : IDisposable
{
    public static readonly string CfgPath = Path.Combine(Paths.ConfigPath, "Hollowmere.CelticArmory.cfg");
    private static readonly string TranslationPath = Path.Combine(AppContext.BaseDirectory, "CelticArmory.English.yml");

    private readonly StringWriter _log = new();
    private readonly TextWriter _console;

    public GameFixture()
    {
        _console = TextWriter.Synchronized(_log);
        Console.SetOut(_console);
        File.Delete(CfgPath);
        File.WriteAllText(TranslationPath, "teq_celt_knife: Celtic knife\n");
        Plugin = new CelticArmoryPlugin();
        Plugin.Awake();
        CfgAtStart = File.ReadAllText(CfgPath);
        new ZNetScene().Awake();
        new ObjectDB().Awake();
    }

    public CelticArmoryPlugin Plugin { get; }
    public string CfgAtStart { get; }

    public string Log
    {
        get { lock (_console) return _log.ToString(); }
    }

    public void ClearLog()
    {
        lock (_console) _log.GetStringBuilder().Clear();
    }

    /// <summary>Waits until the config watcher has logged nothing for half a second.</summary>
    public void Settle()
    {
        for (int length = -1; length != Log.Length; Thread.Sleep(500)) length = Log.Length;
    }

    public static T Private<T>(string name) =>
        (T)typeof(CelticArmoryPlugin).GetField(name, BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null)!;

    public void Call(string method, params object?[] args) =>
        typeof(CelticArmoryPlugin).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(Plugin, args);

    public void Dispose() => File.Delete(TranslationPath);
}
