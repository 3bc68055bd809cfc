using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class Localizator : MonoBehaviour {


	public List<Text> lables;
	public List<string> names;
	// Use this for initialization
	void Start () {
		// Any Localizator can trigger the first load of strings.
		if (!Localizer.Inited())
		{
			Localizer.Initialize();
		}
		// Pairs labels with keys by index and stops at the shorter list, so any extra entries are
		// ignored.
		for (int i = 0;i < lables.Count && i < names.Count; i++)
		{
			lables[i].text = Localizer.GetString(names[i]);
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
