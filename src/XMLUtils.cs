using UnityEngine;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Turns a Level into XML and back, and keeps each named save as a file in persistentDataPath.
/// </summary>
public class XMLUtils : MonoBehaviour {

	public string SerializeObject(object pObject) {
		XmlSerializer xs = new XmlSerializer(typeof(Level));
		StringWriter writer = new StringWriter();
		xs.Serialize(writer, pObject);
		return writer.ToString();
	}

	public object DeserializeObject(string pXmlizedString) {
		XmlSerializer xs = new XmlSerializer(typeof(Level));
		return xs.Deserialize(new StringReader(pXmlizedString));
	}

	public void CreateXML(string fileName, string data) {
		File.WriteAllText(GetPath(fileName), data);
	}

	public string LoadXML(string fileName) {
		return File.ReadAllText(GetPath(fileName));
	}

	private string GetPath(string fileName) {
		return Path.Combine(Application.persistentDataPath, fileName + ".xml");
	}
}
