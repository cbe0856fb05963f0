using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Stands in for the four Unity scenes: each builder makes only what the scripts read and cannot get
// on demand (components with their Inspector fields, enumerated objects, OptionData ids, templates).
public static class Scenes
{
    static GameObject game;
    static Dictionary<string, Transform> refs;

    public static void Register()
    {
        SceneManager.RegisterScene("loading", () => new GameObject("Loading").AddComponent<Loading>());
        SceneManager.RegisterScene("menu", BuildMenu);
        SceneManager.RegisterScene("game", BuildGame);
        SceneManager.RegisterScene("game2", BuildGame2);
    }

    // The object at path under from (null: the active scene's roots), inactive ones too; null when
    // missing, unless create makes the missing part (active).
    public static Transform Walk(Transform from, string path, bool create = false)
    {
        Transform t = from;
        foreach (string name in path.Split('/'))
        {
            Transform next = t == null
                ? SceneManager.GetActiveScene().GetRootGameObjects().Select(r => r.transform).FirstOrDefault(r => r.name == name)
                : Enumerable.Range(0, t.childCount).Select(t.GetChild).FirstOrDefault(c => c.name == name);
            if (next == null)
            {
                if (!create) return null;
                next = new GameObject(name).transform;
                if (t != null) next.SetParent(t, false);
            }
            t = next;
        }
        return t;
    }

    static GameObject Obj(string path, bool active = true)
    {
        GameObject go = Walk(null, path, true).gameObject;
        if (!active) go.SetActive(false);
        return go;
    }

    static T Add<T>(string path, bool active = true) where T : Component
    {
        return Obj(path, active).AddComponent<T>();
    }

    static OptionData Option(string path, int id, int id2 = 0, bool active = true)
    {
        OptionData o = Add<OptionData>(path, active);
        o.ID = id;
        o.ID2 = id2;
        return o;
    }

    // A hidden row or pop-up that a script clones; clones with another ID are the real rows.
    static GameObject Template(string path)
    {
        return Option(path, -99, 0, false).gameObject;
    }

    // Adds T to "Game" and sets its public Transform/Camera fields that are named like a scene
    // reference (Game, UICamera, OtherCamera, SmallScene, Npc).
    static T OnGame<T>() where T : Component
    {
        T c = game.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (refs.TryGetValue(f.Name, out Transform t))
                f.SetValue(c, f.FieldType == typeof(Camera) ? t.GetComponent<Camera>() : (object)t);
        return c;
    }

    // A window script on "Game" with its root Canvas/UI/<root> (thisUI), inactive and blurring.
    static T Window<T>(string root) where T : Component
    {
        T c = OnGame<T>();
        GameObject ui = Obj("Canvas/UI/" + root, false);
        ui.AddComponent<UI_Blur>();
        typeof(T).GetField("thisUI").SetValue(c, ui.transform);
        return c;
    }

    static GameObject Cam(string name, bool active = true, bool effects = true)
    {
        GameObject go = Obj(name, active);
        go.AddComponent<Camera>();
        if (effects)
        {
            go.AddComponent<BlurScript>();
            go.AddComponent<WaterWaveScript>();
        }
        return go;
    }

    // What menu, game and game2 share: "Game", the music, the loading panel and the toasts.
    static void Begin()
    {
        game = new GameObject("Game");
        refs = new Dictionary<string, Transform> { { "Game", game.transform } };
        Add<AudioSource>("BackgroundMusic");
        Obj("Canvas/UI/loading", false);
        Add<Text>("Canvas/UI/loading/Text").gameObject.AddComponent<Language>().uiString_id = 2200;
        SystemMsg msg = OnGame<SystemMsg>();
        msg.UI_Msg = Obj("Canvas/UI/msg").transform;
        msg.SysMsg = Obj("Canvas/UI/templates/sysmsg", false).transform;
        msg.SysMsg_Skill = Obj("Canvas/UI/templates/sysmsg_skill", false).transform;
        msg.SysMsg.gameObject.AddComponent<Animator>();
        msg.SysMsg.gameObject.AddComponent<Destroy>();
        msg.SysMsg_Skill.gameObject.AddComponent<Ani_SkillMsg>();
        Add<Text>("Canvas/UI/templates/sysmsg/msg");
        Add<Text>("Canvas/UI/templates/sysmsg_skill/msg");
    }

    // The rest that game and game2 share: main camera, cover, tips, money pop-ups, ads and store.
    static void Shared()
    {
        Cam("Main Camera").tag = "MainCamera";
        Obj("Canvas/UI/ui_cover", false);
        Obj("Canvas/UI/information");
        SystemTip tip = OnGame<SystemTip>();
        tip.UI_back = Obj("Canvas/UI/tip_back", false).transform;
        tip.Tip = Obj("Canvas/UI/tip").transform;
        tip.UI_systemTip = Template("Canvas/UI/templates/systemtip").transform;
        tip.UI_systemTip_npc = Template("Canvas/UI/templates/systemtip_npc").transform;
        tip.UI_systemTip_blacktech = Template("Canvas/UI/templates/systemtip_blacktech").transform;
        tip.UI_systemTip_exchangegem = Template("Canvas/UI/templates/systemtip_exchangegem").transform;
        UI_Ani ani = OnGame<UI_Ani>();
        ani.uiAni = Obj("Canvas/UI/uiani").transform;
        ani.getmoney = Add<Ani_GetMoney>("Canvas/UI/templates/getmoney", false).transform;
        ani.getgem = Add<Ani_GetMoney>("Canvas/UI/templates/getgem", false).transform;
        OnGame<Ads>();
        OnGame<Store>();
    }

    // The product rows of a shop window: OptionData ID = pay id.
    static void PayRows(string window)
    {
        for (int i = 0; i < GameConfig.Pay.IAPID.Length; i++)
            Option("Canvas/UI/" + window + "/window/list/pay" + i, i);
    }

    static void BuildMenu()
    {
        Begin();
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        menu.loadingUI = Obj("Canvas/UI/loading").transform;
        menu.btnRestart = Obj("Canvas/UI/btn_restart", false).transform;
        menu.Light = Obj("Scene/light", false).transform;
    }

    static void BuildGame()
    {
        Begin();
        refs["UICamera"] = Cam("UICamera").transform;
        refs["OtherCamera"] = Cam("OtherCamera", false, false).transform;
        refs["SmallScene"] = Obj("SmallScene").transform;
        refs["Npc"] = Obj("Scene/Npc").transform;
        Obj("SmallScene/Npc");
        Obj("SmallScene/Effect/Rubbish", false);

        GameLogic logic = OnGame<GameLogic>();
        logic.Award = Obj("Canvas/UI/function2/btn_award").transform;
        logic.UI_Restore = Obj("Canvas/UI/ui_restore", false).transform;
        OnGame<GameData>();
        OnGame<GuideTip>();
        Shared();
        OnGame<Share>().ssdk = OnGame<ShareSDK>();
        Obj("Canvas/UI/function");
        Obj("Canvas/UI/ui_newgame", false);
        Obj("Canvas/UI/function2/btn_newgame", false);
        foreach (string path in GameConfig.Guide.Path) Obj("Canvas/UI/" + path, false);

        Window<UI_Start>("ui_start");
        Window<UI_Npc>("ui_npc");
        Window<UI_Mystery>("ui_mystery");
        Window<UI_NpcList>("ui_npclist");
        Window<UI_NpcDetail>("ui_npcdetail");
        Window<UI_Study>("ui_study");
        Window<UI_Earn>("ui_earn");
        Window<UI_LabDevice>("ui_labdevice");
        Window<UI_SelectWork>("ui_selectwork");
        Window<UI_Outside>("ui_outside");
        Window<UI_Technology>("ui_technology");
        Window<UI_Company>("ui_company");
        Window<UI_CompanyRank>("ui_companyrank");
        Window<UI_MyCompany>("ui_mycompany");
        Window<UI_News>("ui_news");
        Window<UI_Goal>("ui_goal");
        Window<UI_Award>("ui_award");
        Window<UI_Pay>("ui_pay");
        Window<UI_Share>("ui_share");
        Window<UI_Review>("ui_review");
        Window<UI_Focus>("ui_focus");
        Window<UI_Setting>("ui_setting");
        Window<UI_Language>("ui_language");
        foreach (string list in new[] { "ui_selectwork/window/list", "ui_technology/window/list", "ui_labdevice/window/list",
            "ui_companyrank/window/list", "ui_earn/window/list", "ui_study/window/list", "ui_npclist/window/list",
            "ui_npcdetail/window/list", "ui_news/window/list/img_back", "ui_mycompany/window/record", "ui_language/window",
            "ui_goal/window/content/list", "ui_outside/window/botlist/list", "ui_company/window/robotlist/window/list" })
            Template("Canvas/UI/" + list + "/scroll/grid/child");
        // Talent icons of a robot-list row (ID2 = talent), the company's robot slot, the job board.
        for (int i = 0; i < 5; i++)
            Option("Canvas/UI/ui_npclist/window/list/scroll/grid/child/grid2/talent" + i, -99, i);
        // Hidden until used: the robot list's empty-state notes and the build speed-up pop-up.
        for (int i = 0; i < 4; i++)
            Obj("Canvas/UI/ui_npclist/window/tip/tip" + i, false);
        Obj("Canvas/UI/ui_npc/window/reduce", false);
        Option("Canvas/UI/ui_company/window/robot/haverobot", -1);
        Option("Canvas/UI/ui_outside/window/info", 0);
        // Pop-ups the job board and research window open and close.
        Obj("Canvas/UI/ui_outside/window/botlist", false);
        Obj("Canvas/UI/ui_outside/window/humanUI", false);
        Obj("Canvas/UI/ui_technology/window/reduce", false);
        PayRows("ui_pay");
        Obj("Canvas/UI/ui_pay/window/exchange", false);
        for (int i = 0; i < GameConfig.Goal.TypeNameId.Length; i++)
            Option("Canvas/UI/ui_goal/window/list/scroll/grid/type" + i, i);
        // Research maze: one "maze (n)" per category, a light per tech at its UI_Pos.
        for (int n = 0; n < GameConfig.Technology.TypeNameId.Length; n++)
            Obj("Canvas/UI/ui_technology/window/maze/maze (" + n + ")", false);
        for (int i = 0; i < GameConfig.Technology.NameId.Length; i++)
            Option("Canvas/UI/ui_technology/window/maze/maze (" + GameConfig.Technology.Type[i] + ")/light ("
                + GameConfig.Technology.UI_Pos[i] + ")", -99, 0, false).gameObject.AddComponent<Animator>();

        // The labs (ID = lab) and their buttons: next (ID = next lab, ID2 = this lab), study, earn,
        // leave and device (ID = lab), and the rubbish bin.
        for (int lab = 0; lab < 3; lab++)
        {
            string path = "Scene/Lab/lab" + lab;
            Option(path, lab);
            Option(path + "/Canvas/btn_next", System.Math.Min(lab + 1, 2), lab);
            foreach (string btn in new[] { "Canvas/npc/btn_study", "Canvas/npc/btn_earn", "Canvas/npc/btn_leave", "Canvas/lab/btn_device" })
                Option(path + "/" + btn, lab);
            Tappable(path + "/ashcan", 900 + lab);
            Obj(path + "/ashcan/half", false);
            Obj(path + "/ashcan/full", false);
        }
        Obj("Scene/Lab/back");
        Tappable("Scene/Lab/lab1/tech", 101);
        Tappable("Scene/Lab/lab2/tech", 102);

        // World map: the company marker template and the player's own company.
        Template("World/map/company").AddComponent<SpriteRenderer>();
        Option("World/map/company_mine", -1);
        Tappable("World/map/company_mine", 899);

        // Robot prefabs, kept as assets across scene loads.
        foreach (string path in GameConfig.Npc.prefabPath.Distinct())
        {
            GameObject npc = new GameObject(path.Split('/').Last());
            npc.SetActive(false);
            npc.AddComponent<OptionData>();
            npc.AddComponent<Touch2D>().Game = game.transform;
            npc.AddComponent<RoleAni>().Role = npc.transform;
            npc.AddComponent<Animator>();
            npc.AddComponent<SpriteRenderer>();
            Walk(npc.transform, "info/name", true).gameObject.AddComponent<TextMesh>();
            Resources.Register(path, npc);
        }
    }

    // A sprite the player taps (Touch2D with its index).
    static void Tappable(string path, int index)
    {
        Add<SpriteRenderer>(path);
        Touch2D touch = Obj(path).AddComponent<Touch2D>();
        touch.index = index;
        touch.Game = game.transform;
    }

    static void BuildGame2()
    {
        Begin();
        GameLogic2 logic = OnGame<GameLogic2>();
        logic.Award = Obj("Canvas/UI/function/btn_award").transform;
        logic.UI_Restore = Obj("Canvas/UI/ui_restore", false).transform;
        OnGame<GameData>();
        Shared();
        Window<UI_NewGameStart>("ui_newgamestart");
        Window<UI_ChooseRace>("ui_chooserace");
        Window<UI_Battle>("ui_battle");
        Window<UI_Event>("ui_event");
        Window<UI_Technology2>("ui_technology2");
        Window<UI_Pay2>("ui_pay2");
        Window<UI_Award2>("ui_award2");
        Template("Canvas/UI/ui_technology2/window/list/scroll/grid/child");
        PayRows("ui_pay2");
        Obj("Canvas/UI/ui_pay2/window/exchange", false);
        // Race options (ID2 = race) and one row per other race (ID = index into OtherRaceID), each
        // with the relation icon template.
        int races = GameConfig.Race.NameId.Length;
        for (int i = 0; i < races; i++)
        {
            Option("Canvas/UI/ui_chooserace/window/race" + i, i, i);
            if (i == races - 1) continue;
            string row = "Canvas/UI/mainUI/scroll/grid/race" + i;
            Option(row, i);
            GameObject icon = Template(row + "/relation/grid/child");
            icon.AddComponent<Animator>();
            icon.AddComponent<Destroy>();
        }
    }
}
