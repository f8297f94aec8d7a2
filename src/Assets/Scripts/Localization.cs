using System.Collections.Generic;
using UnityEngine;

public class Localization
{
	private static Dictionary<string, string> texts;

	// the text for a key, from Resources/Localization.txt (key=text, one a line)
	public static string getText(string key)
	{
		if(texts == null)
		{
			texts = new Dictionary<string, string>();
			TextAsset asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
			foreach(string line in asset.text.Split('\n'))
			{
				int i = line.IndexOf('=');
				if(i > 0) texts[line.Substring(0, i)] = line.Substring(i + 1).Trim();
			}
		}
		return texts[key];
	}
}
