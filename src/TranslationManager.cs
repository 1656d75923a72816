using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// English texts by key from Resources/Translations.json: a "ui" and a "character" table. A value
/// is one text, or a list of variants of which the Random calls pick one (the others take the
/// first). "{name}" in a text is replaced by the placeholder of that name. A missing key comes
/// back as the key itself; so does every key while DEBUG is on, to show which key a text uses.
/// </summary>
public class TranslationManager : MonoBehaviour {

	private static TranslationManager _instance;
	public static TranslationManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(TranslationManager)) as TranslationManager;
			}
			return _instance;
		}
	}

	public static bool DEBUG = false;

	static Dictionary<string, string[]> uiTexts;
	static Dictionary<string, string[]> characterTexts;

	void Awake()
	{
		Load();
	}

	static void Load()
	{
		if(uiTexts != null)
			return;
		uiTexts = new Dictionary<string, string[]>();
		characterTexts = new Dictionary<string, string[]>();
		TextAsset asset = Resources.Load<TextAsset>("Translations");
		if(asset == null)
		{
			Debug.LogError("Translations not found");
			return;
		}
		using(JsonDocument doc = JsonDocument.Parse(asset.text))
		{
			ReadTable(doc.RootElement.GetProperty("ui"), uiTexts);
			ReadTable(doc.RootElement.GetProperty("character"), characterTexts);
		}
	}

	static void ReadTable(JsonElement table, Dictionary<string, string[]> texts)
	{
		foreach(JsonProperty entry in table.EnumerateObject())
		{
			if(entry.Value.ValueKind == JsonValueKind.Array)
			{
				List<string> variants = new List<string>();
				foreach(JsonElement v in entry.Value.EnumerateArray())
				{
					variants.Add(v.GetString());
				}
				texts[entry.Name] = variants.ToArray();
			} else {
				texts[entry.Name] = new string[] { entry.Value.GetString() };
			}
		}
	}

	static string Translate(bool character, string key, bool random, Dictionary<string, string> placeholders)
	{
		Load();
		Dictionary<string, string[]> texts = character ? characterTexts : uiTexts;
		string[] variants;
		if(DEBUG || !texts.TryGetValue(key, out variants) || variants.Length == 0)
			return key;
		string text = random ? variants[Random.Range(0, variants.Length)] : variants[0];
		if(placeholders != null)
		{
			foreach(KeyValuePair<string, string> p in placeholders)
			{
				text = text.Replace("{" + p.Key + "}", p.Value);
			}
		}
		return text;
	}

	public static string GetUITranslation(string key)
	{
		return Translate(false, key, false, null);
	}

	public static string GetUITranslation(string key, Dictionary<string, string> placeholders)
	{
		return Translate(false, key, false, placeholders);
	}

	public static string GetRandomUITranslation(string key)
	{
		return Translate(false, key, true, null);
	}

	public static string GetRandomUITranslation(string key, Dictionary<string, string> placeholders)
	{
		return Translate(false, key, true, placeholders);
	}

	public static string GetCharacterTranslation(string key)
	{
		return Translate(true, key, false, null);
	}

	public static string GetCharacterTranslation(string key, Dictionary<string, string> placeholders)
	{
		return Translate(true, key, false, placeholders);
	}

	public static string GetRandomCharacterTranslation(string key)
	{
		return Translate(true, key, true, null);
	}
}
