// Small replacement for the ItemManager library, which is not on these machines. Items and prefabs
// come from a mod's embedded asset bundle; Harmony postfixes on the game's ZNetScene.Awake and
// ObjectDB.Awake hand them to the game, with one recipe per item and crafting station. Stations and
// materials are found by name in the game; a name that the game lacks is logged and left out.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace ItemManager
{
    public class CraftingStationList
    {
        internal readonly List<(string station, int level)> Stations = new();

        public void Add(string station, int level) => Stations.Add((station, level));
    }

    public class RequirementList
    {
        internal readonly List<(string itemName, int amount)> Requirements = new();

        /// <summary>Every call gives quality 0, so it is accepted and not kept.</summary>
        public void Add(string itemName, int amount, int quality = 0) => Requirements.Add((itemName, amount));
    }

    public class Item
    {
        internal static readonly List<Item> RegisteredItems = new();

        public readonly GameObject Prefab;
        public readonly CraftingStationList Crafting = new();
        public readonly RequirementList RequiredItems = new();
        public readonly RequirementList RequiredUpgradeItems = new();
        public int CraftAmount = 1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Item(string assetBundleFileName, string prefabName, string folderName = "assets")
        {
            AssetBundle bundle = PrefabManager.RegisterAssetBundle(Assembly.GetCallingAssembly(),
                assetBundleFileName, folderName);
            Prefab = PrefabManager.RegisterPrefab(bundle, prefabName);
            RegisteredItems.Add(this);
        }

        /// <summary>Each material once, with its craft amount and its per-level upgrade amount.</summary>
        internal IEnumerable<(string itemName, int amount, int amountPerLevel)> MergedRequirements()
        {
            List<string> names = RequiredItems.Requirements.Concat(RequiredUpgradeItems.Requirements)
                .Select(requirement => requirement.itemName).Distinct().ToList();
            return names.Select(name => (name, AmountOf(RequiredItems, name), AmountOf(RequiredUpgradeItems, name)));
        }

        private static int AmountOf(RequirementList list, string itemName) =>
            list.Requirements.Where(requirement => requirement.itemName == itemName)
                .Sum(requirement => requirement.amount);
    }

    public static class PrefabManager
    {
        private static readonly Dictionary<string, AssetBundle> LoadedBundles = new();
        private static readonly List<GameObject> Prefabs = new();
        private static readonly ManualLogSource Log = Logger.CreateLogSource("ItemManager");

        static PrefabManager()
        {
            Harmony harmony = new("org.bepinex.helpers.ItemManager");
            harmony.Patch(AccessTools.DeclaredMethod(typeof(ZNetScene), nameof(ZNetScene.Awake)),
                postfix: new HarmonyMethod(AccessTools.DeclaredMethod(typeof(PrefabManager), nameof(Patch_ZNetSceneAwake))));
            harmony.Patch(AccessTools.DeclaredMethod(typeof(ObjectDB), nameof(ObjectDB.Awake)),
                postfix: new HarmonyMethod(AccessTools.DeclaredMethod(typeof(PrefabManager), nameof(Patch_ObjectDBAwake))));
        }

        /// <summary>Loads the calling mod's embedded resource folderName/assetBundleFileName once.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AssetBundle RegisterAssetBundle(string assetBundleFileName, string folderName = "assets") =>
            RegisterAssetBundle(Assembly.GetCallingAssembly(), assetBundleFileName, folderName);

        internal static AssetBundle RegisterAssetBundle(Assembly mod, string assetBundleFileName, string folderName)
        {
            string resourceName = mod.GetManifestResourceNames()
                .Single(name => name.EndsWith($"{folderName}.{assetBundleFileName}"));
            if (!LoadedBundles.TryGetValue(resourceName, out AssetBundle? bundle))
            {
                using var stream = mod.GetManifestResourceStream(resourceName)!;
                LoadedBundles[resourceName] = bundle = AssetBundle.LoadFromStream(stream);
            }

            return bundle;
        }

        public static GameObject RegisterPrefab(AssetBundle assets, string prefabName)
        {
            GameObject prefab = assets.LoadAsset<GameObject>(prefabName);
            Prefabs.Add(prefab);
            return prefab;
        }

        private static void Patch_ZNetSceneAwake(ZNetScene __instance)
        {
            foreach (GameObject prefab in Prefabs.Where(prefab => !__instance.m_prefabs.Contains(prefab)))
                __instance.m_prefabs.Add(prefab);
        }

        private static void Patch_ObjectDBAwake(ObjectDB __instance)
        {
            foreach (Item item in Item.RegisteredItems)
            {
                if (!__instance.m_items.Contains(item.Prefab)) __instance.m_items.Add(item.Prefab);
                List<Piece.Requirement> resources = new();
                foreach ((string itemName, int amount, int amountPerLevel) in item.MergedRequirements())
                {
                    GameObject? resItem = __instance.GetItemPrefab(itemName);
                    if (resItem == null)
                        Log.LogError($"The material {itemName} of {item.Prefab.name} is not in the game");
                    else
                        resources.Add(new Piece.Requirement
                            { m_resItem = resItem, m_amount = amount, m_amountPerLevel = amountPerLevel });
                }

                foreach ((string station, int level) in item.Crafting.Stations)
                {
                    GameObject? craftingStation = ZNetScene.instance.GetPrefab(station);
                    if (craftingStation == null)
                    {
                        Log.LogError($"The crafting station {station} of {item.Prefab.name} is not in the game");
                        continue;
                    }

                    __instance.m_recipes.Add(new Recipe
                    {
                        m_item = item.Prefab, m_amount = item.CraftAmount, m_craftingStation = craftingStation,
                        m_minStationLevel = level, m_resources = resources.ToArray()
                    });
                }
            }
        }
    }
}
