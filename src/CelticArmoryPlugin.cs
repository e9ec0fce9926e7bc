using System;
using System.IO;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using JetBrains.Annotations;
using ServerSync;
using UnityEngine;

namespace CelticArmory
{
    /// <summary>
    /// The plugin metadata comes from the constants below, and the GUID must be unique among loaded
    /// plugins.
    /// </summary>
    [BepInPlugin(ModGUID, ModName, ModVersion)]
    public class CelticArmoryPlugin : BaseUnityPlugin
    {
        internal const string ModName = "CelticArmory";
        internal const string ModVersion = "2.3.0";
        internal const string Author = "Hollowmere";
        /// <summary>
        /// The GUID is the single identity of the plugin. The BepInEx plugin id, the Harmony id,
        /// the ServerSync name and the config file name all derive from it. Changing it leaves
        /// existing cfg files behind and breaks sync with peers still using the old value.
        /// </summary>
        private const string ModGUID = Author + "." + ModName;
        private static string ConfigFileName = ModGUID + ".cfg";
        /// <summary>
        /// This must name the same file BepInEx opens for this plugin's Config, which is named from
        /// the GUID plus ".cfg" in the config folder. Otherwise the watcher and the existence check
        /// in ReadConfigValues follow a file that is never loaded.
        /// </summary>
        private static string ConfigFileFullPath = BepInEx.Paths.ConfigPath + System.IO.Path.DirectorySeparatorChar + ConfigFileName;
        internal static string ConnectionError = "";

        /// <summary>
        /// The Harmony instance uses the GUID as its id, so this plugin's patches can be told apart
        /// from those of other plugins.
        /// </summary>
        private readonly Harmony _harmony = new(ModGUID);

        /// <summary>
        /// Log messages from this plugin appear under the ModName source.
        /// </summary>
        public static readonly ManualLogSource CelticArmoryLogger =
            BepInEx.Logging.Logger.CreateLogSource(ModName);

        /// <summary>
        /// MinimumRequiredVersion equals CurrentVersion, so a peer running a lower version of this
        /// mod is treated as incompatible. Bumping ModVersion raises the minimum along with it.
        /// </summary>
        private static readonly ConfigSync ConfigSync = new(ModGUID)
            {
                DisplayName = ModName, CurrentVersion = ModVersion, MinimumRequiredVersion = ModVersion
            };

        private static ConfigEntry<Toggle> _serverConfigLocked = null!;
        private static ConfigEntry<Toggle> _recipeIsActiveConfig = null!;

        /// <summary>
        /// BepInEx stores an enum in the cfg file by name, so "On" and "Off" are what users edit.
        /// The numeric values matter only within code.
        /// </summary>
        public enum Toggle
        {
            On = 1,
            Off = 0
        }

        public void Awake()
        {
            // Translations are loaded first in Awake, before any config entry or item is created.
            LocalizationManager.Localizer.Load();

            // The lock entry is bound through config(), so the lock itself is a synced setting. It
            // defaults to On, so on a server running the mod, synced values are controlled by
            // admins only.
            _serverConfigLocked = config("1 - General", "Lock Configuration", Toggle.On,
                "If on, the configuration is locked and can be changed by server admins only.");
            // This makes the entry the lock switch for every synced entry. It needs the bound
            // ConfigEntry, so it must come after the line above. The return value is not used,
            // hence the discard.
            _ = ConfigSync.AddLockingConfigEntry(_serverConfigLocked);

            #region

            // Each Item loads prefabName from the named asset bundle, and that string must match
            // the prefab inside the bundle exactly. The local variable name has no effect on which
            // item is created. Crafting.Add gives the station prefab name and the minimum station
            // level. RequiredItems is the cost of the first craft, RequiredUpgradeItems is the
            // cost used when raising quality, and CraftAmount 1 yields one item per craft.
            ItemManager.Item mudFilledWheelPiece = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_warfalx_iron");
            // The three warfalx tiers keep the upgrade metal at half the crafting metal: 40 to 20
            // Iron, 60 to 30 Silver, 60 to 30 BlackMetal. A new tier would follow the same ratio.
            mudFilledWheelPiece.Crafting.Add("forge", 1);
            mudFilledWheelPiece.RequiredItems.Add("TrophyDraugrElite", 1, 0);
            mudFilledWheelPiece.RequiredItems.Add("FineWood", 8, 0);
            mudFilledWheelPiece.RequiredItems.Add("Iron", 40, 0);
            mudFilledWheelPiece.RequiredItems.Add("LeatherScraps", 9, 0);
            mudFilledWheelPiece.RequiredUpgradeItems.Add("Iron", 20, 0);
            mudFilledWheelPiece.RequiredUpgradeItems.Add("LeatherScraps", 3, 0);
            mudFilledWheelPiece.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece2 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_warfalx_silver");
            mudFilledWheelPiece2.Crafting.Add("forge", 1);
            mudFilledWheelPiece2.RequiredItems.Add("TrophyFenring", 1, 0);
            mudFilledWheelPiece2.RequiredItems.Add("FineWood", 8, 0);
            mudFilledWheelPiece2.RequiredItems.Add("Silver", 60, 0);
            mudFilledWheelPiece2.RequiredItems.Add("Iron", 10, 0);
            mudFilledWheelPiece2.RequiredUpgradeItems.Add("Silver", 30, 0);
            mudFilledWheelPiece2.RequiredUpgradeItems.Add("Iron", 5, 0);
            mudFilledWheelPiece2.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece3 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_warfalx_blackmetal");
            mudFilledWheelPiece3.Crafting.Add("forge", 1);
            mudFilledWheelPiece3.RequiredItems.Add("TrophyGoblin", 2, 0);
            mudFilledWheelPiece3.RequiredItems.Add("BlackMetal", 60, 0);
            mudFilledWheelPiece3.RequiredItems.Add("LinenThread", 9, 0);
            mudFilledWheelPiece3.RequiredUpgradeItems.Add("BlackMetal", 30, 0);
            mudFilledWheelPiece3.RequiredUpgradeItems.Add("LinenThread", 3, 0);
            mudFilledWheelPiece3.CraftAmount = 1;
            // The greatspear tiers follow the same halving rule: 8 to 4 Bronze, 30 to 15 Iron, 20
            // to 10 Silver, 30 to 15 BlackMetal.
            ItemManager.Item celticItem = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_greatspear_bronze");
            celticItem.Crafting.Add("forge", 1);
            celticItem.RequiredItems.Add("FineWood", 10, 0);
            celticItem.RequiredItems.Add("Bronze", 8, 0);
            celticItem.RequiredItems.Add("LeatherScraps", 2, 0);
            celticItem.RequiredUpgradeItems.Add("Bronze", 4, 0);
            celticItem.CraftAmount = 1;
            ItemManager.Item celticItem3 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_greatspear_iron");
            celticItem3.Crafting.Add("forge", 1);
            celticItem3.RequiredItems.Add("FineWood", 10, 0);
            celticItem3.RequiredItems.Add("Iron", 30, 0);
            celticItem3.RequiredItems.Add("LeatherScraps", 2, 0);
            celticItem3.RequiredUpgradeItems.Add("Iron", 15, 0);
            celticItem3.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece9 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_greatspear_silver");
            mudFilledWheelPiece9.Crafting.Add("forge", 1);
            mudFilledWheelPiece9.RequiredItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece9.RequiredItems.Add("Silver", 20, 0);
            mudFilledWheelPiece9.RequiredItems.Add("Iron", 40, 0);
            mudFilledWheelPiece9.RequiredItems.Add("LeatherScraps", 2, 0);
            mudFilledWheelPiece9.RequiredUpgradeItems.Add("Silver", 10, 0);
            mudFilledWheelPiece9.RequiredUpgradeItems.Add("Iron", 10, 0);
            mudFilledWheelPiece9.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece1 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_greatspear_blackmetal");
            mudFilledWheelPiece1.Crafting.Add("forge", 1);
            mudFilledWheelPiece1.RequiredItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece1.RequiredItems.Add("BlackMetal", 30, 0);
            mudFilledWheelPiece1.RequiredItems.Add("LinenThread", 5, 0);
            mudFilledWheelPiece1.RequiredUpgradeItems.Add("BlackMetal", 15, 0);
            mudFilledWheelPiece1.RequiredUpgradeItems.Add("LinenThread", 5, 0);
            mudFilledWheelPiece1.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece12 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_javelin_bronze");
            mudFilledWheelPiece12.Crafting.Add("forge", 1);
            mudFilledWheelPiece12.RequiredItems.Add("FineWood", 5, 0);
            mudFilledWheelPiece12.RequiredItems.Add("Bronze", 6, 0);
            mudFilledWheelPiece12.RequiredItems.Add("DeerHide", 2, 0);
            mudFilledWheelPiece12.RequiredUpgradeItems.Add("Bronze", 4, 0);
            mudFilledWheelPiece12.RequiredUpgradeItems.Add("DeerHide", 1, 0);
            mudFilledWheelPiece12.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece13 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_javelin_iron");
            mudFilledWheelPiece13.Crafting.Add("forge", 1);
            mudFilledWheelPiece13.RequiredItems.Add("ElderBark", 10, 0);
            mudFilledWheelPiece13.RequiredItems.Add("Iron", 10, 0);
            mudFilledWheelPiece13.RequiredItems.Add("TrollHide", 4, 0);
            mudFilledWheelPiece13.RequiredUpgradeItems.Add("ElderBark", 5, 0);
            mudFilledWheelPiece13.RequiredUpgradeItems.Add("TrollHide", 2, 0);
            mudFilledWheelPiece13.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece15 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_willowjavelin_silver");
            mudFilledWheelPiece15.Crafting.Add("forge", 1);
            mudFilledWheelPiece15.RequiredItems.Add("FineWood", 6, 0);
            mudFilledWheelPiece15.RequiredItems.Add("Silver", 10, 0);
            mudFilledWheelPiece15.RequiredItems.Add("Iron", 6, 0);
            mudFilledWheelPiece15.RequiredItems.Add("DeerHide", 3, 0);
            mudFilledWheelPiece15.RequiredUpgradeItems.Add("FineWood", 3, 0);
            mudFilledWheelPiece15.RequiredUpgradeItems.Add("Silver", 5, 0);
            mudFilledWheelPiece15.RequiredUpgradeItems.Add("Iron", 3, 0);
            mudFilledWheelPiece15.RequiredUpgradeItems.Add("DeerHide", 2, 0);
            mudFilledWheelPiece15.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece17 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_willowjavelin_gold");
            mudFilledWheelPiece17.Crafting.Add("forge", 1);
            mudFilledWheelPiece17.RequiredItems.Add("FineWood", 6, 0);
            // Coins are used up like any other material: 500 to craft and 200 to upgrade.
            mudFilledWheelPiece17.RequiredItems.Add("Coins", 500, 0);
            mudFilledWheelPiece17.RequiredItems.Add("BlackMetal", 10, 0);
            mudFilledWheelPiece17.RequiredItems.Add("DeerHide", 3, 0);
            mudFilledWheelPiece17.RequiredUpgradeItems.Add("FineWood", 3, 0);
            mudFilledWheelPiece17.RequiredUpgradeItems.Add("Coins", 200, 0);
            mudFilledWheelPiece17.RequiredUpgradeItems.Add("BlackMetal", 5, 0);
            mudFilledWheelPiece17.RequiredUpgradeItems.Add("DeerHide", 2, 0);
            mudFilledWheelPiece17.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece18 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_sword_galiciron");
            mudFilledWheelPiece18.Crafting.Add("forge", 1);
            mudFilledWheelPiece18.RequiredItems.Add("FineWood", 2, 0);
            mudFilledWheelPiece18.RequiredItems.Add("Iron", 20, 0);
            mudFilledWheelPiece18.RequiredItems.Add("LeatherScraps", 3, 0);
            mudFilledWheelPiece18.RequiredUpgradeItems.Add("FineWood", 1, 0);
            mudFilledWheelPiece18.RequiredUpgradeItems.Add("Iron", 10, 0);
            mudFilledWheelPiece18.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            mudFilledWheelPiece18.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece19 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_sword_germaniron");
            mudFilledWheelPiece19.Crafting.Add("forge", 1);
            mudFilledWheelPiece19.RequiredItems.Add("FineWood", 2, 0);
            mudFilledWheelPiece19.RequiredItems.Add("Iron", 20, 0);
            mudFilledWheelPiece19.RequiredItems.Add("LeatherScraps", 3, 0);
            mudFilledWheelPiece19.RequiredUpgradeItems.Add("FineWood", 1, 0);
            mudFilledWheelPiece19.RequiredUpgradeItems.Add("Iron", 10, 0);
            mudFilledWheelPiece19.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            mudFilledWheelPiece19.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece21 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_sword_celticiron");
            mudFilledWheelPiece21.Crafting.Add("forge", 1);
            mudFilledWheelPiece21.RequiredItems.Add("FineWood", 2, 0);
            mudFilledWheelPiece21.RequiredItems.Add("Iron", 20, 0);
            mudFilledWheelPiece21.RequiredItems.Add("LeatherScraps", 3, 0);
            mudFilledWheelPiece21.RequiredUpgradeItems.Add("FineWood", 1, 0);
            mudFilledWheelPiece21.RequiredUpgradeItems.Add("Iron", 10, 0);
            mudFilledWheelPiece21.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            mudFilledWheelPiece21.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece22 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticsilver");
            mudFilledWheelPiece22.Crafting.Add("forge", 1);
            mudFilledWheelPiece22.RequiredItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece22.RequiredItems.Add("Silver", 8, 0);
            mudFilledWheelPiece22.RequiredItems.Add("Iron", 40, 0);
            mudFilledWheelPiece22.RequiredUpgradeItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece22.RequiredUpgradeItems.Add("Silver", 4, 0);
            mudFilledWheelPiece22.RequiredUpgradeItems.Add("Iron", 2, 0);
            mudFilledWheelPiece22.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece31 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticsilver1");
            mudFilledWheelPiece31.Crafting.Add("forge", 1);
            mudFilledWheelPiece31.RequiredItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece31.RequiredItems.Add("Silver", 8, 0);
            mudFilledWheelPiece31.RequiredItems.Add("Iron", 40, 0);
            mudFilledWheelPiece31.RequiredUpgradeItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece31.RequiredUpgradeItems.Add("Silver", 4, 0);
            mudFilledWheelPiece31.RequiredUpgradeItems.Add("Iron", 2, 0);
            mudFilledWheelPiece31.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece35 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_royalshield");
            mudFilledWheelPiece35.Crafting.Add("forge", 1);
            mudFilledWheelPiece35.RequiredItems.Add("Carapace", 20, 0);
            mudFilledWheelPiece35.RequiredItems.Add("ScaleHide", 3, 0);
            mudFilledWheelPiece35.RequiredItems.Add("Eitr", 10, 0);
            mudFilledWheelPiece35.RequiredUpgradeItems.Add("Carapace", 10, 0);
            mudFilledWheelPiece35.RequiredUpgradeItems.Add("ScaleHide", 3, 0);
            mudFilledWheelPiece35.RequiredUpgradeItems.Add("Eitr", 3, 0);
            mudFilledWheelPiece35.CraftAmount = 1;
            // Both round shield prefabs cost one Iron, one Bronze and one Silver, both to craft
            // and to upgrade.
            ItemManager.Item mudFilledWheelPiece36 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_round");
            mudFilledWheelPiece36.Crafting.Add("forge", 1);
            mudFilledWheelPiece36.RequiredItems.Add("Iron", 1, 0);
            mudFilledWheelPiece36.RequiredItems.Add("Bronze", 1, 0);
            mudFilledWheelPiece36.RequiredItems.Add("Silver", 1, 0);
            mudFilledWheelPiece36.RequiredUpgradeItems.Add("Iron", 1, 0);
            mudFilledWheelPiece36.RequiredUpgradeItems.Add("Bronze", 1, 0);
            mudFilledWheelPiece36.RequiredUpgradeItems.Add("Silver", 1, 0);
            mudFilledWheelPiece36.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece37 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_round1");
            mudFilledWheelPiece37.Crafting.Add("forge", 1);
            mudFilledWheelPiece37.RequiredItems.Add("Iron", 1, 0);
            mudFilledWheelPiece37.RequiredItems.Add("Bronze", 1, 0);
            mudFilledWheelPiece37.RequiredItems.Add("Silver", 1, 0);
            mudFilledWheelPiece37.RequiredUpgradeItems.Add("Iron", 1, 0);
            mudFilledWheelPiece37.RequiredUpgradeItems.Add("Bronze", 1, 0);
            mudFilledWheelPiece37.RequiredUpgradeItems.Add("Silver", 1, 0);
            ItemManager.Item mudFilledWheelPiece38 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbronze");
            mudFilledWheelPiece38.Crafting.Add("forge", 1);
            mudFilledWheelPiece38.RequiredItems.Add("Bronze", 10, 0);
            mudFilledWheelPiece38.RequiredItems.Add("Wood", 8, 0);
            mudFilledWheelPiece38.RequiredUpgradeItems.Add("Bronze", 5, 0);
            mudFilledWheelPiece38.RequiredUpgradeItems.Add("Wood", 4, 0);
            mudFilledWheelPiece38.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece39 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbronze1");
            mudFilledWheelPiece39.Crafting.Add("forge", 1);
            mudFilledWheelPiece39.RequiredItems.Add("Bronze", 10, 0);
            mudFilledWheelPiece39.RequiredItems.Add("Wood", 8, 0);
            mudFilledWheelPiece39.RequiredUpgradeItems.Add("Bronze", 5, 0);
            mudFilledWheelPiece39.RequiredUpgradeItems.Add("Wood", 4, 0);
            mudFilledWheelPiece39.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece40 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbronze2");
            mudFilledWheelPiece40.Crafting.Add("forge", 1);
            mudFilledWheelPiece40.RequiredItems.Add("Bronze", 10, 0);
            mudFilledWheelPiece40.RequiredItems.Add("Wood", 8, 0);
            mudFilledWheelPiece40.RequiredUpgradeItems.Add("Bronze", 5, 0);
            mudFilledWheelPiece40.RequiredUpgradeItems.Add("Wood", 4, 0);
            mudFilledWheelPiece40.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece4 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbronze3");
            mudFilledWheelPiece4.Crafting.Add("forge", 1);
            mudFilledWheelPiece4.RequiredItems.Add("Bronze", 10, 0);
            mudFilledWheelPiece4.RequiredItems.Add("Wood", 8, 0);
            mudFilledWheelPiece4.RequiredUpgradeItems.Add("Bronze", 5, 0);
            mudFilledWheelPiece4.RequiredUpgradeItems.Add("Wood", 4, 0);
            mudFilledWheelPiece4.CraftAmount = 1;
            // The five celticbm shield prefabs share one recipe: 10 FineWood, 8 BlackMetal and 5
            // Chain to craft, then 10, 4 and 2 to upgrade.
            ItemManager.Item mudFilledWheelPiece41 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbm");
            mudFilledWheelPiece41.Crafting.Add("forge", 1);
            mudFilledWheelPiece41.RequiredItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece41.RequiredItems.Add("BlackMetal", 8, 0);
            mudFilledWheelPiece41.RequiredItems.Add("Chain", 5, 0);
            mudFilledWheelPiece41.RequiredUpgradeItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece41.RequiredUpgradeItems.Add("BlackMetal", 4, 0);
            mudFilledWheelPiece41.RequiredUpgradeItems.Add("Chain", 2, 0);
            mudFilledWheelPiece41.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece42 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbm1");
            mudFilledWheelPiece42.Crafting.Add("forge", 1);
            mudFilledWheelPiece42.RequiredItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece42.RequiredItems.Add("BlackMetal", 8, 0);
            mudFilledWheelPiece42.RequiredItems.Add("Chain", 5, 0);
            mudFilledWheelPiece42.RequiredUpgradeItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece42.RequiredUpgradeItems.Add("BlackMetal", 4, 0);
            mudFilledWheelPiece42.RequiredUpgradeItems.Add("Chain", 2, 0);
            mudFilledWheelPiece42.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece43 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbm2");
            mudFilledWheelPiece43.Crafting.Add("forge", 1);
            mudFilledWheelPiece43.RequiredItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece43.RequiredItems.Add("BlackMetal", 8, 0);
            mudFilledWheelPiece43.RequiredItems.Add("Chain", 5, 0);
            mudFilledWheelPiece43.RequiredUpgradeItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece43.RequiredUpgradeItems.Add("BlackMetal", 4, 0);
            mudFilledWheelPiece43.RequiredUpgradeItems.Add("Chain", 2, 0);
            mudFilledWheelPiece43.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece44 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbm3");
            mudFilledWheelPiece44.Crafting.Add("forge", 1);
            mudFilledWheelPiece44.RequiredItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece44.RequiredItems.Add("BlackMetal", 8, 0);
            mudFilledWheelPiece44.RequiredItems.Add("Chain", 5, 0);
            mudFilledWheelPiece44.RequiredUpgradeItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece44.RequiredUpgradeItems.Add("BlackMetal", 4, 0);
            mudFilledWheelPiece44.RequiredUpgradeItems.Add("Chain", 2, 0);
            mudFilledWheelPiece44.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece45 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbm4");
            mudFilledWheelPiece45.Crafting.Add("forge", 1);
            mudFilledWheelPiece45.RequiredItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece45.RequiredItems.Add("BlackMetal", 8, 0);
            mudFilledWheelPiece45.RequiredItems.Add("Chain", 5, 0);
            mudFilledWheelPiece45.RequiredUpgradeItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece45.RequiredUpgradeItems.Add("BlackMetal", 4, 0);
            mudFilledWheelPiece45.RequiredUpgradeItems.Add("Chain", 2, 0);
            mudFilledWheelPiece45.CraftAmount = 1;
            // This is the only recipe here that uses the workbench instead of the forge, and it
            // uses only Wood, Resin and LeatherScraps.
            ItemManager.Item boerescude = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticwood");
            boerescude.Crafting.Add("piece_workbench", 1);
            boerescude.RequiredItems.Add("Wood", 10, 0);
            boerescude.RequiredItems.Add("Resin", 4, 0);
            boerescude.RequiredItems.Add("LeatherScraps", 4, 0);
            boerescude.RequiredUpgradeItems.Add("Wood", 5, 0);
            boerescude.RequiredUpgradeItems.Add("Resin", 2, 0);
            boerescude.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            boerescude.CraftAmount = 1;
            // The four celticiron shield prefabs share one recipe: 10 FineWood, 8 Silver and 5
            // Iron to craft, then 10, 4 and 2 to upgrade.
            ItemManager.Item mudFilledWheelPiece47 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticiron");
            mudFilledWheelPiece47.Crafting.Add("forge", 1);
            mudFilledWheelPiece47.RequiredItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece47.RequiredItems.Add("Silver", 8, 0);
            mudFilledWheelPiece47.RequiredItems.Add("Iron", 5, 0);
            mudFilledWheelPiece47.RequiredUpgradeItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece47.RequiredUpgradeItems.Add("Silver", 4, 0);
            mudFilledWheelPiece47.RequiredUpgradeItems.Add("Iron", 2, 0);
            mudFilledWheelPiece47.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece48 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticiron1");
            mudFilledWheelPiece48.Crafting.Add("forge", 1);
            mudFilledWheelPiece48.RequiredItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece48.RequiredItems.Add("Silver", 8, 0);
            mudFilledWheelPiece48.RequiredItems.Add("Iron", 5, 0);
            mudFilledWheelPiece48.RequiredUpgradeItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece48.RequiredUpgradeItems.Add("Silver", 4, 0);
            mudFilledWheelPiece48.RequiredUpgradeItems.Add("Iron", 2, 0);
            mudFilledWheelPiece48.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece49 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticiron2");
            mudFilledWheelPiece49.Crafting.Add("forge", 1);
            mudFilledWheelPiece49.RequiredItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece49.RequiredItems.Add("Silver", 8, 0);
            mudFilledWheelPiece49.RequiredItems.Add("Iron", 5, 0);
            mudFilledWheelPiece49.RequiredUpgradeItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece49.RequiredUpgradeItems.Add("Silver", 4, 0);
            mudFilledWheelPiece49.RequiredUpgradeItems.Add("Iron", 2, 0);
            mudFilledWheelPiece49.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece50 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticiron3");
            mudFilledWheelPiece50.Crafting.Add("forge", 1);
            mudFilledWheelPiece50.RequiredItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece50.RequiredItems.Add("Silver", 8, 0);
            mudFilledWheelPiece50.RequiredItems.Add("Iron", 5, 0);
            mudFilledWheelPiece50.RequiredUpgradeItems.Add("FineWood", 10, 0);
            mudFilledWheelPiece50.RequiredUpgradeItems.Add("Silver", 4, 0);
            mudFilledWheelPiece50.RequiredUpgradeItems.Add("Iron", 2, 0);
            mudFilledWheelPiece50.CraftAmount = 1;
            // The upgrade cost is exactly half of each crafting amount, including Coins: 100 to
            // 50.
            ItemManager.Item batangskris = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_dualdagger_celticiron");
            batangskris.Crafting.Add("forge", 1);
            batangskris.RequiredItems.Add("Root", 10, 0);
            batangskris.RequiredItems.Add("Iron", 18, 0);
            batangskris.RequiredItems.Add("TrollHide", 6, 0);
            batangskris.RequiredItems.Add("Coins", 100, 0);
            batangskris.RequiredUpgradeItems.Add("Root", 5, 0);
            batangskris.RequiredUpgradeItems.Add("Iron", 9, 0);
            batangskris.RequiredUpgradeItems.Add("TrollHide", 3, 0);
            batangskris.RequiredUpgradeItems.Add("Coins", 50, 0);
            batangskris.CraftAmount = 1;
            // The knife, dagger, knifeaxe, daggeraxe, knifemace, daggermace, knifesword and
            // daggersword prefabs share one cost: 2 FineWood, 12 Iron and 4 LeatherScraps. The
            // upgrade takes half of each: 1, 6 and 2.
            ItemManager.Item knife = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_knife");
            knife.Crafting.Add("forge", 1);
            knife.RequiredItems.Add("FineWood", 2, 0);
            knife.RequiredItems.Add("Iron", 12, 0);
            knife.RequiredItems.Add("LeatherScraps", 4, 0);
            knife.RequiredUpgradeItems.Add("FineWood", 1, 0);
            knife.RequiredUpgradeItems.Add("Iron", 6, 0);
            knife.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            knife.CraftAmount = 1;
            ItemManager.Item celticdagger = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_dagger");
            celticdagger.Crafting.Add("forge", 1);
            celticdagger.RequiredItems.Add("FineWood", 2, 0);
            celticdagger.RequiredItems.Add("Iron", 12, 0);
            celticdagger.RequiredItems.Add("LeatherScraps", 4, 0);
            celticdagger.RequiredUpgradeItems.Add("FineWood", 1, 0);
            celticdagger.RequiredUpgradeItems.Add("Iron", 6, 0);
            celticdagger.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            celticdagger.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece51 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_knifeaxe");
            mudFilledWheelPiece51.Crafting.Add("forge", 1);
            mudFilledWheelPiece51.RequiredItems.Add("FineWood", 2, 0);
            mudFilledWheelPiece51.RequiredItems.Add("Iron", 12, 0);
            mudFilledWheelPiece51.RequiredItems.Add("LeatherScraps", 4, 0);
            mudFilledWheelPiece51.RequiredUpgradeItems.Add("FineWood", 1, 0);
            mudFilledWheelPiece51.RequiredUpgradeItems.Add("Iron", 6, 0);
            mudFilledWheelPiece51.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            mudFilledWheelPiece51.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece52 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_daggeraxe");
            mudFilledWheelPiece52.Crafting.Add("forge", 1);
            mudFilledWheelPiece52.RequiredItems.Add("FineWood", 2, 0);
            mudFilledWheelPiece52.RequiredItems.Add("Iron", 12, 0);
            mudFilledWheelPiece52.RequiredItems.Add("LeatherScraps", 4, 0);
            mudFilledWheelPiece52.RequiredUpgradeItems.Add("FineWood", 1, 0);
            mudFilledWheelPiece52.RequiredUpgradeItems.Add("Iron", 6, 0);
            mudFilledWheelPiece52.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            mudFilledWheelPiece52.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece53 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_knifemace");
            mudFilledWheelPiece53.Crafting.Add("forge", 1);
            mudFilledWheelPiece53.RequiredItems.Add("FineWood", 2, 0);
            mudFilledWheelPiece53.RequiredItems.Add("Iron", 12, 0);
            mudFilledWheelPiece53.RequiredItems.Add("LeatherScraps", 4, 0);
            mudFilledWheelPiece53.RequiredUpgradeItems.Add("FineWood", 1, 0);
            mudFilledWheelPiece53.RequiredUpgradeItems.Add("Iron", 6, 0);
            mudFilledWheelPiece53.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            mudFilledWheelPiece53.CraftAmount = 1;
            ItemManager.Item daggermace = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_daggermace");
            daggermace.Crafting.Add("forge", 1);
            daggermace.RequiredItems.Add("FineWood", 2, 0);
            daggermace.RequiredItems.Add("Iron", 12, 0);
            daggermace.RequiredItems.Add("LeatherScraps", 4, 0);
            daggermace.RequiredUpgradeItems.Add("FineWood", 1, 0);
            daggermace.RequiredUpgradeItems.Add("Iron", 6, 0);
            daggermace.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            daggermace.CraftAmount = 1;
            ItemManager.Item mudFilledWheelPiece54 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_knifesword");
            mudFilledWheelPiece54.Crafting.Add("forge", 1);
            mudFilledWheelPiece54.RequiredItems.Add("FineWood", 2, 0);
            mudFilledWheelPiece54.RequiredItems.Add("Iron", 12, 0);
            mudFilledWheelPiece54.RequiredItems.Add("LeatherScraps", 4, 0);
            mudFilledWheelPiece54.RequiredUpgradeItems.Add("FineWood", 1, 0);
            mudFilledWheelPiece54.RequiredUpgradeItems.Add("Iron", 6, 0);
            mudFilledWheelPiece54.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            mudFilledWheelPiece54.CraftAmount = 1;
            ItemManager.Item celticfalcata = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_daggersword");
            celticfalcata.Crafting.Add("forge", 1);
            celticfalcata.RequiredItems.Add("FineWood", 2, 0);
            celticfalcata.RequiredItems.Add("Iron", 12, 0);
            celticfalcata.RequiredItems.Add("LeatherScraps", 4, 0);
            celticfalcata.RequiredUpgradeItems.Add("FineWood", 1, 0);
            celticfalcata.RequiredUpgradeItems.Add("Iron", 6, 0);
            celticfalcata.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            celticfalcata.CraftAmount = 1;
            // The two bronze helmet prefabs share 5 Bronze and 2 DeerHide, with 3 Bronze to
            // upgrade.
            ItemManager.Item helmet = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_helmetbronze_one");
            helmet.Crafting.Add("forge", 1);
            helmet.RequiredItems.Add("Bronze", 5, 0);
            helmet.RequiredItems.Add("DeerHide", 2, 0);
            helmet.RequiredUpgradeItems.Add("Bronze", 3, 0);
            helmet.CraftAmount = 1;
            ItemManager.Item wingedhelmet = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_helmet_celticbronze_two");
            wingedhelmet.Crafting.Add("forge", 1);
            wingedhelmet.RequiredItems.Add("Bronze", 5, 0);
            wingedhelmet.RequiredItems.Add("DeerHide", 2, 0);
            wingedhelmet.RequiredUpgradeItems.Add("Bronze", 3, 0);
            wingedhelmet.CraftAmount = 1;
            // The three iron helmet prefabs share 20 Iron and 2 DeerHide, with 5 Iron to upgrade.
            ItemManager.Item helmetcorinth = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_helmet_iron_imperial");
            helmetcorinth.Crafting.Add("forge", 1);
            helmetcorinth.RequiredItems.Add("Iron", 20, 0);
            helmetcorinth.RequiredItems.Add("DeerHide", 2, 0);
            helmetcorinth.RequiredUpgradeItems.Add("Iron", 5, 0);
            helmetcorinth.CraftAmount = 1;
            ItemManager.Item ironitem = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_helmet_ironone");
            ironitem.Crafting.Add("forge", 1);
            ironitem.RequiredItems.Add("Iron", 20, 0);
            ironitem.RequiredItems.Add("DeerHide", 2, 0);
            ironitem.RequiredUpgradeItems.Add("Iron", 5, 0);
            ironitem.CraftAmount = 1;
            ItemManager.Item helmetgallic = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_helmet_monteforinto");
            helmetgallic.Crafting.Add("forge", 1);
            helmetgallic.RequiredItems.Add("Iron", 20, 0);
            helmetgallic.RequiredItems.Add("DeerHide", 2, 0);
            helmetgallic.RequiredUpgradeItems.Add("Iron", 5, 0);
            helmetgallic.CraftAmount = 1;
            // This recipe is identical to the iron helmets above: 20 Iron and 2 DeerHide to craft,
            // 5 Iron to upgrade.
            ItemManager.Item mudFilledWheelPiece55 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_staff_wood");
            mudFilledWheelPiece55.Crafting.Add("forge", 1);
            mudFilledWheelPiece55.RequiredItems.Add("Iron", 20, 0);
            mudFilledWheelPiece55.RequiredItems.Add("DeerHide", 2, 0);
            mudFilledWheelPiece55.RequiredUpgradeItems.Add("Iron", 5, 0);
            mudFilledWheelPiece55.CraftAmount = 1;
            // These are the effect, sound and projectile prefabs, registered from the same bundle
            // without any recipe. Each name must match a prefab inside the bundle.
            // RegisterAssetBundle is called again for every prefab with the same bundle name and
            // the same "assets" folder.
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_vfx_arrowhit");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_vfx_blocked");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_vfx_HitSparks");
            // The two spear projectile prefabs are registered here rather than as items, because
            // nothing crafts them.
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_roman_spear_projectile");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_germanic_spear_projectile");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"), "teq_cel_vfx_clubhit");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_sfx_arrow_hit");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_sfx_atgeir_attack");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_sfx_atgeir_attack_secondary");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_sfx_club_hit");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_sfx_club_swing");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_sfx_knife_swing");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_sfx_kromsword_swing");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_sfx_metal_blocked");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"), "teq_cel_sfx_spear_hit");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_sfx_spear_poke");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_sfx_spear_throw");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"), "teq_cel_sfx_sword_hit");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_sfx_sword_swing");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_sfx_wood_blocked");

            #endregion

            // This applies every Harmony patch class in this assembly under the GUID id. It runs
            // only after all items and prefabs above have been registered.
            Assembly assembly = Assembly.GetExecutingAssembly();
            _harmony.PatchAll(assembly);
            // This is started after every config entry above has been bound. A reload triggered
            // from disk can then only affect entries that already exist.
            SetupWatcher();
        }

        private void OnDestroy()
        {
            // This writes the current in-memory values back to the cfg file when the plugin object
            // is destroyed.
            Config.Save();
        }

        private void SetupWatcher()
        {
            // The filter is the bare file name inside BepInEx's config folder. Because
            // IncludeSubdirectories is set, a file with the same name in a subfolder also triggers
            // a reload, but ReadConfigValues still reads the top-level file.
            FileSystemWatcher watcher = new(BepInEx.Paths.ConfigPath, ConfigFileName);
            watcher.Changed += ReadConfigValues;
            watcher.Created += ReadConfigValues;
            // Renamed is needed for editors that save by writing a temporary file and renaming it
            // over the original. Such a save may raise no Changed event for the real name.
            watcher.Renamed += ReadConfigValues;
            watcher.IncludeSubdirectories = true;
            // The watcher raises its events on a worker thread. Routing them through BepInEx's
            // synchronizing object runs ReadConfigValues on Unity's main thread, so a reload and
            // any SettingChanged handlers it triggers never run at the same time as the game loop.
            watcher.SynchronizingObject = ThreadingHelper.SynchronizingObject;
            // Raising is switched on last, after the handlers and the synchronizing object are
            // set. No event can arrive while the watcher is only partly configured.
            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// This handles Changed, Created and Renamed alike and ignores e, so it always reloads the
        /// one file at ConfigFileFullPath. A single save often raises several Changed events, so
        /// Config.Reload can run more than once per edit and must stay harmless to repeat.
        /// </summary>
        private void ReadConfigValues(object sender, FileSystemEventArgs e)
        {
            // A rename that moves the file away, or a save that deletes and then recreates it, can
            // leave no file when the event arrives. Returning here keeps the values already in
            // memory.
            if (!File.Exists(ConfigFileFullPath)) return;
            // Any exception from Reload is caught and logged, so a malformed or half-written file
            // leaves the game running with the previous values. The exception's own message is not
            // logged, only the two fixed lines below.
            try
            {
                CelticArmoryLogger.LogDebug("ReadConfigValues called");
                Config.Reload();
            }
            catch
            {
                CelticArmoryLogger.LogError($"There was an issue loading your {ConfigFileName}");
                CelticArmoryLogger.LogError("Please check your config entries for spelling and format!");
            }
        }

        #region ConfigOptions

        /// <summary>
        /// Every setting goes through here. The description is tagged with its sync state, the
        /// entry is bound in BepInEx, and then it is registered with ConfigSync. Acceptable values
        /// and tags are carried over, so range checks and UI attributes survive the rewrite. For
        /// example, "If on, the configuration is locked and can be changed by server admins only."
        /// becomes the same text followed by " [Synced with Server]".
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, ConfigDescription description,
            bool synchronizedSetting = true)
        {
            ConfigDescription extendedDescription =
                new(
                    description.Description +
                    (synchronizedSetting ? " [Synced with Server]" : " [Not Synced with Server]"),
                    description.AcceptableValues, description.Tags);
            ConfigEntry<T> configEntry = Config.Bind(group, name, value, extendedDescription);

            SyncedConfigEntry<T> syncedConfigEntry = ConfigSync.AddConfigEntry(configEntry);
            // With false, the entry is still registered with ConfigSync but keeps its local value.
            syncedConfigEntry.SynchronizedConfig = synchronizedSetting;

            return configEntry;
        }

        /// <summary>
        /// This overload takes a plain string description, with no acceptable values and no tags.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, string description,
            bool synchronizedSetting = true) =>
            config(group, name, value, new ConfigDescription(description), synchronizedSetting);

        /// <summary>
        /// An instance of this is meant to be passed as a tag in a ConfigDescription. A
        /// configuration manager UI reads these fields by name through reflection, so the field
        /// names must not change. A null field leaves that aspect at the UI's default.
        /// UsedImplicitly stops the fields from being flagged, since nothing in this file reads
        /// them.
        /// </summary>
        private class ConfigurationManagerAttributes
        {
            [UsedImplicitly] public int? Order;
            [UsedImplicitly] public bool? Browsable;
            [UsedImplicitly] public string? Category;
            [UsedImplicitly] public Action<ConfigEntryBase>? CustomDrawer;
        }

        #endregion
    }
}
