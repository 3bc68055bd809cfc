/*
 * Loads a scene asynchronously and shows a loading menu when loading takes a while. Load accepts a
 * scene name or a build index, creates a GameObject with a new SceneLoader and starts its
 * coroutine; any other argument type does nothing. Each frame the coroutine copies the operation's
 * progress into a field, and ProgressProvider hands that field to the menu through dataProvider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LorriDex.Common;

public class SceneLoader : MonoBehaviour
{
    public DataProvider dataProvider = new DataProvider();
    float progress = 0;
    float startTime;
    bool loadingMenuShowed;
    /// <summary>
    /// scene is boxed, so only an exact string or int passes the type checks.
    /// </summary>
    public static void Load(object scene)
    {
        GameObject go;

        if (scene.GetType() == typeof(string))
        {
            string sceneName = (string)scene;
            go = new GameObject("Loading_" + sceneName);
        }
        else if (scene.GetType() == typeof(int))
        {
            int index = (int)scene;
            go = new GameObject("Loading_" + index);

        }
        else
        {
            return;
        }
        SceneLoader loader = go.AddComponent<SceneLoader>();
        loader.LoadScene(scene);
    }
    // Use this for initialization
    void Awake()
    {



    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }

    public void LoadScene(object scene)
    {
        dataProvider.GetData = new DataProvider.Provider(ProgressProvider);

        // Real time is used so that the loading-menu delay does not depend on Time.timeScale.
        startTime = Time.realtimeSinceStartup;
        StartCoroutine(LoadSceneCoroutine(scene));
    }

    public IEnumerator LoadSceneCoroutine(object scene)
    {
        AsyncOperation ao;

        if (scene.GetType() == typeof(string))
        {
            string name = (string)scene;
            ao = Application.LoadLevelAsync(name);
            Debug.Log("Loading " + name);
        }
        else if (scene.GetType() == typeof(int))
        {
            int i = (int)scene;
            ao = Application.LoadLevelAsync(i);
            Debug.Log("Loading " + i);
        }
        else
            yield break;

        ao.allowSceneActivation = true;



        while (!ao.isDone)
        {
            progress = ao.progress;

            if (loadingMenuShowed == false)
            {
                float loadingTime = Time.realtimeSinceStartup - startTime;

                // Progress is at most 1 and the elapsed time is above 0.5 seconds, so the ratio
                // stays below 2; for example, 0.9 / 0.6 = 1.5. In practice the menu therefore
                // appears once, on the first frame after half a second.
                if (loadingTime > 0.5f && progress / loadingTime < 5f)
                {
                    MenuManager.Instance().ShowMenu("LoadingMenu", false, dataProvider, true, true);
                    loadingMenuShowed = true;
                }
            }

            yield return null;
        }

    }

    /// <summary>
    /// Assigned to dataProvider as its GetData delegate, so the loading menu reads the latest
    /// progress each time it asks.
    /// </summary>
    public float ProgressProvider()
    {
        return progress;
    }
}
