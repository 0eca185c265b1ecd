/*
 * Reads objects from an XML file or string and writes them to a file through XmlSerializer; the
 * static constructor sets the serializer's mode before any of these methods first runs.
 */
using UnityEngine;
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

public static class XMLSerializer
{
	static XMLSerializer()
	{
		// .NET's generated serializers fail on SaveData's List<TopScoreRecord>[]; its reflection-only mode reads and writes it.
		PropertyInfo mode = typeof(XmlSerializer).GetProperty("Mode", BindingFlags.Static | BindingFlags.NonPublic);
		mode.SetValue(null, Enum.Parse(mode.PropertyType, "ReflectionOnly"));
	}

	public static T DeserializeObject<T>(string filePath)
	{
		// The using block closes the file even when Deserialize throws.
		using (StreamReader reader = new StreamReader(filePath)) {
			return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
		}
	}

	public static T DeserializeObjectFromText<T>(string xmlText)
	{
		using (StringReader reader = new StringReader(xmlText)) {
			return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
		}
	}

	public static void SerializeObject(object obj, string filePath)
	{
		using (StreamWriter writer = new StreamWriter(filePath)) {
			// The object's runtime type is used, so a subclass is written with its own fields.
			new XmlSerializer(obj.GetType()).Serialize(writer, obj);
		}
	}
}
