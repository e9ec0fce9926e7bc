/*
 * Checks the plug-in after the shared fixture's single start-up: the config file written at start,
 * the server-sync registration of the lock entry, the recipes and prefabs handed to ObjectDB and
 * ZNetScene, the reload done by the config watcher, saving in OnDestroy, and the translation file.
 * All tests share one GameFixture, so they share the config file, the lock entry and the captured
 * log. Both tests that write the file or the entry call Settle first, so that watcher output from
 * earlier writes has ended before they act. The plug-in's private members are reached through the
 * fixture's reflection helpers.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BepInEx.Configuration;
using ServerSync;
using Xunit;
using Toggle = CelticArmory.CelticArmoryPlugin.Toggle;

namespace CelticArmory.Tests;

public class PluginTests : IClassFixture<GameFixture>
{
    private readonly GameFixture _game;

    public PluginTests(GameFixture game) => _game = game;

    /// <summary>
    /// Reads the plug-in's private static field on each use, so it gives whatever entry that field
    /// holds at the time.
    /// </summary>
    private static ConfigEntry<Toggle> Lock => GameFixture.Private<ConfigEntry<Toggle>>("_serverConfigLocked");

    /// <summary>
    /// Polls up to 100 times at 100 ms, about ten seconds at most, and returns quietly on time-out,
    /// so the assertion after it is what reports a failure.
    /// </summary>
    private static void WaitFor(Func<bool> condition)
    {
        for (int tries = 0; tries < 100 && !condition(); tries++) Thread.Sleep(100);
    }

    [Fact]
    public void Start_WritesTheLockEntryTaggedAsSynced()
    {
        // Splitting on '\n' and trimming drops the '\r' that WriteLine leaves on Windows, so the
        // lines can be matched exactly.
        string[] lines = _game.CfgAtStart.Split('\n').Select(line => line.Trim()).ToArray();
        Assert.Contains("[1 - General]", lines);
        Assert.Contains(lines, line => line.StartsWith("## If on,") && line.EndsWith(" [Synced with Server]"));
        Assert.Contains("Lock Configuration = On", lines);
    }

    [Fact]
    public void LockEntry_IsSyncedAndLocking()
    {
        ConfigSync sync = GameFixture.Private<ConfigSync>("ConfigSync");
        Assert.Equal(("CelticArmory", "2.3.0", "2.3.0"), (sync.DisplayName, sync.CurrentVersion, sync.MinimumRequiredVersion));
        // Assert.Single also fails if the lock entry was added twice or if any other entry was
        // synced.
        OwnConfigEntryBase synced = Assert.Single(sync.allConfigs);
        Assert.Same(Lock, synced.BaseConfig);
        Assert.True(synced.SynchronizedConfig);
        Assert.Same(synced, sync.LockingConfig);
    }

    [Fact]
    public void ObjectDB_GetsEachItemWithItsRecipe()
    {
        Assert.Equal(48, ObjectDB.instance.m_recipes.Count);
        Recipe warfalx = ObjectDB.instance.m_recipes.Single(recipe => recipe.m_item.name == "teq_celt_warfalx_iron");
        Assert.Contains(warfalx.m_item, ObjectDB.instance.m_items);
        Assert.Equal(("forge", 1, 1), (warfalx.m_craftingStation.name, warfalx.m_minStationLevel, warfalx.m_amount));
        // Materials come in order of first mention, with the craft list searched before the
        // upgrade list, as amount/amountPerLevel. A material that only the craft list names gets 0
        // per level, as in TrophyDraugrElite 1/0. LeatherScraps 9/3 means 9 to craft and 3 per
        // upgrade level.
        Assert.Equal(new[] { "TrophyDraugrElite 1/0", "FineWood 8/0", "Iron 40/20", "LeatherScraps 9/3" },
            warfalx.m_resources.Select(requirement =>
                $"{requirement.m_resItem.name} {requirement.m_amount}/{requirement.m_amountPerLevel}"));
        Recipe wood = ObjectDB.instance.m_recipes.Single(recipe => recipe.m_item.name == "teq_celt_shield_celticwood");
        Assert.Equal("piece_workbench", wood.m_craftingStation.name);
        Recipe round1 = ObjectDB.instance.m_recipes.Single(recipe => recipe.m_item.name == "teq_celt_shield_round1");
        Assert.Equal(1, round1.m_amount);
    }

    [Fact]
    public void ZNetScene_GetsEachPrefabOnce()
    {
        string[] names = ZNetScene.instance.m_prefabs.Select(prefab => prefab.name).ToArray();
        Assert.Equal(2 + 20 + 48, names.Length);
        Assert.Equal(names.Length, names.Distinct().Count());
        Assert.Contains("teq_cel_vfx_arrowhit", names);
        Assert.Contains("teq_cel_sfx_wood_blocked", names);
        Assert.Contains("teq_celt_staff_wood", names);
    }

    [Fact]
    public void Reload_TakesEditsKeepsBadValuesAndIgnoresAMissingFile()
    {
        // Settle first, so that watcher output left over from earlier file writes does not land
        // during this test.
        _game.Settle();
        // The value is set to On in memory, so that reading Off from the file is a visible change.
        Lock.Value = Toggle.On;
        // Rewriting the file fires the plug-in's watcher, which reloads on another thread, so the
        // test waits for the value rather than checking it at once.
        File.WriteAllText(GameFixture.CfgPath, "[1 - General]\nLock Configuration = Off\n");
        WaitFor(() => Lock.Value == Toggle.Off);
        Assert.Equal(Toggle.Off, Lock.Value);
        Assert.Contains("[Debug  :CelticArmory] ReadConfigValues called", _game.Log);

        // "Maybe" names no Toggle value, so the stub's parse throws, the plug-in logs the two
        // error lines, and the value stays Off.
        File.WriteAllText(GameFixture.CfgPath, "[1 - General]\nLock Configuration = Maybe\n");
        WaitFor(() => _game.Log.Contains("Please check your config entries for spelling and format!"));
        Assert.Contains("[Error  :CelticArmory] There was an issue loading your Hollowmere.CelticArmory.cfg", _game.Log);
        Assert.Contains("[Error  :CelticArmory] Please check your config entries for spelling and format!", _game.Log);
        Assert.Equal(Toggle.Off, Lock.Value);

        // Settle and ClearLog come after the delete, so that output from the watcher's own
        // deletion event is not counted. The direct call with a Deleted event then shows that the
        // handler neither reloads nor logs when the file is missing.
        File.Delete(GameFixture.CfgPath);
        _game.Settle();
        _game.ClearLog();
        _game.Call("ReadConfigValues", this, new FileSystemEventArgs(WatcherChangeTypes.Deleted, "", ""));
        Assert.Equal(Toggle.Off, Lock.Value);
        Assert.DoesNotContain("ReadConfigValues called", _game.Log);
    }

    [Fact]
    public void OnDestroy_SavesTheValueInMemory()
    {
        _game.Settle();
        // The present value is flipped rather than set to a fixed one, because test order isn't
        // fixed and the reload test may have left it Off.
        Toggle changed = Lock.Value == Toggle.On ? Toggle.Off : Toggle.On;
        Lock.Value = changed;
        _game.Call("OnDestroy");
        Assert.Contains($"Lock Configuration = {changed}", File.ReadAllText(GameFixture.CfgPath));
    }

    [Fact]
    public void Translations_BesideThePlugin_ReachTheGame()
    {
        // The fixture writes this key's English file beside the test assembly before the plug-in
        // starts.
        Assert.Equal("Celtic knife", Localization.instance.Localize("$teq_celt_knife"));
    }
}
