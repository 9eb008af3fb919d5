/*
 * Checks whole matches built from the game's assets. It covers world choice, car setup and
 * driving, goals and extra balls, the end of battle and league matches, rewards, saving, the HUD,
 * ads, pause and the follow camera. Most tests call Match, then Score and frames, and read the
 * match's parts or the saved PlayerPrefs strings. A timeLeague of 1 s lets RunClockOut end a
 * league match quickly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : Scene
{
    [Fact]
    public void LeagueStartsTheSelectedWorldWithPlayerEnemyAITeamsAndABall()
    {
        // The saved selected world decides which stage prefab is built.
        game.User.WorldData.SelectedStage = "Desert";

        Game.Match match = Match();

        Assert.Equal("Desert(Clone)", StageBehaviour.Instance.name);
        PlayerController player = match.GamePlay.Player;
        Assert.Equal("Buggy(Clone)", player.name);
        Assert.Equal(PlayerType.PLAYER, player.Playertype);
        Assert.Equal(Team.BLUE, player.PlayerTeam);
        // The player drives the saved car, Buggy, and is always on the blue team. The match has
        // the player plus five CPU cars in a fixed team order, and the ball's kind is drawn from
        // the listed balls.
        Assert.Equal(new Vector3(0, 10, -15), match.Camera.transform.position);
        Assert.Equal(6, match.Cars.Cars.Count);
        Assert.Equal(new[] { Team.RED, Team.BLUE, Team.BLUE, Team.RED, Team.RED }, match.Cars.Cars.Skip(1).Select(c => c.PlayerTeam));
        Assert.Contains(match.Balls.Ball.BallType.ToString(), game.Local.Balls);
    }

    [Fact]
    public void AnUnlistedSavedWorldStartsTheFirstWorldAndSavesItAsSelected()
    {
        // Moon is not among the worlds, so the match falls back to the first one, Beach, and
        // writes that choice to the save.
        game.User.WorldData.SelectedStage = "Moon";

        Game.Match match = Match();

        Assert.Equal("Beach(Clone)", StageBehaviour.Instance.name);
        Assert.Equal(6, match.Cars.Cars.Count);
        Assert.True(match.Balls.Ball);
        Assert.Equal("Beach", game.User.WorldData.SelectedStage);
        Assert.Contains("\"selectedStage\":\"Beach\"", PlayerPrefs.GetString("WorldData"));
    }

    [Fact]
    public void BattleStartsARandomWorldWithOneEnemyAndNoClock()
    {
        Game.Match match = Match(GameMode.BATTLE);
        // Ten one-second frames pass, yet the clock stays at 0 and no panel opens, so a battle has
        // no time limit.
        Frames(10, 1f);

        // The randomly picked world is written back as the selected stage, which is why the saved
        // name can be compared.
        Assert.Equal(game.User.WorldData.SelectedStage + "(Clone)", StageBehaviour.Instance.name);
        Assert.Equal(2, match.Cars.Cars.Count);
        Assert.Equal(0, match.GamePlay.GameTime);
        Assert.Null(Find<Panel>());
        Assert.False(Game.Child<UnityEngine.UI.Text>(match.Hud, "Time").gameObject.activeSelf);
    }

    [Fact]
    public void CarsDriveThePlayerThrustsAndTurnsAndCPUCarsSeekTheirTarget()
    {
        Game.Match match = Match();
        PlayerController player = match.GamePlay.Player;
        PlayerController enemy = match.Cars.Cars[1];
        Rigidbody body = player.GetComponent<Rigidbody>();

        Engine.Frame(0.5f);
        // Half a second in, the player's car moves along +z at 5, and the CPU enemy has turned to
        // a positive yaw.
        Assert.Equal(5, body.velocity.z, 3);
        Assert.True(player.transform.position.z > -5);
        Assert.True(Mathf.DeltaAngle(0, enemy.transform.eulerAngles.y) > 0);

        // Trush raises the forward speed above 9 and sets the Stomp flag.
        match.GamePlay.Trush();
        Assert.True(body.velocity.z > 9);
        Assert.True(player.Animator.GetBool("Stomp"));

        match.GamePlay.CanRotate(true);
        Engine.Frame(0.1f);
        // 0.1 s of turning gives 12 degrees, which is 120 degrees per second. With turning off,
        // the angle holds.
        Assert.Equal(12, player.transform.eulerAngles.y, 3);
        match.GamePlay.CanRotate(false);
        Engine.Frame(0.1f);
        Assert.Equal(12, player.transform.eulerAngles.y, 3);

        // Freezing makes every car kinematic, so the enemy keeps its position over the next frame.
        match.Cars.FreeZeAllCars();
        Vector3 frozen = enemy.transform.position;
        Engine.Frame(0.5f);
        Assert.All(match.Cars.Cars, c => Assert.True(c.GetComponent<Rigidbody>().isKinematic));
        Assert.Equal(frozen, enemy.transform.position);
    }

    [Fact]
    public void AGoalScoresForTheOtherTeamAndAnotherBallComes()
    {
        Game.Match match = Match();
        BallBehaviour first = match.Balls.Ball;

        // A goal in the red net counts for blue. The scored ball goes away once a frame runs, and
        // a new ball takes its place.
        Score(match, Team.RED);
        Engine.Frame(0.02f);
        Assert.Equal(1, match.GamePlay.BlueTeamGoals);
        Assert.False(first);
        Assert.True(match.Balls.Ball);

        // No frame is run before this goal, and it still counts for red.
        Score(match, Team.BLUE);
        Assert.Equal(1, match.GamePlay.RedTeamGoals);
    }

    [Fact]
    public void ADuploBallIsReplacedByTwoOthers()
    {
        Game.Match match = Match();
        Engine.Frame(0.02f);
        BallBehaviour duplo = Ball(BallType.DUPLO);
        // The match's own ball is removed so that only the two replacement balls remain to be
        // counted.
        Object.Destroy(match.Balls.Ball.gameObject);

        Score(match, Team.RED, duplo);
        Engine.Frame(0.02f);

        BallBehaviour[] balls = FindAll<BallBehaviour>();
        Assert.Equal(2, balls.Length);
        Assert.DoesNotContain(balls, b => b.BallType == BallType.DUPLO);
    }

    [Fact]
    public void ABattleGoalInTheEnemyNetFreezesEveryCarAndTheWinPaysAFlatAmount()
    {
        Game.Match match = Match(GameMode.BATTLE);

        // The player is blue, so a red-net goal is the player's win. It ends the battle at once
        // with frozen cars, no balls and the win panel. The flat 500 coins are also saved.
        Score(match, Team.RED);
        Engine.Frame(0.02f);

        Assert.All(match.Cars.Cars, c => Assert.True(c.GetComponent<Rigidbody>().isKinematic));
        Assert.Empty(FindAll<BallBehaviour>());
        Assert.Equal("Canvas", Find<PanelWin>().transform.parent.name);
        Assert.Equal(500, game.User.Currencies.Coins);
        Assert.Contains("500", PlayerPrefs.GetString("Currencies"));
        Assert.Null(Find<PanelDead>());
    }

    [Fact]
    public void ABattleGoalInThePlayersOwnNetOpensTheDeadPanel()
    {
        Game.Match match = Match(GameMode.BATTLE);

        // A goal in the player's own net gives the dead panel, and the death counter for ads
        // reaches 1.
        Score(match, Team.BLUE);
        Engine.Frame(0.02f);

        Assert.Equal("Canvas", Find<PanelDead>().transform.parent.name);
        Assert.Null(Find<PanelWin>());
        Assert.Equal(1, game.Local.Ad.DeadsAd);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ALeagueWinUnlocksSelectsAndSavesTheNextWorldOnce(bool unlocked)
    {
        Inspector.Set(game.Local.GamePlay, ("timeLeague", 1f));
        // With Desert already unlocked or not, the world list ends as exactly Beach and Desert, so
        // the win never adds a world twice.
        if (unlocked) game.User.WorldData.Myworlds.Add("Desert");
        Game.Match match = Match();
        Score(match, Team.RED);

        RunClockOut();

        Assert.NotNull(Find<PanelWin>());
        Assert.Equal("Desert", game.User.WorldData.SelectedStage);
        Assert.Equal(new[] { "Beach", "Desert" }, game.User.WorldData.Myworlds);
        Assert.Contains("\"selectedStage\":\"Desert\"", PlayerPrefs.GetString("WorldData"));
        Assert.All(match.Cars.Cars, c => Assert.True(c.GetComponent<Rigidbody>().isKinematic));
        // When the league ends, the ball is frozen along with the cars.
        Assert.True(match.Balls.Ball.RigiBody.isKinematic);
    }

    [Fact]
    public void AWinOnTheLastWorldResetsToTheDefaultWorlds()
    {
        Inspector.Set(game.Local.GamePlay, ("timeLeague", 1f));
        // Snow is the last of the three worlds. Winning on it raises only onCompleteAllLevels, not
        // onWin, and cuts the unlocked worlds back to Beach.
        game.User.WorldData.Myworlds.AddRange(new[] { "Desert", "Snow" });
        game.User.WorldData.SelectedStage = "Snow";
        Game.Match match = Match();
        int wins = 0, completed = 0;
        Inspector.Listen(match.GamePlay, "onWin", () => wins++);
        Inspector.Listen(match.GamePlay, "onCompleteAllLevels", () => completed++);
        Score(match, Team.RED);

        RunClockOut();

        Assert.Equal((0, 1), (wins, completed));
        Assert.Equal(new[] { "Beach" }, game.User.WorldData.Myworlds);
        Assert.Contains("[\"Beach\"]", PlayerPrefs.GetString("WorldData"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void ADrawOrALossOpensTheDeadPanel(int red)
    {
        Inspector.Set(game.Local.GamePlay, ("timeLeague", 1f));
        Game.Match match = Match();
        // With red at 0 the match ends in a 0–0 draw, and with red at 1 it is a loss. Both give
        // the dead panel and unlock nothing.
        for (int i = 0; i < red; i++) Score(match, Team.BLUE);

        RunClockOut();

        Assert.NotNull(Find<PanelDead>());
        Assert.Null(Find<PanelWin>());
        Assert.Equal(new[] { "Beach" }, game.User.WorldData.Myworlds);
    }

    [Fact]
    public void HudShowsTheClockAndTwoDigitScores()
    {
        Game.Match match = Match();

        // Goal counts are padded to two digits. The blue count reads 01 after one red-net goal.
        Assert.Equal("02:59", Game.Shown(match.Hud, "Time"));
        Score(match, Team.RED);
        Engine.Frame(0.02f);
        Assert.Equal("01", Game.Shown(match.Hud, "Blue"));
        Assert.Equal("00", Game.Shown(match.Hud, "Red"));
    }

    [Fact]
    public void WinPaysPerGoalInLeagueSavesStopsTheSoundAndShowsAnInterstitial()
    {
        Game.Match match = Match();
        Score(match, Team.RED);
        Engine.Frame(0.02f);
        // Two league goals pay 200 coins, 100 per goal. The win panel shows the coins as its main
        // text and the goal count padded to two digits.
        Score(match, Team.RED);

        string printed = Printed(() =>
        {
            match.Win.OpenPopup();
            Engine.Frame(0.02f);
        });

        Assert.Equal(200, game.User.Currencies.Coins);
        Assert.Contains("200", PlayerPrefs.GetString("Currencies"));
        Assert.Equal("200", Game.Shown(Find<PanelWin>()));
        Assert.Equal("02", Game.Shown(Find<PanelWin>(), "Goals"));
        // Opening the win panel stops the match's audio and prints an interstitial.
        Assert.False(Find<AudioSource>().isPlaying);
        Assert.Contains("[ad] interstitial", printed);
    }

    [Fact]
    public void EveryAdsDeadDeathsShowAnInterstitialAndTheCountStartsAgain()
    {
        Game.Match match = Match();
        // With this setup every second death shows an interstitial, and the death count goes back
        // to 0 after it.
        match.Dead.OpenPopup();
        Engine.Frame(0.02f);
        Assert.Equal(1, game.Local.Ad.DeadsAd);
        Assert.False(Find<AudioSource>().isPlaying);

        string printed = Printed(() =>
        {
            match.Dead.OpenPopup();
            Engine.Frame(0.02f);
        });
        Assert.Contains("[ad] interstitial", printed);
        Assert.Equal(0, game.Local.Ad.DeadsAd);

        match.Dead.OpenPopup();
        Engine.Frame(0.02f);
        Assert.Equal(1, game.Local.Ad.DeadsAd);
    }

    [Fact]
    public void PauseTogglesTheTimeScale()
    {
        Game.Match match = Match();
        float time = match.GamePlay.GameTime;

        // Each Resume flips the pause: the first call stops the clock over a one-second frame, and
        // the second restores a time scale of 1.
        match.Pause.Resume();
        Engine.Frame(1f);
        Assert.Equal(time, match.GamePlay.GameTime);
        match.Pause.Resume();
        Assert.Equal(1, Time.timeScale);
        match.Pause.Resume();
        // TimeOne sets the scale to 1 whatever the pause state was.
        match.Pause.TimeOne();
        Assert.Equal(1, Time.timeScale);

        Frames(3);
        Assert.Equal(1, Time.timeScale);
        // A frame clears key presses, so Escape is added just before the frame that reads it, and
        // it pauses the game.
        Input.keysDown.Add(KeyCode.Escape);
        Engine.Frame(0.02f);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CameraKeepsItsOffsetWhileAboveMinimunY()
    {
        Game.Match match = Match();
        Transform player = match.GamePlay.Player.transform;

        for (int i = 0; i < 5; i++)
        {
            Engine.Frame(0.1f);
            // While the player is at or above the minimum height, the camera sits exactly
            // (0,10,-10) from the car in every frame. The camera also asks for a depth texture.
            Assert.Equal(player.position + new Vector3(0, 10, -10), match.Camera.transform.position);
        }
        Assert.True(player.position.z > -4);
        Assert.Equal(DepthTextureMode.Depth, match.Camera.GetComponent<Camera>().depthTextureMode);

        Vector3 kept = match.Camera.transform.position;
        // At y -5 the car is below the minimum, and the camera stays where it was until the car
        // comes back up.
        player.position = new Vector3(0, -5, 0);
        Frames(5, 0.1f);
        Assert.Equal(kept, match.Camera.transform.position);
        player.position = new Vector3(0, 0, 0);
        Engine.Frame(0.1f);
        Assert.Equal(player.position + new Vector3(0, 10, -10), match.Camera.transform.position);
    }
}
