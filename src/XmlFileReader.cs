using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.IO;
using System.Collections.Generic;

public class XmlFileReader : MonoBehaviour
{
    // Загружаем нужный файл
    public static Dictionary<string, string> LoadXML(string _path)
    {
        Dictionary<string, string> list = new Dictionary<string, string>();
        // Создаем новый XmlDocument
        XmlDocument xmlDoc = new XmlDocument();
        XmlReader xmlReader;
        // Загружаем XML файл из ресурсов, из папки Resources
        string textAsset = Resources.Load<TextAsset>(_path + "").text;

        // Считывание нужных данных из XML файла
        StringReader sr = new StringReader(textAsset);
        // The first character is consumed and never reaches the parser.
        sr.Read();
        xmlReader = XmlReader.Create(sr);

        // Чтение из XML данных
        xmlDoc.Load(xmlReader);
        // The root element must be named "Params".
        XmlNodeList paramNodes = xmlDoc["Params"].GetElementsByTagName("param");

        // читаем пары ключ-значение
        for (int i = 0; i < paramNodes.Count; i++)
        {
            // A repeated key throws from Dictionary.Add. A missing key or value attribute throws
            // too.
            list.Add(paramNodes[i].Attributes["key"].Value, paramNodes[i].Attributes["value"].Value);
        }

        return list;
    }
}
