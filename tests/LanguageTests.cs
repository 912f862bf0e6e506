/*
 * Checks that a label and a title take their text and sprite from Application.systemLanguage. Each
 * case builds both components on one object in an empty scene, sets editor values and runs one
 * frame before asserting.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Unity's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LanguageTests
{
    /// <summary>
    /// Shared by StartUnder and the tests; each StartUnder call replaces them.
    /// </summary>
    static ChangeTextLanguage label;
    static ChangeSpriteKLanguage title;

    // A label and a title as the editor sets them, started under the given language.
    static void StartUnder(SystemLanguage language, string en, string cnT)
    {
        Application.systemLanguage = language;
        // A no-op builder gives LoadScene a scene named "test" to load.
        Engine.scenes["test"] = () => { };
        Engine.LoadScene("test");
        GameObject owner = new GameObject("label and title");
        label = owner.AddComponent<ChangeTextLanguage>();
        label.text = owner.AddComponent<Text>();
        label.text.text = "editor";
        label.cnS = "cnS";
        label.en = en;
        label.cnT = cnT;
        title = owner.AddComponent<ChangeSpriteKLanguage>();
        title.spriteRender = owner.AddComponent<SpriteRenderer>();
        title.spriteRender.sprite = new Sprite { name = "editor" };
        title.spriteCNS = new Sprite { name = "cnS" };
        title.spriteEN = new Sprite { name = "en" };
        title.spriteCNT = new Sprite { name = "cnT" };
        // One frame lets the components apply the language before the asserts read them.
        Engine.RunFrame();
    }

    /// <summary>
    /// Generic Chinese matches none of the three fields, so the editor values stay; Unknown falls
    /// back to English.
    /// </summary>
    [Theory]
    [InlineData(SystemLanguage.ChineseSimplified, "cnS")]
    [InlineData(SystemLanguage.English, "en")]
    [InlineData(SystemLanguage.ChineseTraditional, "cnT")]
    [InlineData(SystemLanguage.Chinese, "editor")]
    [InlineData(SystemLanguage.Unknown, "en")]
    public void TextAndSpriteFollowTheSystemLanguage(SystemLanguage language, string shown)
    {
        StartUnder(language, "en", "cnT");
        Assert.Equal(shown, label.text.text);
        Assert.Equal(shown, title.spriteRender.sprite.name);
    }

    [Fact]
    public void AnEmptyFieldKeepsTheTextAndBackslashNBreaksTheLine()
    {
        StartUnder(SystemLanguage.ChineseTraditional, "en", string.Empty);
        Assert.Equal("editor", label.text.text);
        // The literal holds a backslash followed by n, which the label turns into a real line
        // break.
        StartUnder(SystemLanguage.English, "one\\ntwo", "cnT");
        Assert.Equal("one\ntwo", label.text.text);
    }
}
