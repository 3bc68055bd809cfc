// The start: does Unity's part for the garage scene. It makes the scene's objects as the scene file
// would, runs frames, and takes typed lines "Object Method [number]", each a button press sent to the
// named object; after each line it runs a second of frames and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static GameObject UI(string name, Transform parent, float width, float height)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go;
    }

    static Text Label(string name, Transform parent)
    {
        return UI(name, parent, 300, 40).AddComponent<Text>();
    }

    static void Main()
    {
        Transform canvas = UI("Canvas", null, 800, 600).transform;
        Localizator localizator = canvas.gameObject.AddComponent<Localizator>();
        localizator.lables = new List<Text>();
        localizator.names = new List<string>();
        foreach (string menu in new[] { "PlayerMenu", "StoreMenu", "GarageMenu", "LoadingMenu" })
        {
            GameObject go = UI(menu, canvas, 800, 600);
            go.AddComponent(Type.GetType(menu + ", Game"));
            localizator.lables.Add(Label(menu + "Title", go.transform));
            localizator.names.Add(menu.Replace("Menu", "").ToLower() + "_title");
        }
        GameObject.Find("LoadingMenu").GetComponent<LoadingMenu>().progress = Label("Progress", GameObject.Find("LoadingMenu").transform);
        localizator.lables.Add(Label("Welcome", GameObject.Find("PlayerMenu").transform));
        localizator.names.Add("welcome");

        HorizontalContainer container = UI("Container", canvas, 0, 0).AddComponent<HorizontalContainer>();
        ((RectTransform)container.transform).pivot = new Vector2(.5f, 1);
        container.padding = 10;
        container.spacing = 5;
        for (int i = 0; i < 3; i++)
        {
            UI("Item" + i, container.transform, 200, 50).AddComponent<DivElement>();
        }

        new GameObject("Light").AddComponent<Light>().shadows = LightShadows.Soft;
        new GameObject("GarageScene").AddComponent<GarageScene>();
        new GameObject("Garage").AddComponent<Garage>();

        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2)
                continue;
            GameObject target = GameObject.Find(words[0]);
            float number;
            if (target == null)
                Console.WriteLine("No active object " + words[0]);
            else if (words.Length > 2 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                target.SendMessage(words[1], number);
            else
                target.SendMessage(words[1]);
            Show();
        }
    }

    // Runs a second of frames, then prints each active object, its rect, its text and the loaded level.
    static void Show()
    {
        EngineLoop.RunFrames(60);
        Console.WriteLine("-- screen, level " + Application.loadedLevel + " " + Application.loadedLevelName);
        foreach (GameObject go in GameObject.FindObjectsOfType<GameObject>())
        {
            RectTransform rt = go.transform as RectTransform;
            Text text = go.GetComponent<Text>();
            Console.WriteLine("  " + go.name
                + (rt != null ? " at " + rt.anchoredPosition + " size " + rt.rect.width + "x" + rt.rect.height : "")
                + (text != null ? " \"" + text.text.Replace("\n", "\\n") + "\"" : ""));
        }
    }
}
