// The host's part of the game: builds the scenes as Unity loads them, runs the player loop and takes
// typed commands, one a line: wait SECONDS, touch Y, key Escape, click METHOD [ARG], show.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds scene 1 through the player loop's scene builder and drives frames from typed commands;
/// the bat field is the one piece of state Build leaves for Frame's hit test.
/// </summary>
public static class Host
{
    static GameObject bat;

    public static void Main()
    {
        // Start has to come first, because every command assumes scene 1 is already built.
        Start();
        string line;
        // Reads until standard input ends, when ReadLine returns null; each line is one command.
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Start()
    {
        // The builder is set before loading, since PlayerLoop.Build calls sceneBuilder directly
        // and a null delegate would throw.
        PlayerLoop.sceneBuilder = Build;
        SceneManager.LoadScene(1);
    }

    public static void Run(string line)
    {
        // Text after the first '#' is a comment and runs of spaces collapse, so "wait 1   #
        // settle" becomes ["wait", "1"], and a blank or comment-only line does nothing.
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // The echo shows the cleaned command, so the output reads as a transcript of input and
        // result.
        Console.WriteLine("> " + string.Join(" ", words));
        // A first word not listed here is echoed and then skipped; a missing argument makes
        // words[1] throw.
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames of 1/30 s each: wait 1 runs 30 frames, wait 0.1 runs
                // 3, and wait 0.01 rounds to none.
                for (int i = 0; i < Math.Round(float.Parse(words[1]) / PlayerLoop.frameTime); i++)
                    Frame();
                break;
            case "touch":
                // The touch is queued, and it becomes Input's touch list only for the frame run
                // right after, at x 0 and height y.
                PlayerLoop.Touch(float.Parse(words[1]));
                Frame();
                break;
            case "key":
                // KeyCode here has only Escape, so any other name makes Enum.Parse throw.
                PlayerLoop.Key(Enum.Parse<KeyCode>(words[1]));
                Frame();
                break;
            case "click":
                // A click runs no frame, so anything that depends on frames waits for the next
                // wait, touch or key.
                Click(words[1], words.Skip(2).ToArray());
                break;
            case "show":
                Show();
                break;
        }
    }

    static void Frame()
    {
        // The scripts run first, so a swing started by this frame's Update already has its Swing
        // child active for the hit test below.
        PlayerLoop.Frame();
        //Host physics: the swinging bat meets the unhit ball within its reach and launches it
        BallController ball = BallController.instance;
        // A hit needs a live ball not yet hit this throw, the bat's first child (Swing) active,
        // the ball above the ground, and less than 1.5 units of x from the bat: with the bat at x
        // = -2, a ball at x = -0.6 is hit and one at 0 is not.
        if (ball != null && !CollisionDetector.ballCollided && bat.transform.GetChild(0).gameObject.activeSelf
            && ball.transform.position.y > 0 && Math.Abs(ball.transform.position.x - bat.transform.position.x) < 1.5f)
        {
            // Colliding first lets CollisionDetector set ballCollided and the camera target, which
            // also keeps this test from firing again for the same ball.
            PlayerLoop.Collide(bat, ball.gameObject);
            float bounciness = GameController.instance.batBounceMaterial.bounciness;
            // The launch replaces the ball's velocity: bounciness 0.8 gives (20, 20), and 0 leaves
            // the ball at rest, so it sleeps on its next step.
            ball.GetComponent<Rigidbody2D>().velocity = new Vector2(25 * bounciness, 25 * bounciness);
        }
    }

    //A UI button: GameController's public method; the first parameter takes the words the others leave
    static void Click(string method, string[] words)
    {
        // The method is looked up by name among GameController's public methods; a name that is
        // not found leaves m null, and the next line throws.
        MethodInfo m = typeof(GameController).GetMethod(method);
        ParameterInfo[] ps = m.GetParameters();
        object[] args = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            // The last ps.Length - 1 words go one each to the later parameters, and the first
            // parameter joins all the rest: with two parameters and the words a b c, the first
            // gets "a b" and the second gets words[2], "c".
            string word = i == 0 ? string.Join(" ", words.Take(words.Length - ps.Length + 1)) : words[words.Length - ps.Length + i];
            Type type = ps[i].ParameterType;
            // An int is parsed and a string passes as it is; any other type is read from the
            // GameController public field that the word names, such as a panel object.
            args[i] = type == typeof(int) ? int.Parse(word) : type == typeof(string) ? word : typeof(GameController).GetField(word).GetValue(GameController.instance);
        }
        // The method is called on the live GameController, so scene 1 has to be loaded.
        m.Invoke(GameController.instance, args);
    }

    //What the player sees: texts, open panels and popups, saved coins and high score
    static void Show()
    {
        // Only objects active through all their parents are shown, in creation order; a Text is
        // preferred over a TextMesh on the same object.
        foreach (GameObject o in PlayerLoop.objects.Where(o => o.activeInHierarchy))
        {
            string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text;
            if (!string.IsNullOrEmpty(text))
                Console.WriteLine("  " + o.name + ": " + text.Replace("\n", " "));
        }
        // Lists the GameController public fields whose names end in Panel or Popup and whose
        // object is activeSelf; the cast assumes each such field holds a GameObject.
        if (GameController.instance != null)
            Console.WriteLine("  open: " + string.Join(", ", typeof(GameController).GetFields()
                .Where(f => (f.Name.EndsWith("Panel") || f.Name.EndsWith("Popup")) && ((GameObject)f.GetValue(GameController.instance)).activeSelf)
                .Select(f => f.Name)));
        // A key that was never saved reads as 0.
        Console.WriteLine("  coins: " + PlayerPrefs.GetInt("BBTotalCoins") + ", high score: " + PlayerPrefs.GetInt("BBHighScore") + "m");
    }

    /// <summary>
    /// Each new GameObject registers itself with the player loop; the parent is set before the
    /// position, and an inactive object is switched off last.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true, float x = 0, float y = 0)
    {
        GameObject o = new GameObject(name);
        if (parent != null)
            o.transform.parent = parent;
        o.transform.position = new Vector3(x, y, 0);
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    //Scene 0, the start scene, is not among these files: built empty. Scene 1 is the game.
    static void Build(int index)
    {
        if (index == 0)
            return;
        // While this runs, PlayerLoop.building holds back Awake, so every field below is wired
        // before any script's Awake; PlayerLoop.Build awakes them all after this returns.
        Transform canvas = Make("Canvas").transform;
        GameController gc = Add<GameController>("GameController");
        gc.toastMsgPanelAnim = Add<Animator>("ToastPanel", canvas);
        Label("Toast", gc.toastMsgPanelAnim.transform);
        gc.totalCoinsImgAnim = Add<Animator>("TotalCoinsImg", canvas);
        gc.lifeFill = Add<Image>("LifeFill", canvas);
        gc.lifeCount = Label("Lives", canvas, "0/3");
        gc.bestDistance = Label("BestDistance", canvas);
        gc.distance = Label("Distance", canvas);
        gc.pausePanel = Make("PausePanel", canvas, false);
        gc.rateUsPanel = Make("RateUsPanel", canvas, false);
        gc.gameOverPanel = Make("GameOverPanel", canvas, false);
        gc.highScore = Label("HighScore", gc.gameOverPanel.transform);
        gc.upgradePopup = Make("UpgradePopup", canvas, false);
        gc.upgradeText = Label("UpgradePrice", gc.upgradePopup.transform);
        gc.upgradeHintText = Label("UpgradeHint", gc.upgradePopup.transform);
        gc.earnedNowCoins = Label("EarnedCoins", gc.upgradePopup.transform, "0");
        gc.totalCoinsObj = Make("TotalCoins", gc.upgradePopup.transform, false);
        gc.upgradeTotalCoins = Label("UpgradeTotalCoins", gc.totalCoinsObj.transform, "0");
        gc.storePopup = Make("StorePopup", canvas, false);
        gc.storeTotalCoins = Label("StoreTotalCoins", gc.storePopup.transform, "0");
        gc.shopPopup = Make("ShopPopup", canvas, false);
        gc.shopTotalCoins = Label("ShopTotalCoins", gc.shopPopup.transform, "0");
        // There are eight of each: bat i costs 200 + 100i (200 to 900) and ball i costs 100 + 100i
        // (100 to 800).
        gc.batPriceText = new Text[8];
        gc.ballPriceText = new Text[8];
        gc.batTextures = new Sprite[8];
        for (int i = 0; i < 8; i++)
        {
            gc.batPriceText[i] = Label("Bat" + i, gc.shopPopup.transform, 200 + 100 * i + "");
            gc.ballPriceText[i] = Label("Ball" + i, gc.shopPopup.transform, 100 + 100 * i + "");
            gc.batTextures[i] = new Sprite { name = "bat" + i };
        }
        //Score lines, each with its popup two parents above the text
        gc.bestScoreObj = Make("BestScoreLine");
        gc.bestScorePopupText = Add<TextMesh>("BestPopup", Make("Board", Make("Popup", gc.bestScoreObj.transform).transform).transform);
        gc.currentScoreObj = Make("CurrentScoreLine", null, false);
        gc.currentScorePopupText = Add<TextMesh>("CurrentPopup", Make("Board", Make("Popup", gc.currentScoreObj.transform).transform).transform);
        gc.batBounceMaterial = new PhysicsMaterial2D();
        gc.bounceObj = Make("Bounce", null, false);
        gc.topCollider = Make("TopCollider");
        gc.PSUpgradeObj = Make("PSUpgrade", null, false);
        gc.PSShopObj = Make("PSShop", null, false);
        gc.PSCollectCoinsObj = Make("PSCollectCoins", null, false);
        gc.PSDoubleCoinsObj = Make("PSDoubleCoins", null, false);
        // The three backgrounds sit 429.75 apart on x: 754.75, 1184.5 and 1614.25.
        gc.background1 = Make("Background1", null, true, 754.75f);
        gc.background2 = Make("Background2", null, true, 1184.5f);
        gc.background3 = Make("Background3", null, true, 1614.25f);

        //The bat, its swing, and the pitcher with the ball prefab (an asset, not in the scene)
        bat = Make("Bat", null, true, -2, 1);
        gc.playerBat = bat.AddComponent<SpriteRenderer>();
        bat.AddComponent<CollisionDetector>();
        // Swing must stay the bat's first child, because CollisionDetector.Swing and Host.Frame
        // both reach it through GetChild(0).
        Make("Swing", bat.transform, false);
        ThrowControl pitcher = Make("Pitcher", null, true, 8, 1.5f).AddComponent<ThrowControl>();
        // Thrown from (8, 1.5) at (-10, 4), the ball travels left toward the bat at x = -2.
        pitcher.throwVelocity = new Vector2(-10, 4);
        pitcher.ballPrefab = Make("Ball");
        pitcher.ballPrefab.AddComponent<Rigidbody2D>();
        pitcher.ballPrefab.AddComponent<BallController>();
        // The prefab is taken off the loop's list, so it never awakes, updates or falls itself,
        // and BallController.instance is set only by a thrown copy.
        PlayerLoop.objects.Remove(pitcher.ballPrefab);

        // The camera is placed at (0, 3), which CameraFollowNew's Awake keeps as its start
        // position.
        GameObject cam = Make("Main Camera", null, true, 0, 3);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraFollowNew>();
        GameSound sound = Add<GameSound>("GameSound");
        sound.gameObject.AddComponent<AudioSource>();
        sound.cheerSound = new AudioClip { name = "cheer" };
        sound.batUpgrade = new AudioClip { name = "batUpgrade" };
        Animator fade = Add<Animator>("Fade", canvas);
        // The fade Animator stays disabled until Fading.FadeInFadeOut enables it.
        fade.enabled = false;
        fade.gameObject.AddComponent<Fading>();

        //Services, and the store's catalog as its console holds it
        GameObject services = Make("Services");
        services.AddComponent<PlayGames>().leaderboardID = "YOUR_LEADERBOARD_ID";
        services.AddComponent<RewardVideoAds>();
        services.AddComponent<Ads>();
        InApp_NoAds inApp = services.AddComponent<InApp_NoAds>();
        inApp.productIds = new[] { "coins_500", "coins_2000", "coins_5000" };
        inApp.priceTexts = new Text[3];
        string[] prices = { "$0.99", "$2.99", "$5.99" };
        for (int i = 0; i < 3; i++)
        {
            // The arrays line up by index: coins_500 costs $0.99 and shows on label Pack0, and so
            // on for the other two packs.
            AppStore.catalog[inApp.productIds[i]] = prices[i];
            inApp.priceTexts[i] = Label("Pack" + i, gc.storePopup.transform);
        }
    }
}
