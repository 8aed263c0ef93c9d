// The start: a short console host that does the game's part. It loads the plugin through BepInEx's
// Chainloader, starts the world, prints what the game holds of the plugin's, then waits; Enter (or end
// of input) destroys the plugin and the host exits.
using BepInEx;
using BepInEx.Bootstrap;
using CrazyConsumables;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- <config folder>");
			return 2;
		}
		Start(args[0]);
		Print();
		Console.WriteLine("Waiting: edits of the config file reload it; Enter quits.");
		Console.ReadLine();
		UnityEngine.Object.Destroy(Chainloader.ManagerObject);
		return 0;
	}

	/// <summary>Loads the plugin with its config in that folder, then starts the world as the game does.</summary>
	public static void Start(string configFolder)
	{
		Paths.ConfigPath = Path.GetFullPath(configFolder);
		Chainloader.LoadPlugins(typeof(CrazyConsumablesPlugin).Assembly);
		new GameObject("_NetScene").AddComponent<ZNetScene>();
		new GameObject("_ObjectDB").AddComponent<ObjectDB>();
	}

	private static void Print()
	{
		GameObject[] bundle = ItemManager.PrefabManager.RegisterAssetBundle("wildelixirs").LoadAllAssets<GameObject>();
		foreach (ItemDrop item in bundle.Select(prefab => ObjectDB.instance.GetItemPrefab(prefab.name)?.GetComponent<ItemDrop>()).OfType<ItemDrop>())
		{
			ItemDrop.ItemData.SharedData shared = item.m_itemData.m_shared;
			Console.WriteLine($"{item.gameObject.name}: {Localization.instance.Localize(shared.m_name)} - {Localization.instance.Localize(shared.m_description)}");
			foreach (Recipe recipe in ObjectDB.instance.m_recipes.Where(recipe => recipe.m_item == item))
				Console.WriteLine($"  recipe: {recipe.m_craftingStation.gameObject.name} level {recipe.m_minStationLevel}, makes {recipe.m_amount}, from "
				                  + string.Join(", ", recipe.m_resources.Select(requirement => $"{requirement.m_resItem.gameObject.name} {requirement.m_amount}")));
			foreach (GameObject creature in ZNetScene.instance.m_prefabs)
				foreach (CharacterDrop.Drop drop in creature.GetComponent<CharacterDrop>()?.m_drops.Where(drop => drop.m_prefab == item.gameObject) ?? [])
					Console.WriteLine($"  drops from {creature.name}: chance {drop.m_chance}, {drop.m_amountMin} to {drop.m_amountMax}");
			foreach (GameObject furnace in ZNetScene.instance.m_prefabs)
				foreach (Smelter.ItemConversion conversion in furnace.GetComponent<Smelter>()?.m_conversion.Where(conversion => conversion.m_from == item || conversion.m_to == item) ?? [])
					Console.WriteLine($"  {furnace.name}: {conversion.m_from.gameObject.name} -> {conversion.m_to.gameObject.name}");
		}
		Console.WriteLine("effects in the scene: " + string.Join(", ", bundle.Where(prefab => prefab.GetComponent<ItemDrop>() == null && ZNetScene.instance.GetPrefab(prefab.name) != null).Select(prefab => prefab.name)));
	}
}
