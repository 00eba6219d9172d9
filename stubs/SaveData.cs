// Replacement of the outside save script the game calls (SaveData): typed values and lists kept in
// memory under string keys, written by Save to one JSON file (savedata.json) in
// Application.persistentDataPath and read back at first use. It is its own store: PlayerPrefs.DeleteAll
// does not touch it.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class SaveData
{
    static Dictionary<string, JsonElement> store;
    static string loadedFrom;
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    static string FilePath => Path.Combine(Application.persistentDataPath, "savedata.json");
    static Dictionary<string, JsonElement> Store
    {
        get
        {
            if (store == null || loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                store = File.Exists(loadedFrom)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(loadedFrom))
                    : new Dictionary<string, JsonElement>();
            }
            return store;
        }
    }

    static void Put<T>(string key, T value) => Store[key] = JsonSerializer.SerializeToElement(value, options);
    static T Take<T>(string key, T defaultValue)
    {
        if (!Store.TryGetValue(key, out var v)) return defaultValue;
        try { return v.Deserialize<T>(options); }
        catch (JsonException) { return defaultValue; }
    }

    public static void SetInt(string key, int value) => Put(key, value);
    public static int GetInt(string key, int defaultValue = 0) => Take(key, defaultValue);
    public static void SetFloat(string key, float value) => Put(key, value);
    public static float GetFloat(string key, float defaultValue = 0f) => Take(key, defaultValue);
    public static void SetString(string key, string value) => Put(key, value);
    public static string GetString(string key, string defaultValue = "") => Take(key, defaultValue);
    public static void SetBool(string key, bool value) => Put(key, value);
    public static bool GetBool(string key, bool defaultValue = false) => Take(key, defaultValue);
    public static void SetVector2(string key, Vector2 value) => Put(key, new[] { value.x, value.y });
    public static void SetVector2(string key, Vector3 value) => SetVector2(key, (Vector2)value);
    public static Vector2 GetVector2(string key) => GetVector2(key, Vector2.zero);
    public static Vector2 GetVector2(string key, Vector2 defaultValue)
    {
        var a = Take<float[]>(key, null);
        return a == null || a.Length < 2 ? defaultValue : new Vector2(a[0], a[1]);
    }
    /// <summary>A fresh list each call; Vector2 items are kept as [x, y] pairs.</summary>
    public static List<T> GetList<T>(string key, List<T> defaultValue)
    {
        if (typeof(T) == typeof(Vector2))
        {
            var pairs = Take<List<float[]>>(key, null);
            if (pairs == null) return defaultValue;
            var list = new List<Vector2>();
            foreach (var p in pairs) list.Add(new Vector2(p[0], p[1]));
            return (List<T>)(object)list;
        }
        return Take(key, defaultValue);
    }
    /// <summary>Stores a copy of the list.</summary>
    public static void SetList<T>(string key, List<T> list)
    {
        if (list is List<Vector2> vectors)
        {
            var pairs = new List<float[]>();
            foreach (var v in vectors) pairs.Add(new[] { v.x, v.y });
            Put(key, pairs);
        }
        else Put(key, list);
    }
    public static void Remove(string key) => Store.Remove(key);
    public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Store));
}
