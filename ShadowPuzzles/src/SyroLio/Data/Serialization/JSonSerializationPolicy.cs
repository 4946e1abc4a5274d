using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SyroLio.Data.Serialization
{
	/// <summary>
	/// JSON through Newtonsoft.Json, field by field: every instance field, public or not and readonly too (auto
	/// properties through their backing fields), except [NonSerialized] ones, delegates and Unity objects. A value
	/// whose type differs from the declared one records its type ($type), so abstract levels and troubles come
	/// back as their own subclasses. A type without a parameterless constructor is made without running one.
	/// </summary>
	public sealed class JSonSerializationPolicy : ISerializationPolicy
	{
		private sealed class FieldsContractResolver : DefaultContractResolver
		{
			protected override JsonObjectContract CreateObjectContract(Type objectType)
			{
				JsonObjectContract contract = base.CreateObjectContract(objectType);
				if (!objectType.IsValueType && !objectType.IsAbstract && objectType.GetConstructor(
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
				{
					contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
				}
				return contract;
			}

			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				List<JsonProperty> properties = new List<JsonProperty>();
				for (Type declaring = type; declaring != null && declaring != typeof(object); declaring = declaring.BaseType)
				{
					foreach (FieldInfo field in declaring.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType) ||
							typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType))
						{
							continue;
						}

						JsonProperty property = CreateProperty(field, memberSerialization);
						// A base class field named like a subclass field keeps its own entry.
						if (properties.Exists(item => item.PropertyName == property.PropertyName))
							property.PropertyName = declaring.Name + "." + property.PropertyName;
						property.ValueProvider = new ReflectionValueProvider(field);
						property.Readable = true;
						property.Writable = true;
						properties.Add(property);
					}
				}
				return properties;
			}
		}

		private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
		{
			ContractResolver = new FieldsContractResolver(),
			TypeNameHandling = TypeNameHandling.Auto,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
			Formatting = Formatting.Indented,
		};

		public string Extension
		{
			get { return ".json"; }
		}

		public string Serialize(object value, Type type)
		{
			return JsonConvert.SerializeObject(value, type, _settings);
		}

		public object Deserialize(string text, Type type)
		{
			return JsonConvert.DeserializeObject(text, type, _settings);
		}
	}
}
