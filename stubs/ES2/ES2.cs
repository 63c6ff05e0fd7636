// Working replacement for Easy Save 2 (an Asset Store package, not on any registry here): each key
// is a file under Application.persistentDataPath, written by System.Text.Json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2 {
	private static string pathOf(string key) { return Path.Combine(Application.persistentDataPath, key); }

	public static void Save<T>(T value, string key) {
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(pathOf(key), JsonSerializer.Serialize(value));
	}

	public static T Load<T>(string key) { return JsonSerializer.Deserialize<T>(File.ReadAllText(pathOf(key))); }

	public static List<T> LoadList<T>(string key) { return Load<List<T>>(key); }

	public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string key) { return Load<Dictionary<TKey, TValue>>(key); }

	public static bool Exists(string key) { return File.Exists(pathOf(key)); }

	// A folder is removed with all that was saved in it.
	public static void Delete(string path) {
		string full = pathOf(path);
		if (Directory.Exists(full)) Directory.Delete(full, true);
		else if (File.Exists(full)) File.Delete(full);
	}
}
