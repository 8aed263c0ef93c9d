// Small replacement for the ItemManager library: only the members that the plugin calls. It hooks the
// game with Harmony postfixes on ZNetScene.Awake and ObjectDB.Awake, and there puts the registered
// prefabs into the scene and makes the items' recipes, drops and conversions. A name that the game
// doesn't hold is logged as a warning and left out.
using System.Reflection;
using BepInEx.Logging;
using HarmonyLib;
using LocalizationManager;
using UnityEngine;

namespace ItemManager
{
	/// <summary>
	/// This stub's CraftingTable names only the cauldron and the mead cauldron, while the
	/// ItemManager library's enum also names the game's other stations, such as the workbench and
	/// the forge.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class InternalName(string internalName) : Attribute
	{
		public readonly string internalName = internalName;

		public static string Of(Enum value) => value.GetType().GetField(value.ToString())!.GetCustomAttribute<InternalName>()!.internalName;
	}

	public enum CraftingTable
	{
		[InternalName("piece_cauldron")] Cauldron,
		[InternalName("piece_MeadCauldron")] MeadCauldron
	}

	public enum ConversionPiece
	{
		[InternalName("smelter")] Smelter,
		[InternalName("blastfurnace")] BlastFurnace
	}

	/// <summary>No trader of the game lists the item.</summary>
	public enum Trader
	{
		/// <summary>
		/// This stub has only None, while the ItemManager library's Trader also names the game's
		/// traders, Haldor and Hildir.
		/// </summary>
		None
	}

	public class Trade
	{
		public int Price;
		public int Stack;
		public string? RequiredGlobalKey;
		public Trader Trader;
	}

	public class LocalizeKey(string key)
	{
		public readonly string Key = key;

		public void English(string text) => Localizer.AddText(Key.TrimStart('$'), text);
	}

	public class CraftingStationList : List<(CraftingTable Table, int Level)>
	{
		public void Add(CraftingTable table, int level) => Add((table, level));
	}

	public class RequiredResourceList : List<(string ItemName, int Amount)>
	{
		public void Add(string itemName, int amount) => Add((itemName, amount));
	}

	public class DropTargets : List<(string Creature, float Chance, int Min, int Max)>
	{
		public void Add(string creature, float chance, int min, int max) => Add((creature, chance, min, max));
	}

	public class Item
	{
		internal static readonly List<Item> registeredItems = [];

		public readonly GameObject Prefab;
		public readonly LocalizeKey Name;
		public readonly LocalizeKey Description;
		public readonly CraftingStationList Crafting = [];
		public readonly RequiredResourceList RequiredItems = [];
		public readonly DropTargets DropsFrom = [];
		/// <summary>
		/// This stub stores the trade settings but never reads them, so no trader sells the item,
		/// whereas the ItemManager library adds the item to the traders it names.
		/// </summary>
		public readonly Trade Trade = new();
		public int CraftAmount = 1;

		public Item(string assetBundleFileName, string prefabName)
		{
			Prefab = PrefabManager.RegisterPrefab(PrefabManager.RegisterAssetBundle(assetBundleFileName), prefabName);
			ItemDrop.ItemData.SharedData shared = Prefab.GetComponent<ItemDrop>()!.m_itemData.m_shared;
			shared.m_name = "$item_" + prefabName.ToLowerInvariant();
			shared.m_description = shared.m_name + "_description";
			Name = new LocalizeKey(shared.m_name);
			Description = new LocalizeKey(shared.m_description);
			registeredItems.Add(this);
		}
	}

	public class Conversion
	{
		internal static readonly List<Conversion> registeredConversions = [];

		internal readonly Item output;
		public string Input = "";
		public ConversionPiece Piece;

		public Conversion(Item outputItem)
		{
			output = outputItem;
			registeredConversions.Add(this);
		}
	}

	public static class PrefabManager
	{
		private static readonly ManualLogSource Log = BepInEx.Logging.Logger.CreateLogSource("ItemManager");
		private static readonly Dictionary<string, AssetBundle> bundleCache = [];
		private static readonly List<GameObject> prefabs = [];

		static PrefabManager()
		{
			Harmony harmony = new("ItemManager");
			harmony.Patch(AccessTools.DeclaredMethod(typeof(ZNetScene), "Awake"), postfix: new HarmonyMethod(typeof(PrefabManager), nameof(Patch_ZNetSceneAwake)));
			harmony.Patch(AccessTools.DeclaredMethod(typeof(ObjectDB), "Awake"), postfix: new HarmonyMethod(typeof(PrefabManager), nameof(Patch_ObjectDBAwake)));
		}

		/// <summary>Loads the bundle of that name that a loaded assembly, the plugin's, embeds.</summary>
		public static AssetBundle RegisterAssetBundle(string assetBundleFileName)
		{
			if (!bundleCache.TryGetValue(assetBundleFileName, out AssetBundle? bundle))
			{
				(Assembly assembly, string resource) = AppDomain.CurrentDomain.GetAssemblies().Where(assembly => !assembly.IsDynamic)
					.SelectMany(assembly => assembly.GetManifestResourceNames().Select(resource => (assembly, resource)))
					.First(embedded => embedded.resource == assetBundleFileName || embedded.resource.EndsWith("." + assetBundleFileName));
				using Stream stream = assembly.GetManifestResourceStream(resource)!;
				bundleCache[assetBundleFileName] = bundle = AssetBundle.LoadFromStream(stream);
			}
			return bundle;
		}

		public static GameObject RegisterPrefab(AssetBundle assets, string prefabName)
		{
			GameObject prefab = assets.LoadAsset<GameObject>(prefabName)!;
			prefabs.Add(prefab);
			return prefab;
		}

		private static T? Find<T>(Func<string, GameObject?> lookup, string name, Item forItem) where T : Component
		{
			T? component = lookup(name)?.GetComponent<T>();
			if (component == null) Log.LogWarning($"The game has no {typeof(T).Name} '{name}': it is left out of {forItem.Prefab.name}.");
			return component;
		}

		private static void Patch_ZNetSceneAwake(ZNetScene __instance) => __instance.m_prefabs.AddRange(prefabs);

		private static void Patch_ObjectDBAwake(ObjectDB __instance)
		{
			foreach (Item item in Item.registeredItems)
			{
				ItemDrop itemDrop = item.Prefab.GetComponent<ItemDrop>()!;
				foreach ((CraftingTable table, int level) in item.Crafting)
				{
					if (Find<CraftingStation>(ZNetScene.instance.GetPrefab, InternalName.Of(table), item) is not CraftingStation station) continue;
					__instance.m_recipes.Add(new Recipe
					{
						name = "Recipe_" + item.Prefab.name, m_item = itemDrop, m_amount = item.CraftAmount, m_craftingStation = station, m_minStationLevel = level,
						m_resources = item.RequiredItems
							.Select(required => Find<ItemDrop>(__instance.GetItemPrefab, required.ItemName, item) is ItemDrop resource ? new Piece.Requirement { m_resItem = resource, m_amount = required.Amount } : null)
							.OfType<Piece.Requirement>().ToArray()
					});
				}
				foreach ((string creature, float chance, int min, int max) in item.DropsFrom)
					Find<CharacterDrop>(ZNetScene.instance.GetPrefab, creature, item)?.m_drops
						.Add(new CharacterDrop.Drop { m_prefab = item.Prefab, m_chance = chance, m_amountMin = min, m_amountMax = max });
			}
			foreach (Conversion conversion in Conversion.registeredConversions)
				if (Find<Smelter>(ZNetScene.instance.GetPrefab, InternalName.Of(conversion.Piece), conversion.output) is Smelter smelter
				    && Find<ItemDrop>(__instance.GetItemPrefab, conversion.Input, conversion.output) is ItemDrop input)
					smelter.m_conversion.Add(new Smelter.ItemConversion { m_from = input, m_to = conversion.output.Prefab.GetComponent<ItemDrop>()! });
		}
	}
}
