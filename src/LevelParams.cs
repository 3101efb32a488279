/*
 * Reads a level's parameters from an XML text asset under Resources/Levels into a string-to-float
 * dictionary. LoadParams needs currentLevelName set first, and each call rebuilds the dictionary
 * while reusing one shared XmlDocument.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.IO;
using System.Globalization;

public class LevelParams : MonoBehaviour
{
	public static string currentLevelName;

	private static XmlReader reader;
	static Dictionary<string, float> dict_levelParams;

	///<summary> Загружает параметры уровня  </summary>
	public static Dictionary<string, float> LoadParams()
	{
		if (string.IsNullOrEmpty(currentLevelName)) 
		{
			Debug.LogError("Не указано имя уровня");
			return null;
		}
		else 
		{
            LoadXML(currentLevelName);
			return dict_levelParams;
		}
	}

	static XmlDocument xmlDoc = new XmlDocument();
	private static void LoadXML(string _levelFileName)
	{
		// A new dictionary on each load keeps keys from a previous level out; a key repeated in
		// the file makes Add throw.
		dict_levelParams = new Dictionary<string, float>();
		
		var levelFile = Resources.Load<TextAsset>("Levels/" + _levelFileName).text;
		var stringReader = new StringReader(levelFile);
		// Consumes the first character of the text, so the XML parser starts at the second one.
		stringReader.Read ();

		reader = XmlReader.Create (stringReader);
		xmlDoc.Load (reader);
		
		XmlNodeList nodes = xmlDoc["Params"].GetElementsByTagName("param");
		
		for (int i = 0; i < nodes.Count; i++)
		{
			float temp_fl;
			// Values are written with a dot whatever the device's locale; one that fails to parse is
			// stored as 0 rather than skipped.
			float.TryParse(nodes[i].Attributes["value"].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out temp_fl);
			
			dict_levelParams.Add(nodes[i].Attributes["key"].Value, temp_fl);
		}
	}
}
