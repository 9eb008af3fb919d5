/*
 * Runs the match clock, the two team scores and the end-of-match outcome. Start sets the clock
 * from the game mode. Update counts it down each frame, and when it runs out, CheckIfWinOrLose
 * fires draw, win or lose. In LEAGUE mode a win also advances the user's stage and saves
 * ScriptableUser. Goals arrive through IncrementScore. The player car must be registered through
 * AssignPlayer before time runs out. Trush and CanRotate pass input through to that car.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Linq;

public class GamePlayManager : Singleton<GamePlayManager>
{
    [Header("SCRIPTABLES")]
    [SerializeField]
    ScriptableLocal scriptableLocal;

    [SerializeField]
    ScriptableUser scriptableUser;

    [SerializeField]
    ScriptableUser scriptableUserDefault;


    [Header("PROPERTIES")]
    [SerializeField]
    int blueTeamGoals;
    [SerializeField]
    int redTeamGoals;
    [SerializeField]
    float gametime;

    [Header("EVENTS")]
    [SerializeField]
    UnityEvent onTimeFinished;
    [SerializeField]
    UnityEvent onWin;
    [SerializeField]
    UnityEvent onLose;
    [SerializeField]
    UnityEvent onDraw;
    [SerializeField]
    UnityEvent onCompleteAllLevels;
    [SerializeField]
    UnityEvent onBlueTeamGoal;
    [SerializeField]
    UnityEvent onRedTeamGoal;



    /// <summary>
    /// Ensures the result is settled only once, even though ShowTime keeps running after the clock
    /// reaches zero.
    /// </summary>
    bool finishedTime;
    PlayerController player;
    /// <summary>
    /// This stays true in LEAGUE mode; InitTime clears it in BATTLE mode, where time never ends the
    /// match.
    /// </summary>
    bool canCountdown = true;


    void Start()
    {
        InitTime();
    }

    // Update is called once per frame
    void Update()
    {
        ShowTime();
    }

    void ShowTime()
    {
        if (!canCountdown)
        {
            return;
        }



        if (gametime > 0)
        {
            // With the default 180 seconds at 60 frames per second, the clock reaches zero after
            // about 10800 frames.
            gametime -= Time.deltaTime;
        }
        else
        {
            // The last frame can take the clock below zero, so it is held at 0 for display.
            gametime = 0f;
            if (!finishedTime)
            {
                finishedTime = true;
                // The outcome events run before onTimeFinished, so listeners to the latter see the
                // result already fired.
                CheckIfWinOrLose();
                onTimeFinished.Invoke();
            }
        }
    }

    void InitTime()
    {
        if (scriptableLocal.GamePlay.GameMode == GameMode.LEAGUE)
        {
            // In any mode other than LEAGUE or BATTLE, the clock starts from the inspector value
            // of gametime.
            gametime = scriptableLocal.GamePlay.TimeLeague;
        }
        else if (scriptableLocal.GamePlay.GameMode == GameMode.BATTLE)
        {
            canCountdown = false;
        }
    }


    /// <summary>
    /// Goals are counted in every mode, but the goal events fire only in LEAGUE mode.
    /// </summary>
    public void IncrementScore(Team team)
    {
        if (team == Team.BLUE)
        {
            blueTeamGoals += 1;
            if(scriptableLocal.GamePlay.GameMode == GameMode.LEAGUE)
            {
                onBlueTeamGoal.Invoke();
            }
        }
        else if (team == Team.RED)
        {
            redTeamGoals += 1;
            if(scriptableLocal.GamePlay.GameMode == GameMode.LEAGUE)
            {
                onRedTeamGoal.Invoke();
            }
        }
    }

    public int GetScore(Team team)
    {
        if (team == Team.BLUE)
        {
            return blueTeamGoals;
        }

        else if (team == Team.RED)
        {
            return redTeamGoals;
        }

        // Any team other than BLUE or RED scores 0.
        return 0;
    }


    public void AssignPlayer(PlayerController player)
    {
        this.player = player;
    }

    public PlayerController Player
    {
        get
        {
            return this.player;
        }
    }
    public float GameTime
    {
        get
        {
            return this.gametime;
        }
    }
    public int BlueTeamGoals
    {
        get
        {
            return this.blueTeamGoals;
        }
    }
    public int RedTeamGoals
    {
        get
        {
            return this.redTeamGoals;
        }
    }

    /// <summary>
    /// The player's score is compared with the other team's score: equal gives a draw, higher gives
    /// a win, lower gives a loss.
    /// </summary>
    void CheckIfWinOrLose()
    {
        Team playerTeam = Player.PlayerTeam;

        int score = GetScore(Player.PlayerTeam);

        if (playerTeam == Team.BLUE)
        {
            int redTeamScore = GetScore(Team.RED);

            if (score == redTeamScore)
            {
                onDraw.Invoke();
            }
            else if (score > redTeamScore)
            {
                if(scriptableLocal.GamePlay.GameMode == GameMode.LEAGUE)
                {
                    // If the selected stage is not in Worlds, FindIndex returns -1, so the next
                    // world becomes the first one.
                    int currentStage = scriptableLocal.Worlds.FindIndex(s => s.WorldName == scriptableUser.WorldData.SelectedStage);
                    // With Worlds A, B and C and B selected, the index is 1 and C becomes the next
                    // world; with C selected, index 3 is past the end and gives null.
                    World nextWorld = scriptableLocal.Worlds.ElementAtOrDefault(currentStage + 1);

                    if (nextWorld != null)
                    {
                        scriptableUser.WorldData.SelectedStage = nextWorld.WorldName;

                        // A null from FirstOrDefault means the world is not unlocked yet, so it is
                        // appended only once.
                        if (string.IsNullOrEmpty(scriptableUser.WorldData.Myworlds.FirstOrDefault(s => s == nextWorld.WorldName)))
                        {
                            scriptableUser.WorldData.Myworlds.Add(nextWorld.WorldName);

                        }
                    }

                    else
                    {
                        scriptableUser.WorldData.Myworlds.Clear();
                        // After the last world, the unlocked list is reset to a copy of the
                        // default user's list. The copy keeps later additions out of the default
                        // asset. SelectedStage is left as it was.
                        scriptableUser.WorldData.Myworlds = new List<string>(scriptableUserDefault.WorldData.Myworlds);
                        scriptableUser.Save();
                        onCompleteAllLevels.Invoke();
                        // Returning here skips onWin, so clearing the last world fires only
                        // onCompleteAllLevels.
                        return;
                    }
                    
                        
                    scriptableUser.Save();
                }
                onWin.Invoke();
            }
            else
            {
                onLose.Invoke();
            }

        }

        else if (playerTeam == Team.RED)
        {
            int blueTeamScore = GetScore(Team.BLUE);

            if (score == blueTeamScore)
            {
                onDraw.Invoke();
            }
            else if (score > blueTeamScore)
            {

                if(scriptableLocal.GamePlay.GameMode == GameMode.LEAGUE)
                {
                    // Same stage progression as the blue branch, for a player on the red team.
                    int currentStage = scriptableLocal.Worlds.FindIndex(s => s.WorldName == scriptableUser.WorldData.SelectedStage);
                    World nextWorld = scriptableLocal.Worlds.ElementAtOrDefault(currentStage + 1);

                    if (nextWorld != null)
                    {
                        scriptableUser.WorldData.SelectedStage = nextWorld.WorldName;

                        if (string.IsNullOrEmpty(scriptableUser.WorldData.Myworlds.FirstOrDefault(s => s == nextWorld.WorldName)))
                        {
                            scriptableUser.WorldData.Myworlds.Add(nextWorld.WorldName);

                        }
                    }
                    else
                    {
                        scriptableUser.WorldData.Myworlds.Clear();
                        scriptableUser.WorldData.Myworlds = new List<string>(scriptableUserDefault.WorldData.Myworlds);
                        scriptableUser.Save();
                        onCompleteAllLevels.Invoke();
                        return;
                    }
                    scriptableUser.Save();


                }
                onWin.Invoke();
            }
            else
            {
                onLose.Invoke();
            }
        }
    }

    /// <summary>
    /// Applies the car's forces and fires its "Stomp" animator trigger; nothing happens until a
    /// player is assigned.
    /// </summary>
    public void Trush()
    {
        if (player)
        {
            player.AddForces();
            player.Animator.SetTrigger("Stomp");
        }
    }

    public void CanRotate(bool rotate)
    {
        if(player)
        {
            player.CanRotate = rotate;
        }
    }
}
