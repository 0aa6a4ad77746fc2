using System.Linq;
using UnityEngine;
using Xunit;

public class MechanicsTests : GameTest
{
    [Fact]
    public void ButtonSwitchesFanAndMoverByCodeThenLetsGo()
    {
        Reached(3);
        StartGame();
        FanScript fan = InView<FanScript>().Single();
        TransformSequenceObject mover = InView<TransformSequenceObject>().Single();
        float rest = mover.controlTransform.localPosition.y;

        Session.Drag(-4, 1, -5.1f, -0.1f, 2.5f);
        Assert.True(fan.fanWindZoneObj.activeSelf);
        Assert.Equal(rest + 1, mover.controlTransform.localPosition.y, 2);

        Session.Wait(2.5f);
        Assert.False(fan.fanWindZoneObj.activeSelf);
        Assert.Equal(rest, mover.controlTransform.localPosition.y, 2);

        // A new aim lets the button go while the mover still waits out its start delay.
        Session.Drag(-4, 1, -5.1f, -0.1f, 0);
        for (int i = 0; i < 300 && !fan.fanWindZoneObj.activeSelf; i++) Session.Frame();
        Session.Mouse(-4, 1, true);
        Session.Wait(1.5f);
        Assert.Equal(rest, mover.controlTransform.localPosition.y, 2);
    }

    [Fact]
    public void AutomaticFanAndMoverRunByThemselves()
    {
        Reached(5);
        Session.Start();
        FanScript fan = InView<FanScript>().Single();
        Transform wall = InView<TransformSequenceObject>().Single().controlTransform;
        Quaternion wings = fan.fanWingsRoot.localRotation;

        // Start delay 0.5 s, 1.5 s to move 2 units left, 0.5 s at the end, back at twice the speed.
        Session.Wait(1);
        Assert.True(fan.fanWindZoneObj.activeSelf);
        Assert.NotEqual(wings, fan.fanWingsRoot.localRotation);
        Assert.InRange(wall.position.x, -4.9f, -3.1f);
        Session.Wait(1.25f);
        Assert.Equal(-5f, wall.position.x, 2);
        Session.Wait(1.25f);
        Assert.Equal(-3f, wall.position.x, 2);
    }

    /// <summary>Shoots with this pull and gives the most that the ball's upward speed grows in
    /// one frame of its flight, before it nears the ground; gravity alone makes it negative.</summary>
    static float Lift(float pull)
    {
        Rigidbody2D ball = Ball.GetComponent<Rigidbody2D>();
        Session.Drag(-4, 1, -4 - pull, 1 - pull, 0);
        float most = float.MinValue;
        for (int i = 0; i < 120 && ball.gameObject.activeSelf && ball.transform.position.y > -3; i++)
        {
            float before = ball.velocity.y;
            Session.Frame();
            most = Mathf.Max(most, ball.velocity.y - before);
        }
        return most;
    }

    [Fact]
    public void RunningFanBlowsTheBallUpAndAStoppedOneDoesNot()
    {
        // Level 5's automatic fan keeps running through the shot that flies over it.
        Reached(5);
        StartGame();
        Assert.True(Lift(1.4f) > 0);
        Assert.True(InView<FanScript>().Single().fanWindZoneObj.activeSelf);

        // Level 3's fan waits for its button, so a ball falling through its wind zone falls on.
        Reached(3);
        StartGame();
        Assert.True(Lift(0.5f) < 0);
    }

    [Fact]
    public void PortalSendsTheBallOutOfItsPartnerWithItsVelocityTurned()
    {
        Reached(4);
        StartGame();
        Portal entry = InView<Portal>().Single(p => p.transform.eulerAngles.z > 45);
        Rigidbody2D ball = Ball.GetComponent<Rigidbody2D>();

        Session.Drag(-4, 1, -5.1f, -0.1f, 0);
        Vector2 last = ball.velocity, lastPos = ball.transform.position;
        for (int i = 0; i < 120 && Vector2.Distance(lastPos, ball.transform.position) < 2; i++)
        {
            last = ball.velocity;
            lastPos = ball.transform.position;
            Session.Frame();
        }
        Assert.True(Vector2.Distance(entry.otherPortal.transform.position, ball.transform.position) < 1);
        Near(new Vector2(last.y, -last.x), ball.velocity, 0.3f);
    }
}
