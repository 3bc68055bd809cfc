/*
 * Shows loading progress as a whole percent: OnShow receives the provider, and each Update polls
 * it.
 */
using UnityEngine.UI;
using LorriDex.Common;

public class LoadingMenu : IMenu
{
    public Text progress;

    DataProvider dataProvider;

    public override string GetName()
    {
        return "LoadingMenu";
    }

    // SceneLoader hands its DataProvider over here.
    public override void OnShow(object data)
    {
        dataProvider = data as DataProvider;
    }

    void Update()
    {
        // Until OnShow receives a DataProvider whose delegate is set, the label keeps its text.
        if (dataProvider != null && dataProvider.GetData != null)
        {
            // A reading of 0.456 gives "45%"; the cast truncates, so 0.999 shows "99%".
            progress.text = (int)(dataProvider.GetData() * 100) + "%";
        }
    }
}
