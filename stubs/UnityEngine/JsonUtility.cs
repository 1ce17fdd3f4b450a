// Stand-in for the Unity engine's JsonUtility: the public fields of a serializable object, handed
// on to System.Text.Json.
using System;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, AllowTrailingCommas = true };
		static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint)
		{
			return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : options);
		}
		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
		public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, options); }

		/// <summary>Writes the fields that the JSON names into the object; the others keep their values.</summary>
		public static void FromJsonOverwrite(string json, object target)
		{
			using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }))
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					System.Reflection.FieldInfo f = target.GetType().GetField(p.Name);
					if (f != null && !f.IsInitOnly) f.SetValue(target, p.Value.Deserialize(f.FieldType, options));
				}
		}
	}
}
