/*
 * Builds each level object prefab in code and returns them as the startup pool list that both
 * scenes hand to PoolingSystem. Pools makes every prefab through Prefab, fills in its components
 * and child pieces, and pairs it with an ObjectPoolID and a starting count. Wall and Effect hold
 * the construction that several prefabs share. Sizes follow the sprites' 100 pixels per unit, so
 * colliders and child offsets line up with the blank art: a 150 pixel wide box puts its side walls
 * at ±0.75.
 */
using UnityEngine;

/// <summary>
/// The level object prefabs and the pools that hold them, as the prefab files and the pooling
/// system's inspector would give them. Art is blank placeholders.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Each prefab starts as an empty GameObject passed through Host.MakePrefab; components are
    /// added to the returned object afterwards.
    /// </summary>
    static GameObject Prefab(string name) { return Host.MakePrefab(new GameObject(name)); }

    static StartupPool Pool(ObjectPoolID id, int amount, GameObject prefab)
    {
        return new StartupPool { id = id, amount = amount, prefab = prefab };
    }

    /// <summary>
    /// T must derive from WallScript, which lets GroundScript and Portal reuse this. Side sprites
    /// are 25 by 50 pixels (0.25 by 0.5 units) and the centre is 100 by 50 (1 by 0.5), matching the
    /// 1 by 0.5 box on walls and platforms. All three pieces start at the local origin.
    /// </summary>
    static T Wall<T>(GameObject go, float size) where T : WallScript
    {
        Sprite side = Make.Sprite("wall_side", 25, 50), center = Make.Sprite("wall_center", 100, 50);
        T wall = Make.Add<T>(go);
        wall.leftPiece = Make.SpriteObj("Left", go.transform, side).transform;
        wall.centerPiece = Make.SpriteObj("Center", go.transform, center).transform;
        wall.rightPiece = Make.SpriteObj("Right", go.transform, side).transform;
        wall.wallSize = size;
        return wall;
    }

    public static StartupPool[] Pools()
    {
        // Shoot area: background first, so GetComponentInChildren finds it, then the outline root.
        GameObject shootArea = Prefab("ShootArea");
        // The background shows at alpha 0.2.
        Make.SpriteObj("Background", shootArea.transform, Make.Sprite("shoot_area", 100, 100)).color = new Color(1, 1, 1, 0.2f);
        ShootArea area = Make.Add<ShootArea>(shootArea);
        ShootAreaOutline outline = Make.Add<ShootAreaOutline>(shootArea);
        outline.outLineRootTrans = Make.Obj("Outline", shootArea.transform).transform;
        outline.spr_line = Make.Sprite("dash", 8, 8);
        outline.lineHeight = 0.08f; outline.lineWidth = 0.3f; outline.lineSpace = 0.15f; outline.outLinePadding = 0.1f;
        area.width = 3; area.height = 2;

        GameObject dash = Prefab("Dash");
        Make.Add<SpriteRenderer>(dash).sprite = Make.Sprite("dash", 8, 8);

        // Wall and GroundPlatform get the same box and size 2; they differ only in script type.
        GameObject wall = Prefab("Wall");
        Make.Box(wall, 1, 0.5f, false);
        Wall<WallScript>(wall, 2);

        GameObject platform = Prefab("GroundPlatform");
        Make.Box(platform, 1, 0.5f, false);
        Wall<GroundScript>(platform, 2);

        GameObject ground = Prefab("GameGround");
        // Only a script with groundPosY -4; no sprite or collider.
        Make.Add<GameGround>(ground).groundPosY = -4f;

        GameObject portal = Prefab("Portal");
        // A thin trigger tagged Portal, size 1.5.
        Make.Box(portal, 1, 0.2f, true, GameTag.Portal);
        Wall<Portal>(portal, 1.5f);

        // Goal box: open at the top, solid walls tagged Goal (a touch rates GOOD), a trigger inside.
        GameObject box = Prefab("GoalBox");
        GoalBox goal = Make.Add<GoalBox>(box);
        GoalBoxFlash flash = Make.Add<GoalBoxFlash>(box);
        SpriteRenderer boxSprite = Make.SpriteObj("Box", box.transform, Make.Sprite("box", 150, 120));
        goal.boxTranform = boxSprite.transform;
        // The box sprite is 150 by 120 pixels, 1.5 by 1.2 units, so walls at ±0.75 stand on its
        // side edges and are as tall as the box. The bottom sits at -0.55 and the trigger inside
        // at -0.25.
        Make.Box(Make.Obj("LeftWall", box.transform, -0.75f, 0), 0.15f, 1.2f, false, GameTag.Goal);
        Make.Box(Make.Obj("RightWall", box.transform, 0.75f, 0), 0.15f, 1.2f, false, GameTag.Goal);
        Make.Box(Make.Obj("Bottom", box.transform, 0, -0.55f), 1.6f, 0.15f, false, GameTag.Goal);
        Make.Box(Make.Obj("GoalTrigger", box.transform, 0, -0.25f), 1.2f, 0.3f, true, GameTag.Goal);
        Sprite door = Make.Sprite("door", 75, 15);
        // Each door is 75 pixels (0.75 units) wide and sits on the box's top edge at y 0.6.
        goal.leftBoxDoor = Make.SpriteObj("LeftDoor", box.transform, door, -0.75f, 0.6f).transform;
        goal.rightBoxDoor = Make.SpriteObj("RightDoor", box.transform, door, 0.75f, 0.6f).transform;
        goal.tmLevelNumber = Make.Add<TextMesh>(Make.Obj("LevelNumber", box.transform, 0, 0));
        // The four sets share one door sprite and differ in box sprite and text colour.
        goal.normalBoxSprite = new GoalBox.BoxSprite { box = Make.Sprite("box_normal", 150, 120), door = door, textColor = Color.white };
        goal.goodBoxSprite = new GoalBox.BoxSprite { box = Make.Sprite("box_good", 150, 120), door = door, textColor = Color.green };
        goal.perfectBoxSprite = new GoalBox.BoxSprite { box = Make.Sprite("box_perfect", 150, 120), door = door, textColor = Color.yellow };
        goal.incredibleBoxSprite = new GoalBox.BoxSprite { box = Make.Sprite("box_incredible", 150, 120), door = door, textColor = Color.red };
        goal.reverseTime = 0.3f; goal.closeTime = 0.25f;
        flash.goalBoxSprites = new[] { boxSprite };
        flash.collideFlashColor = Color.white; flash.winFlashColor = Color.yellow;
        // A collide flash runs 0.05 + 0.05 + 0.1 = 0.2 s; a win flash runs 0.1 + 0.2 + 0.3 = 0.6
        // s.
        flash.collideFlashTimeIn = 0.05f; flash.collideFlashTime = 0.05f; flash.collideFlashTimeOut = 0.1f;
        flash.winFlashTimeIn = 0.1f; flash.winFlashTime = 0.2f; flash.winFlashTimeOut = 0.3f;

        // Star: the trigger sits on the shown point, so a hidden star cannot be collected.
        GameObject star = Prefab("IncrediblePoint");
        IncrediblePoint point = Make.Add<IncrediblePoint>(star);
        point.pointSpriteRenderer = Make.SpriteObj("Point", star.transform, Make.Sprite("star", 40, 40));
        point.pointGameObject = point.pointSpriteRenderer.gameObject;
        Make.Add<CircleCollider2D>(point.pointGameObject).isTrigger = true;
        // Radius 0.25 reaches slightly past the 40 pixel sprite, whose half width is 0.2.
        point.pointGameObject.GetComponent<CircleCollider2D>().radius = 0.25f;
        point.pointGameObject.tag = GameTag.Incredible;
        point.colorOn = Color.yellow; point.colorOff = Color.gray;

        GameObject fan = Prefab("Fan");
        Make.SpriteObj("Body", fan.transform, Make.Sprite("fan", 100, 40));
        FanScript fanScript = Make.Add<FanScript>(fan);
        fanScript.fanWingsRoot = Make.SpriteObj("Wings", fan.transform, Make.Sprite("wings", 80, 20)).transform;
        // The trigger polygon and AreaEffector2D share one child, held in fanWindZoneObj; the
        // wings are a separate child spun at 720.
        fanScript.fanWindZoneObj = Make.Obj("WindZone", fan.transform);
        Make.Add<PolygonCollider2D>(fanScript.fanWindZoneObj).isTrigger = true;
        Make.Add<AreaEffector2D>(fanScript.fanWindZoneObj);
        fanScript.rotateSpeed = 720; fanScript.speedUpTime = 0.5f; fanScript.slowDownTime = 0.5f;

        GameObject button = Prefab("Button");
        Make.SpriteObj("Base", button.transform, Make.Sprite("button_base", 80, 20));
        ButtonScript buttonScript = Make.Add<ButtonScript>(button);
        buttonScript.buttonTop = Make.SpriteObj("Top", button.transform, Make.Sprite("button_top", 60, 20), 0, 0.15f).transform;
        // The trigger sits on the top piece, 0.15 above the base and tagged Button. A press moves
        // it up to 0.02 in 0.1 s.
        Make.Box(buttonScript.buttonTop.gameObject, 0.6f, 0.3f, true, GameTag.Button);
        buttonScript.maxPressPosition = 0.02f; buttonScript.pushTime = 0.1f;

        GameObject empty = Prefab("EmptyTransform");
        Make.Add<EmptyTransform>(empty);

        GameObject sequence = Prefab("SequenceTransform");
        // A prefab stores an unset array as empty, never null.
        Make.Add<TransformSequenceObject>(sequence).transformTweens = new TransformTween[0];

        GameObject cover = Prefab("CoverImage");
        Make.Add<SpriteRenderer>(cover).sprite = Make.Sprite("cover", 100, 100);
        CoverImageScript coverScript = Make.Add<CoverImageScript>(cover);
        // A lock icon child; paddingLeft is 1.5 and lockIconSize 0.8.
        coverScript.lockIcon_transform = Make.SpriteObj("Lock", cover.transform, Make.Sprite("lock", 100, 100)).transform;
        coverScript.paddingLeft = 1.5f; coverScript.lockIconSize = 0.8f;

        // Seventeen pools, each ObjectPoolID listed once. The dash outline pool is the largest at
        // 120, then walls and platforms at 12.
        return new[]
        {
            Pool(ObjectPoolID.Box, 4, box),
            Pool(ObjectPoolID.Fan, 4, fan),
            Pool(ObjectPoolID.ShootArea, 6, shootArea),
            Pool(ObjectPoolID.Button, 4, button),
            Pool(ObjectPoolID.Portal, 6, portal),
            Pool(ObjectPoolID.EmptyTransform, 4, empty),
            Pool(ObjectPoolID.Wall, 12, wall),
            Pool(ObjectPoolID.GroundPlatform, 12, platform),
            Pool(ObjectPoolID.GameGround, 4, ground),
            Pool(ObjectPoolID.Outline, 120, dash),
            Pool(ObjectPoolID.IncrediblePoint, 10, star),
            Pool(ObjectPoolID.SequenceTransform, 4, sequence),
            Pool(ObjectPoolID.CoverImage, 4, cover),
            Pool(ObjectPoolID.FX_Star, 4, Effect("FX_Star")),
            Pool(ObjectPoolID.FX_GoalGood, 2, Effect("FX_GoalGood")),
            Pool(ObjectPoolID.FX_GoalPerfect, 2, Effect("FX_GoalPerfect")),
            Pool(ObjectPoolID.FX_GoalIncredible, 2, Effect("FX_GoalIncredible")),
        };
    }

    /// <summary>
    /// Each effect prefab is only a 50 by 50 sprite carrying the effect's name.
    /// </summary>
    static GameObject Effect(string name)
    {
        GameObject fx = Prefab(name);
        Make.Add<SpriteRenderer>(fx).sprite = Make.Sprite(name, 50, 50);
        return fx;
    }
}
