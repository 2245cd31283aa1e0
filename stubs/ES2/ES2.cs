// Small working replacement for the Easy Save 2 (ES2) save library: each key's value is a JSON
// file under Application.persistentDataPath, so saved values last from one run to the next.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
	static string PathOf (string key) { return Path.Combine(Application.persistentDataPath, key + ".json"); }

	public static bool Exists (string key) { return File.Exists(PathOf(key)); }

	public static void Save<T> (T value, string key)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(PathOf(key), JsonSerializer.Serialize(value));
	}

	public static T Load<T> (string key) { return JsonSerializer.Deserialize<T>(File.ReadAllText(PathOf(key))); }

	public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue> (string key) { return Load<Dictionary<TKey, TValue>>(key); }
}
