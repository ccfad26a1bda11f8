/*
 * Tests the PopUp, Settings, Tutorial and sound-button scene scripts by building their objects in
 * code over a loaded MainMenu, driving their click handlers and checking requests the server
 * received, toasts, logs, saved prefs and loaded scenes. Build is the shared route in: it wires a
 * component's fields while its object is inactive, so the component wakes with the same setup the
 * scene file would give it. Several tests change static state (upload URL, network reachability,
 * sign-in, language) and put it back so the following tests start clean.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The PopUp, Settings and Tutorial scenes over the main menu.
public class PopUpTests : GameTest
{
    public PopUpTests() : base("MainMenu")
    {
        // The toast and alert lists are static and collect across tests, so they are emptied
        // first; later assertions then see only this test's messages.
        EtceteraAndroid.toasts.Clear();
        EtceteraAndroid.alerts.Clear();
    }

    // A scene object: its fields are set before it wakes, as the scene file would set them.
    static T Build<T>(string name, Action<T> fields) where T : MonoBehaviour
    {
        var go = new GameObject(name);
        // Unity runs Awake only once the object is active, so keeping it inactive lets fields be
        // set before the component's first callback.
        go.SetActive(false);
        var c = go.AddComponent<T>();
        fields(c);
        // Activating here triggers Awake and OnEnable with the fields already in place; Start
        // follows on a later step.
        go.SetActive(true);
        return c;
    }

    static bool Loaded(string scene) { return SceneManager.GetSceneByName(scene).isLoaded; }

    // The app-wide objects the PopUp leans on; the asset download is finished (its Start does not run).
    static void AppObjects()
    {
        Host.Datas();
        new GameObject("AssetDownloadHelper").AddComponent<AssetDownloadHelper>().enabled = false;
    }

    static PopUp FeedbackPopUp()
    {
        AppObjects();
        // The second argument names the panel the PopUp should show; the check after the steps
        // expects feedBack to be active.
        GameMethods.loadAdditive("PopUp", "feedBack");
        var popup = Build<PopUp>("PopUp", p =>
        {
            p.feedBack = Panel("feedBack");
            p.gender = Add<Dropdown>("gender");
            p.age = Add<Dropdown>("age");
            p.feedbackText = Add<InputField>("feedbackText");
            p.submitButton = Add<Button>("submit");
            p.feedbackButtonText = Add<Text>("feedbackButtonText");
            p.feedbackPoupText = Add<Text>("feedbackPoupText");
            p.totalCoin = Add<Text>("totalCoin");
        });
        // Two steps let the component's start-up code run before the panel is checked.
        Engine.Steps(2);
        Assert.True(popup.feedBack.activeSelf);
        return popup;
    }

    [Fact]
    public void FeedbackFromThePopUpReachesTheServerAndClosesIt()
    {
        var popup = FeedbackPopUp();
        // Text that is only whitespace must keep the submit button disabled.
        popup.feedbackText.text = "   ";
        Engine.Step();
        Assert.False(popup.submitButton.interactable);
        popup.feedbackText.text = "Love the dresses";
        Engine.Step();
        Assert.True(popup.submitButton.interactable);
        popup.gender.value = 1;
        popup.age.value = 2;

        // Dropdown index 1 is expected to go out as gender "F" and index 2 as age group "13-16".
        popup.feedbacSubmitClick();
        // Success is shown by the PopUp scene unloading itself.
        Assert.True(StepUntil(() => !Loaded("PopUp")));

        // Exactly one submit request must reach the server, posted as a form.
        var r = Assert.Single(Received("/feedback/submit"));
        Assert.Equal(("POST", RALVENIXGameConstants.feedbackGameId, "Love the dresses", "F", "13-16"), (r.Method, r.Form["game_id"], r.Form["feedback"], r.Form["gender"], r.Form["age_group"]));
        Assert.Contains("Your Feedback was submitted.", EtceteraAndroid.toasts);
        NoExceptions();
    }

    [Fact]
    public void FeedbackWithoutNetworkOrWithAServerErrorLeavesThePopUpOpen()
    {
        var popup = FeedbackPopUp();
        popup.feedbackText.text = "Hello";
        Application.internetReachability = NetworkReachability.NotReachable;
        popup.feedbacSubmitClick();
        // With no network only the toast appears: no request is sent and the PopUp stays.
        Engine.Steps(3);
        Assert.Equal(new[] { "No Internet Connection" }, EtceteraAndroid.toasts);

        // Reachable, but the server does not take it: the form stays, with the text kept.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The static upload URL is pointed at a path the server lacks; the finally block restores
        // it so other tests post to the real path.
        string url = PopUp.uploadurl;
        PopUp.uploadurl = Host.baseUrl + "/feedback/missing";
        try
        {
            popup.feedbacSubmitClick();
            // Waiting for the error log means the failed request has finished before the form's
            // state is checked.
            Assert.True(StepUntil(() => Debug.logs.Any(l => l.StartsWith("WWW Error"))));
        }
        finally { PopUp.uploadurl = url; }
        Assert.Equal("Hello", popup.feedbackText.text);
        Assert.True(Loaded("PopUp"));
        Assert.Empty(Received("/feedback/submit"));
        NoExceptions();
    }

    // The PopUp scene shows the one panel its opener asked for; the grace-play panel is recorded.
    [Fact]
    public void PopUpShowsThePanelAskedFor()
    {
        AppObjects();
        GameMethods.loadAdditive("PopUp", "gracePlayPanel");
        var popup = Build<PopUp>("PopUp", p =>
        {
            p.needNetwork = Panel("needNetwork");
            p.gracePlayPanel = Panel("gracePlayPanel");
            p.feedBack = Panel("feedBack");
            p.totalCoin = Add<Text>("totalCoin");
        });
        Engine.Steps(2);
        Assert.True(popup.gracePlayPanel.activeSelf);
        Assert.False(popup.needNetwork.activeSelf);
        // Showing the grace-play panel stores the flag as 1 in player prefs.
        Assert.Equal(1, PlayerPrefs.GetInt("GRACEPLAY_SHOWN"));
        NoExceptions();
    }

    /// <summary>
    /// Order matters: the language test picks index 1 and expects it to become "fr".
    /// </summary>
    static readonly string[] Languages = { "English", "Français", "Italiano", "Español", "Português", "Deutsch", "Indonesia", "Русский", "Türkçe", "日本語", "中文" };

    /// <summary>
    /// Only identity matters for these sprites, since the sound tests compare them by reference.
    /// </summary>
    static Sprite NewSprite() { return Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero); }

    // The Settings scene, loaded over the main menu as MainMenuScript loads it.
    static Settings OpenSettings()
    {
        // The one step lets the additive load finish before the Settings component is built.
        GameMethods.loadAdditive("Settings");
        Engine.Step();
        return Build<Settings>("Settings", s =>
        {
            s.languageSelected = Add<Dropdown>("language");
            s.languageSelected.captionText = Add<Text>("Label");
            s.languageSelected.AddOptions(Languages.Select(t => new Dropdown.OptionData { text = t }).ToList());
            s.feedbackButtonText = Add<Text>("feedbackButtonText");
            s.icloudText = new GameObject("icloudText");
            s.btnRestore = new GameObject("btnRestore");
            s.playServicesButton = Add<Image>("playServices");
            s.settingsBG = new GameObject("settingsBG").GetComponent<RectTransform>();
            s.commonSettingsGroup = new GameObject("commonSettingsGroup").GetComponent<RectTransform>();
        });
    }

    [Fact]
    public void ChangingTheLanguageRetranslatesFetchesContestsAndReloadsTheMenu()
    {
        Host.Datas();
        new GameObject("DownloadingContent").AddComponent<DownloadingContent>();
        var label = Add<Text>("noAds");
        label.gameObject.AddComponent<TextLocalize>().key = "noads";
        var settings = OpenSettings();
        // Waiting for the first contest fetch keeps it apart from the French fetch that is awaited
        // after the change.
        Assert.True(StepUntil(() => Received("/contest_schedules").Any()));
        Assert.Equal(("English", "NO ADS"), (settings.languageSelected.captionText.text, label.text));

        // Index 1 is "Français"; the handler reads the caption passed to it.
        settings.languageSelected.value = 1;
        settings.changelanguage(settings.languageSelected.captionText);

        Assert.Equal(1, RALVENIXGameConstants.currentLanguage);
        Assert.Equal("fr", RALVENIXGameConstants.GameLanguage);
        Assert.True(RALVENIXGameConstants.changedLanguage);
        // The label keyed "noads" is re-translated at once, from "NO ADS" to "SANS PUB".
        Assert.Equal("SANS PUB", label.text);
        // The main menu is requested again so it reloads in the new language.
        Assert.Equal("MainMenu", SceneManager.requested.Last());
        Assert.True(StepUntil(() => Received("/contest_schedules").Any(r => r.Query["lang"] == "fr")));
        NoExceptions();
        // The language is static; it is set back to English so later tests find English text.
        TextLocalization.SelectLanguage("English");
    }

    [Fact]
    public void SettingsLinksOpenTheirPagesAndCloseUnloadsSettings()
    {
        Host.Datas();
        var settings = OpenSettings();
        // Sign-in is switched on only around the calls that need it and then switched off again,
        // as it is shared static state.
        PlayGameServices.signedIn = true;
        settings.onMoreGamesClick();
        settings.onRateUsClick();
        settings.openPrivacy();
        settings.showAchievements();
        PlayGameServices.signedIn = false;
        // The URLs come in click order; showAchievements opens no page and is checked through its
        // log line.
        Assert.Equal(new[] { RALVENIXGameConstants.MoreGamesURL, RALVENIXGameConstants.AppRateURL, RALVENIXGameConstants.PrivacyPolicyUrl }, Application.openedURLs);
        Assert.Contains("Show Achievements", Debug.logs);

        settings.Close();
        Engine.Step();
        Assert.False(Loaded("Settings"));
        NoExceptions();
    }

    [Fact]
    public void TutorialReplaysFromSettingsToTheEndOrASkip()
    {
        Host.Datas();
        // The main menu beneath (its own scene, built by its tests): here only the panel the tutorial hides.
        var menu = Panel("MainMenu").AddComponent<MainMenuScript>();
        menu.mainMenuPanel = Panel("mainMenuPanel");
        // Registered as the static instance; the first run ends by checking that this menu's panel
        // is visible again.
        MainMenuScript.instance = menu;
        var settings = OpenSettings();
        settings.onClickStartTutorial();
        Engine.Step();
        Assert.True(Loaded("Tutorial"));
        // Starting the tutorial from Settings leaves the first-run flag false.
        Assert.False(UserPrefs.isFirstRun());

        // Six sprites, one for each panel; the same array serves both device sets, so either path
        // finds them.
        var sprites = Enumerable.Range(0, 6).Select(_ => NewSprite()).ToArray();
        var tutorial = Build<TutorialHandler>("Tutorial", t =>
        {
            t.panel1 = Panel("panel1"); t.panel2 = Panel("panel2"); t.panel3 = Panel("panel3");
            t.panel3_1 = Panel("panel3_1"); t.panel4 = Panel("panel4"); t.panel5 = Panel("panel5");
            // Each panel gets an Image where the sprites can be shown.
            foreach (var p in new[] { t.panel1, t.panel2, t.panel3, t.panel3_1, t.panel4, t.panel5 }) p.AddComponent<Image>();
            t.finalScreen = Panel("finalScreen");
            t.iPadSprites = t.iPhoneSprites = sprites;
        });
        Engine.Step();
        Assert.True(RALVENIXGameConstants.tutorialVisible);
        Assert.True(tutorial.panel1.activeSelf);
        tutorial.panel1Tapped();
        tutorial.panel2Tapped();
        tutorial.panel3Tapped();
        tutorial.panel3_1Tapped();
        Assert.True(tutorial.panel4.activeSelf);
        tutorial.panel4Tapped();
        tutorial.panel5Tapped();
        Assert.True(tutorial.finalScreen.activeSelf);
        // Once the final screen is up, the handler's own object is inactive.
        Assert.False(tutorial.gameObject.activeSelf);
        tutorial.finalPressed();
        Engine.Step();
        Assert.True(menu.mainMenuPanel.activeSelf);
        Assert.False(RALVENIXGameConstants.tutorialVisible);
        Assert.False(Loaded("Tutorial"));

        // Again, skipped from its second panel.
        settings.onClickStartTutorial();
        Engine.Step();
        // The replay reuses the same handler, so it is switched back on to show panel1 again.
        tutorial.gameObject.SetActive(true);
        Assert.True(tutorial.panel1.activeSelf);
        tutorial.panel1Tapped();
        // Skipping from the second panel closes the tutorial just as finishing does.
        tutorial.skipPressed();
        Engine.Step();
        Assert.False(RALVENIXGameConstants.tutorialVisible);
        Assert.False(Loaded("Tutorial"));
        NoExceptions();
    }

    [Fact]
    public void SoundButtonTurnsTheMusicOffAndOnAndTheChoiceIsKept()
    {
        var manager = new GameObject("SoundManager");
        // The music source sits on the SoundManager object; its volume should follow the toggle
        // between 0 and 1.
        var music = manager.AddComponent<AudioSource>();
        manager.AddComponent<SoundManager>();
        Sprite on = NewSprite(), off = NewSprite();
        var button = Build<SoundScript>("SoundButton", b =>
        {
            b.soundOn = on;
            b.soundOff = off;
            b.gameObject.AddComponent<Image>();
            b.gameObject.AddComponent<Button>();
        });
        Engine.Step();
        var icon = button.GetComponent<Image>();
        // A fresh start with sound on shows the on sprite.
        Assert.Same(on, icon.sprite);

        button.toggleSound();
        Assert.Equal((false, 0f), (RALVENIXGameConstants.isSoundOn, music.volume));
        Assert.Same(off, icon.sprite);
        // Reloading prefs before the check shows the choice was saved, not only held in memory.
        PlayerPrefs.Reload();
        Assert.False(RALVENIXGameConstants.isSoundOn);

        button.toggleSound();
        Assert.Equal((true, 1f), (RALVENIXGameConstants.isSoundOn, music.volume));
        Assert.Same(on, icon.sprite);
        NoExceptions();
    }

    // The older sound button, with the older AudioManager (music on its first child).
    [Fact]
    public void OlderSoundButtonMutesBothSourcesAndSavesTheChoice()
    {
        // The AudioManager has its own source plus a BGM child with another source; the mute must
        // reach both.
        var manager = Build<AudioManager>("AudioManager", a =>
        {
            a.gameObject.AddComponent<AudioSource>();
            var bgm = new GameObject("BGM");
            bgm.AddComponent<AudioSource>();
            bgm.transform.SetParent(a.transform);
        });
        Sprite on = NewSprite(), off = NewSprite();
        var button = Build<AudioButton>("AudioButton", b =>
        {
            b.soundOn = on;
            b.soundOff = off;
            b.gameObject.AddComponent<Image>();
        });
        Engine.Step();

        button.FlipSound();
        Assert.Same(off, button.GetComponent<Image>().sprite);
        Assert.Equal(0f, manager.GetComponent<AudioSource>().volume);
        Assert.Equal(0f, manager.transform.GetChild(0).GetComponent<AudioSource>().volume);
        PlayerPrefs.Reload();
        // Muting saves 0 under both "Sound" and "VolumeSave".
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("VolumeSave")));
        Assert.False(AudioManager.SoundState);

        button.FlipSound();
        // Unmuting saves 1 again and brings the manager's volume back to 1.
        Assert.Equal((1, 1f), (PlayerPrefs.GetInt("VolumeSave"), manager.GetComponent<AudioSource>().volume));
        NoExceptions();
    }
}
