/*
 * Checks the menu side of the game: saving and loading the user's progress, and the main, league
 * and garage panels with car buying. It also covers the leaderboard, options, rate prompt, ads and
 * popup opening. Each test changes the user or asset data and builds the menu with Menu. It then
 * calls panel methods and reads shown text, button states or PlayerPrefs. Frames of set length
 * drive the timed prompts and ads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
    [Fact]
    public void ProgressSurvivesARestart()
    {
        ScriptableUser user = game.User;
        user.Currencies.Coins = 700;
        user.CustomizeData.MyCars.Add("Racer");
        user.CustomizeData.SelectedCar = "Racer";
        user.WorldData.Myworlds.Add("Desert");
        user.WorldData.SelectedStage = "Desert";
        // Save writes the progress to PlayerPrefs. Engine.Reset and a new Game then start from
        // that save alone.
        user.Save();

        Engine.Reset();
        var restarted = new Game();
        restarted.LoadMenu();
        Engine.Frame(0.02f);

        ScriptableUser loaded = restarted.User;
        Assert.Equal(700, loaded.Currencies.Coins);
        // The loaded lists hold the default entry plus the saved additions, in that order.
        Assert.Equal(new[] { "Buggy", "Racer" }, loaded.CustomizeData.MyCars);
        Assert.Equal("Racer", loaded.CustomizeData.SelectedCar);
        Assert.Equal(new[] { "Beach", "Desert" }, loaded.WorldData.Myworlds);
    }

    [Fact]
    public void LoadReplacesTheListsAndKeepsTheAssetWhenNothingIsSaved()
    {
        ScriptableUser user = game.User;
        user.Currencies.Coins = 5;
        // With nothing saved, Load leaves the in-memory values as they are, so the 5 coins remain.
        user.Load();
        Assert.Equal(5, user.Currencies.Coins);

        user.Save();
        user.Load();
        // Loading twice after a save still gives one entry per list, so Load replaces the lists
        // rather than adding to them.
        user.Load();
        Assert.Equal(new[] { "Buggy" }, user.CustomizeData.MyCars);
        Assert.Equal(new[] { "Beach" }, user.WorldData.Myworlds);
    }

    [Fact]
    public void MainMenuLoadsTheSaveShowsCoinsPicksModeAndOpensTheLeaderBoard()
    {
        game.User.Currencies.Coins = 300;
        game.User.Save();
        // Coins are zeroed in memory after saving, so the 300 shown on every panel can only come
        // from the menu loading the save.
        game.User.Currencies.Coins = 0;

        Game.Menu menu = Menu();

        Component[] panels = { menu.Main, menu.Tutorial, menu.League, menu.Garage, menu.Options };
        Assert.All(panels, p => Assert.Equal("300", Game.Shown(p)));
        // ChangeMode takes the mode as an int and stores it in the gameplay settings.
        menu.Main.ChangeMode((int)GameMode.BATTLE);
        Assert.Equal(GameMode.BATTLE, game.Local.GamePlay.GameMode);
        menu.Main.ShowLeaderBoard();
        Assert.NotNull(Find<PanelLeaderBoard>());
    }

    [Fact]
    public void LeagueLocksWorldsFromTheSaveAndSelectsTheLastUnlocked()
    {
        game.User.WorldData.Myworlds.Add("Desert");

        Game.Menu menu = Menu();

        PanelLevel[] levels = menu.Levels.GetComponentsInChildren<PanelLevel>();
        Assert.Equal(Game.Worlds, levels.Select(l => l.stageId));
        Assert.Equal(new[] { "1", "2", "3" }, levels.Select(l => Game.Shown(l, "Number")));
        // Beach and Desert are unlocked, so only the first two of the three level buttons work.
        // The last unlocked world, Desert, becomes selected.
        Assert.Equal(new[] { true, true, false }, levels.Select(l => l.GetComponent<Button>().interactable));
        Assert.Equal("Desert", game.User.WorldData.SelectedStage);

        levels[0].Select();
        Engine.Frame(0.02f);
        Assert.Equal("Beach", game.User.WorldData.SelectedStage);
        // Selecting the first level sets Beach and leaves the Selected flag on that level's
        // animator alone.
        Assert.Equal(new[] { true, false, false }, levels.Select(l => l.GetComponent<Animator>().GetBool("Selected")));
    }

    [Fact]
    public void LeagueFillsPagesOfMaxLevelsPerPage()
    {
        // Seven more worlds give ten in all, which fill one page of 8 and a second page of 2.
        for (int i = 4; i <= 10; i++)
        {
            var world = new World();
            Inspector.Set(world, ("worldName", "World" + i));
            game.Local.Worlds.Add(world);
        }

        Game.Menu menu = Menu();

        Assert.Equal(new[] { 8, 2 }, menu.Levels.Cast<Transform>().Select(p => p.childCount));
    }

    [Fact]
    public void GarageShowsTheSelectedCarAndItsStats()
    {
        Game.Menu menu = Menu();
        PanelStatsDisplay stats = Game.Child<PanelStatsDisplay>(menu.Garage, "Stats");

        // The default car, Buggy, costs 0 and is tier 1. It is already selected, so its select box
        // is greyed and cannot be pressed.
        Assert.Equal("Buggy(Clone)", Find<TouchAndDragCharacter>().name);
        Assert.Equal("0", stats.bikeSoftCost.text);
        Assert.Equal("TIER1", Game.Child<Image>(menu.Garage, "Tier").sprite.name);
        Assert.Equal("Selected", stats.actionBox1.sprite.name);
        Assert.False(stats.actionBox1.GetComponent<Button>().interactable);

        // Stepping back from the first car wraps to Pickup, costing 500. It is not owned, so the
        // buy box shows in place of the select box.
        menu.Garage.NextBike(-1);
        Engine.Frame(0.02f);
        Assert.Equal("Pickup(Clone)", Find<TouchAndDragCharacter>().name);
        Assert.Equal("500", stats.bikeSoftCost.text);
        Assert.True(stats.actionBox2.gameObject.activeSelf);
        Assert.False(stats.actionBox1.gameObject.activeSelf);
    }

    [Fact]
    public void NextBikeWrapsBothWays()
    {
        Game.Menu menu = Menu();

        Text price = Game.Child<Text>(menu.Garage, "Price");

        // Forward reaches a car priced 1500, and back returns to Buggy at 0.
        menu.Garage.NextBike(1);
        Assert.Equal("1500", price.text);
        menu.Garage.NextBike(-1);
        Assert.Equal("0", price.text);
    }

    [Fact]
    public void RotateButtonsAndADragTurnTheModel()
    {
        Game.Menu menu = Menu();
        Transform model = Find<TouchAndDragCharacter>().transform;

        menu.Garage.RotateLeft();
        // The left button turns the model to a negative yaw, and the right button turns it back
        // the other way.
        Frames(3);
        Assert.True(Mathf.DeltaAngle(0, model.eulerAngles.y) < 0);
        float left = model.eulerAngles.y;
        menu.Garage.RotateRight();
        Frames(3);
        Assert.True(Mathf.DeltaAngle(left, model.eulerAngles.y) > 0);

        float before = model.eulerAngles.y;
        // A 40-pixel drag to the left across one frame turns the model by more than 5 degrees.
        Input.mouseButtonsDown.Add(0);
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(0, 0) } };
        Engine.Frame(0.02f);
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(-40, 0), deltaPosition = new Vector2(-40, 0) } };
        Engine.Frame(0.02f);
        Assert.True(Mathf.DeltaAngle(before, model.eulerAngles.y) > 5);

        Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
        // After release the model keeps turning for a while. By 100 frames it has stopped, and
        // five more frames leave the angle unchanged.
        Frames(100);
        float rest = model.eulerAngles.y;
        Frames(5);
        Assert.Equal(rest, model.eulerAngles.y);
    }

    [Fact]
    public void SelectBikeSavesTheChoiceAndBuyOpensThePopup()
    {
        game.User.CustomizeData.MyCars.Add("Pickup");
        Game.Menu menu = Menu();

        menu.Garage.NextBike(-1);
        Assert.True(Game.Child<Button>(menu.Garage, "Select").interactable);
        // Pickup is owned here, so it can be selected, and the choice is saved at once.
        menu.Garage.SelectBike();
        Assert.Contains("\"selectedCar\":\"Pickup\"", PlayerPrefs.GetString("CustomizeData"));

        // One more step back reaches a car that is not owned. Asking to buy it opens the buy popup
        // under the Canvas.
        menu.Garage.NextBike(-1);
        menu.Garage.OnBuyBikeClick();
        Assert.Equal("Canvas", Find<PanelBuyCar>().transform.parent.name);
    }

    [Fact]
    public void BuyingACarWithEnoughCoinsOwnsSelectsPaysAndSaves()
    {
        game.User.Currencies.Coins = 600;
        Game.Menu menu = Menu();
        menu.Garage.NextBike(-1);
        menu.Garage.OnBuyBikeClick();

        // 600 coins buy the 500 Pickup, leaving 100. The car is owned, selected and saved, and the
        // popup closes after a frame.
        Find<PanelBuyCar>().OnClickBuySoft();
        Engine.Frame(0.02f);

        Assert.Contains("Pickup", game.User.CustomizeData.MyCars);
        Assert.Equal("Pickup", game.User.CustomizeData.SelectedCar);
        Assert.Equal(100, game.User.Currencies.Coins);
        Assert.Contains("100", PlayerPrefs.GetString("Currencies"));
        Assert.Null(Find<PanelBuyCar>());
    }

    [Fact]
    public void BuyingWithTooFewCoinsRaisesNoCurrenciesAndChangesNothing()
    {
        game.User.Currencies.Coins = 100;
        Game.Menu menu = Menu();
        // The car one step forward costs 1500, more than the 100 coins. onNoCurrencies is raised
        // once, nothing is owned or paid, and the popup still closes.
        menu.Garage.NextBike(1);
        menu.Garage.OnBuyBikeClick();
        int raised = 0;
        Inspector.Listen(Find<PanelBuyCar>(), "onNoCurrencies", () => raised++);

        Find<PanelBuyCar>().OnClickBuySoft();
        Engine.Frame(0.02f);

        Assert.Equal(1, raised);
        Assert.Equal(100, game.User.Currencies.Coins);
        Assert.Equal(new[] { "Buggy" }, game.User.CustomizeData.MyCars);
        Assert.Null(Find<PanelBuyCar>());
    }

    [Fact]
    public void LeaderBoardListsScoresInRankOrderWithBadges()
    {
        string[] names = { "Ann", "Bob", "Cid", "Dee", "Eve" };
        for (int i = 0; i < names.Length; i++)
        {
            Social.AddUser("id" + i, names[i]);
            Social.AddScore("league", "id" + i, 100 * (i + 1));
        }
        // A score from an id with no profile and a score on another board test the edge cases. The
        // cup score is left out, and the ghost row still shows under a placeholder name.
        Social.AddScore("league", "ghost", 50);
        Social.AddScore("cup", "id0", 9999);
        Game.Menu menu = Menu();

        menu.Main.ShowLeaderBoard();

        PanelUserLeaderBoard[] rows = Find<PanelLeaderBoard>().GetComponentsInChildren<PanelUserLeaderBoard>();
        Assert.Equal(new[] { "Eve", "Dee", "Cid", "Bob", "Ann", "**unk_ghost**" }, rows.Select(r => Game.Shown(r, "Name")));
        Assert.Equal(new[] { "500", "400", "300", "200", "100", "50" }, rows.Select(r => Game.Shown(r, "Score")));
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, rows.Select(r => Game.Shown(r, "Rank")));
        // The top three ranks get gold, silver and bronze, and every lower rank gets the plain
        // badge.
        Assert.Equal(new[] { "Gold", "Silver", "Bronze", "Badge", "Badge", "Badge" }, rows.Select(r => Game.Child<Image>(r, "Badge").sprite.name));
        Engine.Frame(0.02f);
        // The loading panel is gone one frame after the rows are filled.
        Assert.DoesNotContain(FindAll<Panel>(), p => p.name == "Loading");
    }

    [Fact]
    public void OptionsSwitchLanguageSoundAndMusic()
    {
        Game.Menu menu = Menu();
        Button english = Game.Child<Button>(menu.Options, "English"), spanish = Game.Child<Button>(menu.Options, "Spanish");
        // The button for the active language, English, starts greyed. Switching to Spanish moves
        // the greyed state to the Spanish button.
        Assert.False(english.interactable);

        menu.Options.OnSpanishButtonClicked();
        Assert.Equal(SystemLanguage.Spanish, AldaRix.LanguageManager.ActiveLanguage);
        Assert.True(english.interactable);
        Assert.False(spanish.interactable);

        menu.Fx.Toggle();
        menu.Music.Toggle();
        game.Mixer.GetFloat("SoundFx", out float sound);
        game.Mixer.GetFloat("MusicFx", out float music);
        // Turning either sound off sets its mixer group to -80.
        Assert.Equal(-80, sound);
        Assert.Equal(-80, music);
        Assert.True(Game.Child<Button>(menu.Fx, "On").interactable);
        Assert.False(Game.Child<Button>(menu.Music, "Off").interactable);
        menu.Fx.Toggle();
        // A second Fx toggle sets the stored sound setting to 0.
        Assert.Equal(0, game.Local.Sound);
    }

    [Fact]
    public void RatePromptComesBackUntilRatedWithThreeStarsOrMore()
    {
        Inspector.Set(game.Local.Rate, ("rateTime", 1f));
        Menu();
        // With a rate time of 1 s, the prompt is up after 1.5 s.
        Frames(3, 0.5f);
        PanelRate rate = Find<PanelRate>();

        rate.SetActiveStarCount(1);
        // With a count of 1, the first two Image components under the panel are white and the
        // other three are not.
        Assert.Equal(new[] { true, true, false, false, false }, rate.GetComponentsInChildren<Image>().Select(i => i.color.Equals(Color.white)));
        rate.Rate();
        rate.Close();
        // A low rating brings the prompt back within 2 s.
        Frames(4, 0.5f);
        rate = Find<PanelRate>();
        Assert.NotNull(rate);

        rate.SetActiveStarCount(2);
        // A count of 2 opens the store page with the app identifier. After that the prompt does
        // not return within 4 s.
        Assert.Contains("play.google.com/store/apps/details?id=com.example.game", Printed(rate.Rate));
        rate.Close();
        Frames(8, 0.5f);
        Assert.Null(Find<PanelRate>());
    }

    [Fact]
    public void AdsShowABannerATimedInterstitialAndPayRewardedVideos()
    {
        Inspector.Set(game.Local.Ad, ("adsIntertialTime", 1f));
        Game.Menu menu = null;
        string printed = Printed(() =>
        {
            menu = Menu();
            // Over 3 s with a 1 s interval, two timed interstitials show.
            Frames(6, 0.5f);
            menu.Video.OnClickRewardedVideo();
            menu.Video.OnClickRewardedVideo();
        });

        Assert.Contains("[ad] banner", printed);
        menu.Banner.gameObject.SetActive(false);
        menu.Banner.gameObject.SetActive(true);
        // Hiding and showing the banner again leaves a single banner on screen. Destroying it
        // clears the banner once a frame runs.
        Assert.Single(GoogleMobileAds.Api.BannerView.OnScreen);
        Object.Destroy(menu.Banner.gameObject);
        Engine.Frame(0.02f);
        Assert.Empty(GoogleMobileAds.Api.BannerView.OnScreen);
        Assert.Equal(2, printed.Split("[ad] interstitial").Length - 1);
        Assert.Contains("[ad] rewarded video", printed);
        Assert.Contains("[ad] rewardedVideo", printed);
        // Two rewarded videos bring the coins to 400, and the total is saved.
        Assert.Equal(400, game.User.Currencies.Coins);
        Assert.Contains("400", PlayerPrefs.GetString("Currencies"));
    }

    [Fact]
    public void NoTimedInterstitialWhenNotAllowed()
    {
        Inspector.Set(game.Local.Ad, ("adsIntertialTime", 1f));
        // LoadMenu is called without running a frame, so the flag is set before any timed check
        // happens.
        Game.Menu menu = game.LoadMenu();
        Inspector.Set(menu.Intertial, ("canShowIntertial", false));

        Assert.DoesNotContain("interstitial", Printed(() => Frames(4, 0.5f)));
        // The ad timer still reaches the interval, but no interstitial is shown.
        Assert.True(game.Local.Ad.TimeAd >= 1);
    }

    [Fact]
    public void PanelOpenerOpensUnderTheCanvasAndCloses()
    {
        Game.Menu menu = Menu();
        PanelOpener opener = menu.Rate;

        opener.OpenPopup();
        Assert.Equal("Canvas", opener.popup.transform.parent.name);
        Assert.True(opener.popup.activeInHierarchy);
        opener.ClosePopup();
        Engine.Frame(0.02f);
        // Closing destroys the popup once a frame runs.
        Assert.False(opener.popup);
    }
}
