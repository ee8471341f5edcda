/*
 * Checks the title scene: the start button's fade and scene load, the title's slide, and how the
 * active language is chosen, saved to the lang preference and shown through button alpha.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    static float Alpha(GameObject obj) => obj.GetComponent<Image>().color.a;

    [Fact]
    public void StartGameFadesInReportsEpisodesAndLoadsMovementScene()
    {
        Scenes.Title title = Scenes.TitleScene();
        Engine.Frame(Play.Frame);
        // Cleared so the later null check proves no scene loads before the fade ends.
        Application.loadedLevelName = null;

        string log = Play.Log(title.Intro.StartGame);

        Assert.True(title.StartBg.activeSelf);
        Assert.Contains("Analytics episode : intro=wait, hoko=wait, noah=wait, ruby=wait, luke=wait, mia=wait, ending=wait", log);
        // Alpha is 0.1 right after the call and 0.2 one frame later. It reaches 1 within a further
        // 2.9 s, and MovementScene loads only after another 0.1 s.
        Assert.Equal(0.1f, Alpha(title.StartBg), 3);
        Engine.Frame(Play.Frame);
        Assert.Equal(0.2f, Alpha(title.StartBg), 3);
        Play.For(2.9f);
        Assert.Equal(1f, Alpha(title.StartBg), 3);
        Assert.Null(Application.loadedLevelName);
        Play.For(0.1f);
        Assert.Equal("MovementScene", Application.loadedLevelName);
    }

    [Fact]
    public void MoveSlidesTheTitleToItsTargetInTwoSeconds()
    {
        Scenes.Title title = Scenes.TitleScene();
        title.MoveTitle.Move();
        Play.For(1f);
        // Halfway through the two seconds y is 500, checked to one decimal place; at the end it
        // rests at 200.
        Assert.Equal(500f, title.MoveTitle.transform.localPosition.y, 1);
        Play.For(1f);
        Assert.Equal(200f, title.MoveTitle.transform.localPosition.y, 3);
    }

    [Theory]
    [InlineData("English", "ko-KR", "English")]
    [InlineData("", "ko-KR", "Korean")]
    [InlineData("German", "fr-FR", "English")]
    public void StartPicksTheSavedThenTheSystemLanguageThenEnglish(string saved, string culture, string expected)
    {
        CultureInfo system = CultureInfo.CurrentUICulture;
        // The culture is set before the scene is built and restored in finally, so a failing frame
        // cannot leave it changed for other tests.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        PlayerPrefs.SetString("lang", saved);
        Scenes.Title title = Scenes.TitleScene();
        try
        {
            Engine.Frame(Play.Frame);
        }
        finally
        {
            CultureInfo.CurrentUICulture = system;
        }

        Assert.Equal(expected, title.Localization.activeLanguage);
        Assert.Equal(expected, PlayerPrefs.GetString("lang"));
        Assert.Equal(expected == "English" ? 1f : 0f, Alpha(title.Language.EnglishButton));
        Assert.Equal(expected == "Korean" ? 1f : 0f, Alpha(title.Language.KoreanButton));
    }

    [Fact]
    public void SetLanguageSwitchesTheActiveLanguageSavesItAndLightsItsButton()
    {
        PlayerPrefs.SetString("lang", "English");
        Scenes.Title title = Scenes.TitleScene();
        Engine.Frame(Play.Frame);

        title.Language.SetLanguage("Korean");

        Assert.Equal("Korean", title.Localization.activeLanguage);
        Assert.Equal("Korean", PlayerPrefs.GetString("lang"));
        Assert.Equal(1f, Alpha(title.Language.KoreanButton));
        Assert.Equal(0f, Alpha(title.Language.EnglishButton));
    }
}
