// Part of the Unity stand-in: builds the prefabs that Resources.Load returns.
//
// GameData/Resources/<path>.json, in the folder Application.dataPath, describes the prefab at <path> as one object:
//   {
//     "name": "MapItem_0",                  the object's name; by default the path's last segment ("GameObject" for a child)
//     "tag": "FieldCanvas",                 optional
//     "layer": 5,                           optional
//     "active": false,                      optional, true by default
//     "position": [x, y, z],                optional, the local position (z may be left out)
//     "scale": [x, y, z],                   optional, the local scale
//     "size": [w, h],                       optional, RectTransform.sizeDelta
//     "components": {                       optional: component type name (simple or full) -> member values
//       "Text": { "text": "Play" },         each value sets the field or property of that name, whatever its access,
//       "MapScrollItem": {}                 read with System.Text.Json (fields included: a Vector2 is {"x": 1, "y": 2},
//     },                                    an enum is its name or number; a List of components or GameObjects is its descendants' names)
//     "children": [ { ...the same... } ]    optional, in sibling order
//   }
// Every object of it has a RectTransform and is a placeholder. Once built, the null serialized references are filled
// (Engine/Placeholders.cs): a field named like a descendant gets that descendant.
// Without a file, the prefab is a blank object named after the path's last segment, carrying the component of that name
// when a type of that name exists in the loaded assemblies.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	internal static class PrefabLoader
	{
		private static readonly JsonSerializerOptions ValueOptions = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

		internal static GameObject Load(string path)
		{
			string lastSegment = path.Substring(path.LastIndexOf('/') + 1);
			string file = Path.Combine(Application.dataPath, "GameData", "Resources", path + ".json");
			GameObject prefab;
			Engine.Building++;
			try
			{
				if (File.Exists(file))
				{
					List<KeyValuePair<Component, JsonElement>> values = new List<KeyValuePair<Component, JsonElement>>();
					using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
					{
						prefab = Build(document.RootElement, lastSegment, null, values);
						foreach (KeyValuePair<Component, JsonElement> pair in values)
						{
							foreach (JsonProperty member in pair.Value.EnumerateObject())
							{
								SetMember(pair.Key, member.Name, member.Value);
							}
						}
					}
				}
				else
				{
					prefab = new GameObject(lastSegment, true);
					System.Type type = Engine.FindComponentType(lastSegment);
					if (type != null)
					{
						prefab.AddComponentRaw(type);
					}
				}
				prefab.IsTemplate = true;
				Placeholders.FillTree(prefab);
			}
			finally
			{
				Engine.Building--;
			}
			return prefab;
		}

		private static GameObject Build(JsonElement description, string defaultName, Transform parent, List<KeyValuePair<Component, JsonElement>> values)
		{
			JsonElement property;
			GameObject go = new GameObject(description.TryGetProperty("name", out property) ? property.GetString() : defaultName, true);
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
			}
			if (description.TryGetProperty("tag", out property))
			{
				go.tag = property.GetString();
			}
			if (description.TryGetProperty("layer", out property))
			{
				go.layer = property.GetInt32();
			}
			if (description.TryGetProperty("active", out property))
			{
				go.SetActive(property.GetBoolean());
			}
			if (description.TryGetProperty("position", out property))
			{
				go.transform.localPosition = ReadVector(property);
			}
			if (description.TryGetProperty("scale", out property))
			{
				go.transform.localScale = ReadVector(property);
			}
			if (description.TryGetProperty("size", out property))
			{
				Vector3 size = ReadVector(property);
				((RectTransform)go.transform).sizeDelta = new Vector2(size.x, size.y);
			}
			if (description.TryGetProperty("components", out property))
			{
				foreach (JsonProperty component in property.EnumerateObject())
				{
					System.Type type = Engine.FindComponentType(component.Name);
					if (type == null)
					{
						Debug.LogError("No component type named " + component.Name + " for the prefab " + go.name);
						continue;
					}
					values.Add(new KeyValuePair<Component, JsonElement>(go.GetComponentRaw(type) ?? go.AddComponentRaw(type), component.Value));
				}
			}
			if (description.TryGetProperty("children", out property))
			{
				foreach (JsonElement child in property.EnumerateArray())
				{
					Build(child, "GameObject", go.transform, values);
				}
			}
			return go;
		}

		private static Vector3 ReadVector(JsonElement array)
		{
			float[] xyz = new float[3];
			int i = 0;
			foreach (JsonElement item in array.EnumerateArray())
			{
				xyz[i++] = item.GetSingle();
			}
			return new Vector3(xyz[0], xyz[1], xyz[2]);
		}

		private static bool IsComponentList(System.Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && (typeof(Component).IsAssignableFrom(type.GetGenericArguments()[0]) || type.GetGenericArguments()[0] == typeof(GameObject));
		}

		/// <summary>A list given as descendants' names: each one, or its component of the list's type.</summary>
		private static object Descendants(Component target, System.Type listType, JsonElement names)
		{
			System.Collections.IList list = (System.Collections.IList)System.Activator.CreateInstance(listType);
			foreach (JsonElement name in names.EnumerateArray())
			{
				GameObject descendant = Placeholders.FindDescendant(target.transform, name.GetString()).GameObjectRef;
				list.Add(listType.GetGenericArguments()[0] == typeof(GameObject) ? (object)descendant : descendant.GetComponentRaw(listType.GetGenericArguments()[0]));
			}
			return list;
		}

		private static void SetMember(Component target, string name, JsonElement value)
		{
			const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (System.Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, any);
				if (field != null)
				{
					field.SetValue(target, IsComponentList(field.FieldType) ? Descendants(target, field.FieldType, value) : value.Deserialize(field.FieldType, ValueOptions));
					return;
				}
				PropertyInfo property = t.GetProperty(name, any);
				if (property != null && property.CanWrite)
				{
					property.SetValue(target, value.Deserialize(property.PropertyType, ValueOptions));
					return;
				}
			}
			Debug.LogError("No member " + name + " on " + target.GetType().Name + " for the prefab " + target.name);
		}
	}
}
