/*
 * Exercises HorizontalContainer layout and centring, the ITweenHelper tweens run by the iTween
 * stub, and Localizer with Localizator. Container builds a 400x600 canvas holding a container with
 * padding 10 and spacing 5; Child adds a 50-wide child, marked with DivElement unless told
 * otherwise. Each test drives frames through EngineLoop, whose fixed 1/60 s step makes timings
 * exact.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LayoutTests : SceneTest
{
    static HorizontalContainer Container()
    {
        RectTransform canvas = (RectTransform)new GameObject("Canvas", typeof(RectTransform)).transform;
        canvas.sizeDelta = new Vector2(400, 600);
        HorizontalContainer container = Make<HorizontalContainer>("Container");
        container.transform.parent = canvas;
        container.padding = 10;
        container.spacing = 5;
        return container;
    }

    static RectTransform Child(HorizontalContainer container, float height, bool div = true)
    {
        RectTransform child = (RectTransform)new GameObject("Child", typeof(RectTransform)).transform;
        child.parent = container.transform;
        child.sizeDelta = new Vector2(50, height);
        if (div)
            child.gameObject.AddComponent<DivElement>();
        return child;
    }

    [Fact]
    public void ContainerStacksItsDivChildrenAndFitsItsHeight()
    {
        HorizontalContainer container = Container();
        RectTransform rect = (RectTransform)container.transform;
        rect.anchorMin = new Vector2(0, 0);
        rect.anchorMax = new Vector2(1, 1);
        RectTransform first = Child(container, 100), second = Child(container, 100), plain = Child(container, 30, false);
        EngineLoop.RunFrames();
        // The first div sits at -padding, -10; the second at -10 - 100 - 5 = -115; the plain child
        // without DivElement is left at 0.
        Assert.Equal(new[] { -10f, -115f, 0f }, new[] { first.anchoredPosition.y, second.anchoredPosition.y, plain.anchoredPosition.y });
        // Padding plus each div's height and spacing: 10 + 105 + 105 = 220; with anchors stretched
        // over the 600-high canvas, that means sizeDelta.y became -380.
        Assert.Equal(220, rect.rect.height);

        RectTransform third = Child(container, 50, false);
        container.shrinkChildHeight = true;
        // Add marks a plain child as a div and places it after the two others at -220, stretched
        // to the container's 400 width instead of its own 50.
        container.Add(third);
        Assert.NotNull(third.GetComponent<DivElement>());
        Assert.Equal(-220, third.anchoredPosition.y);
        Assert.Equal(400, third.rect.width);
        container.Remove(first);
        second.gameObject.SetActive(false);
        container.Recalculate();
        // With first removed and second inactive, third moves up to -10 and the height shrinks to
        // 10 + 50 + 5 = 65.
        Assert.Equal(-10, third.anchoredPosition.y);
        Assert.Equal(65, rect.rect.height);
        RectTransform gone = Child(container, 40);
        container.Add(gone);
        // A child destroyed after being added must be skipped, so the height stays 65.
        Object.DestroyImmediate(gone.gameObject);
        container.Recalculate();
        Assert.Equal(65, rect.rect.height);
        container.Clear();
        // No frame runs, so second and third reading null means Clear destroyed them at once;
        // first, taken out by Remove, is left alive.
        Assert.True(second == null && third == null && first != null);
    }

    [Fact]
    public void CentrateJumpsAtOnceOrMovesInUpdatesWithoutOvershoot()
    {
        HorizontalContainer container = Container();
        Child(container, 100);
        container.onCenter = true;
        EngineLoop.RunFrames();
        RectTransform rect = (RectTransform)container.transform;
        // 57.5 is half the container's height of 10 + 100 + 5 = 115.
        Assert.Equal(57.5f, rect.anchoredPosition.y);

        rect.anchoredPosition = new Vector2(0, 0);
        container.Centrate(0.5f);
        EngineLoop.RunFrames(15);
        // After 15 frames the range brackets the halfway value 28.75; 30 frames later the check is
        // exact, so the motion ends on 57.5 without passing it.
        Assert.InRange(rect.anchoredPosition.y, 20, 40);
        EngineLoop.RunFrames(30);
        Assert.Equal(57.5f, rect.anchoredPosition.y);
    }

    [Fact]
    public void TweensReportEachValueAndDestroyTheHelperAtTheEnd()
    {
        GameObject extra = new GameObject("Extra");
        List<float> values = new List<float>();
        ITweenHelper floats = ITweenHelper.Helper(new Hashtable { { "from", 0f }, { "to", 1f }, { "time", 0.5f } }, extra);
        floats.floatCallback = values.Add;
        floats.RunFloat();
        Vector3 vector = default;
        ITweenHelper vectors = ITweenHelper.Helper(new Hashtable { { "from", new Vector3(0, 0, 0) }, { "to", new Vector3(1, 2, 3) } });
        vectors.vector3Callback = v => vector = v;
        vectors.RunVector3();
        Color color = default;
        ITweenHelper colors = ITweenHelper.Helper(new Hashtable { { "from", new Color(0, 0, 0) }, { "to", new Color(1, .5f, 0) } });
        colors.colorCallback = c => color = c;
        colors.RunColor();

        // Thirty updates of 1/60 s finish the 0.5 s float tween, so the helper and the extra
        // object still exist after 28 frames and are gone by 32, bounds either side of frame 30.
        EngineLoop.RunFrames(28);
        Assert.True(floats != null && extra != null);
        EngineLoop.RunFrames(4);
        Assert.True(floats == null && extra == null && vectors != null);
        Assert.Equal(1f, values[values.Count - 1]);
        // A SortedSet drops duplicates, so equal counts mean no value was reported twice.
        Assert.Equal(values.Count, new SortedSet<float>(values).Count);
        // The vector and colour tweens have no time and so take 1 s, 60 frames; 62 have now run.
        EngineLoop.RunFrames(30);
        Assert.Equal(new Vector3(1, 2, 3), vector);
        Assert.Equal(new Color(1, .5f, 0), color);
        Assert.True(vectors == null && colors == null);
    }

    [Fact]
    public void LocalizerLoadsTheSystemLanguageOrEnglishAndLocalizatorFillsLabels()
    {
        // The stub's systemLanguage follows CurrentUICulture, so it is changed per run and
        // restored in finally for the other tests.
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            foreach (string name in new[] { "en-GB", "de-DE" })
            {
                CultureInfo.CurrentUICulture = new CultureInfo(name);
                // The stale value must be replaced by Initialize, and both cultures must give the
                // English title.
                Localizer.SetString("store_title", "stale");
                Localizer.Initialize();
                Assert.Equal("Store", Localizer.GetString("store_title"));
            }
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
        Assert.Equal("Welcome to the garage!\nPick a car.", Localizer.GetString("welcome"));
        TextWriter stdout = System.Console.Out;
        StringWriter log = new StringWriter();
        // Debug.LogWarning writes to the console in the stub, so redirecting Console.Out captures
        // the warning for a missing key.
        System.Console.SetOut(log);
        Assert.Equal("", Localizer.GetString("missing_key"));
        System.Console.SetOut(stdout);
        Assert.Contains("Warning: String missing_key", log.ToString());
        Localizer.SetString("added", "one");
        // Setting a key twice overwrites it rather than failing.
        Localizer.SetString("added", "two");
        Assert.Equal("two", Localizer.GetString("added"));

        Localizator localizator = new GameObject("Labels").AddComponent<Localizator>();
        Text title = Make<Text>("Title"), spare = Make<Text>("Spare");
        localizator.lables = new List<Text> { title, spare };
        localizator.names = new List<string> { "garage_title" };
        // One frame lets Localizator fill labels by index; spare has no name to match, so its text
        // stays null.
        EngineLoop.RunFrames();
        Assert.Equal("Garage", title.text);
        Assert.Null(spare.text);
    }
}
