/*
 * Adds a set of elixirs, cauldron dishes, creature drops and smelter-cooked foods to the game
 * through the ItemManager library, all loaded from the "wildelixirs" asset bundle. Awake runs once
 * when the plugin starts. It loads localization, binds and server-syncs a lock setting, defines
 * each item with its recipe, trade settings, drops or conversions, and registers four effect
 * prefabs. It then applies Harmony patches and starts a file watcher. When the config file
 * changes, the watcher calls ReadConfigValues, which reloads the shared Config object; OnDestroy
 * saves it. Every entry bound through the config helper is also added to the single static
 * ConfigSync, which can carry server values to clients.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using ItemManager;
using JetBrains.Annotations;
using ServerSync;
using UnityEngine;
using Logger = BepInEx.Logging.Logger;

namespace CrazyConsumables
{
	/// <summary>
	/// BepInEx finds this class by the attribute and creates it as a component. The GUID built
	/// below is the plugin's identity, so it must stay unique among installed plugins.
	/// </summary>
	[BepInPlugin(ModGUID, ModName, ModVersion)]
	public class CrazyConsumablesPlugin : BaseUnityPlugin
	{
		/// <summary>
		/// ModName feeds the GUID, the config file name, the Harmony id, the log source and the
		/// ConfigSync display name. Renaming it changes all of these at once, including which
		/// config file players' existing settings are read from.
		/// </summary>
		internal const string ModName = "CrazyConsumables";
		/// <summary>
		/// Serves as both CurrentVersion and MinimumRequiredVersion of ConfigSync, so a peer
		/// reporting a lower version than this one does not pass the version requirement.
		/// </summary>
		internal const string ModVersion = "2.0.2";
		internal const string Author = "drarono";
		/// <summary>
		/// Becomes Author, a dot, then ModName. The same text also identifies ConfigSync, so server
		/// and client only exchange settings when both use this exact string.
		/// </summary>
		private const string ModGUID = Author + "." + ModName;
		/// <summary>
		/// Equals ModGUID plus ".cfg". SetupWatcher uses it as the watcher's file-name filter, and
		/// ReadConfigValues puts it in its error message.
		/// </summary>
		private static string ConfigFileName = Author + "." + ModName + ".cfg";
		/// <summary>
		/// This must name the same file that BepInEx binds Config to, which is the plugin GUID plus
		/// ".cfg". For example, "drarono.CrazyConsumables.cfg" under the config folder. If ModGUID
		/// changes, the watcher must follow it or it would reload on edits to a file the plugin
		/// does not read.
		/// </summary>
		private static string ConfigFileFullPath = Paths.ConfigPath + Path.DirectorySeparatorChar + ConfigFileName;
		internal static string ConnectionError = "";
		/// <summary>
		/// Static, so static members and other classes can log under ModName without holding a
		/// plugin instance.
		/// </summary>
		public static readonly ManualLogSource CrazyConsumablesLogger = Logger.CreateLogSource(ModName);
		/// <summary>
		/// The Harmony id repeats the GUID text. Patches applied through this instance are
		/// registered under that id.
		/// </summary>
		private readonly Harmony _harmony = new(Author + "." + ModName);

		/// <summary>
		/// One sync object shared by all config entries: config&lt;T&gt; adds each entry here and
		/// Awake marks the lock entry. Its name and both versions are fixed when the type is
		/// initialized, before Awake runs.
		/// </summary>
		private static readonly ConfigSync ConfigSync = new(ModGUID) { DisplayName = ModName, CurrentVersion = ModVersion, MinimumRequiredVersion = ModVersion };

		/// <summary>
		/// Value type for on/off settings, so the config file stores the word On or Off. The
		/// explicit numbers make On equal 1 and Off equal 0 if a value is ever cast to int.
		/// </summary>
		public enum Toggle
		{
			On = 1,
			Off = 0
		}

		/// <summary>
		/// Assigned in Awake. The null! initializer only silences the nullable warning, so reading
		/// this field before Awake runs gives null.
		/// </summary>
		private static ConfigEntry<Toggle> _serverConfigLocked = null!;
		private static ConfigEntry<Toggle> _recipeIsActiveConfig = null!;

		/// <summary>
		/// Runs once when BepInEx starts the plugin. Localization comes first, then the lock entry,
		/// then all items with their recipes, drops and conversions, then the effect prefabs and
		/// Harmony patches. The watcher starts last, once every entry is bound on Config.
		/// </summary>
		public void Awake()
		{
			// Loads this plugin's localization data before any item below sets its English name
			// and description.
			LocalizationManager.Localizer.Load();

			// Goes through config<T> with its default synchronizedSetting of true. The entry is
			// therefore registered as synced, its description gets the synced suffix, and it
			// defaults to On when the file lacks the key.
			_serverConfigLocked = config("1 - General", "Lock Configuration", Toggle.On,
				"If on, the configuration is locked and can be changed by server admins only.");
			// Makes this entry the lock of ConfigSync. While it is On, ServerSync holds synced
			// entries at the server's values on connected clients.
			ConfigSync.AddLockingConfigEntry(_serverConfigLocked);

			// Each Item pairs the "wildelixirs" asset bundle with a prefab name. That name is how
			// recipes, drops and conversions elsewhere refer to the item, so it has to match the
			// prefab inside the bundle exactly.
			Item SwordElixir_CE = new("wildelixirs", "SwordElixir_CE");
			SwordElixir_CE.Name.English("Elixir of Swords");
			SwordElixir_CE.Description.English("Empowers your sword based capabilities.");
			// The second argument is the required station level. The elixirs here ask for level 1
			// of the mead cauldron; the dishes further down ask for Cauldron levels 1 through 6.
			SwordElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			// RequiredItems names game prefabs by string and an amount per craft. A misspelled
			// name is not caught when the code compiles.
			SwordElixir_CE.RequiredItems.Add("Eitr", 10);
			SwordElixir_CE.RequiredItems.Add("SwordBlackmetal", 1);
			SwordElixir_CE.RequiredItems.Add("SwordSilver", 1);
			SwordElixir_CE.RequiredItems.Add("SwordIron", 1);
			// Ten elixirs per craft, so the 10 Eitr works out to 1 Eitr per elixir. The three
			// swords are spent once per batch, about 0.3 of a sword per elixir.
			SwordElixir_CE.CraftAmount = 10;
			// Price 0, Stack 0 and Trader.None form the trade settings for this item. The same
			// four trade lines repeat for every item below.
			SwordElixir_CE.Trade.Price = 0;
			SwordElixir_CE.Trade.Stack = 0;
			// The world key a trader listing would be gated on. Every item in this method uses
			// this same key.
			SwordElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			SwordElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Same batch shape as the sword elixir: 10 Eitr plus one each of three spears yields
			// 10 elixirs.
			Item SpearElixir_CE = new("wildelixirs", "SpearElixir_CE");
			SpearElixir_CE.Name.English("Elixir of Spears");
			SpearElixir_CE.Description.English("Empowers your spear based capabilities.");
			SpearElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			SpearElixir_CE.RequiredItems.Add("Eitr", 10);
			SpearElixir_CE.RequiredItems.Add("SpearWolfFang", 1);
			SpearElixir_CE.RequiredItems.Add("SpearElderbark", 1);
			SpearElixir_CE.RequiredItems.Add("SpearBronze", 1);
			SpearElixir_CE.CraftAmount = 10;
			SpearElixir_CE.Trade.Price = 0;
			SpearElixir_CE.Trade.Stack = 0;
			SpearElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			SpearElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// The polearm elixir's weapon ingredients are the three atgeir prefabs. It uses the
			// same 10 Eitr, 10-elixir batch.
			Item PolearmElixir_CE = new("wildelixirs", "PolearmElixir_CE");
			PolearmElixir_CE.Name.English("Elixir of Polearms");
			PolearmElixir_CE.Description.English("Empowers your polearm based capabilities.");
			PolearmElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			PolearmElixir_CE.RequiredItems.Add("Eitr", 10);
			PolearmElixir_CE.RequiredItems.Add("AtgeirBlackmetal", 1);
			PolearmElixir_CE.RequiredItems.Add("AtgeirIron", 1);
			PolearmElixir_CE.RequiredItems.Add("AtgeirBronze", 1);
			PolearmElixir_CE.CraftAmount = 10;
			PolearmElixir_CE.Trade.Price = 0;
			PolearmElixir_CE.Trade.Stack = 0;
			PolearmElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			PolearmElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Knife elixir: three knife prefabs plus 10 Eitr, again yielding 10 per craft at mead
			// cauldron level 1.
			Item KnifeElixir_CE = new("wildelixirs", "KnifeElixir_CE");
			KnifeElixir_CE.Name.English("Elixir of Knives");
			KnifeElixir_CE.Description.English("Empowers your knife based capabilities.");
			KnifeElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			KnifeElixir_CE.RequiredItems.Add("Eitr", 10);
			KnifeElixir_CE.RequiredItems.Add("KnifeBlackMetal", 1);
			KnifeElixir_CE.RequiredItems.Add("KnifeSilver", 1);
			KnifeElixir_CE.RequiredItems.Add("KnifeChitin", 1);
			KnifeElixir_CE.CraftAmount = 10;
			KnifeElixir_CE.Trade.Price = 0;
			KnifeElixir_CE.Trade.Stack = 0;
			KnifeElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			KnifeElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// The club elixir's weapon ingredients are mace prefabs; batch size and Eitr cost
			// match the other weapon elixirs.
			Item ClubElixir_CE = new("wildelixirs", "ClubElixir_CE");
			ClubElixir_CE.Name.English("Elixir of Clubs");
			ClubElixir_CE.Description.English("Empowers your club based capabilities.");
			ClubElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			ClubElixir_CE.RequiredItems.Add("Eitr", 10);
			ClubElixir_CE.RequiredItems.Add("MaceNeedle", 1);
			ClubElixir_CE.RequiredItems.Add("MaceSilver", 1);
			ClubElixir_CE.RequiredItems.Add("MaceIron", 1);
			ClubElixir_CE.CraftAmount = 10;
			ClubElixir_CE.Trade.Price = 0;
			ClubElixir_CE.Trade.Stack = 0;
			ClubElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			ClubElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Axe elixir: three battleaxe prefabs plus 10 Eitr for a batch of 10.
			Item AxeElixir_CE = new("wildelixirs", "AxeElixir_CE");
			AxeElixir_CE.Name.English("Elixir of Axes");
			AxeElixir_CE.Description.English("Empowers your axe based capabilities.");
			AxeElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			AxeElixir_CE.RequiredItems.Add("Eitr", 10);
			AxeElixir_CE.RequiredItems.Add("BattleaxeBlackmetal", 1);
			AxeElixir_CE.RequiredItems.Add("BattleaxeCrystal", 1);
			AxeElixir_CE.RequiredItems.Add("Battleaxe", 1);
			AxeElixir_CE.CraftAmount = 10;
			AxeElixir_CE.Trade.Price = 0;
			AxeElixir_CE.Trade.Stack = 0;
			AxeElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			AxeElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Bow elixir: three bow prefabs plus 10 Eitr, 10 per craft.
			Item BowElixir_CE = new("wildelixirs", "BowElixir_CE");
			BowElixir_CE.Name.English("Elixir of Bows");
			BowElixir_CE.Description.English("Empowers your bow based capabilities.");
			BowElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			BowElixir_CE.RequiredItems.Add("Eitr", 10);
			BowElixir_CE.RequiredItems.Add("BowDraugrFang", 1);
			BowElixir_CE.RequiredItems.Add("BowHuntsman", 1);
			BowElixir_CE.RequiredItems.Add("BowFineWood", 1);
			BowElixir_CE.CraftAmount = 10;
			BowElixir_CE.Trade.Price = 0;
			BowElixir_CE.Trade.Stack = 0;
			BowElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			BowElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Shield elixir: three shield prefabs plus 10 Eitr, 10 per craft.
			Item ShieldElixir_CE = new("wildelixirs", "ShieldElixir_CE");
			ShieldElixir_CE.Name.English("Elixir of Shields");
			ShieldElixir_CE.Description.English("Empowers your shield based capabilities");
			ShieldElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			ShieldElixir_CE.RequiredItems.Add("Eitr", 10);
			ShieldElixir_CE.RequiredItems.Add("ShieldBlackmetal", 1);
			ShieldElixir_CE.RequiredItems.Add("ShieldSilver", 1);
			ShieldElixir_CE.RequiredItems.Add("ShieldSerpentscale", 1);
			ShieldElixir_CE.CraftAmount = 10;
			ShieldElixir_CE.Trade.Price = 0;
			ShieldElixir_CE.Trade.Stack = 0;
			ShieldElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			ShieldElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Fist elixir: three claw weapon prefabs plus 10 Eitr, 10 per craft.
			Item FistElixir_CE = new("wildelixirs", "FistElixir_CE");
			FistElixir_CE.Name.English("Elixir of Fists");
			FistElixir_CE.Description.English("Empowers your fist based capabilities");
			FistElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			FistElixir_CE.RequiredItems.Add("Eitr", 10);
			FistElixir_CE.RequiredItems.Add("FistBjornClaw", 1);
			FistElixir_CE.RequiredItems.Add("FistFenrirClaw", 1);
			FistElixir_CE.RequiredItems.Add("FistBjornUndeadClaw", 1);
			FistElixir_CE.CraftAmount = 10;
			FistElixir_CE.Trade.Price = 0;
			FistElixir_CE.Trade.Stack = 0;
			FistElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			FistElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Unlike the weapon elixirs, every ingredient here costs 10. One batch of 10 consumes
			// 40 items, which is 4 ingredients per elixir.
			Item BloodElixir_CE = new("wildelixirs", "BloodElixir_CE");
			BloodElixir_CE.Name.English("Elixir of Blood");
			BloodElixir_CE.Description.English("Empowers your blood related skills.");
			BloodElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			BloodElixir_CE.RequiredItems.Add("Eitr", 10);
			BloodElixir_CE.RequiredItems.Add("Bloodbag", 10);
			BloodElixir_CE.RequiredItems.Add("Bilebag", 10);
			BloodElixir_CE.RequiredItems.Add("GiantBloodSack", 10);
			BloodElixir_CE.CraftAmount = 10;
			BloodElixir_CE.Trade.Price = 0;
			BloodElixir_CE.Trade.Stack = 0;
			BloodElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			BloodElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Same 10-of-each shape as the blood elixir: 40 ingredients for 10 elixirs.
			Item ElementalElixir_CE = new("wildelixirs", "ElementalElixir_CE");
			ElementalElixir_CE.Name.English("Elixir of Elements");
			ElementalElixir_CE.Description.English("Empowers your elemental related skills.");
			ElementalElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			ElementalElixir_CE.RequiredItems.Add("Eitr", 10);
			ElementalElixir_CE.RequiredItems.Add("FreezeGland", 10);
			ElementalElixir_CE.RequiredItems.Add("Guck", 10);
			ElementalElixir_CE.RequiredItems.Add("SurtlingCore", 10);
			ElementalElixir_CE.CraftAmount = 10;
			ElementalElixir_CE.Trade.Price = 0;
			ElementalElixir_CE.Trade.Stack = 0;
			ElementalElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			ElementalElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Uses 10 each of Eitr, two scrap types and silver ore for a batch of 10, one of each
			// per elixir.
			Item MiningElixir_CE = new("wildelixirs", "MiningElixir_CE");
			MiningElixir_CE.Name.English("Elixir of Mining");
			MiningElixir_CE.Description.English("Empowers your skill with a pickaxe. -Is this thing going to start chasing me?");
			MiningElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			MiningElixir_CE.RequiredItems.Add("Eitr", 10);
			MiningElixir_CE.RequiredItems.Add("BlackMetalScrap", 10);
			MiningElixir_CE.RequiredItems.Add("SilverOre", 10);
			MiningElixir_CE.RequiredItems.Add("IronScrap", 10);
			MiningElixir_CE.CraftAmount = 10;
			MiningElixir_CE.Trade.Price = 0;
			MiningElixir_CE.Trade.Stack = 0;
			MiningElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			MiningElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Uses 10 each of Eitr and three wood types for 10 elixirs, one of each per elixir.
			Item LumberElixir_CE = new("wildelixirs", "LumberElixir_CE");
			LumberElixir_CE.Name.English("Elixir of Woodcutting");
			LumberElixir_CE.Description.English("Empowers your woodcutting skills.");
			LumberElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			LumberElixir_CE.RequiredItems.Add("Eitr", 10);
			LumberElixir_CE.RequiredItems.Add("YggdrasilWood", 10);
			LumberElixir_CE.RequiredItems.Add("ElderBark", 10);
			LumberElixir_CE.RequiredItems.Add("FineWood", 10);
			LumberElixir_CE.CraftAmount = 10;
			LumberElixir_CE.Trade.Price = 0;
			LumberElixir_CE.Trade.Stack = 0;
			LumberElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			LumberElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Yields 4 per craft, so the 4 tar comes to one tar per drink, and the two meads are
			// shared across the batch. The drop added below gives a second source.
			Item DrPibble_CE = new("wildelixirs", "DrPibble_CE");
			DrPibble_CE.Name.English("Dr.Pibble");
			DrPibble_CE.Description.English("Crack open a cold drink and enjoy a good time. -seems to be popular among those who wield katanas.");
			DrPibble_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			DrPibble_CE.RequiredItems.Add("MeadStaminaMinor", 1);
			DrPibble_CE.RequiredItems.Add("MeadHealthMinor", 1);
			DrPibble_CE.RequiredItems.Add("Tar", 4);
			DrPibble_CE.CraftAmount = 4;
			DrPibble_CE.Trade.Price = 0;
			DrPibble_CE.Trade.Stack = 0;
			DrPibble_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			DrPibble_CE.Trade.Trader = ItemManager.Trader.None;
			// The arguments are creature prefab, chance, then minimum and maximum count. A 0.05
			// chance means about one goblin kill in twenty yields 1 or 2 drinks.
			DrPibble_CE.DropsFrom.Add("Goblin", 0.05f, 1, 2);
			
			// Yields 1 per craft and needs no Eitr. All 30 trophies, 10 of each kind, go into a
			// single elixir.
			Item LastStandElixir_CE = new("wildelixirs", "LastStandElixir_CE");
			LastStandElixir_CE.Name.English("Elixir of Fate");
			LastStandElixir_CE.Description.English("One moment, a living breathing god, the next? A rotten corpse fated to obscurity.");
			LastStandElixir_CE.Crafting.Add(ItemManager.CraftingTable.MeadCauldron, 1);
			LastStandElixir_CE.RequiredItems.Add("TrophySkeleton", 10);
			LastStandElixir_CE.RequiredItems.Add("TrophyGreydwarf", 10);
			LastStandElixir_CE.RequiredItems.Add("TrophyDraugr", 10);
			LastStandElixir_CE.CraftAmount = 1;
			LastStandElixir_CE.Trade.Price = 0;
			LastStandElixir_CE.Trade.Stack = 0;
			LastStandElixir_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			LastStandElixir_CE.Trade.Trader = ItemManager.Trader.None;
			
			// From here the dishes use the plain Cauldron instead of the mead cauldron. The level
			// argument generally rises with the tier of the ingredients.
			Item WholeHog_CE = new("wildelixirs", "WholeHog_CE");
			WholeHog_CE.Name.English("A Whole Hog");
			WholeHog_CE.Description.English("You wouldn't eat a whole hog...");
			WholeHog_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 1);
			WholeHog_CE.RequiredItems.Add("apple", 1);
			WholeHog_CE.RequiredItems.Add("TrophyBoar", 1);
			WholeHog_CE.RequiredItems.Add("QueensJam", 1);
			WholeHog_CE.RequiredItems.Add("RawMeat", 2);
			WholeHog_CE.CraftAmount = 1;
			WholeHog_CE.Trade.Price = 0;
			WholeHog_CE.Trade.Stack = 0;
			WholeHog_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			WholeHog_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Any recipe or drop table that needs this dish must use its prefab name,
			// "ForestKebab_CE".
			Item ForestKebab_CE = new("wildelixirs", "ForestKebab_CE");
			ForestKebab_CE.Name.English("Forest Meat Kebabs");
			ForestKebab_CE.Description.English("Delicious kebabs made from meats from the various forest animals.");
			ForestKebab_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 1);
			ForestKebab_CE.RequiredItems.Add("CookedDeerMeat", 2);
			ForestKebab_CE.RequiredItems.Add("CookedMeat", 2);
			ForestKebab_CE.RequiredItems.Add("MushroomYellow", 4);
			ForestKebab_CE.RequiredItems.Add("pepper", 2);
			ForestKebab_CE.CraftAmount = 4;
			ForestKebab_CE.Trade.Price = 0;
			ForestKebab_CE.Trade.Stack = 0;
			ForestKebab_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			ForestKebab_CE.Trade.Trader = ItemManager.Trader.None;
			
			// One steak per craft at Cauldron level 1. Thistle and honey are also used by later
			// dishes.
			Item SearedBearSteak_CE = new("wildelixirs", "SearedBearSteak_CE");
			SearedBearSteak_CE.Name.English("Pan Seared Bear Steak");
			SearedBearSteak_CE.Description.English("A delicious pan seared bear steak cooked with herbs found in the forest.");
			SearedBearSteak_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 1);
			SearedBearSteak_CE.RequiredItems.Add("BjornMeat", 1);
			SearedBearSteak_CE.RequiredItems.Add("Thistle", 2);
			SearedBearSteak_CE.RequiredItems.Add("Honey", 1);
			SearedBearSteak_CE.RequiredItems.Add("salt", 1);
			SearedBearSteak_CE.CraftAmount = 1;
			SearedBearSteak_CE.Trade.Price = 0;
			SearedBearSteak_CE.Trade.Stack = 0;
			SearedBearSteak_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			SearedBearSteak_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Yields 3 per craft, so the 5 bone fragments spread to about 1.7 per spider and the
			// single fang covers all three.
			Item BakedSpider_CE = new("wildelixirs", "BakedSpider_CE");
			BakedSpider_CE.Name.English("Baked Spider");
			BakedSpider_CE.Description.English("What is wrong with you?");
			BakedSpider_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 1);
			BakedSpider_CE.RequiredItems.Add("BoneFragments", 5);
			BakedSpider_CE.RequiredItems.Add("Carrot", 3);
			BakedSpider_CE.RequiredItems.Add("Thistle", 3);
			BakedSpider_CE.RequiredItems.Add("SpiderFang", 1);
			BakedSpider_CE.CraftAmount = 3;
			BakedSpider_CE.Trade.Price = 0;
			BakedSpider_CE.Trade.Stack = 0;
			BakedSpider_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			BakedSpider_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Needs Cauldron level 2 and gives 2 per craft, one trophy feeding both portions.
			Item GuckJello_CE = new("wildelixirs", "GuckJello_CE");
			GuckJello_CE.Name.English("Guck Jello");
			GuckJello_CE.Description.English("If you willingly ingested this I'm not sure what to say...");
			GuckJello_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 2);
			GuckJello_CE.RequiredItems.Add("Guck", 2);
			GuckJello_CE.RequiredItems.Add("Entrails", 1);
			GuckJello_CE.RequiredItems.Add("Ooze", 1);
			GuckJello_CE.RequiredItems.Add("TrophyBlob", 1);
			GuckJello_CE.CraftAmount = 2;
			GuckJello_CE.Trade.Price = 0;
			GuckJello_CE.Trade.Stack = 0;
			GuckJello_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			GuckJello_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Level 2 dish yielding 2, so the two potatoes come to one per cake.
			Item SwampCakes_CE = new("wildelixirs", "SwampCakes_CE");
			SwampCakes_CE.Name.English("Sickly Swampcakes");
			SwampCakes_CE.Description.English("I feel sick just looking at them...");
			SwampCakes_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 2);
			SwampCakes_CE.RequiredItems.Add("AncientSeed", 1);
			SwampCakes_CE.RequiredItems.Add("Entrails", 1);
			SwampCakes_CE.RequiredItems.Add("Honey", 1);
			SwampCakes_CE.RequiredItems.Add("potato", 2);
			SwampCakes_CE.CraftAmount = 2;
			SwampCakes_CE.Trade.Price = 0;
			SwampCakes_CE.Trade.Stack = 0;
			SwampCakes_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			SwampCakes_CE.Trade.Trader = ItemManager.Trader.None;
			
			// A single gumbo uses four yellow mushrooms plus one each of three other ingredients.
			Item WitchGumbo_CE = new("wildelixirs", "WitchGumbo_CE");
			WitchGumbo_CE.Name.English("Witch's Gumbo");
			WitchGumbo_CE.Description.English("Finally, some food that probably wont melt my insides, right?");
			WitchGumbo_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 2);
			WitchGumbo_CE.RequiredItems.Add("Turnip", 1);
			WitchGumbo_CE.RequiredItems.Add("MushroomBzerker", 1);
			WitchGumbo_CE.RequiredItems.Add("MushroomYellow", 4);
			WitchGumbo_CE.RequiredItems.Add("Pukeberries", 1);
			WitchGumbo_CE.CraftAmount = 1;
			WitchGumbo_CE.Trade.Price = 0;
			WitchGumbo_CE.Trade.Stack = 0;
			WitchGumbo_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			WitchGumbo_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Level 2 and 3 per craft; one skeleton trophy covers all three bowls.
			Item SmilingSoup_CE = new("wildelixirs", "SmilingSoup_CE");
			SmilingSoup_CE.Name.English("Smiling Soup");
			SmilingSoup_CE.Description.English("Is that, a face?");
			SmilingSoup_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 2);
			SmilingSoup_CE.RequiredItems.Add("TrophySkeleton", 1);
			SmilingSoup_CE.RequiredItems.Add("Turnip", 1);
			SmilingSoup_CE.RequiredItems.Add("Ooze", 1);
			SmilingSoup_CE.RequiredItems.Add("tomato", 2);
			SmilingSoup_CE.CraftAmount = 3;
			SmilingSoup_CE.Trade.Price = 0;
			SmilingSoup_CE.Trade.Stack = 0;
			SmilingSoup_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			SmilingSoup_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Cauldron level 3. One wolf trophy and 3 each of meat, honey and salt make a batch of
			// 5 steaks.
			Item WolfSteaks_CE = new("wildelixirs", "WolfSteaks_CE");
			WolfSteaks_CE.Name.English("Heaping Wolf Steaks");
			WolfSteaks_CE.Description.English("A meal fit for a mountain lord, you will surely hit your protein now!");
			WolfSteaks_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 3);
			WolfSteaks_CE.RequiredItems.Add("TrophyWolf", 1);
			WolfSteaks_CE.RequiredItems.Add("WolfMeat", 3);
			WolfSteaks_CE.RequiredItems.Add("Honey", 3);
			WolfSteaks_CE.RequiredItems.Add("salt", 3);
			WolfSteaks_CE.CraftAmount = 5;
			WolfSteaks_CE.Trade.Price = 0;
			WolfSteaks_CE.Trade.Stack = 0;
			WolfSteaks_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			WolfSteaks_CE.Trade.Trader = ItemManager.Trader.None;
			
			Item FrostbreathAle_CE = new("wildelixirs", "FrostbreathAle_CE");
			FrostbreathAle_CE.Name.English("Frostbreath Ale");
			FrostbreathAle_CE.Description.English("So chilly, yet so refreshing, you could breath ice!");
			FrostbreathAle_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 3);
			FrostbreathAle_CE.RequiredItems.Add("FreezeGland", 2);
			FrostbreathAle_CE.RequiredItems.Add("MeadFrostResist", 1);
			// Refers to "Wolfmilk_CE", an item created later in this method, by its name string.
			// The text has to match that Item's prefab name exactly.
			FrostbreathAle_CE.RequiredItems.Add("Wolfmilk_CE", 2);
			FrostbreathAle_CE.CraftAmount = 3;
			FrostbreathAle_CE.Trade.Price = 0;
			FrostbreathAle_CE.Trade.Stack = 0;
			FrostbreathAle_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			FrostbreathAle_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Only two ingredients, 2 glands and 5 crystals, for a single bucket.
			Item IceBucket_CE = new("wildelixirs", "IceBucket_CE");
			IceBucket_CE.Name.English("Bucket O' Ice");
			IceBucket_CE.Description.English("We couldn't afford food this year...");
			IceBucket_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 3);
			IceBucket_CE.RequiredItems.Add("FreezeGland", 2);
			IceBucket_CE.RequiredItems.Add("Crystal", 5);
			IceBucket_CE.CraftAmount = 1;
			IceBucket_CE.Trade.Price = 0;
			IceBucket_CE.Trade.Stack = 0;
			IceBucket_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			IceBucket_CE.Trade.Trader = ItemManager.Trader.None;
			
			Item DoubleChocolateCream_CE = new("wildelixirs", "DoubleChocolateCream_CE");
			DoubleChocolateCream_CE.Name.English("Choco Wolf Surprise");
			DoubleChocolateCream_CE.Description.English("Did you really make ice cream out of wolf milk?");
			DoubleChocolateCream_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 3);
			// Five wolf milk per batch of 3. In this method wolf milk comes from the wolf drop set
			// up further down, at 1 to 3 per wolf.
			DoubleChocolateCream_CE.RequiredItems.Add("Wolfmilk_CE", 5);
			DoubleChocolateCream_CE.RequiredItems.Add("FreezeGland", 1);
			DoubleChocolateCream_CE.RequiredItems.Add("Honey", 2);
			DoubleChocolateCream_CE.RequiredItems.Add("salt", 1);
			DoubleChocolateCream_CE.CraftAmount = 3;
			DoubleChocolateCream_CE.Trade.Price = 0;
			DoubleChocolateCream_CE.Trade.Stack = 0;
			DoubleChocolateCream_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			DoubleChocolateCream_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Cauldron level 4 and one pizza per craft, using 9 mushroom-type and tomato
			// ingredients plus dough.
			Item DevilMushroomPizza_CE = new("wildelixirs", "DevilMushroomPizza_CE");
			DevilMushroomPizza_CE.Name.English("Devil Mushroom Pizza");
			DevilMushroomPizza_CE.Description.English("This thing is so good that its evil.");
			DevilMushroomPizza_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 4);
			DevilMushroomPizza_CE.RequiredItems.Add("BreadDough", 1);
			DevilMushroomPizza_CE.RequiredItems.Add("Mushroom", 3);
			DevilMushroomPizza_CE.RequiredItems.Add("MushroomYellow", 3);
			DevilMushroomPizza_CE.RequiredItems.Add("tomato", 3);
			DevilMushroomPizza_CE.CraftAmount = 1;
			DevilMushroomPizza_CE.Trade.Price = 0;
			DevilMushroomPizza_CE.Trade.Stack = 0;
			DevilMushroomPizza_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			DevilMushroomPizza_CE.Trade.Trader = ItemManager.Trader.None;
			
			Item BigEggSoup_CE = new("wildelixirs", "BigEggSoup_CE");
			BigEggSoup_CE.Name.English("Overgrown Egg Soup");
			BigEggSoup_CE.Description.English("The giant egg makes the perfect bowl, all you need now is some cream and spice!");
			BigEggSoup_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 4);
			// OvergrownEgg_CE is another item of this plugin. Further down it is given a hen drop
			// rather than a recipe.
			BigEggSoup_CE.RequiredItems.Add("OvergrownEgg_CE", 1);
			BigEggSoup_CE.RequiredItems.Add("SpicePlains", 1);
			BigEggSoup_CE.RequiredItems.Add("Honey", 2);
			BigEggSoup_CE.RequiredItems.Add("corn", 1);
			BigEggSoup_CE.CraftAmount = 1;
			BigEggSoup_CE.Trade.Price = 0;
			BigEggSoup_CE.Trade.Stack = 0;
			BigEggSoup_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			BigEggSoup_CE.Trade.Trader = ItemManager.Trader.None;
			
			Item TrollBurger_CE = new("wildelixirs", "TrollBurger_CE");
			TrollBurger_CE.Name.English("Mega Troll Burger");
			TrollBurger_CE.Description.English("McOdins is bringing it back with the new Mega Troll Burger!");
			TrollBurger_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 4);
			// Needs the cooked troll meat that the smelter and blast furnace conversions below
			// make from raw troll meat, so this burger sits at the end of a drop, smelt and craft
			// chain.
			TrollBurger_CE.RequiredItems.Add("TrollMeatCooked_CE", 1);
			TrollBurger_CE.RequiredItems.Add("Thistle", 2);
			TrollBurger_CE.RequiredItems.Add("Bread", 1);
			TrollBurger_CE.RequiredItems.Add("cheese", 1);
			TrollBurger_CE.RequiredItems.Add("tomato", 2);
			TrollBurger_CE.CraftAmount = 2;
			TrollBurger_CE.Trade.Price = 0;
			TrollBurger_CE.Trade.Stack = 0;
			TrollBurger_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			TrollBurger_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Level 4 stew yielding 2, which halves the eight mixed ingredients to four per bowl.
			Item PumpkinStew_CE = new("wildelixirs", "PumpkinStew_CE");
			PumpkinStew_CE.Name.English("Spooky Stew");
			PumpkinStew_CE.Description.English("Something is suspicious about it, but that doesnt stop you from drooling.");
			PumpkinStew_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 4);
			PumpkinStew_CE.RequiredItems.Add("pumpkin", 1);
			PumpkinStew_CE.RequiredItems.Add("Entrails", 2);
			PumpkinStew_CE.RequiredItems.Add("Cloudberry", 4);
			PumpkinStew_CE.RequiredItems.Add("MushroomYellow", 2);
			PumpkinStew_CE.CraftAmount = 2;
			PumpkinStew_CE.Trade.Price = 0;
			PumpkinStew_CE.Trade.Stack = 0;
			PumpkinStew_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			PumpkinStew_CE.Trade.Trader = ItemManager.Trader.None;
			
			Item MagicMushroomStew_CE = new("wildelixirs", "MagicMushroomStew_CE");
			MagicMushroomStew_CE.Name.English("Magic Mushroom Stew");
			MagicMushroomStew_CE.Description.English("A massive pot full of delicious mushrooms, and a touch of magic too!");
			// Cauldron level 5. Twelve mushrooms of four kinds go into one stew.
			MagicMushroomStew_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 5);
			MagicMushroomStew_CE.RequiredItems.Add("MushroomMagecap", 3);
			MagicMushroomStew_CE.RequiredItems.Add("MushroomJotunPuffs", 3);
			MagicMushroomStew_CE.RequiredItems.Add("Mushroom", 3);
			MagicMushroomStew_CE.RequiredItems.Add("MushroomYellow", 3);
			MagicMushroomStew_CE.CraftAmount = 1;
			MagicMushroomStew_CE.Trade.Price = 0;
			MagicMushroomStew_CE.Trade.Stack = 0;
			MagicMushroomStew_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			MagicMushroomStew_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Level 5 and 2 per craft, so each portion takes one cooked hare meat and two peppers.
			Item HareRibs_CE = new("wildelixirs", "HareRibs_CE");
			HareRibs_CE.Name.English("Spicy Hare Ribs");
			HareRibs_CE.Description.English("The spice makes your feet dance!");
			HareRibs_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 5);
			HareRibs_CE.RequiredItems.Add("CookedHareMeat", 2);
			HareRibs_CE.RequiredItems.Add("QueensJam", 1);
			HareRibs_CE.RequiredItems.Add("SpiceMistlands", 1);
			HareRibs_CE.RequiredItems.Add("pepper", 4);
			HareRibs_CE.CraftAmount = 2;
			HareRibs_CE.Trade.Price = 0;
			HareRibs_CE.Trade.Stack = 0;
			HareRibs_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			HareRibs_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Eight bug meat and one sap give 4 platters, 2 bug meat per platter.
			Item SeekerPlatter_CE = new("wildelixirs", "SeekerPlatter_CE");
			SeekerPlatter_CE.Name.English("Seeker Dipping Platter");
			SeekerPlatter_CE.Description.English("Hey bro, have you ever tried bug meat before?");
			SeekerPlatter_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 5);
			SeekerPlatter_CE.RequiredItems.Add("BugMeat", 8);
			SeekerPlatter_CE.RequiredItems.Add("Sap", 1);
			SeekerPlatter_CE.CraftAmount = 4;
			SeekerPlatter_CE.Trade.Price = 0;
			SeekerPlatter_CE.Trade.Stack = 0;
			SeekerPlatter_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			SeekerPlatter_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Level 5 and 2 per craft; each portion uses one each of bug meat, dough and jelly,
			// with half a serpent meat.
			Item SeekerPuffs_CE = new("wildelixirs", "SeekerPuffs_CE");
			SeekerPuffs_CE.Name.English("Seeker Sea Balls");
			SeekerPuffs_CE.Description.English("A mix of bug and fish, interesting combo, but quite tasty.");
			SeekerPuffs_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 5);
			SeekerPuffs_CE.RequiredItems.Add("BugMeat", 2);
			SeekerPuffs_CE.RequiredItems.Add("BreadDough", 2);
			SeekerPuffs_CE.RequiredItems.Add("SerpentMeat", 1);
			SeekerPuffs_CE.RequiredItems.Add("RoyalJelly", 2);
			SeekerPuffs_CE.CraftAmount = 2;
			SeekerPuffs_CE.Trade.Price = 0;
			SeekerPuffs_CE.Trade.Stack = 0;
			SeekerPuffs_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			SeekerPuffs_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Cauldron level 6, the highest level asked for here. Eleven meat and fruit items plus
			// spice make one roast.
			Item RoastedVolture_CE = new("wildelixirs", "RoastedVolture_CE");
			RoastedVolture_CE.Name.English("Whole Roast Pheasant");
			RoastedVolture_CE.Description.English("A small bird stuffed inside of an even bigger bird, with delicious spices and fruit to seal the deal!");
			RoastedVolture_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 6);
			RoastedVolture_CE.RequiredItems.Add("VoltureMeat", 3);
			RoastedVolture_CE.RequiredItems.Add("ChickenMeat", 2);
			RoastedVolture_CE.RequiredItems.Add("baked_apple", 5);
			RoastedVolture_CE.RequiredItems.Add("SpiceAshlands", 1);
			RoastedVolture_CE.CraftAmount = 1;
			RoastedVolture_CE.Trade.Price = 0;
			RoastedVolture_CE.Trade.Stack = 0;
			RoastedVolture_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			RoastedVolture_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Level 6 and 4 per craft, using 13 ingredients per batch.
			Item SuperheatedTacos_CE = new("wildelixirs", "SuperheatedTacos_CE");
			SuperheatedTacos_CE.Name.English("Firebreath Mixmeat Tacos");
			SuperheatedTacos_CE.Description.English("Your mouth is on fire, but the ground up meat is so delicious with the spices!");
			SuperheatedTacos_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 6);
			SuperheatedTacos_CE.RequiredItems.Add("AsksvinMeat", 3);
			SuperheatedTacos_CE.RequiredItems.Add("VoltureMeat", 3);
			SuperheatedTacos_CE.RequiredItems.Add("Fiddleheadfern", 5);
			SuperheatedTacos_CE.RequiredItems.Add("SpiceAshlands", 2);
			SuperheatedTacos_CE.CraftAmount = 4;
			SuperheatedTacos_CE.Trade.Price = 0;
			SuperheatedTacos_CE.Trade.Stack = 0;
			SuperheatedTacos_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			SuperheatedTacos_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Combines two serpent meats, kraken meat and this plugin's own overgrown egg at
			// Cauldron level 5. It yields one bowl.
			Item KrakenTentacle_CE = new("wildelixirs", "KrakenTentacle_CE");
			KrakenTentacle_CE.Name.English("Sea Lord Goulash");
			KrakenTentacle_CE.Description.English("A mixture of all the strongest beasts of the ocean, topped with a delicious egg, all in the comfort of one bowl.");
			KrakenTentacle_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 5);
			KrakenTentacle_CE.RequiredItems.Add("KrakenMeat", 2);
			KrakenTentacle_CE.RequiredItems.Add("BoneMawSerpentMeat", 3);
			KrakenTentacle_CE.RequiredItems.Add("SerpentMeat", 4);
			KrakenTentacle_CE.RequiredItems.Add("OvergrownEgg_CE", 1);
			KrakenTentacle_CE.CraftAmount = 1;
			KrakenTentacle_CE.Trade.Price = 0;
			KrakenTentacle_CE.Trade.Stack = 0;
			KrakenTentacle_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			KrakenTentacle_CE.Trade.Trader = ItemManager.Trader.None;
			
			// The three numbered fish prefabs plus 3 rice make 3 plates, one of each fish spread
			// across the batch.
			Item SushiPlatter_CE = new("wildelixirs", "SushiPlatter_CE");
			SushiPlatter_CE.Name.English("Delicious Sushi Assortment");
			SushiPlatter_CE.Description.English("A dish straight from the eastern waters, a tasty feast of various fish!");
			SushiPlatter_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 3);
			SushiPlatter_CE.RequiredItems.Add("Fish1", 1);
			SushiPlatter_CE.RequiredItems.Add("Fish2", 1);
			SushiPlatter_CE.RequiredItems.Add("Fish3", 1);
			SushiPlatter_CE.RequiredItems.Add("rice", 3);
			SushiPlatter_CE.CraftAmount = 3;
			SushiPlatter_CE.Trade.Price = 0;
			SushiPlatter_CE.Trade.Stack = 0;
			SushiPlatter_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			SushiPlatter_CE.Trade.Trader = ItemManager.Trader.None;
			
			// Level 1 grilled fish. One fish, one honey and one pepper make one portion.
			Item GrilledTrollfish_CE = new("wildelixirs", "GrilledTrollfish_CE");
			GrilledTrollfish_CE.Name.English("Grilled Trollfish");
			GrilledTrollfish_CE.Description.English("From the forest waters, a succulent grilled fish!");
			GrilledTrollfish_CE.Crafting.Add(ItemManager.CraftingTable.Cauldron, 1);
			GrilledTrollfish_CE.RequiredItems.Add("Fish5", 1);
			GrilledTrollfish_CE.RequiredItems.Add("Honey", 1);
			GrilledTrollfish_CE.RequiredItems.Add("pepper", 1);
			GrilledTrollfish_CE.CraftAmount = 1;
			GrilledTrollfish_CE.Trade.Price = 0;
			GrilledTrollfish_CE.Trade.Stack = 0;
			GrilledTrollfish_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			GrilledTrollfish_CE.Trade.Trader = ItemManager.Trader.None;
			
			// No crafting recipe is set for this item. The hen drop below is how this code
			// supplies it.
			Item OvergrownEgg_CE = new("wildelixirs", "OvergrownEgg_CE");
			OvergrownEgg_CE.Name.English("Overgrown Egg");
			OvergrownEgg_CE.Description.English("What were you feeding that chicken dude???");
			OvergrownEgg_CE.Trade.Price = 0;
			OvergrownEgg_CE.Trade.Stack = 0;
			OvergrownEgg_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			OvergrownEgg_CE.Trade.Trader = ItemManager.Trader.None;
			// Hens drop exactly one egg at a 0.75 chance, about three kills in four.
			OvergrownEgg_CE.DropsFrom.Add("Hen", 0.75f, 1, 1);
			
			Item Wolfmilk_CE = new("wildelixirs", "Wolfmilk_CE");
			Wolfmilk_CE.Name.English("Wolf Milk");
			Wolfmilk_CE.Description.English("Milk, milk from a wolf.");
			Wolfmilk_CE.Trade.Price = 0;
			Wolfmilk_CE.Trade.Stack = 0;
			Wolfmilk_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			Wolfmilk_CE.Trade.Trader = ItemManager.Trader.None;
			// A chance of 1.00 makes every wolf kill drop 1 to 3 milk.
			Wolfmilk_CE.DropsFrom.Add("Wolf", 1.00f, 1, 3);
			
			Item Lobster_CE = new("wildelixirs", "Lobster_CE");
			Lobster_CE.Name.English("Lobster");
			Lobster_CE.Description.English("Sometimes serpents will eat these whole without chewing, and they end up living inside the serpent...");
			Lobster_CE.Trade.Price = 0;
			Lobster_CE.Trade.Stack = 0;
			Lobster_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			Lobster_CE.Trade.Trader = ItemManager.Trader.None;
			// Serpents drop 4 to 8 lobsters half the time. Bonemaw serpents always drop 8 to 12,
			// and the deep-sea serpent drops 5 to 10 at a 0.75 chance.
			Lobster_CE.DropsFrom.Add("Serpent", 0.50f, 4, 8);
			Lobster_CE.DropsFrom.Add("BonemawSerpent", 1.00f, 8, 12);
			Lobster_CE.DropsFrom.Add("DeepSea_Serpent", 0.75f, 5, 10);
			
			// Cooked lobster has no recipe. It is produced by putting raw lobster into a smelting
			// station through the two conversions below.
			Item LobsterCooked_CE = new("wildelixirs", "LobsterCooked_CE");
			LobsterCooked_CE.Name.English("Cooked Lobster");
			LobsterCooked_CE.Description.English("A steaming hot cooked lobster, ready to devour.");
			LobsterCooked_CE.Trade.Price = 0;
			LobsterCooked_CE.Trade.Stack = 0;
			LobsterCooked_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			LobsterCooked_CE.Trade.Trader = ItemManager.Trader.None;
			// A Conversion turns one input prefab into this item at one station. The smelter and
			// the blast furnace therefore each need their own Conversion with the same Input.
			ItemManager.Conversion ConvertLobster = new(LobsterCooked_CE);
			// Input is the raw item's prefab name as a string and must match the Lobster_CE item
			// above.
			ConvertLobster.Input = "Lobster_CE";
			ConvertLobster.Piece = ItemManager.ConversionPiece.Smelter;
			ItemManager.Conversion ConvertLobster_BlastFurnace = new(LobsterCooked_CE);
			ConvertLobster_BlastFurnace.Input = "Lobster_CE";
			ConvertLobster_BlastFurnace.Piece = ItemManager.ConversionPiece.BlastFurnace;
			
			// Every troll kill drops 3 to 6 raw pieces. The cooked form comes from the conversions
			// further down.
			Item TrollMeat_CE = new("wildelixirs", "TrollMeat_CE");
			TrollMeat_CE.Name.English("Raw Troll Meat");
			TrollMeat_CE.Description.English("Cleaved straight from the meatiest part of the troll. You can even eat it raw!");
			TrollMeat_CE.Trade.Price = 0;
			TrollMeat_CE.Trade.Stack = 0;
			TrollMeat_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			TrollMeat_CE.Trade.Trader = ItemManager.Trader.None;
			TrollMeat_CE.DropsFrom.Add("Troll", 1.00f, 3, 6);
			
			Item TrollMeatCooked_CE = new("wildelixirs", "TrollMeatCooked_CE");
			TrollMeatCooked_CE.Name.English("Cooked Troll Meat");
			TrollMeatCooked_CE.Description.English("Roasted troll meat, finally fit for consumption, no more parasites!");
			TrollMeatCooked_CE.Trade.Price = 0;
			TrollMeatCooked_CE.Trade.Stack = 0;
			TrollMeatCooked_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			TrollMeatCooked_CE.Trade.Trader = ItemManager.Trader.None;
			// Same two-station setup as the lobster: raw troll meat in either a smelter or a blast
			// furnace comes out as the cooked item.
			ItemManager.Conversion ConvertTroll = new(TrollMeatCooked_CE);
			ConvertTroll.Input = "TrollMeat_CE";
			ConvertTroll.Piece = ItemManager.ConversionPiece.Smelter;
			ItemManager.Conversion ConvertTroll_BlastFurnace = new(TrollMeatCooked_CE);
			ConvertTroll_BlastFurnace.Input = "TrollMeat_CE";
			ConvertTroll_BlastFurnace.Piece = ItemManager.ConversionPiece.BlastFurnace;
			
			// Dropped by undead: 30 percent from ghosts and 25 percent from each wraith type,
			// always one bone.
			Item GhostBones_CE = new("wildelixirs", "GhostBones_CE");
			GhostBones_CE.Name.English("Ghostly Bones");
			GhostBones_CE.Description.English("Ghostly bones, a decently valuable item, sought after by traders.");
			GhostBones_CE.Trade.Price = 0;
			GhostBones_CE.Trade.Stack = 0;
			GhostBones_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			GhostBones_CE.Trade.Trader = ItemManager.Trader.None;
			GhostBones_CE.DropsFrom.Add("Ghost", 0.30f, 1, 1);
			GhostBones_CE.DropsFrom.Add("Wraith", 0.25f, 1, 1);
			GhostBones_CE.DropsFrom.Add("WraithWarrior", 0.25f, 1, 1);

			// Poison skeletons of both kinds drop it at 15 percent, elite blobs at 30 percent and
			// plain blobs at 5 percent.
			Item MysticOoze_CE = new("wildelixirs", "MysticOoze_CE");
			MysticOoze_CE.Name.English("Mystical Ooze");
			MysticOoze_CE.Description.English("An ooze leaking magical energy, definitely has some value to it, maybe a trader would be interested.");
			MysticOoze_CE.Trade.Price = 0;
			MysticOoze_CE.Trade.Stack = 0;
			MysticOoze_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			MysticOoze_CE.Trade.Trader = ItemManager.Trader.None;
			MysticOoze_CE.DropsFrom.Add("Skeleton_Poison", 0.15f, 1, 1);
			MysticOoze_CE.DropsFrom.Add("PoisonSkeletonWarrior", 0.15f, 1, 1);
			MysticOoze_CE.DropsFrom.Add("BlobElite", 0.30f, 1, 1);
			MysticOoze_CE.DropsFrom.Add("Blob", 0.05f, 1, 1);
			
			// Fenring cultists drop one claw at 25 percent, fenrings at 10 percent and ulvs at 1
			// percent.
			Item CultistClaw_CE = new("wildelixirs", "CultistClaw_CE");
			CultistClaw_CE.Name.English("Cultist Claw");
			CultistClaw_CE.Description.English("A blood red cultist claw, it has definitely been through its fair share of rituals, undoubtedly it would fetch a pretty penny.");
			CultistClaw_CE.Trade.Price = 0;
			CultistClaw_CE.Trade.Stack = 0;
			CultistClaw_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			CultistClaw_CE.Trade.Trader = ItemManager.Trader.None;
			CultistClaw_CE.DropsFrom.Add("Fenring_Cultist", 0.25f, 1, 1);
			CultistClaw_CE.DropsFrom.Add("Fenring", 0.10f, 1, 1);
			CultistClaw_CE.DropsFrom.Add("Ulv", 0.01f, 1, 1);
			
			// Brutes drop the idol far more often, at 15 percent, than the other goblin types at 1
			// to 5 percent.
			Item GoldenTotem_CE = new("wildelixirs", "GoldenTotem_CE");
			GoldenTotem_CE.Name.English("Golden Idol");
			GoldenTotem_CE.Description.English("A real golden idol! Im rich, Im rich! Get this to a trader as soon as possible!");
			GoldenTotem_CE.Trade.Price = 0;
			GoldenTotem_CE.Trade.Stack = 0;
			GoldenTotem_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			GoldenTotem_CE.Trade.Trader = ItemManager.Trader.None;
			GoldenTotem_CE.DropsFrom.Add("Goblin", 0.01f, 1, 1);
			GoldenTotem_CE.DropsFrom.Add("GoblinArcher", 0.01f, 1, 1);
			GoldenTotem_CE.DropsFrom.Add("GoblinBrute", 0.15f, 1, 1);
			GoldenTotem_CE.DropsFrom.Add("GoblinShaman", 0.02f, 1, 1);
			GoldenTotem_CE.DropsFrom.Add("DwarfGoblinLoot", 0.05f, 1, 1);
			
			// Seeker brutes drop it at 25 percent and plain seekers at 1 percent.
			Item GoldenCarapace_CE = new("wildelixirs", "GoldenCarapace_CE");
			GoldenCarapace_CE.Name.English("Golden Carapace");
			GoldenCarapace_CE.Description.English("A solid gold carapace, makes you wonder what that seeker was eating to produce such a thing... Regardless, this thing is very valuable.");
			GoldenCarapace_CE.Trade.Price = 0;
			GoldenCarapace_CE.Trade.Stack = 0;
			GoldenCarapace_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			GoldenCarapace_CE.Trade.Trader = ItemManager.Trader.None;
			GoldenCarapace_CE.DropsFrom.Add("Seeker", 0.01f, 1, 1);
			GoldenCarapace_CE.DropsFrom.Add("SeekerBrute", 0.25f, 1, 1);

			// Charred mages and both morgen variants drop it at 15 to 25 percent; the other
			// charred types drop it at 1 or 2 percent.
			Item GemBone_CE = new("wildelixirs", "GemBone_CE");
			GemBone_CE.Name.English("Gemstone Bone");
			GemBone_CE.Description.English("Formed of solid magic crystal, it is incredibly durable, and extremely valuable.");
			GemBone_CE.Trade.Price = 0;
			GemBone_CE.Trade.Stack = 0;
			GemBone_CE.Trade.RequiredGlobalKey = "defeated_bonemass";
			GemBone_CE.Trade.Trader = ItemManager.Trader.None;
			GemBone_CE.DropsFrom.Add("Charred_Archer", 0.02f, 1, 1);
			GemBone_CE.DropsFrom.Add("Charred_Melee", 0.02f, 1, 1);
			GemBone_CE.DropsFrom.Add("Charred_Mage", 0.15f, 1, 1);
			GemBone_CE.DropsFrom.Add("Charred_Twitcher", 0.01f, 1, 1);
			GemBone_CE.DropsFrom.Add("Morgen", 0.25f, 1, 1);
			GemBone_CE.DropsFrom.Add("Morgen_NonSleeping", 0.25f, 1, 1);
			
			// Registers four effect prefabs, two sound and two visual, from the same bundle so the
			// game holds them under these names. Each line passes the bundle name to
			// RegisterAssetBundle again.
			ItemManager.PrefabManager.RegisterPrefab(ItemManager.PrefabManager.RegisterAssetBundle("wildelixirs"), "sfx_WildPotion");
			ItemManager.PrefabManager.RegisterPrefab(ItemManager.PrefabManager.RegisterAssetBundle("wildelixirs"), "sfx_Soda");
			ItemManager.PrefabManager.RegisterPrefab(ItemManager.PrefabManager.RegisterAssetBundle("wildelixirs"), "vfx_WildPotion");
			ItemManager.PrefabManager.RegisterPrefab(ItemManager.PrefabManager.RegisterAssetBundle("wildelixirs"), "vfx_FateElixir");
			
			// Applies every Harmony patch class in this assembly under the instance id set in the
			// field above. This runs after all items are defined.
			_harmony.PatchAll(Assembly.GetExecutingAssembly());
			// Starts the file watcher last, after Config holds every bound entry.
			SetupWatcher();
		}

		/// <summary>
		/// Writes the current config values to disk when the plugin component is destroyed, so
		/// values changed in memory at runtime are kept.
		/// </summary>
		private void OnDestroy()
		{
			Config.Save();
		}

		/// <summary>
		/// Watches the BepInEx config folder, with a filter that passes only files named like this
		/// plugin's config file.
		/// </summary>
		private void SetupWatcher()
		{
			FileSystemWatcher watcher = new(Paths.ConfigPath, ConfigFileName);
			// Changed, Created and Renamed all lead to the same reload. An editor that saves by
			// writing a new file and renaming it still triggers ReadConfigValues.
			watcher.Changed += ReadConfigValues;
			watcher.Created += ReadConfigValues;
			watcher.Renamed += ReadConfigValues;
			// With subdirectories included, a same-named file in a subfolder also raises events.
			// ReadConfigValues still reloads only the top-level file bound to Config.
			watcher.IncludeSubdirectories = true;
			// Routes the watcher's callbacks through BepInEx's synchronizing object. Config.Reload
			// then runs on the main thread instead of the watcher's own background thread.
			watcher.SynchronizingObject = ThreadingHelper.SynchronizingObject;
			// No events are raised until this is set, so it comes after the handlers and options
			// above.
			watcher.EnableRaisingEvents = true;
		}

		/// <summary>
		/// Handles all three watcher events. It ignores the event arguments and works only from the
		/// fixed full path.
		/// </summary>
		private void ReadConfigValues(object sender, FileSystemEventArgs e)
		{
			// Does nothing when the file does not exist, for instance right after a delete or
			// partway through a save by rename.
			if (!File.Exists(ConfigFileFullPath)) return;
			try
			{
				CrazyConsumablesLogger.LogDebug("ReadConfigValues called");
				// Rereads the file into the entries already bound on Config, updating their values
				// in place.
				Config.Reload();
			}
			catch
			{
				// Any exception, such as a malformed value, is caught and logged as these two
				// errors. A bad edit therefore does not throw out of the watcher's callback.
				CrazyConsumablesLogger.LogError($"There was an issue loading your {ConfigFileName}");
				CrazyConsumablesLogger.LogError("Please check your config entries for spelling and format!");
			}
		}


		#region ConfigOptions

		/// <summary>
		/// Binds one entry and registers it for sync. The description is extended with a synced or
		/// not-synced suffix, the entry is bound on Config, and it is added to ConfigSync with its
		/// sync flag set. All entries should be created through this helper so ConfigSync knows
		/// every one of them.
		/// </summary>
		private ConfigEntry<T> config<T>(string group, string name, T value, ConfigDescription description, bool synchronizedSetting = true)
		{
			// For example, "If on, ..." with synchronizedSetting true becomes the same text
			// followed by " [Synced with Server]". Acceptable values and tags carry over
			// unchanged.
			ConfigDescription extendedDescription =
				new(
					description.Description +
					(synchronizedSetting ? " [Synced with Server]" : " [Not Synced with Server]"),
					description.AcceptableValues, description.Tags);
			// If the file already has this section and key, the entry takes its stored value;
			// otherwise the default passed in is used and later written to the file.
			ConfigEntry<T> configEntry = Config.Bind(group, name, value, extendedDescription);

			// Every entry is added to ConfigSync, including unsynced ones. SynchronizedConfig then
			// decides whether the server's value replaces the local one.
			SyncedConfigEntry<T> syncedConfigEntry = ConfigSync.AddConfigEntry(configEntry);
			syncedConfigEntry.SynchronizedConfig = synchronizedSetting;

			return configEntry;
		}

		/// <summary>
		/// Convenience overload that wraps a plain description string in a ConfigDescription
		/// without value limits or tags.
		/// </summary>
		private ConfigEntry<T> config<T>(string group, string name, T value, string description, bool synchronizedSetting = true) => config(group, name, value, new ConfigDescription(description), synchronizedSetting);

		/// <summary>
		/// A bag of display options that a configuration manager tool can read when an instance is
		/// passed in an entry's tags. UsedImplicitly tells analyzers the fields are read without
		/// direct references, and each nullable field left null stays unset.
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
