/*
 * Checks how each ball kind answers hits from the player's car. The constructor starts a match and
 * keeps its player. It then destroys the match's own ball so that only the balls each test makes
 * are in play. Most tests hit a ball a set number of times and read its velocity, position or
 * scale afterwards. Several tests show that a kind changes its behaviour only from the hit after
 * five.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BallTests : Scene
{
    readonly Game.Match match;
    readonly PlayerController player;

    public BallTests()
    {
        match = Match();
        player = match.GamePlay.Player;
        // Destroy takes effect only when a frame runs, so the frame here leaves no stray ball for
        // FindAll<BallBehaviour> to count in the Boom test.
        Object.Destroy(match.Balls.Ball.gameObject);
        Engine.Frame(0.02f);
    }

    /// <summary>
    /// Makes a ball of the given kind and hits it count times with the player's car, all within one
    /// frame.
    /// </summary>
    BallBehaviour Hits(BallType kind, int count)
    {
        BallBehaviour ball = Ball(kind);
        for (int i = 0; i < count; i++) Hit(ball, player);
        return ball;
    }

    [Fact]
    public void PlayerAndAreaContactsPushTheBallAway()
    {
        BallBehaviour ball = Hits(BallType.NORMAL, 1);
        Vector3 pushed = ball.RigiBody.velocity;
        // A plain hit pushes the ball straight along +z, with no sideways part, and records the
        // hitting car as the ball's player.
        Assert.InRange(pushed.z, 0.3f, 0.6f);
        Assert.Equal(0, pushed.x);
        Assert.Equal(player.transform, ball.Player);

        var area = new GameObject("Wall") { tag = "Area" };
        // The contact point lies 0.5 to the ball's +x side, so the ball must leave towards -x. The
        // ball's player is not replaced by an Area contact.
        ball.gameObject.SendMessage("OnCollisionEnter", new Collision(area, ball.transform.position + new Vector3(0.5f, 0, 0)));
        Assert.True(ball.RigiBody.velocity.x < 0);
        Assert.Equal(player.transform, ball.Player);

        Vector3 before = ball.RigiBody.velocity;
        // An untagged object counts as neither player nor area, so the velocity must stay exactly
        // as it was.
        ball.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Ground"), Vector3.zero));
        Assert.Equal(before, ball.RigiBody.velocity);
    }

    [Fact]
    public void FastRaisesItsForceUpToMaxHit()
    {
        BallBehaviour ball = Ball(BallType.FAST);
        // A force of 10 makes each hit's speed read as a multiple of ten. Zeroing the velocity
        // before every hit keeps each reading to a single push.
        Inspector.Set(ball, ("forcePerHit", 10f));
        float[] speeds = Enumerable.Range(0, 7).Select(_ =>
        {
            ball.RigiBody.velocity = Vector3.zero;
            Hit(ball, player);
            return ball.RigiBody.velocity.z;
        }).ToArray();

        // Truncating to tens absorbs small excess, so 52.3 reads as 50. The force grows by 10 for
        // five hits and then stays at 50.
        Assert.Equal(new[] { 10, 20, 30, 40, 50, 50, 50 }, speeds.Select(s => (int)s / 10 * 10));
    }

    [Fact]
    public void TeleportJumpsOnTheHitAfterMaxHitAndCountsAgain()
    {
        // Five hits leave the teleport ball at the origin; it has not jumped yet.
        BallBehaviour ball = Hits(BallType.TELEPORT, 5);
        Assert.Equal(Vector3.zero, ball.transform.position);

        Hit(ball, player);
        Vector3 jumped = ball.transform.position;
        Assert.NotEqual(Vector3.zero, jumped);
        // The jump target lies within ±15 on x and ±10 on z.
        Assert.InRange(jumped.x, -15, 15);
        Assert.InRange(jumped.z, -10, 10);

        // The count starts over after a jump, so five more hits keep the ball in place and the
        // next one moves it again.
        for (int i = 0; i < 5; i++) Hit(ball, player);
        Assert.Equal(jumped, ball.transform.position);
        Hit(ball, player);
        Assert.NotEqual(jumped, ball.transform.position);
    }

    [Fact]
    public void BoomExplodesAfterMaxHitAndAnotherBallComes()
    {
        // Five hits make no explosion yet; the effect is looked for through its
        // CFX_AutoDestructShuriken component.
        BallBehaviour ball = Hits(BallType.BOOM, 5);
        Assert.Empty(FindAll<CFX_AutoDestructShuriken>());

        Hit(ball, player);
        // After a sixth player hit, a hit from the match's last CPU car follows. A frame then lets
        // the destroy take effect, leaving one effect, the old ball gone and exactly one
        // replacement ball.
        Hit(ball, match.Cars.Cars.Last());
        Engine.Frame(0.02f);

        Assert.Single(FindAll<CFX_AutoDestructShuriken>());
        Assert.False(ball);
        Assert.Single(FindAll<BallBehaviour>());
    }

    [Fact]
    public void AnimateDriftsToTheClosestGoalAfterMaxHit()
    {
        BallBehaviour ball = Ball(BallType.ANIMATE);
        ball.transform.position = new Vector3(0, 0, 2);
        // Kinematic keeps physics from moving the ball, so any change in z comes from the drift
        // alone.
        ball.RigiBody.isKinematic = true;
        for (int i = 0; i < 5; i++) Hit(ball, player);
        Engine.Frame(1f);
        Assert.Equal(2, ball.transform.position.z);

        Hit(ball, player);
        Engine.Frame(1f);
        // One second after the sixth hit the ball has moved from z 2 to z 3, to three decimal
        // places.
        Assert.Equal(3, ball.transform.position.z, 3);
    }

    [Fact]
    public void ExpandGrowsPerHitUpToMaxHit()
    {
        // Seven hits go past the limit, so the scale shows the capped size of 1.5 on each axis.
        BallBehaviour ball = Hits(BallType.EXPAND, 7);

        Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), ball.transform.localScale);
    }

    [Fact]
    public void StopAndBoingActOnSomeHits()
    {
        BallBehaviour stop = Ball(BallType.STOP);
        bool stopped = false;
        // Stop acts only on some hits, so the loop needs only one of ten hits to have zeroed the
        // velocity.
        for (int i = 0; i < 10; i++)
        {
            Hit(stop, player);
            stopped |= stop.RigiBody.velocity == Vector3.zero;
        }
        Assert.True(stopped);

        BallBehaviour boing = Hits(BallType.BOING, 10);
        Assert.True(boing.RigiBody.velocity.x > 0);
    }
}
