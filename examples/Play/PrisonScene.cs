// The prison game's scene, laid out as its scene file would be, and a scripted play through it.
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static Layout;

public static class PrisonScene
{
    /// <summary>The prisoners by id, which is their index in manager.prisoners.</summary>
    public static readonly (Type type, string name, string age, string occupation, string crime)[] Prisoners =
    {
        (typeof(IvanTrivett), "Ivan Trivett", "24", "Factory worker", "Assault"),
        (typeof(CharlesRowse), "Charles Rowse", "31", "Cook", "Robbery"),
        (typeof(GaylordMorrison), "Gaylord Morrison", "52", "Sheriff", "Abuse of office"),
        (typeof(ToddCrawford), "Todd Crawford", "35", "Butcher", "Murder of three women"),
        (typeof(MorrisSchneider), "Morris Schneider", "40", "Factory worker", "Murder"),
        (typeof(HerbertHolt), "Herbert Holt", "61", "Factory owner", "Hiring a hitman"),
        (typeof(JeffreyPearson), "Jeffrey Pearson", "29", "Clerk", "Murder of the Trivetts"),
        (typeof(MartyCrawford), "Marty Crawford", "27", "Mechanic", "Accessory to murder"),
        (typeof(HannibalCox), "Hannibal Cox", "48", "Detective", "Murder"),
    };

    public static void Register()
    {
        Host.AddScene("prison", Lay);
    }

    private static void Lay()
    {
        Add<Camera>(Obj("Main Camera")).tag = "MainCamera";

        GameObject front = Obj("Front Page");
        GameObject intro = Obj("Intro Page");
        GameObject boss = Obj("Boss Page");
        GameObject game = Obj("Game Page", null, false);
        GameObject end = Obj("End Page", null, false);
        GameObject horror = Obj("Horror Page", null, false);

        GameObject managerObject = Obj("Manager");
        GameObject sound = Obj("Sound Manager");
        Add<SoundManager>(sound,
            ("gunFire", Clip("gun fire", 1f)), ("reload", Clip("reload", 1f)), ("speak", Clip("speak", 2f)),
            ("monsterSpeak", Clip("monster speak", 2f)), ("san", Clip("san", 1.5f)), ("jumpScare", Clip("jump scare", 2f)),
            ("audioSource", Add<AudioSource>(sound, ("playOnAwake", false))),
            ("bgm", Add<AudioSource>(sound, ("playOnAwake", false), ("loop", true), ("clip", Clip("bgm", 60f)))),
            ("horrorSource", Add<AudioSource>(sound, ("playOnAwake", false))));

        // Front page: the three icons animate on start; their clips end by switching them off.
        Animator[] icons = new Animator[3];
        string[] iconNames = { "Icon", "Icon Bullet", "Icon Blood" };
        for (int i = 0; i < 3; i++)
        {
            GameObject icon = Obj(iconNames[i], front);
            icons[i] = Add<Animator>(icon);
            Add<AniDisable>(icon);
        }
        intro introScript = Add<intro>(intro, ("mainText", Text("Intro Text", intro)));
        opening openingScript = Add<opening>(front, ("iconAni", icons[0]), ("iconBulletAni", icons[1]), ("iconBloodAni", icons[2]),
            ("frontPage", front), ("introPage", introScript));
        Button("Start Button", front, openingScript.StartButton);
        Button("Intro Next", intro, introScript.GotoGameScene);

        Boss bossScript = Add<Boss>(boss, ("mainText", Text("Boss Text", boss)), ("gamePage", game));
        Set(introScript, "bossPage", bossScript);
        Button("Boss Next", boss, bossScript.KeepTalking);

        // Game page: the profile, the two text boxes, the sanity bar and the prisoners.
        TMP_Text textbox2 = Text("Textbox 2", game);
        prisoner[] prisoners = new prisoner[Prisoners.Length];
        HannibalCox hannibal = null;
        for (int id = 0; id < Prisoners.Length; id++)
        {
            var p = Prisoners[id];
            GameObject o = Obj(p.name, game);
            prisoner script = (prisoner)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(p.type).Invoke(o, null);
            Set(script, "id", id);
            Set(script, "p_name", p.name);
            Set(script, "p_age", p.age);
            Set(script, "p_sex", "M");
            Set(script, "p_occup", p.occupation);
            Set(script, "p_crime", p.crime);
            Set(script, "mainText", textbox2);
            Set(script, "face", Add<SpriteRenderer>(Obj("Face", o)));
            foreach (string mood in new[] { "idle", "angry", "happy", "sad", "annoyed", "surprised", "die" })
                Set(script, mood, new Sprite(p.name + " " + mood));
            if (script is HannibalCox hc)
            {
                hannibal = hc;
                Set(hc, "hair", Add<SpriteRenderer>(Obj("Hair", o)));
                Set(hc, "beard", Add<SpriteRenderer>(Obj("Beard", o)));
                Set(hc, "Head", Add<Button>(Obj("Head", o, false)));
            }
            prisoners[id] = script;
        }
        foreach (prisoner p in prisoners)
            if (p is JeffreyPearson || p is MartyCrawford || p is ToddCrawford) Set(p, "hc", hannibal);

        Image sanityBar = Add<Image>(Obj("Sanity Bar", game));
        sanityBar.fillAmount = 0f;
        Add<manager>(managerObject,
            ("sanityBar", sanityBar), ("HorrorPage", horror),
            ("date", Text("Date", game)), ("round", Text("Round", game)), ("prisoners", prisoners),
            ("bossPage", bossScript), ("gamePage", game), ("endPage", end),
            ("p_name", Text("Name", game)), ("p_age", Text("Age", game)), ("p_sex", Text("Sex", game)),
            ("p_occup", Text("Occupation", game)), ("p_crime", Text("Crime", game)),
            ("textbox1", Text("Textbox 1", game)), ("textbox2", textbox2));
    }

    /// <summary>From the front page through the intro and the boss briefing to day 2.</summary>
    public static void OpenToDay2(Action<string> say)
    {
        Host.Frame();
        Click("Start Button");
        say("start: icon animation '" + GameObject.Find("Icon").GetComponent<Animator>().stateName + "', sound '"
            + Get<AudioSource>(SoundManager.Instance, "audioSource").clip.name + "'");
        // The opening clip ends: its animation events switch the icons off and go to the intro.
        foreach (string icon in new[] { "Icon", "Icon Bullet", "Icon Blood" })
            GameObject.Find(icon).GetComponent<AniDisable>().DisableAni();
        UnityEngine.Object.FindObjectOfType<opening>().GotoIntroScene();
        say("intro: " + Typed(GameObject.Find("Intro Text").GetComponent<TMP_Text>()));
        Click("Intro Next");
        TMP_Text bossText = GameObject.Find("Boss Text").GetComponent<TMP_Text>();
        for (int line = 0; line < 9; line++)
        {
            say("boss: " + Typed(bossText));
            Click("Boss Next");
        }
    }

    public static void Play()
    {
        Host.Reset();
        Register();
        Host.Load("prison");
        OpenToDay2(Console.WriteLine);
        Console.WriteLine("date " + Find("Date") + ", turns " + Find("Round"));
        Console.WriteLine("profile: " + Find("Name") + ", " + Find("Age") + ", " + Find("Sex") + ", " + Find("Occupation") + ", " + Find("Crime"));
    }

    public static string Find(string textName) { return GameObject.Find(textName).GetComponent<TMP_Text>().text; }
}
