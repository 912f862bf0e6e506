/*
 * Builds each scene's objects in code and registers one builder per scene name with Engine.
 * Engine.LoadScene runs the builder after clearing the old scene. Static fields keep handles to
 * the parts that Program and the tests read or change: the start text, the player, the three
 * planes, the hearts, the score and the tutorial. Sprites and clips are empty objects, and the
 * names Status prints are theirs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The two scenes as the editor would lay them out, with blank placeholder art named for what it shows.
public static class Scenes
{
    /// <summary>
    /// Reassigned whenever their scene is built. After a scene change, the other scene's fields
    /// still point at the old, cleared objects.
    /// </summary>
    public static Text startText;
    public static GameObject player;
    public static TGonPlayer[] planes;
    public static LifeCount life;
    public static ScoreCount score;
    public static TeachScript teach;

    public static void Register()
    {
        // Must run before Engine.LoadScene, which looks the builder up by name.
        Engine.scenes["StartScreen"] = StartScreen;
        Engine.scenes["DayLight"] = DayLight;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static SpriteRenderer Art(GameObject owner, string sprite, float alpha)
    {
        SpriteRenderer render = owner.AddComponent<SpriteRenderer>();
        // A null name leaves the renderer without a sprite, and Program.Digits skips such
        // renderers.
        render.sprite = sprite == null ? null : new Sprite { name = sprite };
        render.color = new Color(1, 1, 1, alpha);
        return render;
    }

    public static void StartScreen()
    {
        GameObject screen = new GameObject("start screen");
        StartScreenEffect effect = screen.AddComponent<StartScreenEffect>();
        effect.fadeOut = Art(new GameObject("cover"), "black cover", 1);
        // Removed from the scene so it is only cloned. Art is then added to the prefab itself, so
        // each clone carries it.
        effect.plane = Engine.Prefab(new GameObject("fallen plane"));
        Art(effect.plane, "plane", 1);
        effect.startAudio = screen.AddComponent<AudioSource>();

        GameObject textObject = new GameObject("start text");
        startText = effect.interestTest = textObject.AddComponent<Text>();
        // Starts fully transparent, so Status prints "-" for it until its alpha rises.
        startText.color = new Color(1, 1, 1, 0);
        ChangeTextLanguage textLanguage = textObject.AddComponent<ChangeTextLanguage>();
        textLanguage.text = startText;
        // The doubled backslash keeps a literal backslash and "n" in the string, not a line break.
        textLanguage.cnS = "按住\\n松开起飞";
        textLanguage.en = "Touch\\nand let go to fly";
        textLanguage.cnT = "按住\\n鬆開起飛";

        GameObject title = new GameObject("title");
        ChangeSpriteKLanguage titleLanguage = title.AddComponent<ChangeSpriteKLanguage>();
        titleLanguage.spriteRender = Art(title, "title", 1);
        titleLanguage.spriteCNS = new Sprite { name = "title cnS" };
        titleLanguage.spriteEN = new Sprite { name = "title en" };
        titleLanguage.spriteCNT = new Sprite { name = "title cnT" };
    }

    static GameObject Segment(string name)
    {
        // Every segment prefab carries an AudioSource and an AudioPlay whose key is named "default
        // key". The tests tell plain segments from obstacles by that name.
        GameObject segment = Engine.Prefab(new GameObject(name));
        segment.AddComponent<AudioSource>();
        segment.AddComponent<AudioPlay>().thisKey = new AudioClip { name = "default key" };
        return segment;
    }

    public static void DayLight()
    {
        player = new GameObject("player");
        player.AddComponent<MoveForward>();
        planes = new TGonPlayer[3];
        for (int i = 0; i < 3; i++)
        {
            // Each plane is a child of the player, so its position follows the player's z.
            GameObject plane = Child(player, "plane " + (i + 1));
            // TGonPlayer looks up these two children by name. The wreck starts inactive and the
            // plane part starts active.
            Child(plane, "diePT").SetActive(false);
            Child(plane, "plane 1");
            planes[i] = plane.AddComponent<TGonPlayer>();
        }

        GameObject lifeObject = new GameObject("hearts");
        life = lifeObject.AddComponent<LifeCount>();
        lifeObject.AddComponent<Animator>().enabled = false;
        life.players = planes;
        life.hearts = new SpriteRenderer[3];
        for (int i = 0; i < 3; i++)
        {
            life.hearts[i] = Art(Child(lifeObject, "heart " + (i + 1)), "heart", 1);
        }

        StageCreater stage = new GameObject("stage").AddComponent<StageCreater>();
        stage.player = player;
        // Slot 0 is the plain segment and slots 1 to 5 are obstacles.
        stage.hinders = new GameObject[6];
        stage.hinders[0] = Segment("segment");
        for (int i = 1; i < 6; i++)
        {
            stage.hinders[i] = Segment("obstacle " + i);
            // The roter is a child of the prefab, so Clone points each clone's
            // LightMareState.roter at that clone's own child.
            stage.hinders[i].AddComponent<LightMareState>().roter = Engine.Prefab(Child(stage.hinders[i], "roter"));
        }

        new GameObject("music").AddComponent<MusicPerfabMake>();

        GameObject scoreObject = new GameObject("score");
        score = scoreObject.AddComponent<ScoreCount>();
        score.lifecount = life;
        score.numberSprite = new Sprite[10];
        for (int i = 0; i < 10; i++)
        {
            score.numberSprite[i] = new Sprite { name = i.ToString() };
        }
        // Each digit list starts with one blank renderer. The best score's renderer starts
        // transparent and sits under its own "best" object.
        score.numRenders = new List<SpriteRenderer> { Art(Child(scoreObject, "digit"), null, 1) };
        score.numRenders2 = new List<SpriteRenderer> { Art(Child(new GameObject("best"), "digit"), null, 0) };
        score.fadeDieRenders = new[] { Art(new GameObject("game over"), "game over", 0) };
        score.spriteMask = new[] { new GameObject("mask").AddComponent<SpriteMask>() };
        // Both buttons start inactive and transparent, so Status shows "revive: no" and Press
        // refuses them until they are shown.
        score.AdvButton = Button("Adv");
        score.DieButton = Button("Die");
        score.plane1 = planes[0].gameObject;
        score.plane2 = planes[1].gameObject;
        score.plane3 = planes[2].gameObject;
        score.debugText = new GameObject("debug").AddComponent<Text>();
        score.Canve = new GameObject("canvas");
        score.PauseButton = Child(score.Canve, "pause");

        teach = new GameObject("tutorial").AddComponent<TeachScript>();
        teach.spriteRenders = new SpriteRenderer[5];
        // Index order matters: these names are what Status prints as the prompt.
        string[] prompts = { "hold", "drag", "let go", "hold to go", "drag hand" };
        for (int i = 0; i < 5; i++)
        {
            teach.spriteRenders[i] = Art(new GameObject(prompts[i]), prompts[i], 0);
        }
    }

    static Image Button(string name)
    {
        GameObject button = new GameObject(name);
        // Inactive from the start, which Press checks through activeSelf.
        button.SetActive(false);
        button.AddComponent<Button>();
        Image image = button.AddComponent<Image>();
        image.color = new Color(1, 1, 1, 0);
        return image;
    }
}
