using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Unity's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LanguageTests
{
    static GameObject NewObject()
    {
        Engine.scenes["test"] = () => { };
        Engine.LoadScene("test");
        return new GameObject("label");
    }

    static Text TextAfterStart(SystemLanguage language, string cnS, string en, string cnT)
    {
        Application.systemLanguage = language;
        GameObject label = NewObject();
        ChangeTextLanguage change = label.AddComponent<ChangeTextLanguage>();
        change.text = label.AddComponent<Text>();
        change.text.text = "editor";
        change.cnS = cnS;
        change.en = en;
        change.cnT = cnT;
        Engine.RunFrame();
        return change.text;
    }

    [Theory]
    [InlineData(SystemLanguage.ChineseSimplified, "cnS")]
    [InlineData(SystemLanguage.English, "en")]
    [InlineData(SystemLanguage.ChineseTraditional, "cnT")]
    [InlineData(SystemLanguage.Chinese, "editor")]
    [InlineData(SystemLanguage.Unknown, "en")]
    public void TextFollowsTheSystemLanguage(SystemLanguage language, string shown)
    {
        Assert.Equal(shown, TextAfterStart(language, "cnS", "en", "cnT").text);
    }

    [Fact]
    public void EmptyFieldKeepsTheTextAndBackslashNBreaksTheLine()
    {
        Assert.Equal("editor", TextAfterStart(SystemLanguage.ChineseTraditional, "cnS", "en", string.Empty).text);
        Assert.Equal("one\ntwo", TextAfterStart(SystemLanguage.English, "cnS", "one\\ntwo", "cnT").text);
    }

    [Theory]
    [InlineData(SystemLanguage.ChineseSimplified, "cnS")]
    [InlineData(SystemLanguage.English, "en")]
    [InlineData(SystemLanguage.ChineseTraditional, "cnT")]
    [InlineData(SystemLanguage.Chinese, "editor")]
    [InlineData(SystemLanguage.Unknown, "en")]
    public void SpriteFollowsTheSystemLanguage(SystemLanguage language, string shown)
    {
        Application.systemLanguage = language;
        GameObject title = NewObject();
        ChangeSpriteKLanguage change = title.AddComponent<ChangeSpriteKLanguage>();
        change.spriteRender = title.AddComponent<SpriteRenderer>();
        change.spriteRender.sprite = new Sprite { name = "editor" };
        change.spriteCNS = new Sprite { name = "cnS" };
        change.spriteEN = new Sprite { name = "en" };
        change.spriteCNT = new Sprite { name = "cnT" };
        Engine.RunFrame();
        Assert.Equal(shown, change.spriteRender.sprite.name);
    }
}
