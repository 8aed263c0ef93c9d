// Stand-in for the game itself, under its own class names: only the fields that the ItemManager and
// LocalizationManager replacements fill and the example reads. The game's own prefabs are the lines of
// the placeholder bundle "world" beside this file.
using System.Text.RegularExpressions;
using UnityEngine;

public class ZNetScene : MonoBehaviour
{
	public static ZNetScene instance = null!;

	public List<GameObject> m_prefabs = [];

	private void Awake()
	{
		instance = this;
		using Stream world = typeof(ZNetScene).Assembly.GetManifestResourceStream("world")!;
		m_prefabs.AddRange(AssetBundle.LoadFromStream(world).LoadAllAssets<GameObject>());
	}

	public GameObject? GetPrefab(string name) => m_prefabs.Find(prefab => prefab.name == name);
}

public class ObjectDB : MonoBehaviour
{
	public static ObjectDB instance = null!;

	public List<GameObject> m_items = [];
	public List<Recipe> m_recipes = [];

	private void Awake()
	{
		instance = this;
		m_items.AddRange(ZNetScene.instance.m_prefabs.Where(prefab => prefab.GetComponent<ItemDrop>() != null));
	}

	public GameObject? GetItemPrefab(string name) => m_items.Find(item => item.name == name);
}

public class ItemDrop : MonoBehaviour
{
	public ItemData m_itemData = new();

	public class ItemData
	{
		public SharedData m_shared = new();

		public class SharedData
		{
			public string m_name = "";
			public string m_description = "";
		}
	}
}

public class Recipe : UnityEngine.Object
{
	public ItemDrop m_item = null!;
	public int m_amount = 1;
	public CraftingStation m_craftingStation = null!;
	public int m_minStationLevel = 1;
	public Piece.Requirement[] m_resources = [];
}

public class Piece : MonoBehaviour
{
	public class Requirement
	{
		public ItemDrop m_resItem = null!;
		public int m_amount = 1;
	}
}

public class CraftingStation : MonoBehaviour;

public class CharacterDrop : MonoBehaviour
{
	public List<Drop> m_drops = [];

	public class Drop
	{
		public GameObject m_prefab = null!;
		public int m_amountMin = 1;
		public int m_amountMax = 1;
		public float m_chance = 1f;
	}
}

public class Smelter : MonoBehaviour
{
	public List<ItemConversion> m_conversion = [];

	public class ItemConversion
	{
		public ItemDrop m_from = null!;
		public ItemDrop m_to = null!;
	}
}

public class Localization
{
	public static Localization instance { get; } = new();

	private readonly Dictionary<string, string> m_translations = [];

	public void AddWord(string key, string text) => m_translations[key] = text;

	/// <summary>Replaces each "$key" in the text with its word, where there is one.</summary>
	public string Localize(string text) =>
		Regex.Replace(text, @"\$(\w+)", match => m_translations.TryGetValue(match.Groups[1].Value, out string? word) ? word : match.Value);
}
