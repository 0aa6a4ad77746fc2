using System.Linq;
using UnityEngine;
using Xunit;

public class LevelBuildTests : GameTest
{
    static T Only<T>(float minX, float maxX) where T : Component
    {
        return Host.AllObjects().Select(g => g.GetComponent<T>())
            .Single(c => c != null && c.transform.position.x > minX && c.transform.position.x < maxX);
    }

    [Fact]
    public void LevelObjectsComeFromTheirFilesPlacedAndSetUp()
    {
        Reached(5);
        DataManager.SaveLevelState(3, LevelState.PERFECT);
        DataManager.SetLastestLevel(4);
        StartGame();

        // Level 4 in view: shoot area with its dashes, ground clipped to the camera, walls, portals.
        ShootArea area = InView<ShootArea>().Single();
        Assert.Equal(new Vector2(-5, 0.5f), (Vector2)area.transform.position);
        Transform dashes = area.GetComponent<ShootAreaOutline>().outLineRootTrans;
        Assert.True(dashes.childCount > 10);
        Assert.All(dashes.Cast<Transform>(), d => Assert.InRange(d.position.x, -6.7f, -3.3f));
        Assert.Equal(16f, InView<GroundScript>().Single().wallSize, 3);
        WallScript wall = InView<WallScript>().Single(w => !(w is GroundScript) && !(w is Portal));
        Assert.Equal(90f, wall.transform.eulerAngles.z, 2);
        Assert.Equal(5.5f, wall.GetComponent<BoxCollider2D>().size.x, 3);
        Portal[] portals = InView<Portal>().ToArray();
        Assert.Equal(2, portals.Length);
        Assert.Same(portals[1], portals[0].otherPortal);
        Assert.Same(portals[0], portals[1].otherPortal);

        // Goal boxes show their number and the sprite of their saved rating.
        GoalBox box3 = Only<GoalBox>(-20, -10), box4 = Only<GoalBox>(-8, 8);
        Assert.Equal("3", box3.tmLevelNumber.text);
        Assert.Equal("box_perfect", box3.boxTranform.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("box_normal", box4.boxTranform.GetComponent<SpriteRenderer>().sprite.name);

        // Level 3: fan and button with their codes and sizes, a switched moving wall.
        FanScript fan = Only<FanScript>(-20, -10);
        Assert.Equal(1, fan.activeCode);
        Assert.False(fan.fanWindZoneObj.activeSelf);
        Assert.Equal(new Vector2(1.5f, 4), fan.fanWindZoneObj.GetComponent<PolygonCollider2D>().GetPath(0)[2]);
        Assert.Equal(20f, fan.fanWindZoneObj.GetComponent<AreaEffector2D>().forceMagnitude);
        ButtonScript button = Only<ButtonScript>(-20, -10);
        Assert.Equal(3f, button.activeTime);
        Assert.Equal(1, button.activeCode);

        // Level 5: the moving object drives the wall it names; the star sits under the empty transform.
        TransformSequenceObject mover = Only<TransformSequenceObject>(10, 30);
        Assert.NotNull(mover.controlTransform.GetComponent<WallScript>());
        IncrediblePoint star = Only<IncrediblePoint>(10, 30);
        Assert.NotNull(star.transform.parent.GetComponent<EmptyTransform>());
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), star.transform.localPosition);

        // A side short enough for a single dash still gets it on the outline.
        area.Initialize(new ShootAreaData(area.transform, 3, 0.5f, 0));
        Assert.All(dashes.Cast<Transform>().Where(d => d.gameObject.activeSelf), d => Assert.InRange(d.position.y, 0f, 1f));
    }
}
