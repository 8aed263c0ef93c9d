/*
 * Checks what the game holds of the plugin's items after a single start. The World fixture runs
 * Program.Start once for the class, and each test reads the ObjectDB and ZNetScene singletons that
 * this start filled. Recipe and Drops turn those records into short strings or tuples, so each
 * expectation fits on one line.
 */
using UnityEngine;

/// <summary>Starts the plugin and the world once, in this process, as the example does.</summary>
public class World
{
	/// <summary>
	/// The folder is new and empty, so every config value is its default.
	/// </summary>
	public World() => Program.Start(Directory.CreateTempSubdirectory().FullName);
}

/// <summary>What the game holds of the plugin's items once the world has started.</summary>
public class ItemTests : IClassFixture<World>
{
	/// <summary>
	/// If the item is missing from ObjectDB, GetComponent on null throws, and the test fails.
	/// </summary>
	private static ItemDrop Item(string name) => ObjectDB.instance.GetItemPrefab(name)!.GetComponent<ItemDrop>()!;

	private static string Recipe(string item)
	{
		// Single fails for an item with no recipe or with several, for example an item listing two
		// crafting tables gets one recipe for each.
		Recipe recipe = Assert.Single(ObjectDB.instance.m_recipes, recipe => recipe.m_item == Item(item));
		// Gives, for example, "piece_cauldron 3 x3: FreezeGland 2, ...": the station name, its
		// minimum level, the amount made, then the resources in RequiredItems order, leaving out
		// any that the game lacks.
		return $"{recipe.m_craftingStation.gameObject.name} {recipe.m_minStationLevel} x{recipe.m_amount}: "
		       + string.Join(", ", recipe.m_resources.Select(requirement => $"{requirement.m_resItem.gameObject.name} {requirement.m_amount}"));
	}

	private static (float, int, int)[] Drops(string creature, string item) =>
		ZNetScene.instance.GetPrefab(creature)!.GetComponent<CharacterDrop>()!.m_drops
			.Where(drop => drop.m_prefab.name == item).Select(drop => (drop.m_chance, drop.m_amountMin, drop.m_amountMax)).ToArray();

	[Fact]
	public void ElixirsAreBrewedAtTheMeadCauldron()
	{
		Assert.Equal("piece_MeadCauldron 1 x10: Eitr 10, SwordBlackmetal 1, SwordSilver 1, SwordIron 1", Recipe("SwordElixir_CE"));
		Assert.Equal("piece_MeadCauldron 1 x1: TrophySkeleton 10, TrophyGreydwarf 10, TrophyDraugr 10", Recipe("LastStandElixir_CE"));
	}

	[Fact]
	public void DishesAreCookedAtTheCauldronAtTheirLevels()
	{
		Assert.Equal("piece_cauldron 1 x4: CookedDeerMeat 2, CookedMeat 2, MushroomYellow 4, pepper 2", Recipe("ForestKebab_CE"));
		Assert.Equal("piece_cauldron 3 x3: FreezeGland 2, MeadFrostResist 1, Wolfmilk_CE 2", Recipe("FrostbreathAle_CE"));
		Assert.StartsWith("piece_cauldron 6 ", Recipe("RoastedVolture_CE"));
	}

	[Fact]
	public void CreaturesDropTheLoot()
	{
		// A single expected tuple also proves that the drop was added only once.
		Assert.Equal([(1f, 1, 3)], Drops("Wolf", "Wolfmilk_CE"));
		Assert.Equal([(0.05f, 1, 2)], Drops("Goblin", "DrPibble_CE"));
		Assert.Equal([(0.01f, 1, 1)], Drops("Goblin", "GoldenTotem_CE"));
		Assert.Equal([(0.5f, 4, 8)], Drops("Serpent", "Lobster_CE"));
		Assert.Equal([(1f, 8, 12)], Drops("BonemawSerpent", "Lobster_CE"));
		Assert.Equal([(0.75f, 5, 10)], Drops("DeepSea_Serpent", "Lobster_CE"));
	}

	[Fact]
	public void SmelterAndBlastFurnaceCookTheRawMeats()
	{
		// The expected order is the order in which the Conversions were registered, because
		// Patch_ObjectDBAwake appends them in that order.
		foreach (string furnace in new[] { "smelter", "blastfurnace" })
			Assert.Equal(["Lobster_CE -> LobsterCooked_CE", "TrollMeat_CE -> TrollMeatCooked_CE"],
				ZNetScene.instance.GetPrefab(furnace)!.GetComponent<Smelter>()!.m_conversion.Select(conversion => $"{conversion.m_from.gameObject.name} -> {conversion.m_to.gameObject.name}"));
	}

	[Fact]
	public void EffectPrefabsAreInTheScene()
	{
		foreach (string effect in new[] { "sfx_WildPotion", "sfx_Soda", "vfx_WildPotion", "vfx_FateElixir" })
			Assert.NotNull(ZNetScene.instance.GetPrefab(effect));
	}

	[Fact]
	public void TheGameShowsTheEnglishNamesAndItemsWithNoRecipeAreInObjectDB()
	{
		ItemDrop.ItemData.SharedData kebab = Item("ForestKebab_CE").m_itemData.m_shared;
		// The name is "$item_forestkebab_ce". Localize matches "$" followed by word characters and
		// looks up "item_forestkebab_ce", which LocalizeKey.English stored without the "$".
		Assert.Equal("Forest Meat Kebabs", Localization.instance.Localize(kebab.m_name));
		Assert.Equal("Delicious kebabs made from meats from the various forest animals.", Localization.instance.Localize(kebab.m_description));
		foreach ((string item, string name) in new[] { ("OvergrownEgg_CE", "Overgrown Egg"), ("GemBone_CE", "Gemstone Bone") })
		{
			Assert.Equal(name, Localization.instance.Localize(Item(item).m_itemData.m_shared.m_name));
			// An item with no Crafting entry gets no recipe. It is still found because
			// ObjectDB.Awake takes every ZNetScene prefab that has an ItemDrop, including those
			// that the patched ZNetScene.Awake added.
			Assert.DoesNotContain(ObjectDB.instance.m_recipes, recipe => recipe.m_item == Item(item));
		}
	}
}
