// Stand-in for the Unity engine that the game runs on: plain objects with the members that the plugin,
// the replacements and the example call. A placeholder asset bundle is text, one prefab a line: its
// name, then the names of the game components it carries; a line starting with '#' is a comment. There
// is no art.
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";

		/// <summary>Destroying a GameObject runs each of its components' OnDestroy.</summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
				foreach (Component component in gameObject.components)
					component.SendMessage("OnDestroy");
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = [];

		public GameObject(string name) => this.name = name;

		/// <summary>Adds a component and runs its Awake.</summary>
		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType)!;
			component.gameObject = this;
			components.Add(component);
			component.SendMessage("Awake");
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T? GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject = null!;

		internal void SendMessage(string methodName) =>
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
	}

	public class MonoBehaviour : Component;

	public class AssetBundle : Object
	{
		private readonly List<GameObject> _assets = [];

		public static AssetBundle LoadFromStream(Stream stream)
		{
			AssetBundle bundle = new();
			using StreamReader reader = new(stream);
			while (reader.ReadLine() is string line)
			{
				if (line.StartsWith('#') || line.Split(' ', StringSplitOptions.RemoveEmptyEntries) is not [string prefabName, .. string[] componentNames]) continue;
				GameObject prefab = new(prefabName);
				foreach (string componentName in componentNames)
					prefab.AddComponent(typeof(AssetBundle).Assembly.GetType(componentName, true)!);
				bundle._assets.Add(prefab);
			}
			return bundle;
		}

		public T? LoadAsset<T>(string name) where T : Object => _assets.Find(asset => asset.name == name) as T;

		public T[] LoadAllAssets<T>() where T : Object => _assets.OfType<T>().ToArray();
	}
}
