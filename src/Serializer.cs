using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Turns an object into XML text and back, so it can be kept in PlayerPrefs.
/// </summary>
public static class Serializer
{
	public static string SerializeObject<T>(T value)
	{
		using (var writer = new StringWriter()) {
			new XmlSerializer(typeof(T)).Serialize(writer, value);
			return writer.ToString();
		}
	}

	public static T DeserializeObject<T>(string xml)
	{
		using (var reader = new StringReader(xml)) {
			return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
		}
	}
}
