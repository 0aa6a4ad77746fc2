/*
 * Covers the slingshot's pointer input. A press places the ball as a kinematic body and shows the
 * aim line. Dragging moves the aim circle, clamped to the area and to a two-unit pull. Release
 * makes the ball dynamic, shoots it opposite the pull and leaves a fading ghost line.
 */
using UnityEngine;
using Xunit;

public class ShotTests : GameTest
{
    [Fact]
    public void PullDrawsClampedTrajectoryAndReleaseShootsOpposite()
    {
        Reached(1);
        StartGame();
        SlingshotControl slingshot = SlingshotControl.instance;
        TrajectoryDrawer drawer = slingshot.GetComponent<TrajectoryDrawer>();
        GameObject ball = Ball;
        Rigidbody2D body = ball.GetComponent<Rigidbody2D>();

        Session.Mouse(-4, 1, true);
        Assert.True(ball.activeSelf);
        Near(new Vector2(-4, 1), ball.transform.position);
        Assert.Equal(RigidbodyType2D.Kinematic, body.bodyType);
        Assert.True(drawer.real_lineRenderer.enabled);

        Session.Mouse(-5, 0, true);
        Near(new Vector2(-5, 0), drawer.real_roundCircle.position);
        // Point 9 of the aim line is kept so that a later, different pull can be shown to redraw
        // the path.
        Vector3 firstTip = drawer.real_lineRenderer.GetPosition(9);

        // Far outside the area: clamped to its edge, then to the longest pull (2 units).
        Session.Mouse(-9, -3, true);
        Vector2 circle = drawer.real_roundCircle.position;
        Assert.Equal(2f, Vector2.Distance(new Vector2(-4, 1), circle), 3);
        Assert.InRange(circle.y, -0.5f, 1.5f);
        Assert.NotEqual(firstTip, drawer.real_lineRenderer.GetPosition(9));

        Session.Mouse(-5, 0, false);
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
        // Releasing at (-5,0) is a pull of (-1,-1) from (-4,1), about 1.41 units long. The ball
        // therefore flies along (1,1) at 10 × 1.41 / 2 ≈ 7.07, which is half of what a full
        // two-unit pull gives.
        Vector2 expected = new Vector2(1, 1).normalized * (10 * Mathf.Sqrt(2) / 2);
        Assert.Equal(expected.x, body.velocity.x, 2);
        Assert.InRange(body.velocity.y, expected.y - 0.2f, expected.y);
        Assert.True(drawer.ghost_lineRenderer.enabled);
        Assert.False(drawer.real_lineRenderer.enabled);
        Near(new Vector2(-4, 1), drawer.fadeBall_transform.position);
        Assert.Contains("[Audio] play slingshot", log);
        Session.Wait(0.6f);
        // After 0.6 s the ghost line has faded to a start alpha of 0.3.
        Assert.Equal(0.3f, drawer.ghost_lineRenderer.startColor.a, 3);
    }

    [Fact]
    public void PressInTheMarginSnapsInsideAndABallOffScreenHides()
    {
        Reached(1);
        StartGame();
        GameObject ball = Ball;

        Session.Mouse(-3.2f, 1, true);
        // A press at x = -3.2 falls in the margin, so the ball is snapped inward to just left of
        // -3.5.
        Assert.InRange(ball.transform.position.x, -3.52f, -3.5f);

        Session.Mouse(-3.2f, 1, false);

        // A full pull to the right shoots the ball left, out of the view.
        Session.Mouse(-5.8f, 0.5f, true);
        Session.Mouse(-3.8f, 0.5f, true);
        Session.Mouse(-3.8f, 0.5f, false);
        Assert.True(ball.activeSelf);
        Session.Wait(1);
        Assert.False(ball.activeSelf);
    }
}
