using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Playing a Style Diary level or a Style Event: the level and event lists, the opponent search,
// the Ingame scene (dressing, buying, saving, submitting, the contest timer) and the CompareScreen.
public class PlayTests : GameTest
{
    // Gives each unset scene reference of c (GameObjects, engine and UI components) an object of
    // its own under c, as the scene would; Text labels carry their TextLocalize. Unset arrays,
    // lists and strings become empty, as Unity's serializer leaves them.
    static T Wire<T>(T c) where T : Component
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) is UnityEngine.Object o && o) continue;
            if (f.GetValue(c) == null && f.FieldType == typeof(string)) f.SetValue(c, "");
            if (f.GetValue(c) == null && f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            if (f.GetValue(c) == null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            bool engine = (f.FieldType.Namespace ?? "").StartsWith("UnityEngine");
            if (f.FieldType != typeof(GameObject) && !(engine && typeof(Component).IsAssignableFrom(f.FieldType))) continue;
            var g = new GameObject(f.Name);
            g.transform.SetParent(c.transform);
            if (f.FieldType == typeof(GameObject)) { f.SetValue(c, g); continue; }
            f.SetValue(c, g.AddComponent(f.FieldType));
            if (f.FieldType == typeof(Text)) g.AddComponent<TextLocalize>();
            if (f.FieldType == typeof(Button)) g.AddComponent<Image>();
        }
        return c;
    }

    static T Prefab<T>(string name) where T : Component
    {
        var g = new GameObject(name);
        g.AddComponent<Button>();
        return Wire(g.AddComponent<T>());
    }

    static void Sound()
    {
        var sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
    }

    // GameDatas as the Preloader leaves it (its Start opens starFD.db), with the Style Diary list.
    static GameDatas Datas()
    {
        var data = Host.Datas();
        Sound();
        Engine.Step();
        var doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>("Scene/offlineEvents").text);
        data.xmls = doc.GetElementsByTagName("event");
        return data;
    }

    // The Ingame scene's objects InGameScript reads.
    static InGameScript Ingame()
    {
        var root = new GameObject("Ingame");
        root.SetActive(false);
        var game = root.AddComponent<InGameScript>();
        game.sideButtonPrefab = Prefab<CanvasOptions>("SideButton").gameObject;
        game.lowerTabPrefab = Prefab<CanvasCategory>("LowerTab").gameObject;
        game.lowerThumbPrefab = Prefab<ThumbnailScript>("Thumb").gameObject;
        game.lowerContentPanel = new GameObject("ThumbPanel", typeof(GridLayoutGroup));
        game.shiftableContainer = new GameObject("Shiftable_Container");
        game.inGameTipPanel = new GameObject("TipPanel");
        new GameObject("Brief", typeof(Animator)).transform.SetParent(game.inGameTipPanel.transform);
        game.cameraEffect = new GameObject("CameraEffect", typeof(Animator));
        new GameObject("Item").transform.SetParent(new GameObject("LowerDesignPanel").transform);
        var keeper = Wire(new GameObject("TimeKeeper").AddComponent<TimeKeeper>());
        keeper.clockTickSprites = new Sprite[4];
        keeper.submitButton.AddComponent<Button>();
        game.timeKeep = keeper;
        var store = Wire(new GameObject("IngameCoinStore").AddComponent<IngameCoinStore>());
        store.coinPackPrefab = Prefab<CoinPackHandler>("CoinPack").gameObject;
        game.ingameCoinStore = store;
        Wire(game);
        game.mainCamera.tag = "MainCamera";
        root.SetActive(true);
        return game;
    }

    static void NoExceptions() { Assert.DoesNotContain(Debug.logs, l => l.StartsWith("Exception")); }

    static ThumbnailScript[] Thumbs(InGameScript game) { return game.ParentThumbPanel.GetComponentsInChildren<ThumbnailScript>(); }

    [Fact]
    public void DressTheModel()
    {
        var data = Datas();
        data.SinglePlayerEventID = 0;
        data.recommended = new[] { "top_1" };
        data.mustHave = new[] { "shoes_1" };
        var game = Ingame();
        Engine.Steps(3);

        // The level's categories become side tabs; the first tab's shop lists its items from starFD.db.
        Assert.Equal(new[] { MyGame.Category.Top, MyGame.Category.Pant, MyGame.Category.Shoes, MyGame.Category.Hair }, game.ItemCategory);
        Assert.Equal(4, game.sidePanel.GetComponentsInChildren<CanvasOptions>().Length);
        Assert.Equal(2, game.lowerTabPanel.GetComponentsInChildren<CanvasCategory>().Length);
        var top = Assert.Single(Thumbs(game));
        Assert.Equal("top_thumb_1", top.image.sprite.name);
        Assert.True(top.tagRecomnded.gameObject.activeSelf);

        top.GetComponent<Button>().onClick.Invoke();
        game.sidePanel.GetComponentsInChildren<CanvasOptions>()[2].GetComponent<Button>().onClick.Invoke();
        Engine.Steps(2);
        Assert.Equal(MyGame.Category.Shoes, data.sideCanvasSelected.getMe());
        Assert.Single(Thumbs(game)).GetComponent<Button>().onClick.Invoke();
        Engine.Steps(2);

        Assert.Equal(1, PlayerPrefs.GetInt("Event-StyleDiary-0-top"));
        Assert.Equal(1, PlayerPrefs.GetInt("Event-StyleDiary-0-shoes"));
        Assert.Equal("top_1", game.topSprite.sprite.name);
        Assert.Equal("shoes_1", game.shoesSprite.sprite.name);
        Assert.False(game.default_shoe.enabled);
        NoExceptions();
    }

    static GameServer.Request[] Received(string path) { lock (Server) return Server.Requests.Where(r => r.Path == path).ToArray(); }

    [Fact]
    public void BuyALockedItemWithCoins()
    {
        var data = Datas();
        data.SinglePlayerEventID = data.contestId = 1;
        data.recommended = data.mustHave = new string[0];
        RALVENIXGameConstants.googlePlayerId = "player-1";
        RALVENIXGameConstants.coinBalance = 50;
        var game = Ingame();
        Engine.Steps(3);
        var dress = Assert.Single(Thumbs(game));
        Assert.Equal("100", dress.coins.text);

        // Too few coins: the not-enough-coins screen offers coin packs instead of "Buy now".
        dress.GetComponent<Button>().onClick.Invoke();
        Assert.True(game.lockedPopUpPanel.activeSelf);
        Assert.False(game.buyNow.gameObject.activeSelf);
        Assert.Equal(3, game.ingameCoinStore.ingameStorePatch.GetComponentsInChildren<CoinPackHandler>().Length);

        RALVENIXGameConstants.coinBalance = 150;
        dress.GetComponent<Button>().onClick.Invoke();
        Assert.True(game.buyNow.gameObject.activeSelf);
        game.unlockSpecificItem();
        Assert.True(StepUntil(() => Received("/update_inventory").Any(r => r.Form.ContainsKey("unlock_cost"))));

        Assert.Equal(50, RALVENIXGameConstants.coinBalance);
        var sent = Received("/update_inventory").First(r => r.Form.ContainsKey("unlock_cost")).Form;
        Assert.Equal("dress_2", sent["item_id"]);
        Assert.Equal("100", sent["unlock_cost"]);
        Assert.Equal("player-1", sent["user_id"]);
        using (var db = new SQLite.SQLiteConnection(Path.Combine(Application.persistentDataPath, "starFD.db")))
            Assert.Equal("unlocked", db.Find<DressTable>("DRES_2").lockState);
        NoExceptions();
    }
}
