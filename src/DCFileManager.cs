using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// The save files, as JSON in Application.persistentDataPath, one per name. Bodies are cached by
/// file. Fields are kept as the engine's serializer keeps them: public or [SerializeField], not
/// [NonSerialized], not static or readonly; properties are not.
/// </summary>
public static class DCFileManager {
	class FieldResolver : DefaultContractResolver {
		protected override List<MemberInfo> GetSerializableMembers(Type objectType) {
			List<MemberInfo> members = new List<MemberInfo>();
			// Engine base classes (MonoBehaviour and up) carry nothing of the script's.
			for (Type t = objectType; t != null && t != typeof(object) && (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly) members.Add(f);
				}
			}
			return members;
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
			JsonProperty property = base.CreateProperty(member, memberSerialization);
			property.Readable = true;
			property.Writable = true;
			return property;
		}
	}

	static JsonSerializerSettings settings = new JsonSerializerSettings {
		ContractResolver = new FieldResolver(),
		ObjectCreationHandling = ObjectCreationHandling.Replace
	};
	static Dictionary<string, DCFileData> cache = new Dictionary<string, DCFileData>();

	static string PathOf(string name) {
		return Path.Combine(Application.persistentDataPath, name + ".json");
	}

	public static string Serialize(object body) {
		return JsonConvert.SerializeObject(body, settings);
	}

	public static T Deserialize<T>(string text) {
		return JsonConvert.DeserializeObject<T>(text, settings);
	}

	/// <summary>
	/// The cached body of name; on first use it is read from its file, or is a new T when there is
	/// no file.
	/// </summary>
	public static T readFileBodyT<T>(string name) where T : new() {
		if (!cache.ContainsKey(PathOf(name))) readFileBodyTo(name, new T());
		return (T)cache[PathOf(name)].FileBody;
	}

	/// <summary>
	/// Fills body from name's file, if there is one, and caches body under name (for an object that
	/// cannot be made with new, such as a component).
	/// </summary>
	public static void readFileBodyTo(string name, object body) {
		string path = PathOf(name);
		if (File.Exists(path)) JsonConvert.PopulateObject(File.ReadAllText(path), body, settings);
		cache[path] = new DCFileData { FileBody = body };
	}

	/// <summary>
	/// Writes the cached body of name to its file.
	/// </summary>
	public static void writeCacheFile(string name) {
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(PathOf(name), Serialize(cache[PathOf(name)].FileBody));
	}

	public static DCFileData getFileData(string name) {
		return cache[PathOf(name)];
	}
}
