using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// One word of the Resources/Words.xml list.
/// </summary>
[Serializable]
public class WordEntry
{
	public string name;
}

/// <summary>
/// Reads the word list from Resources/Words.xml in Awake, so MakeAWord finds it through instance,
/// then shows the day's word in Start when a MakeAWord is in the scene.
/// </summary>
public class XMLParsing : MonoBehaviour {

	public static XMLParsing instance;

	public List<WordEntry> Players = new List<WordEntry>();

	void Awake()
	{
		instance = this;
		ParseWords();
	}

	void Start()
	{
		if (MakeAWord.instance != null)
			MakeAWord.instance.DisplayWord();
	}

	/// <summary>
	/// Each &lt;word name="..."/&gt; element under the root becomes one entry, in file order.
	/// Elements without a name are skipped.
	/// </summary>
	void ParseWords()
	{
		Players = new List<WordEntry>();

		TextAsset wordsFile = Resources.Load("Words") as TextAsset;
		if (wordsFile == null)
		{
			Debug.Log("XMLParsing - Resources/Words not found");
			return;
		}

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(wordsFile.text);

		foreach (XmlNode node in doc.DocumentElement.ChildNodes)
		{
			if (node.NodeType != XmlNodeType.Element || node.Name != "word")
				continue;

			XmlAttribute nameAttribute = node.Attributes["name"];
			if (nameAttribute == null || nameAttribute.Value.Trim().Length == 0)
				continue;

			WordEntry entry = new WordEntry();
			entry.name = nameAttribute.Value.Trim();
			Players.Add(entry);
		}
	}
}
