using UnityEngine;

/// <summary>
/// Pairs a language name with a tab-separated text file; Localizer finds these under the
/// Localization resources folder.
/// </summary>
public class Localization : MonoBehaviour {

	public string language;
	public TextAsset asset;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
