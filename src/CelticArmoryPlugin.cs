/*
 * Adds a set of forge and workbench weapons, shields and helmets to the game, taking them from one
 * embedded asset bundle, and keeps this plugin's settings in step between server and clients. At
 * startup Awake loads translations, binds the locking setting through the config helper, declares
 * each item's crafting station and its crafting and upgrade costs, registers the bundle's effect,
 * sound and projectile prefabs, applies the assembly's Harmony patches, and then starts a file
 * watcher. The watcher reloads the config file when it is edited on disk, and OnDestroy writes
 * current values back when the plugin object goes away. Every setting made through the config
 * helper is also registered with the shared ConfigSync instance, so server values can override
 * local ones.
 */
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
    /// BepInEx reads this attribute to identify the plugin; the GUID it gets here is the same
    /// string used for the Harmony id, the ConfigSync name and the config file name, so changing
    /// ModName changes all four together.
    /// </summary>
    [BepInPlugin(ModGUID, ModName, ModVersion)]
    public class CelticArmoryPlugin : BaseUnityPlugin
    {
        internal const string ModName = "CelticArmory";
        internal const string ModVersion = "2.3.0";
        internal const string Author = "Hollowmere";
        /// <summary>
        /// The GUID is the author constant, a dot and ModName, for example
        /// "&lt;author&gt;.CelticArmory"; it is the key other plugins and the sync layer use to
        /// recognise this one.
        /// </summary>
        private const string ModGUID = Author + "." + ModName;
        /// <summary>
        /// BepInEx names a plugin's own config file after its GUID with ".cfg" added, so this name
        /// has to keep matching that rule or the watcher below listens for a file that is never
        /// written.
        /// </summary>
        private static string ConfigFileName = ModGUID + ".cfg";
        /// <summary>
        /// The full path under BepInEx's config folder is used only to check that the file still
        /// exists before reloading, since a rename or delete event can arrive when it is gone.
        /// </summary>
        private static string ConfigFileFullPath = BepInEx.Paths.ConfigPath + System.IO.Path.DirectorySeparatorChar + ConfigFileName;
        internal static string ConnectionError = "";

        /// <summary>
        /// One Harmony instance, named with the GUID, so the patches it applies can be told apart
        /// from those of other plugins.
        /// </summary>
        private readonly Harmony _harmony = new(ModGUID);

        /// <summary>
        /// A shared log source named after the plugin, used by ReadConfigValues for its debug and
        /// error lines.
        /// </summary>
        public static readonly ManualLogSource CelticArmoryLogger =
            BepInEx.Logging.Logger.CreateLogSource(ModName);

        /// <summary>
        /// The sync object is static and built before Awake, so the config helper can register
        /// entries with it as soon as they are bound. With MinimumRequiredVersion equal to
        /// CurrentVersion, a peer running an older version of this plugin fails the version check
        /// instead of connecting with different items.
        /// </summary>
        private static readonly ConfigSync ConfigSync = new(ModGUID)
            {
                DisplayName = ModName, CurrentVersion = ModVersion, MinimumRequiredVersion = ModVersion
            };

        /// <summary>
        /// Assigned in Awake before any item is declared; the null-forgiving initialiser only
        /// satisfies nullable analysis, so reading it before Awake runs yields null.
        /// </summary>
        private static ConfigEntry<Toggle> _serverConfigLocked = null!;
        private static ConfigEntry<Toggle> _recipeIsActiveConfig = null!;

        /// <summary>
        /// The switch type used for on/off settings; the explicit values pin On to 1 and Off to 0
        /// whatever the declaration order.
        /// </summary>
        public enum Toggle
        {
            On = 1,
            Off = 0
        }

        /// <summary>
        /// Unity calls Awake once when the plugin object is created, before any world loads, so
        /// items, prefabs and patches are all set up before the game first needs them.
        /// </summary>
        public void Awake()
        {
            // Translations are loaded before the rest of the setup in this method.
            LocalizationManager.Localizer.Load();

            // Bound through the config helper, so it is saved in section "1 - General" and its
            // description ends with " [Synced with Server]" because synchronizedSetting defaults
            // to true.
            _serverConfigLocked = config("1 - General", "Lock Configuration", Toggle.On,
                "If on, the configuration is locked and can be changed by server admins only.");
            // Registers this entry as ServerSync's locking switch: while it reads On, synced
            // values follow the server and only admins can change them. The returned object is not
            // needed, so it is discarded.
            _ = ConfigSync.AddLockingConfigEntry(_serverConfigLocked);

            #region

            // Each item follows the same pattern: wrap one prefab from the bundle, add one
            // crafting station with level 1, list the crafting cost, list the upgrade cost, and
            // set CraftAmount so one item is made per craft. The third argument of every Add is 0.
            // Here a craft takes 1 elite draugr trophy, 8 FineWood, 40 Iron and 9 LeatherScraps,
            // while an upgrade asks only for 20 Iron and 3 LeatherScraps, so the trophy and wood
            // are paid once.
            ItemManager.Item warfalxIron = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_warfalx_iron");
            warfalxIron.Crafting.Add("forge", 1);
            warfalxIron.RequiredItems.Add("TrophyDraugrElite", 1, 0);
            warfalxIron.RequiredItems.Add("FineWood", 8, 0);
            warfalxIron.RequiredItems.Add("Iron", 40, 0);
            warfalxIron.RequiredItems.Add("LeatherScraps", 9, 0);
            warfalxIron.RequiredUpgradeItems.Add("Iron", 20, 0);
            warfalxIron.RequiredUpgradeItems.Add("LeatherScraps", 3, 0);
            warfalxIron.CraftAmount = 1;
            // Same layout as the iron warfalx with a different trophy and silver as the main
            // metal: 60 Silver and 10 Iron to craft, half of each (30 and 5) to upgrade.
            ItemManager.Item warfalxSilver = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_warfalx_silver");
            warfalxSilver.Crafting.Add("forge", 1);
            warfalxSilver.RequiredItems.Add("TrophyFenring", 1, 0);
            warfalxSilver.RequiredItems.Add("FineWood", 8, 0);
            warfalxSilver.RequiredItems.Add("Silver", 60, 0);
            warfalxSilver.RequiredItems.Add("Iron", 10, 0);
            warfalxSilver.RequiredUpgradeItems.Add("Silver", 30, 0);
            warfalxSilver.RequiredUpgradeItems.Add("Iron", 5, 0);
            warfalxSilver.CraftAmount = 1;
            // This one takes two goblin trophies and has no wood in its crafting cost; upgrades
            // use a third of the thread (3 of 9) and half the BlackMetal.
            ItemManager.Item warfalxBlackmetal = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_warfalx_blackmetal");
            warfalxBlackmetal.Crafting.Add("forge", 1);
            warfalxBlackmetal.RequiredItems.Add("TrophyGoblin", 2, 0);
            warfalxBlackmetal.RequiredItems.Add("BlackMetal", 60, 0);
            warfalxBlackmetal.RequiredItems.Add("LinenThread", 9, 0);
            warfalxBlackmetal.RequiredUpgradeItems.Add("BlackMetal", 30, 0);
            warfalxBlackmetal.RequiredUpgradeItems.Add("LinenThread", 3, 0);
            warfalxBlackmetal.CraftAmount = 1;
            // The greatspears run bronze, iron, silver, blackmetal with 10 FineWood to craft each
            // time; their upgrade costs list only the metal (plus LinenThread on the blackmetal
            // one), at half the crafting amount.
            ItemManager.Item greatspearBronze = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_greatspear_bronze");
            greatspearBronze.Crafting.Add("forge", 1);
            greatspearBronze.RequiredItems.Add("FineWood", 10, 0);
            greatspearBronze.RequiredItems.Add("Bronze", 8, 0);
            greatspearBronze.RequiredItems.Add("LeatherScraps", 2, 0);
            greatspearBronze.RequiredUpgradeItems.Add("Bronze", 4, 0);
            greatspearBronze.CraftAmount = 1;
            // 30 Iron to craft and 15 Iron to upgrade, so it keeps the halving rule of the bronze
            // spear (8 and 4).
            ItemManager.Item greatspearIron = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_greatspear_iron");
            greatspearIron.Crafting.Add("forge", 1);
            greatspearIron.RequiredItems.Add("FineWood", 10, 0);
            greatspearIron.RequiredItems.Add("Iron", 30, 0);
            greatspearIron.RequiredItems.Add("LeatherScraps", 2, 0);
            greatspearIron.RequiredUpgradeItems.Add("Iron", 15, 0);
            greatspearIron.CraftAmount = 1;
            // The silver spear needs both metals, 20 Silver and 40 Iron, and upgrades at 10 of
            // each.
            ItemManager.Item greatspearSilver = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_greatspear_silver");
            greatspearSilver.Crafting.Add("forge", 1);
            greatspearSilver.RequiredItems.Add("FineWood", 10, 0);
            greatspearSilver.RequiredItems.Add("Silver", 20, 0);
            greatspearSilver.RequiredItems.Add("Iron", 40, 0);
            greatspearSilver.RequiredItems.Add("LeatherScraps", 2, 0);
            greatspearSilver.RequiredUpgradeItems.Add("Silver", 10, 0);
            greatspearSilver.RequiredUpgradeItems.Add("Iron", 10, 0);
            greatspearSilver.CraftAmount = 1;
            // Here the thread is not halved: 5 LinenThread both to craft and to upgrade, while
            // BlackMetal goes from 30 to 15.
            ItemManager.Item greatspearBlackmetal = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_greatspear_blackmetal");
            greatspearBlackmetal.Crafting.Add("forge", 1);
            greatspearBlackmetal.RequiredItems.Add("FineWood", 10, 0);
            greatspearBlackmetal.RequiredItems.Add("BlackMetal", 30, 0);
            greatspearBlackmetal.RequiredItems.Add("LinenThread", 5, 0);
            greatspearBlackmetal.RequiredUpgradeItems.Add("BlackMetal", 15, 0);
            greatspearBlackmetal.RequiredUpgradeItems.Add("LinenThread", 5, 0);
            greatspearBlackmetal.CraftAmount = 1;
            // The javelins mix materials: the bronze one uses FineWood and DeerHide, the iron one
            // ElderBark and TrollHide, and their upgrades leave out the wood on the first but keep
            // it on the second.
            ItemManager.Item javelinBronze = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_javelin_bronze");
            javelinBronze.Crafting.Add("forge", 1);
            javelinBronze.RequiredItems.Add("FineWood", 5, 0);
            javelinBronze.RequiredItems.Add("Bronze", 6, 0);
            javelinBronze.RequiredItems.Add("DeerHide", 2, 0);
            javelinBronze.RequiredUpgradeItems.Add("Bronze", 4, 0);
            javelinBronze.RequiredUpgradeItems.Add("DeerHide", 1, 0);
            javelinBronze.CraftAmount = 1;
            // Unlike the bronze javelin, the iron one charges Iron only for crafting; its upgrade
            // asks for ElderBark and TrollHide, half of each crafting amount.
            ItemManager.Item javelinIron = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_javelin_iron");
            javelinIron.Crafting.Add("forge", 1);
            javelinIron.RequiredItems.Add("ElderBark", 10, 0);
            javelinIron.RequiredItems.Add("Iron", 10, 0);
            javelinIron.RequiredItems.Add("TrollHide", 4, 0);
            javelinIron.RequiredUpgradeItems.Add("ElderBark", 5, 0);
            javelinIron.RequiredUpgradeItems.Add("TrollHide", 2, 0);
            javelinIron.CraftAmount = 1;
            // Every crafting ingredient appears again in the upgrade cost, each at half the amount
            // rounded down in the case of the hide (3 becomes 2 rather than 1.5).
            ItemManager.Item willowjavelinSilver = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_willowjavelin_silver");
            willowjavelinSilver.Crafting.Add("forge", 1);
            willowjavelinSilver.RequiredItems.Add("FineWood", 6, 0);
            willowjavelinSilver.RequiredItems.Add("Silver", 10, 0);
            willowjavelinSilver.RequiredItems.Add("Iron", 6, 0);
            willowjavelinSilver.RequiredItems.Add("DeerHide", 3, 0);
            willowjavelinSilver.RequiredUpgradeItems.Add("FineWood", 3, 0);
            willowjavelinSilver.RequiredUpgradeItems.Add("Silver", 5, 0);
            willowjavelinSilver.RequiredUpgradeItems.Add("Iron", 3, 0);
            willowjavelinSilver.RequiredUpgradeItems.Add("DeerHide", 2, 0);
            willowjavelinSilver.CraftAmount = 1;
            // Coins are charged like any other material: 500 to craft and 200 to upgrade,
            // alongside FineWood, BlackMetal and DeerHide.
            ItemManager.Item willowjavelinGold = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_willowjavelin_gold");
            willowjavelinGold.Crafting.Add("forge", 1);
            willowjavelinGold.RequiredItems.Add("FineWood", 6, 0);
            willowjavelinGold.RequiredItems.Add("Coins", 500, 0);
            willowjavelinGold.RequiredItems.Add("BlackMetal", 10, 0);
            willowjavelinGold.RequiredItems.Add("DeerHide", 3, 0);
            willowjavelinGold.RequiredUpgradeItems.Add("FineWood", 3, 0);
            willowjavelinGold.RequiredUpgradeItems.Add("Coins", 200, 0);
            willowjavelinGold.RequiredUpgradeItems.Add("BlackMetal", 5, 0);
            willowjavelinGold.RequiredUpgradeItems.Add("DeerHide", 2, 0);
            willowjavelinGold.CraftAmount = 1;
            // The three swords that follow share one recipe (2 FineWood, 20 Iron, 3 LeatherScraps;
            // upgrade 1, 10, 2), so a cost change meant for all of them has to be made in each
            // block.
            ItemManager.Item swordGaliciron = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_sword_galiciron");
            swordGaliciron.Crafting.Add("forge", 1);
            swordGaliciron.RequiredItems.Add("FineWood", 2, 0);
            swordGaliciron.RequiredItems.Add("Iron", 20, 0);
            swordGaliciron.RequiredItems.Add("LeatherScraps", 3, 0);
            swordGaliciron.RequiredUpgradeItems.Add("FineWood", 1, 0);
            swordGaliciron.RequiredUpgradeItems.Add("Iron", 10, 0);
            swordGaliciron.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            swordGaliciron.CraftAmount = 1;
            // Same costs as swordGaliciron; only the prefab name differs.
            ItemManager.Item swordGermaniron = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_sword_germaniron");
            swordGermaniron.Crafting.Add("forge", 1);
            swordGermaniron.RequiredItems.Add("FineWood", 2, 0);
            swordGermaniron.RequiredItems.Add("Iron", 20, 0);
            swordGermaniron.RequiredItems.Add("LeatherScraps", 3, 0);
            swordGermaniron.RequiredUpgradeItems.Add("FineWood", 1, 0);
            swordGermaniron.RequiredUpgradeItems.Add("Iron", 10, 0);
            swordGermaniron.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            swordGermaniron.CraftAmount = 1;
            // Same costs as the two swords above.
            ItemManager.Item swordCelticiron = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_sword_celticiron");
            swordCelticiron.Crafting.Add("forge", 1);
            swordCelticiron.RequiredItems.Add("FineWood", 2, 0);
            swordCelticiron.RequiredItems.Add("Iron", 20, 0);
            swordCelticiron.RequiredItems.Add("LeatherScraps", 3, 0);
            swordCelticiron.RequiredUpgradeItems.Add("FineWood", 1, 0);
            swordCelticiron.RequiredUpgradeItems.Add("Iron", 10, 0);
            swordCelticiron.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            swordCelticiron.CraftAmount = 1;
            // This shield and the one after it share one recipe: 10 FineWood, 8 Silver and 40 Iron
            // to craft, and 10 FineWood, 4 Silver, 2 Iron to upgrade.
            ItemManager.Item shieldCelticsilver = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticsilver");
            shieldCelticsilver.Crafting.Add("forge", 1);
            shieldCelticsilver.RequiredItems.Add("FineWood", 10, 0);
            shieldCelticsilver.RequiredItems.Add("Silver", 8, 0);
            shieldCelticsilver.RequiredItems.Add("Iron", 40, 0);
            shieldCelticsilver.RequiredUpgradeItems.Add("FineWood", 10, 0);
            shieldCelticsilver.RequiredUpgradeItems.Add("Silver", 4, 0);
            shieldCelticsilver.RequiredUpgradeItems.Add("Iron", 2, 0);
            shieldCelticsilver.CraftAmount = 1;
            // Same costs as shieldCelticsilver, under its own prefab name.
            ItemManager.Item shieldCelticsilver1 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticsilver1");
            shieldCelticsilver1.Crafting.Add("forge", 1);
            shieldCelticsilver1.RequiredItems.Add("FineWood", 10, 0);
            shieldCelticsilver1.RequiredItems.Add("Silver", 8, 0);
            shieldCelticsilver1.RequiredItems.Add("Iron", 40, 0);
            shieldCelticsilver1.RequiredUpgradeItems.Add("FineWood", 10, 0);
            shieldCelticsilver1.RequiredUpgradeItems.Add("Silver", 4, 0);
            shieldCelticsilver1.RequiredUpgradeItems.Add("Iron", 2, 0);
            shieldCelticsilver1.CraftAmount = 1;
            // The royal shield is the only item here that uses Carapace, ScaleHide and Eitr; its
            // upgrade keeps the same ScaleHide count (3) while the other two drop.
            ItemManager.Item royalshield = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_royalshield");
            royalshield.Crafting.Add("forge", 1);
            royalshield.RequiredItems.Add("Carapace", 20, 0);
            royalshield.RequiredItems.Add("ScaleHide", 3, 0);
            royalshield.RequiredItems.Add("Eitr", 10, 0);
            royalshield.RequiredUpgradeItems.Add("Carapace", 10, 0);
            royalshield.RequiredUpgradeItems.Add("ScaleHide", 3, 0);
            royalshield.RequiredUpgradeItems.Add("Eitr", 3, 0);
            royalshield.CraftAmount = 1;
            // A craft and each upgrade both take exactly one Iron, one Bronze and one Silver.
            ItemManager.Item shieldRound = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_round");
            shieldRound.Crafting.Add("forge", 1);
            shieldRound.RequiredItems.Add("Iron", 1, 0);
            shieldRound.RequiredItems.Add("Bronze", 1, 0);
            shieldRound.RequiredItems.Add("Silver", 1, 0);
            shieldRound.RequiredUpgradeItems.Add("Iron", 1, 0);
            shieldRound.RequiredUpgradeItems.Add("Bronze", 1, 0);
            shieldRound.RequiredUpgradeItems.Add("Silver", 1, 0);
            shieldRound.CraftAmount = 1;
            // Its ingredient and upgrade lists match shieldRound item for item.
            ItemManager.Item shieldRound1 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_round1");
            shieldRound1.Crafting.Add("forge", 1);
            shieldRound1.RequiredItems.Add("Iron", 1, 0);
            shieldRound1.RequiredItems.Add("Bronze", 1, 0);
            shieldRound1.RequiredItems.Add("Silver", 1, 0);
            shieldRound1.RequiredUpgradeItems.Add("Iron", 1, 0);
            shieldRound1.RequiredUpgradeItems.Add("Bronze", 1, 0);
            shieldRound1.RequiredUpgradeItems.Add("Silver", 1, 0);
            // The four bronze shield variants (no suffix, 1, 2, 3) share 10 Bronze and 8 Wood to
            // craft and half of each (5 and 4) to upgrade.
            ItemManager.Item shieldCelticbronze = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbronze");
            shieldCelticbronze.Crafting.Add("forge", 1);
            shieldCelticbronze.RequiredItems.Add("Bronze", 10, 0);
            shieldCelticbronze.RequiredItems.Add("Wood", 8, 0);
            shieldCelticbronze.RequiredUpgradeItems.Add("Bronze", 5, 0);
            shieldCelticbronze.RequiredUpgradeItems.Add("Wood", 4, 0);
            shieldCelticbronze.CraftAmount = 1;
            // Same costs as shieldCelticbronze.
            ItemManager.Item shieldCelticbronze1 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbronze1");
            shieldCelticbronze1.Crafting.Add("forge", 1);
            shieldCelticbronze1.RequiredItems.Add("Bronze", 10, 0);
            shieldCelticbronze1.RequiredItems.Add("Wood", 8, 0);
            shieldCelticbronze1.RequiredUpgradeItems.Add("Bronze", 5, 0);
            shieldCelticbronze1.RequiredUpgradeItems.Add("Wood", 4, 0);
            shieldCelticbronze1.CraftAmount = 1;
            // Same costs as shieldCelticbronze.
            ItemManager.Item shieldCelticbronze2 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbronze2");
            shieldCelticbronze2.Crafting.Add("forge", 1);
            shieldCelticbronze2.RequiredItems.Add("Bronze", 10, 0);
            shieldCelticbronze2.RequiredItems.Add("Wood", 8, 0);
            shieldCelticbronze2.RequiredUpgradeItems.Add("Bronze", 5, 0);
            shieldCelticbronze2.RequiredUpgradeItems.Add("Wood", 4, 0);
            shieldCelticbronze2.CraftAmount = 1;
            // Same costs as shieldCelticbronze.
            ItemManager.Item shieldCelticbronze3 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbronze3");
            shieldCelticbronze3.Crafting.Add("forge", 1);
            shieldCelticbronze3.RequiredItems.Add("Bronze", 10, 0);
            shieldCelticbronze3.RequiredItems.Add("Wood", 8, 0);
            shieldCelticbronze3.RequiredUpgradeItems.Add("Bronze", 5, 0);
            shieldCelticbronze3.RequiredUpgradeItems.Add("Wood", 4, 0);
            shieldCelticbronze3.CraftAmount = 1;
            // The five blackmetal shield variants (no suffix, 1 to 4) share 10 FineWood, 8
            // BlackMetal and 5 Chain to craft; an upgrade keeps the full 10 FineWood but needs 4
            // BlackMetal and 2 Chain.
            ItemManager.Item shieldCelticbm = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbm");
            shieldCelticbm.Crafting.Add("forge", 1);
            shieldCelticbm.RequiredItems.Add("FineWood", 10, 0);
            shieldCelticbm.RequiredItems.Add("BlackMetal", 8, 0);
            shieldCelticbm.RequiredItems.Add("Chain", 5, 0);
            shieldCelticbm.RequiredUpgradeItems.Add("FineWood", 10, 0);
            shieldCelticbm.RequiredUpgradeItems.Add("BlackMetal", 4, 0);
            shieldCelticbm.RequiredUpgradeItems.Add("Chain", 2, 0);
            shieldCelticbm.CraftAmount = 1;
            // Same costs as shieldCelticbm.
            ItemManager.Item shieldCelticbm1 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbm1");
            shieldCelticbm1.Crafting.Add("forge", 1);
            shieldCelticbm1.RequiredItems.Add("FineWood", 10, 0);
            shieldCelticbm1.RequiredItems.Add("BlackMetal", 8, 0);
            shieldCelticbm1.RequiredItems.Add("Chain", 5, 0);
            shieldCelticbm1.RequiredUpgradeItems.Add("FineWood", 10, 0);
            shieldCelticbm1.RequiredUpgradeItems.Add("BlackMetal", 4, 0);
            shieldCelticbm1.RequiredUpgradeItems.Add("Chain", 2, 0);
            shieldCelticbm1.CraftAmount = 1;
            // Same costs as shieldCelticbm.
            ItemManager.Item shieldCelticbm2 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbm2");
            shieldCelticbm2.Crafting.Add("forge", 1);
            shieldCelticbm2.RequiredItems.Add("FineWood", 10, 0);
            shieldCelticbm2.RequiredItems.Add("BlackMetal", 8, 0);
            shieldCelticbm2.RequiredItems.Add("Chain", 5, 0);
            shieldCelticbm2.RequiredUpgradeItems.Add("FineWood", 10, 0);
            shieldCelticbm2.RequiredUpgradeItems.Add("BlackMetal", 4, 0);
            shieldCelticbm2.RequiredUpgradeItems.Add("Chain", 2, 0);
            shieldCelticbm2.CraftAmount = 1;
            // Same costs as shieldCelticbm.
            ItemManager.Item shieldCelticbm3 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbm3");
            shieldCelticbm3.Crafting.Add("forge", 1);
            shieldCelticbm3.RequiredItems.Add("FineWood", 10, 0);
            shieldCelticbm3.RequiredItems.Add("BlackMetal", 8, 0);
            shieldCelticbm3.RequiredItems.Add("Chain", 5, 0);
            shieldCelticbm3.RequiredUpgradeItems.Add("FineWood", 10, 0);
            shieldCelticbm3.RequiredUpgradeItems.Add("BlackMetal", 4, 0);
            shieldCelticbm3.RequiredUpgradeItems.Add("Chain", 2, 0);
            shieldCelticbm3.CraftAmount = 1;
            // Same costs as shieldCelticbm.
            ItemManager.Item shieldCelticbm4 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticbm4");
            shieldCelticbm4.Crafting.Add("forge", 1);
            shieldCelticbm4.RequiredItems.Add("FineWood", 10, 0);
            shieldCelticbm4.RequiredItems.Add("BlackMetal", 8, 0);
            shieldCelticbm4.RequiredItems.Add("Chain", 5, 0);
            shieldCelticbm4.RequiredUpgradeItems.Add("FineWood", 10, 0);
            shieldCelticbm4.RequiredUpgradeItems.Add("BlackMetal", 4, 0);
            shieldCelticbm4.RequiredUpgradeItems.Add("Chain", 2, 0);
            shieldCelticbm4.CraftAmount = 1;
            // This shield is the only item in the list whose station is "piece_workbench" instead
            // of "forge", so it can be made without a forge.
            ItemManager.Item shieldCelticwood = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticwood");
            shieldCelticwood.Crafting.Add("piece_workbench", 1);
            shieldCelticwood.RequiredItems.Add("Wood", 10, 0);
            shieldCelticwood.RequiredItems.Add("Resin", 4, 0);
            shieldCelticwood.RequiredItems.Add("LeatherScraps", 4, 0);
            shieldCelticwood.RequiredUpgradeItems.Add("Wood", 5, 0);
            shieldCelticwood.RequiredUpgradeItems.Add("Resin", 2, 0);
            shieldCelticwood.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            shieldCelticwood.CraftAmount = 1;
            // The four iron shield variants share 10 FineWood, 8 Silver and 5 Iron to craft, and
            // 10 FineWood, 4 Silver, 2 Iron to upgrade.
            ItemManager.Item shieldCelticiron = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticiron");
            shieldCelticiron.Crafting.Add("forge", 1);
            shieldCelticiron.RequiredItems.Add("FineWood", 10, 0);
            shieldCelticiron.RequiredItems.Add("Silver", 8, 0);
            shieldCelticiron.RequiredItems.Add("Iron", 5, 0);
            shieldCelticiron.RequiredUpgradeItems.Add("FineWood", 10, 0);
            shieldCelticiron.RequiredUpgradeItems.Add("Silver", 4, 0);
            shieldCelticiron.RequiredUpgradeItems.Add("Iron", 2, 0);
            shieldCelticiron.CraftAmount = 1;
            // Same costs as shieldCelticiron.
            ItemManager.Item shieldCelticiron1 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticiron1");
            shieldCelticiron1.Crafting.Add("forge", 1);
            shieldCelticiron1.RequiredItems.Add("FineWood", 10, 0);
            shieldCelticiron1.RequiredItems.Add("Silver", 8, 0);
            shieldCelticiron1.RequiredItems.Add("Iron", 5, 0);
            shieldCelticiron1.RequiredUpgradeItems.Add("FineWood", 10, 0);
            shieldCelticiron1.RequiredUpgradeItems.Add("Silver", 4, 0);
            shieldCelticiron1.RequiredUpgradeItems.Add("Iron", 2, 0);
            shieldCelticiron1.CraftAmount = 1;
            // Same costs as shieldCelticiron.
            ItemManager.Item shieldCelticiron2 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticiron2");
            shieldCelticiron2.Crafting.Add("forge", 1);
            shieldCelticiron2.RequiredItems.Add("FineWood", 10, 0);
            shieldCelticiron2.RequiredItems.Add("Silver", 8, 0);
            shieldCelticiron2.RequiredItems.Add("Iron", 5, 0);
            shieldCelticiron2.RequiredUpgradeItems.Add("FineWood", 10, 0);
            shieldCelticiron2.RequiredUpgradeItems.Add("Silver", 4, 0);
            shieldCelticiron2.RequiredUpgradeItems.Add("Iron", 2, 0);
            shieldCelticiron2.CraftAmount = 1;
            // Same costs as shieldCelticiron.
            ItemManager.Item shieldCelticiron3 = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_shield_celticiron3");
            shieldCelticiron3.Crafting.Add("forge", 1);
            shieldCelticiron3.RequiredItems.Add("FineWood", 10, 0);
            shieldCelticiron3.RequiredItems.Add("Silver", 8, 0);
            shieldCelticiron3.RequiredItems.Add("Iron", 5, 0);
            shieldCelticiron3.RequiredUpgradeItems.Add("FineWood", 10, 0);
            shieldCelticiron3.RequiredUpgradeItems.Add("Silver", 4, 0);
            shieldCelticiron3.RequiredUpgradeItems.Add("Iron", 2, 0);
            shieldCelticiron3.CraftAmount = 1;
            // Every upgrade ingredient is exactly half its crafting amount: 10 to 5 Root, 18 to 9
            // Iron, 6 to 3 TrollHide and 100 to 50 Coins.
            ItemManager.Item dualdaggerCelticiron = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_dualdagger_celticiron");
            dualdaggerCelticiron.Crafting.Add("forge", 1);
            dualdaggerCelticiron.RequiredItems.Add("Root", 10, 0);
            dualdaggerCelticiron.RequiredItems.Add("Iron", 18, 0);
            dualdaggerCelticiron.RequiredItems.Add("TrollHide", 6, 0);
            dualdaggerCelticiron.RequiredItems.Add("Coins", 100, 0);
            dualdaggerCelticiron.RequiredUpgradeItems.Add("Root", 5, 0);
            dualdaggerCelticiron.RequiredUpgradeItems.Add("Iron", 9, 0);
            dualdaggerCelticiron.RequiredUpgradeItems.Add("TrollHide", 3, 0);
            dualdaggerCelticiron.RequiredUpgradeItems.Add("Coins", 50, 0);
            dualdaggerCelticiron.CraftAmount = 1;
            // The six knife and dagger variants from here on share one recipe (2 FineWood, 12
            // Iron, 4 LeatherScraps; upgrade 1, 6, 2).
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
            // The variable name differs from the prefab name, which is "teq_celt_dagger"; the
            // prefab name is what ties this entry to the asset in the bundle.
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
            // Same costs as knife.
            ItemManager.Item knifeaxe = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_knifeaxe");
            knifeaxe.Crafting.Add("forge", 1);
            knifeaxe.RequiredItems.Add("FineWood", 2, 0);
            knifeaxe.RequiredItems.Add("Iron", 12, 0);
            knifeaxe.RequiredItems.Add("LeatherScraps", 4, 0);
            knifeaxe.RequiredUpgradeItems.Add("FineWood", 1, 0);
            knifeaxe.RequiredUpgradeItems.Add("Iron", 6, 0);
            knifeaxe.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            knifeaxe.CraftAmount = 1;
            // Same costs as knife.
            ItemManager.Item daggeraxe = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_daggeraxe");
            daggeraxe.Crafting.Add("forge", 1);
            daggeraxe.RequiredItems.Add("FineWood", 2, 0);
            daggeraxe.RequiredItems.Add("Iron", 12, 0);
            daggeraxe.RequiredItems.Add("LeatherScraps", 4, 0);
            daggeraxe.RequiredUpgradeItems.Add("FineWood", 1, 0);
            daggeraxe.RequiredUpgradeItems.Add("Iron", 6, 0);
            daggeraxe.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            daggeraxe.CraftAmount = 1;
            // Same costs as knife.
            ItemManager.Item knifemace = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_knifemace");
            knifemace.Crafting.Add("forge", 1);
            knifemace.RequiredItems.Add("FineWood", 2, 0);
            knifemace.RequiredItems.Add("Iron", 12, 0);
            knifemace.RequiredItems.Add("LeatherScraps", 4, 0);
            knifemace.RequiredUpgradeItems.Add("FineWood", 1, 0);
            knifemace.RequiredUpgradeItems.Add("Iron", 6, 0);
            knifemace.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            knifemace.CraftAmount = 1;
            // Same costs as knife.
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
            // Same costs as knife.
            ItemManager.Item knifesword = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_knifesword");
            knifesword.Crafting.Add("forge", 1);
            knifesword.RequiredItems.Add("FineWood", 2, 0);
            knifesword.RequiredItems.Add("Iron", 12, 0);
            knifesword.RequiredItems.Add("LeatherScraps", 4, 0);
            knifesword.RequiredUpgradeItems.Add("FineWood", 1, 0);
            knifesword.RequiredUpgradeItems.Add("Iron", 6, 0);
            knifesword.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            knifesword.CraftAmount = 1;
            // Same costs as knife.
            ItemManager.Item daggersword = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_daggersword");
            daggersword.Crafting.Add("forge", 1);
            daggersword.RequiredItems.Add("FineWood", 2, 0);
            daggersword.RequiredItems.Add("Iron", 12, 0);
            daggersword.RequiredItems.Add("LeatherScraps", 4, 0);
            daggersword.RequiredUpgradeItems.Add("FineWood", 1, 0);
            daggersword.RequiredUpgradeItems.Add("Iron", 6, 0);
            daggersword.RequiredUpgradeItems.Add("LeatherScraps", 2, 0);
            daggersword.CraftAmount = 1;
            // The two bronze helmets share 5 Bronze and 2 DeerHide to craft; an upgrade asks for 3
            // Bronze only.
            ItemManager.Item helmetbronzeOne = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_helmetbronze_one");
            helmetbronzeOne.Crafting.Add("forge", 1);
            helmetbronzeOne.RequiredItems.Add("Bronze", 5, 0);
            helmetbronzeOne.RequiredItems.Add("DeerHide", 2, 0);
            helmetbronzeOne.RequiredUpgradeItems.Add("Bronze", 3, 0);
            helmetbronzeOne.CraftAmount = 1;
            // Same costs as helmetbronzeOne.
            ItemManager.Item helmetCelticbronzeTwo = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_helmet_celticbronze_two");
            helmetCelticbronzeTwo.Crafting.Add("forge", 1);
            helmetCelticbronzeTwo.RequiredItems.Add("Bronze", 5, 0);
            helmetCelticbronzeTwo.RequiredItems.Add("DeerHide", 2, 0);
            helmetCelticbronzeTwo.RequiredUpgradeItems.Add("Bronze", 3, 0);
            helmetCelticbronzeTwo.CraftAmount = 1;
            // The iron helmets share 20 Iron and 2 DeerHide to craft; an upgrade asks for 5 Iron
            // only, a quarter of the crafting Iron.
            ItemManager.Item helmetIronImperial = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_helmet_iron_imperial");
            helmetIronImperial.Crafting.Add("forge", 1);
            helmetIronImperial.RequiredItems.Add("Iron", 20, 0);
            helmetIronImperial.RequiredItems.Add("DeerHide", 2, 0);
            helmetIronImperial.RequiredUpgradeItems.Add("Iron", 5, 0);
            helmetIronImperial.CraftAmount = 1;
            // Same costs as helmetIronImperial.
            ItemManager.Item helmetIronone = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_helmet_ironone");
            helmetIronone.Crafting.Add("forge", 1);
            helmetIronone.RequiredItems.Add("Iron", 20, 0);
            helmetIronone.RequiredItems.Add("DeerHide", 2, 0);
            helmetIronone.RequiredUpgradeItems.Add("Iron", 5, 0);
            helmetIronone.CraftAmount = 1;
            // Same costs as helmetIronImperial.
            ItemManager.Item helmetMonteforinto = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_helmet_monteforinto");
            helmetMonteforinto.Crafting.Add("forge", 1);
            helmetMonteforinto.RequiredItems.Add("Iron", 20, 0);
            helmetMonteforinto.RequiredItems.Add("DeerHide", 2, 0);
            helmetMonteforinto.RequiredUpgradeItems.Add("Iron", 5, 0);
            helmetMonteforinto.CraftAmount = 1;
            // Its costs match the iron helmets: 20 Iron and 2 DeerHide to craft, 5 Iron to
            // upgrade.
            ItemManager.Item staffWood = new ItemManager.Item(assetBundleFileName: "teq_cel_armory_bundle",
                prefabName: "teq_celt_staff_wood");
            staffWood.Crafting.Add("forge", 1);
            staffWood.RequiredItems.Add("Iron", 20, 0);
            staffWood.RequiredItems.Add("DeerHide", 2, 0);
            staffWood.RequiredUpgradeItems.Add("Iron", 5, 0);
            staffWood.CraftAmount = 1;
            // From here on the bundle's effect, sound and projectile prefabs are registered on
            // their own, since they are not craftable and are not wrapped in Item. Every call
            // passes the same bundle file name and the same second argument "assets", so a renamed
            // bundle has to be changed in each call as well as in each Item above.
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_vfx_arrowhit");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_vfx_blocked");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_vfx_HitSparks");
            // The two spear projectiles are registered the same way as the effects and sounds
            // around them.
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_roman_spear_projectile");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"),
                "teq_cel_germanic_spear_projectile");
            ItemManager.PrefabManager.RegisterPrefab(
                ItemManager.PrefabManager.RegisterAssetBundle("teq_cel_armory_bundle", "assets"), "teq_cel_vfx_clubhit");
            // The remaining calls register sound prefabs, one name per call in the same form.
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

            // Patching comes after every item and prefab is declared, so patch code that runs on
            // game start already finds them registered.
            _harmony.PatchAll(Assembly.GetExecutingAssembly());
            // The watcher is started last, after the config file has been bound and written by
            // Awake, so setup itself does not depend on its events.
            SetupWatcher();
        }

        /// <summary>
        /// Unity calls this when the plugin object is destroyed, usually as the game closes.
        /// </summary>
        private void OnDestroy()
        {
            // Writes current values, including any received from the server or reloaded from disk,
            // back to the config file.
            Config.Save();
        }

        private void SetupWatcher()
        {
            // The filter is the exact file name, so edits to other plugins' files in the same
            // folder do not trigger a reload.
            FileSystemWatcher watcher = new(BepInEx.Paths.ConfigPath, ConfigFileName);
            watcher.Changed += ReadConfigValues;
            watcher.Created += ReadConfigValues;
            watcher.Renamed += ReadConfigValues;
            // With subdirectories included, a file of the same name in a subfolder also raises
            // events; ReadConfigValues then still reloads from the top-level path.
            watcher.IncludeSubdirectories = true;
            // BepInEx's synchronizing object makes the handlers run on Unity's main thread instead
            // of the watcher's thread, so Config.Reload and the logging it triggers happen where
            // Unity objects may be touched.
            watcher.SynchronizingObject = ThreadingHelper.SynchronizingObject;
            // Raising is switched on only after all three handlers and options are set, so no
            // event arrives half configured.
            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Handles Changed, Created and Renamed alike; the event arguments are not read, because
        /// whatever changed, the whole file is reloaded.
        /// </summary>
        private void ReadConfigValues(object sender, FileSystemEventArgs e)
        {
            // A rename away from this name or a delete can still reach here, and reloading a
            // missing file is skipped.
            if (!File.Exists(ConfigFileFullPath)) return;
            try
            {
                CelticArmoryLogger.LogDebug("ReadConfigValues called");
                // Reload reads every bound entry again from disk; synced entries are then pushed
                // out by ConfigSync if this side is the server.
                Config.Reload();
            }
            catch
            {
                // Any failure while reloading is caught and turned into these two log lines, so a
                // bad edit does not throw out of a file-watcher callback.
                CelticArmoryLogger.LogError($"There was an issue loading your {ConfigFileName}");
                CelticArmoryLogger.LogError("Please check your config entries for spelling and format!");
            }
        }

        #region ConfigOptions

        /// <summary>
        /// Binds one setting to this plugin's config file and registers it with ConfigSync. For the
        /// lock setting in Awake the stored description becomes "If on, the configuration is locked
        /// and can be changed by server admins only. [Synced with Server]". Acceptable values and
        /// tags are copied unchanged from the given description.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, ConfigDescription description,
            bool synchronizedSetting = true)
        {
            ConfigDescription extendedDescription =
                new(
                    description.Description +
                    (synchronizedSetting ? " [Synced with Server]" : " [Not Synced with Server]"),
                    description.AcceptableValues, description.Tags);
            // Bind returns the entry that holds the value, creating it with the default when the
            // file does not yet contain this section and key.
            ConfigEntry<T> configEntry = Config.Bind(group, name, value, extendedDescription);

            SyncedConfigEntry<T> syncedConfigEntry = ConfigSync.AddConfigEntry(configEntry);
            // Every entry is registered with ConfigSync; this flag is what decides whether the
            // server's value overrides the local one, so passing false keeps the setting local
            // while it still appears in the file.
            syncedConfigEntry.SynchronizedConfig = synchronizedSetting;

            return configEntry;
        }

        /// <summary>
        /// Convenience overload for a plain text description: it wraps the string in a
        /// ConfigDescription with no acceptable-value range or tags and forwards everything else
        /// unchanged.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, string description,
            bool synchronizedSetting = true) =>
            config(group, name, value, new ConfigDescription(description), synchronizedSetting);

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
