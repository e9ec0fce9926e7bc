// Does the host's part, no more: the loader creates the plug-in and Unity calls Awake; the game
// wakes ZNetScene, then ObjectDB; Unity calls OnDestroy on quit.
using System;
using System.Linq;
using System.Reflection;
using CelticArmory;

CelticArmoryPlugin plugin = new();
plugin.Awake();
new ZNetScene().Awake();
new ObjectDB().Awake();

foreach (Recipe recipe in ObjectDB.instance.m_recipes)
{
    string materials = string.Join(", ", recipe.m_resources.Select(requirement =>
        $"{requirement.m_resItem.name} {requirement.m_amount}/{requirement.m_amountPerLevel}"));
    Console.WriteLine($"{recipe.m_item.name}: {recipe.m_craftingStation.name} {recipe.m_minStationLevel}, " +
                      $"amount {recipe.m_amount}; {materials}");
}

Console.WriteLine($"{ObjectDB.instance.m_recipes.Count} recipes; {ZNetScene.instance.m_prefabs.Count} prefabs in the scene");
Console.WriteLine("The config watcher runs; press Enter to quit.");
Console.ReadLine();
typeof(CelticArmoryPlugin).GetMethod("OnDestroy", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(plugin, null);
