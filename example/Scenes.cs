// The game's two scenes, built in code as the Unity editor's scene files would hold them: every
// object, component and field that the scripts read, buttons wired as a scene wires onClick, and
// blank placeholder textures (a texture is only its name). This is the host's part, not Unity's code.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by creating its objects and setting the scripts' fields directly. Engine holds
/// back every Awake while a builder runs, so scripts wake only after all their fields and
/// references are set.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Scene1", Scene1);
    }

    /// <summary>
    /// Textures("Ball", 24) gives Ball0 to Ball23, and Textures("", 10) gives 0 to 9, the
    /// one-character names that Host.Show reads as digits.
    /// </summary>
    private static Texture[] Textures(string prefix, int count) =>
        Enumerable.Range(0, count).Select(i => new Texture(prefix + i)).ToArray();

    /// <summary>
    /// The RectTransform makes Host.Show list the object, a null parent makes it a root, and an
    /// inactive object hides its whole subtree.
    /// </summary>
    private static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    private static RawImage Image(string name, GameObject parent, string texture, bool active = true)
    {
        var image = Ui(name, parent, active).AddComponent<RawImage>();
        image.texture = new Texture(texture);
        return image;
    }

    /// <summary>
    /// The texture defaults to the button's name, so Show prints the name alone. A null onClick
    /// leaves wiring to the caller, for listeners on a component that must first be added to the
    /// button's own object.
    /// </summary>
    private static Button Button(string name, GameObject parent, Action onClick, string texture = null)
    {
        var button = Image(name, parent, texture ?? name).gameObject.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    // A scene's persistent onClick call names its method.
    private static Action Call(Component target, string method) => () => target.GetType().GetMethod(method).Invoke(target, null);

    /// <summary>
    /// Makes five digit images named after the row, such as Gems0 to Gems4, all showing 0. Only the
    /// first starts active, so a new row reads as 0.
    /// </summary>
    private static RawImage[] Digits(GameObject row) =>
        Enumerable.Range(0, 5).Select(i => Image(row.name + i, row, "0", i == 0)).ToArray();

    private static void MainMenu()
    {
        var digits = Textures("", 10);
        var iap = new GameObject("IAPManager").AddComponent<IAPManager>();

        // The menu root carries the Canvas and the menu scripts. The Options, Balls, Missions and
        // Shop panels are separate inactive roots that Show lists only once activated.
        var menu = Ui("MainMenu", null);
        menu.AddComponent<Canvas>();
        var mainMenu = menu.AddComponent<MainMenu>();
        menu.AddComponent<InternetTime>();
        menu.AddComponent<DataLoader>();
        var leaderboards = menu.AddComponent<Leaderboards>();
        mainMenu.startGame = menu.AddComponent<Animator>();
        mainMenu.textures = digits;
        mainMenu.title = Image("Title", menu, "Sprint Ball");
        mainMenu.ball = Image("Ball", menu, "Ball0");
        mainMenu.images = Digits(Ui("Gems", menu));
        Button("Play", menu, mainMenu.StartG);
        Button("Options", menu, mainMenu.Options);
        Button("Balls", menu, mainMenu.ChooseBall);
        Button("Missions", menu, mainMenu.Missions);
        Button("Shop", menu, mainMenu.Shop);
        Button("Leaderboard", menu, leaderboards.ShowLeaderBoardUI);
        var facebook = Button("Facebook", menu, null);
        // The listener needs the component, which lives on the button's own object, so it is wired
        // after the button is made; Rate and Gift do the same.
        facebook.onClick.AddListener(facebook.gameObject.AddComponent<Facebook>().startFacebookPage);
        var rate = Button("Rate", menu, null);
        rate.onClick.AddListener(rate.gameObject.AddComponent<Rate>().rateApp);

        var gift = Button("Gift", menu, null);
        var reward = gift.gameObject.AddComponent<DailyReward>();
        gift.onClick.AddListener(reward.getReward);
        mainMenu.gift = gift.gameObject;
        reward.mainMenu = menu;
        reward.dailyReward = Ui("DailyReward", menu, false);
        // Unclaimed, Claimed and NoInternet start active inside the hidden panel. Collect sits
        // inside Unclaimed, so it is shown only with that image.
        reward.unClaimed = Image("Unclaimed", reward.dailyReward, "collect").gameObject;
        Button("Collect", reward.unClaimed, reward.collect);
        reward.claimed = Image("Claimed", reward.dailyReward, "claimed").gameObject;
        reward.noInternetConnection = Image("NoInternet", reward.dailyReward, "no internet connection").gameObject;
        Button("Close", reward.dailyReward, reward.close);

        var options = mainMenu.options = Ui("Options", null, false);
        var settings = options.AddComponent<Options>();
        settings.options = options;
        settings.mainMenu = menu;
        settings.leftRight = Button("LeftRight", options, settings.LeftRightMove);
        settings.gyroscope = Button("Tilt", options, settings.GyroscopeMove);
        settings.easy = Button("Easy", options, settings.Easy);
        settings.medium = Button("Medium", options, settings.Medium);
        settings.hard = Button("Hard", options, settings.Hard);
        settings.music = Button("Music", options, settings.Music);
        settings.music.gameObject.AddComponent<Animator>();
        settings.effects = Button("Effects", options, settings.Effects);
        settings.effects.gameObject.AddComponent<Animator>();
        // Several panels and dialogs have a Back or a Close; only those in open panels can be
        // clicked.
        Button("Back", options, settings.Back);

        var ballsPanel = mainMenu.balls = Ui("Balls", null, false);
        var balls = ballsPanel.AddComponent<Balls>();
        balls.balls = ballsPanel;
        balls.mainMenu = menu;
        balls.images = Textures("Ball", 24);
        // Each of the 24 buttons calls the Balls method of its own name, Ball0 to Ball23.
        balls.imgBttn = Enumerable.Range(0, 24).Select(i => Button("Ball" + i, ballsPanel, Call(balls, "Ball" + i))).ToArray();
        Button("Back", ballsPanel, balls.Back);
        balls.buyBALL = Image("BuyBall", ballsPanel, "buy for 100 gems?", false).gameObject;
        balls.yes = Button("Yes", balls.buyBALL, balls.Yes);
        Button("Close", balls.buyBALL, balls.Close);
        balls.unlock = Image("Unlock", ballsPanel, "complete the first world's missions", false).gameObject;
        Button("Close", balls.unlock, balls.Close);

        var missionsPanel = mainMenu.missions = Ui("Missions", null, false);
        var missions = missionsPanel.AddComponent<Missions>();
        missions.missions = missionsPanel;
        missions.mainMenu = menu;
        missions.final = new Texture("done");
        missions.claim = new Texture("claim");
        // All 18 mission buttons call SkipClaim and share the mission texture, so Show prints them
        // as Mission0 [mission], Mission1 [mission] and so on.
        missions.buttons = Enumerable.Range(0, 18).Select(i => Button("Mission" + i, missionsPanel, missions.SkipClaim, "mission")).ToArray();
        // Six missions per difficulty: i % 6 below 3 is a score, otherwise a gem count, and i / 6
        // picks the difficulty. For i = 7, 7 % 6 = 1 gives score 30 and 7 / 6 = 1 gives medium.
        missions.missionText = Enumerable.Range(0, 18).Select(i => Image("MissionText" + i, missions.buttons[i].gameObject,
            (i % 6 < 3 ? "score " : "gems ") + new[] { 10, 30, 50, 10, 20, 30 }[i % 6] + " on " + new[] { "easy", "medium", "hard" }[i / 6])).ToArray();
        foreach (var text in missions.missionText)
            text.color = new Color32(255, 255, 255, 100);
        Button("Back", missionsPanel, missions.Back);
        missions.claimWindow = Ui("ClaimWindow", missionsPanel, false);
        missions.reward = new[] { 100, 200, 300 }.Select(g => Image("Reward" + g, missions.claimWindow, "+" + g + " gems")).ToArray();
        Button("Collect", missions.claimWindow, missions.Collect);
        Button("Close", missions.claimWindow, missions.Close);
        missions.skipWindow = Ui("SkipWindow", missionsPanel, false);
        missions.payGems = new[] { 100, 200, 300 }.Select(g => Image("Pay" + g, missions.skipWindow, g + " gems")).ToArray();
        missions.skipButton = Button("Skip", missions.skipWindow, missions.Skip);
        Button("Close", missions.skipWindow, missions.Close);

        var shop = mainMenu.shop = Ui("Shop", null, false);
        Button("Gems500", shop, iap.Buy500Gems);
        Button("Gems2000", shop, iap.Buy2000Gems);
        Button("Gems5000", shop, iap.Buy5000Gems);
        Button("NoAds", shop, iap.BuyNoAds);
        // The Shop has no script of its own, so Back hides it and shows the menu directly.
        Button("Back", shop, () => { shop.SetActive(false); menu.SetActive(true); });
    }

    // A tile: a solid box, and a trigger over it that the ball is in while it rolls on the tile.
    private static GameObject Tile(string name, Vector3 position, float length)
    {
        var tile = new GameObject(name) { tag = "Tile" };
        tile.transform.position = position;
        tile.AddComponent<BoxCollider>().size = new Vector3(3, 1, length);
        var trigger = tile.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.center = new Vector3(0, 0.5f, 0);
        trigger.size = new Vector3(3, 2, length);
        return tile;
    }

    private static void Scene1()
    {
        var digits = Textures("", 10);
        new GameObject("IAPManager").AddComponent<IAPManager>();

        // Show finds the ball by the name Player. It starts with its bottom, 5 - 0.5, exactly on
        // StartPlace's top, 4 + 0.5.
        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0.5f, 5, -12);
        player.AddComponent<SphereCollider>();
        player.AddComponent<Rigidbody>().drag = 1;
        player.AddComponent<Renderer>();
        // GetComponent<AudioSource> returns the first one added, the gem sound; the music is the
        // second.
        player.AddComponent<AudioSource>().clip = new AudioClip("the gem's sound");
        player.AddComponent<AudioSource>().clip = new AudioClip("the music");
        var ball = player.AddComponent<PlayerScript>();
        ball.player = player;
        ball.ballImages = Textures("BallTexture", 24).Skip(12).ToArray();

        var camera = ball.cam = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0.5f, 9, -20);
        camera.AddComponent<CameraController>().player = player;
        ball.cameraAnim = camera.AddComponent<Animator>();
        var particles = new GameObject("Particle System");
        particles.transform.position = new Vector3(0.5f, 5, -13);
        particles.AddComponent<ParticleSystemMove>().player = player;

        // StartPlace, Slope and CurrentTile meet end to end in z, spanning -14 to -8, -8 to 1 and
        // 1 to 4. Each is lower than the last, with tops at 4.5, 2.5 and 0.5.
        Tile("StartPlace", new Vector3(0.5f, 4, -11), 6);
        Tile("Slope", new Vector3(0.5f, 2, -3.5f), 9);
        var tiles = new GameObject("TileManager").AddComponent<TileManager>();
        tiles.currentTile = Tile("CurrentTile", new Vector3(0.5f, 0, 2.5f), 3);
        // These prefabs are built at the origin and taken out of the scene, and TileManager places
        // each copy. The two differ only in name.
        tiles.leftTilePrefab = Engine.Prefab(Tile("LeftTile", Vector3.zero, 3));
        tiles.rightTilePrefab = Engine.Prefab(Tile("RightTile", Vector3.zero, 3));
        // The gem is a trigger with no Rigidbody, so its trigger messages come from the player's
        // body overlapping it in Physics.Step.
        var gem = new GameObject("Gem") { tag = "Pickup" };
        gem.AddComponent<SphereCollider>().isTrigger = true;
        tiles.gemPrefab = Engine.Prefab(gem);

        var canvas = Ui("Canvas", null);
        canvas.AddComponent<Canvas>();
        var inGame = ball.inGame = Ui("InGame", canvas);
        var hud = inGame.AddComponent<InGame>();
        var score = Ui("Score", inGame).AddComponent<ScoreManager>();
        score.images = Digits(score.gameObject);
        score.textures = digits;
        var gems = Ui("Gems", inGame).AddComponent<GemsManager>();
        gems.images = Digits(gems.gameObject);
        gems.textures = digits;
        // The countdown textures go by index: 0 is GO, and 1 to 3 are the digits.
        hud.textures = new[] { "GO", "1", "2", "3" }.Select(n => new Texture(n)).ToArray();
        hud.countDown = Image("CountDown", inGame, "3", false);
        hud.message = Image("MissionComplete", inGame, "mission complete", false);

        var continueDialog = hud.inBetween = ball.inBetween = Ui("InBetween", canvas, false);
        var endPanel = ball.endGame = Ui("EndGame", canvas, false);
        var dialog = continueDialog.AddComponent<InBetween>();
        dialog.inBetween = continueDialog;
        dialog.inGame = inGame;
        dialog.endGame = endPanel;
        foreach (var ads in new[] { continueDialog.AddComponent<AdsManager>(), endPanel.AddComponent<AdsManager>() })
        {
            ads.inGame = inGame;
            ads.endGame = endPanel;
        }
        dialog.watchAd = Button("WatchAd", continueDialog, dialog.ShowAd);
        dialog.payGems = Button("PayGems", continueDialog, dialog.pay);
        Button("Close", continueDialog, dialog.Close);

        var end = endPanel.AddComponent<EndGameManager>();
        endPanel.AddComponent<Leaderboards>();
        end.gameOver = endPanel.AddComponent<Animator>();
        end.endGame = endPanel;
        end.textures = digits;
        end.scoreImages = Digits(Ui("Score", endPanel));
        end.gemsImages = Digits(Ui("Gems", endPanel));
        end.highscoreImages = Digits(Ui("HighScore", endPanel));
        end.totalgemsImages = Digits(Ui("TotalGems", endPanel));
        end.moreGems = Button("MoreGems", endPanel, end.showAdMoreGems);
        end.doubleGems = Button("DoubleGems", endPanel, end.showAdDoubleGems);
        end.noAds = Button("NoAds", endPanel, end.RemoveADS);
        Button("Replay", endPanel, end.Reset);
        Button("Home", endPanel, end.Back);
    }
}
