using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene, as after a level load.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Application.LoadLevel(0);
    }

    protected static T Make<T>(string name) where T : Component
    {
        return new GameObject(name, typeof(RectTransform)).AddComponent<T>();
    }

    // The four menus of the garage scene; the loading menu shows its progress in a Text.
    protected static Dictionary<string, GameObject> Menus()
    {
        Dictionary<string, GameObject> menus = new Dictionary<string, GameObject>();
        menus["PlayerMenu"] = Make<PlayerMenu>("PlayerMenu").gameObject;
        menus["StoreMenu"] = Make<StoreMenu>("StoreMenu").gameObject;
        menus["GarageMenu"] = Make<GarageMenu>("GarageMenu").gameObject;
        menus["LoadingMenu"] = Make<LoadingMenu>("LoadingMenu").gameObject;
        menus["LoadingMenu"].GetComponent<LoadingMenu>().progress = Make<Text>("Progress");
        return menus;
    }

    protected static string Shown(Dictionary<string, GameObject> menus)
    {
        string shown = "";
        foreach (KeyValuePair<string, GameObject> menu in menus)
            if (menu.Value.activeSelf)
                shown += menu.Key;
        return shown;
    }
}
