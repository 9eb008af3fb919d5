/*
 * Plays one league match and one battle against the scenes Game builds. It lists the league levels
 * and picks one, runs the match until a result panel appears and reports the payout. It then
 * reloads the menu in battle mode and ends a battle with a single goal. Contacts are delivered
 * through SendMessage to the handler names Unity's physics would call.
 */
using System;
using System.Linq;
using UnityEngine;

// Does the engine's part: builds the scenes, runs their frames and delivers the contacts that the
// physics engine would find, printing what the screens show.
var game = new Game();

var menu = game.LoadMenu();
Engine.Frame(0.02f);
Console.WriteLine("Main menu: coins " + Game.Shown(menu.Main));
menu.Main.ChangeMode((int)GameMode.LEAGUE);

var levels = menu.Levels.GetComponentsInChildren<PanelLevel>();
foreach (PanelLevel level in levels)
{
    // A visible Lock child marks a locked level.
    bool locked = Game.Child<Transform>(level, "Lock").gameObject.activeSelf;
    Console.WriteLine($"League: level {Game.Shown(level, "Number")} {level.stageId} {(locked ? "locked" : "unlocked")}");
}
// Picks the last level whose world the user owns. A new user owns only "Beach", so that level is
// chosen.
levels.Last(l => game.User.WorldData.Myworlds.Contains(l.stageId)).Select();
Console.WriteLine("League: selected " + game.User.WorldData.SelectedStage);

var match = StartMatch("Match");
// Fifty frames of 0.1 s, five seconds of play, before the first hit.
for (int i = 0; i < 50; i++) Engine.Frame(0.1f);
Hit(match);
Console.WriteLine($"Hit: ball speed {match.Balls.Ball.RigiBody.velocity.magnitude:F2}");
Engine.Frame(0.1f);
ScoreOnEnemy(match);
Engine.Frame(0.1f);
Console.WriteLine($"Goal: new ball {match.Balls.Ball.BallType}");

string shown = "";
// Runs half-second frames until any Panel exists, meaning a result popup has opened.
while (UnityEngine.Object.FindObjectOfType<Panel>() == null)
{
    Engine.Frame(0.5f);
    string time = Game.Shown(match.Hud, "Time");
    // Prints only a changed time ending in 00 or 30, once per matching clock text.
    if (time != shown && (time.EndsWith("00") || time.EndsWith("30")))
        Console.WriteLine($"HUD: {time}  blue {Game.Shown(match.Hud, "Blue")} - red {Game.Shown(match.Hud, "Red")}");
    shown = time;
}
Engine.Frame(0.5f);

var win = UnityEngine.Object.FindObjectOfType<PanelWin>();
if (win)
    Console.WriteLine($"Result: win, paid {Game.Shown(win)} coins for {Game.Shown(win, "Goals")} goals; now {game.User.Currencies.Coins} coins, next world {game.User.WorldData.SelectedStage}");
else
    Console.WriteLine("Result: " + UnityEngine.Object.FindObjectOfType<Panel>().name);

Engine.Reset();
menu = game.LoadMenu();
Engine.Frame(0.02f);
menu.Main.ChangeMode((int)GameMode.BATTLE);
// Coins before the battle, so the payout is the difference.
int coins = game.User.Currencies.Coins;

match = StartMatch("Battle");
Hit(match);
Engine.Frame(0.1f);
ScoreOnEnemy(match);
Engine.Frame(0.1f);

Panel result = UnityEngine.Object.FindObjectOfType<Panel>();
Console.WriteLine($"Battle result: {result.name} under {result.transform.parent.name}, paid {game.User.Currencies.Coins - coins} coins; now {game.User.Currencies.Coins} coins");

Game.Match StartMatch(string label)
{
    Engine.Reset();
    Game.Match started = game.LoadMatch();
    Engine.Frame(0.02f);
    PlayerController player = started.GamePlay.Player;
    Console.WriteLine($"{label}: {StageBehaviour.Instance.name}, player car {player.name} ({player.PlayerTeam}), {started.Cars.Cars.Count} cars, ball {started.Balls.Ball.BallType}");
    return started;
}

// The player's car touches the ball from behind.
static void Hit(Game.Match match)
{
    BallBehaviour ball = match.Balls.Ball;
    // The contact point is half a unit behind the ball along z, the side the player's car comes
    // from.
    ball.gameObject.SendMessage("OnCollisionEnter", new Collision(match.GamePlay.Player.gameObject, ball.transform.position + new Vector3(0, 0, -0.5f)));
}

// Sends the ball into the enemy's goal, which the stage wires to the win popup.
static void ScoreOnEnemy(Game.Match match) =>
    match.GoalOf(StageBehaviour.Instance.EnemyTeam).gameObject.SendMessage("OnTriggerEnter", match.Balls.Ball.GetComponent<Collider>());
