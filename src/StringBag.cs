/*
 * On every call, picks a language code from the system language and re-parses the stringBag XML
 * resource. Each string element's key maps to its text in that language, with a fallback to en. An
 * unknown key gives an empty string, and a repeated key makes Add throw.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Xml;

public static class StringBag
{
	private static Dictionary<string, string> key2string;

	public static string GetString(string key)
	{
		string lang = "en";
		
		if (Application.systemLanguage == SystemLanguage.Chinese)
			lang = "cn";
		else if (Application.systemLanguage == SystemLanguage.Japanese)
			lang = "jp";
		else if (Application.systemLanguage == SystemLanguage.Korean)
			lang = "kr";
		key2string = new Dictionary<string, string>();
		
		TextAsset file = Resources.Load("stringBag") as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(file.text);

		XmlNodeList node = xmldoc.GetElementsByTagName("string");

		foreach(XmlElement item in node)
		{			
			string l = item.HasAttribute(lang) ? lang : "en";
			key2string.Add(item.GetAttribute("key"), item.GetAttribute(l));
		}

		if (!key2string.ContainsKey(key))
			return string.Empty;

		return key2string[key];
	}
}
