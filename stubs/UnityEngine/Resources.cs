// Stand-in for UnityEngine.Resources, TextAsset and JsonUtility: text assets are the files under a Resources/ folder, shipped inside the game's assembly.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		/// <summary>
		/// This stub returns only TextAssets: any resource it finds comes back as one, so
		/// Load&lt;T&gt; for a texture or prefab gives null. Unity loads any asset type.
		/// </summary>
		public static Object Load(string path)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
				foreach (string res in a.GetManifestResourceNames())
					if (res.StartsWith("Resources/") && Path.ChangeExtension(res, null) == "Resources/" + path)
						using (var reader = new StreamReader(a.GetManifestResourceStream(res)))
							return new TextAsset(reader.ReadToEnd()) { name = Path.GetFileName(path) };
			return null;
		}
		/// <summary>
		/// This stub unloads nothing and returns an operation that is already done.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
		public static object FromJson(string json, Type type) => JsonSerializer.Deserialize(json, type, options);
		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
		public static void FromJsonOverwrite(string json, object target)
		{
			object read = FromJson(json, target.GetType());
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) f.SetValue(target, f.GetValue(read));
		}
	}
}
