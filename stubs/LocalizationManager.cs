// Small replacement for the LocalizationManager library: English texts only. Load() makes the texts that
// AddText gives, before or after it, part of the game's Localization.
namespace LocalizationManager
{
	public static class Localizer
	{
		private static readonly Dictionary<string, string> texts = [];
		private static bool loaded;

		public static void Load()
		{
			loaded = true;
			foreach ((string key, string text) in texts)
				Localization.instance.AddWord(key, text);
		}

		public static void AddText(string key, string text)
		{
			texts[key] = text;
			if (loaded) Localization.instance.AddWord(key, text);
		}
	}
}
