/*
 * Gives a stage's spawn points for the player, the enemy, the ball and each team's AI cars, and
 * the two teams. The teams default to BLUE for the player and RED for the enemy and have no
 * setters, so only serialized values change them. Instance comes from Singleton, caching the first
 * stage found.
 */
using UnityEngine;

public class StageBehaviour : Singleton<StageBehaviour>
{
    [Header("POINTS")]
    [SerializeField]
    Transform start;
    [SerializeField]
    Transform startEnemy;
    [SerializeField]
    Transform ball;
    [SerializeField]
    Transform[] blueAIStarPoints;
    [SerializeField]
    Transform[] redAIStarPoints;

    [Header("TEAMS")]
    [SerializeField]
    Team playerTeam = Team.BLUE;
    [SerializeField]
    Team enemyTeam = Team.RED;

    public Transform Start
    {
        get
        {
            return this.start;
        }
    }

    public Transform StartEnemy
    {
        get
        {
            return this.startEnemy;
        }
    }

    public Transform Ball
    {
        get
        {
            return this.ball;
        }
    }

    public Transform[] BlueAIStarPoints
    {
        get
        {
            return this.blueAIStarPoints;
        }
    }

    public Transform[] RedAIStarPoints
    {
        get
        {
            return this.redAIStarPoints;
        }
    }

    public Team PlayerTeam
    {
        get
        {
            return this.playerTeam;
        }
    }

    public Team EnemyTeam
    {
        get
        {
            return this.enemyTeam;
        }
    }
}
