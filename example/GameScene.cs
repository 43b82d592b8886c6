// The engine's part of the start: the game's scene as the scene file holds it (objects, names,
// scene fields, prefabs and the "HouseAd" scene), built with the stand-in engine, then activated so
// that Awake runs as in Unity; frames; and taps on labelled buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Run, Tap, Screen and Hold act on the objects Build makes, so Build comes first; gachaBallPrefab
/// is the only object it keeps in a field.
/// </summary>
public static class GameScene
{
    /// <summary>The gacha ball prefab, which the gacha drops from.</summary>
    public static GameObject gachaBallPrefab;

    public static void Build()
    {
        // The lambda is only stored here; the HouseAdManager object is made when Host invokes it,
        // not during Build.
        Host.RegisterScene("HouseAd", () => new GameObject("HouseAdManager").AddComponent<Pririmex.Ads.HouseAdManager>());
        // Every top-level object goes in roots so the last step can activate them all together.
        List<GameObject> roots = new List<GameObject>();
        // Each root starts inactive, so no Awake runs while Build is still setting fields;
        // bookManager.OnAwake, for example, must see bookSize {20, 10, 26, 12} (68 entries in
        // isGet), not the default four zeros.
        GameObject Root(string name)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            roots.Add(go);
            return go;
        }

        GameObject camera = Root("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        Root("TimeManager").AddComponent<TimeManager>();
        Root("seasonManager").AddComponent<seasonManager>();
        // Only the first facility is built, so GetCustomerAdd gives 2, AddCustomerWeight(3) gives
        // 10, AddCustomerWeight(5) gives 0 and GetBuildFacilityCount gives 1.
        Root("facilityManager").AddComponent<facilityManager>().facilityList = new[]
        {
            new facilityManager.Facility { isBuild = true, customerAdd = 2, addWeight = 10, rare = 3 },
            new facilityManager.Facility { isBuild = false, customerAdd = 3, addWeight = 20, rare = 5 },
        };
        // Twenty-six zeros: GetCustomerAddWeight adds nothing for IDs 0 to 25 and throws for any
        // other ID.
        Root("strategyManager").AddComponent<strategyManager>().customerAddWeight = new int[26];
        Root("stockManager").AddComponent<stockManager>();
        Root("bookManager").AddComponent<bookManager>().bookSize = new[] { 20, 10, 26, 12 };
        Root("workManager").AddComponent<workManager>().workMax = 3;
        Root("goodsManager").AddComponent<goodsManager>();
        Root("menuStatusManager").AddComponent<menuStatusManager>();
        Root("rainbowManager").AddComponent<rainbowManager>();
        Root("BGManager").AddComponent<BGManager>();

        GameObject sound = Root("SoundManager");
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.refSE = Child("SE", sound).AddComponent<AudioSource>();
        soundManager.refBGM = Child("BGM", sound).AddComponent<AudioSource>();
        // seList follows SoundData.SE order, so GATYA_DROP (0) plays gatya_drop.
        soundManager.seList = new[] { new AudioClip { name = "gatya_drop" } };
        // ChangeBGMTest alternates these two, its first call playing bgm_fever (index 1).
        soundManager.bgmList = new[] { new AudioClip { name = "bgm_shop" }, new AudioClip { name = "bgm_fever" } };

        GameObject iap = Root("IAPManager");
        // The dialog starts hidden until ShowConnectErrorDialog activates it.
        iap.AddComponent<IAPManager>().refConnectErrorDialog = Child("ConnectErrorDialog", iap, false);
        Root("AdMobManager").AddComponent<AdMobManager>().bannerId = "ca-app-pub-0000000000000000/1000000001";
        Root("AdInterstitialManager").AddComponent<AdInterstitialManager>().interstitialId = "ca-app-pub-0000000000000000/1000000002";
        AdRewardManager reward = Root("AdRewardManager").AddComponent<AdRewardManager>();
        reward.adMobId = "ca-app-pub-0000000000000000/1000000003";
        reward.appLovinKey = "applovin-sdk-key";
        reward.nendSpotId = "802557";
        reward.nendApiKey = "nend-api-key";
        reward.unityAdsId = "1000000";

        Pririmex.LocalNotification notification = Root("LocalNotification").AddComponent<Pririmex.LocalNotification>();
        Root("PostSNS").AddComponent<Pririmex.PostSNS>();
        Root("CloudMessaging").AddComponent<Pririmex.CloudMessaging>();
        Root("HouseAdController").AddComponent<Pririmex.HouseAdController>();

        // Customers
        GameObject customerPrefab = Host.Prefab("customer");
        // The tag and the customer component go on the prefab, so each copy made from it carries
        // both.
        customerPrefab.tag = "Customer";
        customerPrefab.AddComponent<customer>();
        Root("Canvas-customer");
        GameObject customers = Root("customerManager");
        customerManager customerManager = customers.AddComponent<customerManager>();
        customerManager.customerBase = customerPrefab;
        customerManager.rare2weight = new[] { 100, 50, 20, 5, 1 };
        // Four entry points along y = -400 at x = -300, -100, 100 and 300 (-300 + 200·i), relative
        // to customerManager.
        customerManager.randomEntryPoint = Enumerable.Range(0, 4).Select(i => Child("EntryPoint" + i, customers, true, new Vector3(-300 + 200 * i, -400, 0))).ToArray();
        // Three move points at y = -100 and x = -200, 0 and 200; customer.SetRandomPositionAndBG
        // puts a customer on one of them.
        customerManager.randomMovePointGrpObj1 = Enumerable.Range(0, 3).Select(i => Child("MovePoint" + i, customers, true, new Vector3(-200 + 200 * i, -100, 0))).ToArray();

        GameObject game = Root("Game");
        GameObject telephone = Child("telephonAnim", game);
        telephone.AddComponent<telephoneAnim>().refRinging = Child("ringing", telephone, false);
        GameObject effects = Child("effectManager", game);
        effects.AddComponent<effectManager>().effectList = new[] { Host.Prefab("FacilityBuildEffect"), Host.Prefab("GratsEffect") };

        gachaBallPrefab = Host.Prefab("GachaBall");
        DropGachaObj ball = gachaBallPrefab.AddComponent<DropGachaObj>();
        ball.refImage = Child("Ball", gachaBallPrefab).AddComponent<Image>();
        // Three blank 64×64 sprites covering the whole texture, with the pivot at the bottom-left
        // corner.
        ball.imageList = new[] { 64, 64, 64 }.Select(size => Sprite.Create(new Texture2D(size, size), new Rect(0, 0, size, size), Vector2.zero)).ToArray();

        GameManager gameManager = Root("GameManager").AddComponent<GameManager>();
        gameManager.refReviewDialog = Child("ReviewDialog", gameManager.gameObject, false);
        gameManager.refLocalNotification = notification;

        // Debug menu
        GameObject rowPrefab = Host.Prefab("DebugFunctionRow");
        debugFunctionViewObserver row = rowPrefab.AddComponent<debugFunctionViewObserver>();
        row.refExecuteButton = Child("ExecuteButton", rowPrefab).AddComponent<Button>();
        // The description label is a child of the execute button, which is what lets Tap reach the
        // button from the label's text.
        row.refDescriptionText = Label("Description", row.refExecuteButton.gameObject);

        GameObject canvas = Root("Canvas-Debug");
        GameObject scrollView = Child("Scroll View", canvas, false);
        GameObject content = Child("Content", scrollView);
        // On Start the creator instantiates one row from this prefab under Content for each entry
        // in its debugFunctions list.
        content.AddComponent<DebugFunctionListCreator>().refRowPrefab = rowPrefab;
        canvas.AddComponent<debugMenuCreator>().refDebugFunctionContent = content;
        // DebugButton starts inactive, so its DEBUG label is not found and Tap("DEBUG") returns
        // false until the button is activated.
        GameObject button = Child("DebugButton", canvas, false);
        DebugMenuOnOff onOff = button.AddComponent<DebugMenuOnOff>();
        onOff.refScrollView = scrollView;
        button.AddComponent<Button>().onClick.AddListener(onOff.OnToggle);
        Label("Label", button).text = "DEBUG";
        GameObject count = Child("MenuCount", canvas);
        count.AddComponent<debugMenuCount>().text = count.AddComponent<Text>();

        debugManager debug = Root("debugManager").AddComponent<debugManager>();
        debug.debugButton = button;
        debug.debugText = Label("DebugText", canvas, "DEBUG MODE").gameObject;
        // Label makes its child active, so the DEBUG MODE text has to be hidden here.
        debug.debugText.SetActive(false);
        // ErrorWindow and StatsWindow start hidden; their labels are active themselves but not
        // shown while their window is inactive.
        debug.refErrorWindow = Child("ErrorWindow", canvas, false);
        debug.refErrorText = Label("ErrorText", debug.refErrorWindow).gameObject;
        debug.refErrorDescription = Label("ErrorDescription", debug.refErrorWindow).gameObject;
        debug.refAutoPlayWindow = Child("StatsWindow", canvas, false);
        debug.refCaption = Label("Caption", debug.refAutoPlayWindow, "オートプレイ中");
        debug.refPlayTime = Label("PlayTime", debug.refAutoPlayWindow);
        debug.refGoodsComp = Label("GoodsComp", debug.refAutoPlayWindow);
        debug.refGachaComp = Label("GachaComp", debug.refAutoPlayWindow);
        debug.refCustomerComp = Label("CustomerComp", debug.refAutoPlayWindow);
        debug.refLetterComp = Label("LetterComp", debug.refAutoPlayWindow);
        debug.refCustomerTap = Label("CustomerTap", debug.refAutoPlayWindow);
        debug.refBookWork = Label("BookWork", debug.refAutoPlayWindow);

        // Activating the roots in creation order runs their Awake methods, which publish each
        // UniqueObject instance now that all fields are set.
        foreach (GameObject root in roots) root.SetActive(true);
    }

    /// <summary>
    /// SetParent comes first so localPosition is relative to the parent; active false keeps the
    /// child hidden even when its parent is shown.
    /// </summary>
    static GameObject Child(string name, GameObject parent, bool active = true, Vector3 position = default)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = position;
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Child(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>Runs frames of 1/30 s for the given real seconds.</summary>
    public static void Run(float seconds)
    {
        // The bound is seconds × 30, rounded: Run(1) steps 30 frames and Run(3.1f) steps 93.
        for (int i = 0; i < Math.Round(seconds * 30); i++) Host.Frame();
    }

    /// <summary>Taps the shown button whose label reads so; false when none is shown.</summary>
    public static bool Tap(string label)
    {
        // FindObjectsOfType skips inactive objects, so only shown labels count; the label must be
        // a direct child of the button, and the first match found wins.
        Button button = UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text == label)
            .Select(t => t.transform.parent?.gameObject.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null) return false;
        // An exception from a listener is logged, not thrown, so the run goes on and Tap still
        // reports true.
        try { button.onClick.Invoke(); }
        catch (Exception e) { Debug.LogError(e); }
        return true;
    }

    /// <summary>What the screen shows: each shown object, with its text if it has one.</summary>
    public static HashSet<string> Screen()
    {
        // A set, so shown objects with the same name and text make one entry, and their leaving
        // shows only when the last such copy goes.
        return UnityEngine.Object.FindObjectsOfType<Transform>()
            .Select(t => t.name + (t.GetComponent<Text>() is Text text ? ": " + text.text : "")).ToHashSet();
    }

    /// <summary>Holds a finger on the screen for 3 seconds.</summary>
    public static void Hold()
    {
        Host.mouseDown = true;
        Run(3.1f);
        Host.mouseDown = false;
    }
}
