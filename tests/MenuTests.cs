/*
 * Tests for the garage scene and its menus. Each test builds the four menus with Menus() and often
 * a GarageScene, then runs frames with EngineLoop.RunFrames. Shown() joins the names of the active
 * menus, so "" means none is active and a single name means only that menu is active. Reloading
 * level 0 destroys what a test created.
 */
using LorriDex.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void GarageSceneStartSetsVolumeShadowsAndShowsPlayerMenu()
    {
        // A null entry deletes the saved "volume" key, so the expected volume is the 0.5 default;
        // "0.8" is expected back as 0.8.
        foreach (string saved in new[] { null, "0.8" })
        {
            // Reloading level 0 clears the previous pass's objects, so Menus() does not find
            // duplicates.
            Application.LoadLevel(0);
            if (saved == null)
                PlayerPrefs.DeleteKey("volume");
            else
                PlayerPrefs.SetString("volume", saved);
            var menus = Menus();
            Light light = new GameObject("Light").AddComponent<Light>();
            light.shadows = LightShadows.Soft;
            new GameObject("GarageScene", typeof(GarageScene));
            // The scene's start-up effects are only asserted after frames have run.
            EngineLoop.RunFrames();
            Assert.Equal(saved == null ? 0.5f : 0.8f, AudioListener.volume);
            Assert.Equal(LightShadows.None, light.shadows);
            Assert.Equal("PlayerMenu", Shown(menus));
        }
    }

    [Fact]
    public void GarageSceneButtonsSwitchMenusAndHomeLoadsLevelZero()
    {
        var menus = Menus();
        GameObject scene = new GameObject("GarageScene", typeof(GarageScene));
        EngineLoop.RunFrames();
        scene.SendMessage("ShowStore");
        Assert.Equal("StoreMenu", Shown(menus));
        scene.SendMessage("ShowGarage");
        Assert.Equal("GarageMenu", Shown(menus));
        scene.SendMessage("ShowPlayer");
        Assert.Equal("PlayerMenu", Shown(menus));
        scene.SendMessage("Home");
        Assert.Equal(0, Application.loadedLevel);
        // Unity objects destroyed by the level load compare equal to null, so this checks that the
        // scene and the menus are gone.
        Assert.True(scene == null && menus["PlayerMenu"] == null);
    }

    [Fact]
    public void MenusRegisterShowGoBackAndHide()
    {
        var menus = Menus();
        MenuManager manager = MenuManager.Instance();
        Assert.Equal("", Shown(menus));
        // A second Register on the same menu returns false, as the Plain pair below also shows.
        Assert.False(menus["StoreMenu"].GetComponent<IMenu>().Register());
        IMenu plain = Make<IMenu>("Plain");
        Assert.True(plain.Register());
        Assert.False(plain.Register());

        IMenu player = menus["PlayerMenu"].GetComponent<IMenu>();
        manager.ShowMenu("PlayerMenu");
        player.ShowMenu("StoreMenu");
        // An unknown menu name leaves StoreMenu shown.
        manager.ShowMenu("NoSuchMenu");
        Assert.Equal("StoreMenu", Shown(menus));
        menus["StoreMenu"].GetComponent<IMenu>().Back();
        Assert.Equal("PlayerMenu", Shown(menus));
        // Calling Back on the menu that is already shown keeps PlayerMenu.
        player.Back();
        Assert.Equal("PlayerMenu", Shown(menus));
        player.ShowMenu("GarageMenu");
        menus["GarageMenu"].GetComponent<IMenu>().Hide();
        Assert.Equal("PlayerMenu", Shown(menus));

        manager.ShowMenu("StoreMenu");
        // In this state the manager's Back leaves StoreMenu shown.
        manager.Back();
        Assert.Equal("StoreMenu", Shown(menus));
    }

    [Fact]
    public void MenuEventsReachTheSceneAndMenusLoadLevels()
    {
        var menus = Menus();
        new GameObject("GarageScene", typeof(GarageScene));
        EngineLoop.RunFrames();
        IMenu player = menus["PlayerMenu"].GetComponent<IMenu>();
        player.TriggerEvent("ShowStore");
        Assert.Equal("StoreMenu", Shown(menus));
        player.LoadLevel("Race");
        Assert.Equal("Race", Application.loadedLevelName);
        Assert.True(menus["StoreMenu"] == null);
        player.LoadLevel(3);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void SceneLoaderShowsGrowingProgressThenLoadsTheLevel()
    {
        foreach (object level in new object[] { "Race", 2 })
        {
            Application.LoadLevel(0);
            var menus = Menus();
            MenuManager.Instance().ShowMenu("PlayerMenu");
            SceneLoader.Load(level);
            // After 29 frames the old menu is still up, and by frame 40 LoadingMenu is shown. Its
            // text, such as "63%", is parsed after the '%' is trimmed.
            EngineLoop.RunFrames(29);
            Assert.Equal("PlayerMenu", Shown(menus));
            EngineLoop.RunFrames(11);
            Assert.Equal("LoadingMenu", Shown(menus));
            Text progress = menus["LoadingMenu"].GetComponent<LoadingMenu>().progress;
            Assert.InRange(int.Parse(progress.text.TrimEnd('%')), 60, 66);
            EngineLoop.RunFrames(10);
            // The value rises from about 63 to about 80 over 10 frames, which is roughly 1.7 per
            // frame.
            Assert.InRange(int.Parse(progress.text.TrimEnd('%')), 77, 83);
            EngineLoop.RunFrames(15);
            Assert.True(menus["LoadingMenu"] == null);
            // A string level is compared with the loaded name, and an int level with the loaded
            // index.
            Assert.Equal(level, level is string ? Application.loadedLevelName : Application.loadedLevel);
        }
        // Load with a float adds no objects.
        int objects = GameObject.FindObjectsOfType<GameObject>().Length;
        SceneLoader.Load(1.5f);
        Assert.Equal(objects, GameObject.FindObjectsOfType<GameObject>().Length);
    }
}
