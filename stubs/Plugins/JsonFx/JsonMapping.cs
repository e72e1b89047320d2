// Stands for JsonFx's object mapping: public fields and public read/write properties by their exact names, enums by name, dates in UTC.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using NewtonsoftReader = Newtonsoft.Json.JsonReader;
using NewtonsoftWriter = Newtonsoft.Json.JsonWriter;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
	internal static class JsonMapping
	{
		internal static JsonSerializer CreateSerializer()
		{
			JsonSerializer serializer = new JsonSerializer();
			serializer.Converters.Add(new MemberConverter());
			serializer.Converters.Add(new StringEnumConverter());
			// Dates stay text until a DateTime member asks for one, so date-like text in a string member is kept as it is.
			serializer.DateParseHandling = DateParseHandling.None;
			serializer.DateTimeZoneHandling = DateTimeZoneHandling.Utc;
			return serializer;
		}

		private class Member
		{
			public string name;
			public Type type;
			public FieldInfo field;
			public PropertyInfo property;
			public bool canRead;
			public bool canWrite;

			public object GetValue(object target)
			{
				return field != null ? field.GetValue(target) : property.GetValue(target);
			}

			public void SetValue(object target, object value)
			{
				if (field != null)
					field.SetValue(target, value);
				else
					property.SetValue(target, value);
			}
		}

		/// <summary>
		/// Objects (classes and structs that are neither primitives nor collections) go member by member:
		/// written are public read/write properties, then public fields; read are the keys that name one
		/// exactly (case-sensitive); other keys are skipped. Member values go back through the serializer,
		/// which turns "100" into an int and 100 into "100".
		/// </summary>
		private class MemberConverter : JsonConverter
		{
			private static readonly DefaultContractResolver resolver = new DefaultContractResolver();
			private static readonly Dictionary<Type, List<Member>> members = new Dictionary<Type, List<Member>>();

			public override bool CanConvert(Type objectType)
			{
				return resolver.ResolveContract(objectType) is JsonObjectContract && objectType != typeof(object);
			}

			public override void WriteJson(NewtonsoftWriter writer, object value, JsonSerializer serializer)
			{
				writer.WriteStartObject();
				foreach (Member member in GetMembers(value.GetType()))
				{
					if (!member.canRead || (member.property != null && !member.canWrite))
						continue;
					writer.WritePropertyName(member.name);
					serializer.Serialize(writer, member.GetValue(value));
				}
				writer.WriteEndObject();
			}

			public override object ReadJson(NewtonsoftReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				if (reader.TokenType == JsonToken.Null)
					return null;
				JObject data = JObject.Load(reader);
				object target = Activator.CreateInstance(objectType);
				List<Member> list = GetMembers(objectType);
				foreach (JProperty item in data.Properties())
				{
					Member member = list.Find(m => m.name == item.Name);
					if (member != null && member.canWrite)
						member.SetValue(target, item.Value.ToObject(member.type, serializer));
				}
				return target;
			}

			private static List<Member> GetMembers(Type type)
			{
				lock (members)
				{
					List<Member> list;
					if (members.TryGetValue(type, out list))
						return list;
					list = new List<Member>();
					foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
					{
						if (property.GetIndexParameters().Length == 0 && !list.Exists(m => m.name == property.Name))
							list.Add(new Member { name = property.Name, type = property.PropertyType, property = property, canRead = property.GetGetMethod() != null, canWrite = property.GetSetMethod() != null });
					}
					foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						if (!list.Exists(m => m.name == field.Name))
							list.Add(new Member { name = field.Name, type = field.FieldType, field = field, canRead = true, canWrite = !field.IsInitOnly });
					}
					members[type] = list;
					return list;
				}
			}
		}
	}
}
