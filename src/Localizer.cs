/*
 * Keeps one process-wide table of localized strings behind static methods. On its first call,
 * Initialize creates a GameObject that survives scene loads and holds the single Localizer. Each
 * call then empties the table and fills it from the Localization components under
 * Resources/Localization whose language matches the system language, falling back to English.
 * GetString and SetString work only after Initialize has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class Localizer : MonoBehaviour {

	public Dictionary<string, string> dictionary;

	static Localizer instance = null;
    static string language;
    static Localization[] localizations;

    public static bool Inited()
    {
        return instance!=null;
    }
	
	public static string GetString(string sName)
	{
		if (instance == null)
		{
			Debug.LogWarning( "Localizer not initialized");
			return string.Empty;
		}
		// A missing key and an uninitialized localizer both give an empty string with a warning,
		// never null or an exception.
		if (!instance.dictionary.ContainsKey(sName))
		{
			Debug.LogWarning( "String "+sName+" doesn't exist in "+language);
			return string.Empty;
		}
		return instance.dictionary[sName];
	}
	
    public static void SetString(string sName, string str)
    {
        if (instance == null)
        {
            Debug.LogWarning("Localizer not initialized");
            return;
        }
        if (instance.dictionary.ContainsKey(sName))
            instance.dictionary[sName] = str;
        else
            instance.dictionary.Add(sName, str);
    }

	public static void Initialize()
	{
		if (instance == null)
		{
			GameObject obj = new GameObject("Localizer");
            GameObject.DontDestroyOnLoad(obj);
			instance = obj.AddComponent<Localizer>();
		}
		
		instance.dictionary = new Dictionary<string, string>();

        // The enum name, such as English, is compared with each Localization's language field.
        language = Application.systemLanguage.ToString();

        localizations = Resources.LoadAll<Localization>("Localization");	

        bool found = false;

        for (int i = 0; i < localizations.Length; i++)
        {
            Debug.Log("Localization " + localizations[i].name + " " + localizations[i].language);

            if (localizations[i].language == language)
            {
                found = true;
                instance.ReadFromAsset(localizations[i].asset);
            }
        }

        if (!found)
            language = "English";

        // This pass runs whether or not the first one matched; when it did, language is unchanged,
        // so the same assets are read again and SetString overwrites each key with the value it
        // already holds.
        for (int i = 0; i < localizations.Length; i++)
        {
            Debug.Log("Localization " + localizations[i].name + " " + localizations[i].language);
            if (localizations[i].language == language)
            {
                found = true;
                instance.ReadFromAsset(localizations[i].asset);
            }
        }

        if(!found)
            Debug.LogError("Localizations fails not found!");
	}

	public int  ReadFromAsset(TextAsset asset)
	{
		if (asset == null)
		{
			return 0;
		}
		
        // Each line holds a key, a tab and a value; fields after the second are ignored, and a
        // later duplicate key overwrites an earlier one. A literal backslash-n in a value becomes
        // a real line break.
        string[] lines = asset.text.Split(new char[] { '\n' });
			
		if (lines.Length < 1) 
			return 0;
		for (int j = 0; j < lines.Length; j++)
        {

			string[] words = lines[j].Split(new char[] { '\t' });
			if (words.Length < 2) 
				continue;
				
            words[1] = words[1].Replace("\\n", "\n");
			SetString(words[0], words[1]);
		}
        // The count includes lines that were skipped.
        return lines.Length;
	}
}
