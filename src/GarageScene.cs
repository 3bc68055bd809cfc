/*
 * Sets up the garage scene on start by applying the saved volume (0.5 if none is stored), turning
 * off shadows on every light found and opening PlayerMenu; its public handlers switch menus or
 * load scene 0.
 */
using UnityEngine;
using LorriDex.Common;

public class GarageScene : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        float volume = PlayerPrefs.GetFloat("volume", 0.5f);
        AudioListener.volume = volume;
        Light[] ls = FindObjectsOfType<Light>();
        for(int i = 0; i < ls.Length; i++)
        {
            ls[i].shadows = LightShadows.None;
        }
        MenuManager.Instance().ShowMenu("PlayerMenu");
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowStore()
    {
        MenuManager.Instance().ShowMenu("StoreMenu");
    }

    public void ShowGarage()
    {
        MenuManager.Instance().ShowMenu("GarageMenu");
    }

    public void ShowPlayer()
    {
        MenuManager.Instance().ShowMenu("PlayerMenu", false);
    }

    public void Home()
    {
        Application.LoadLevel(0);
    }

}
