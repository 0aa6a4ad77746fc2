/*
 * Lays out a wall of adjustable width from three sprites: two end caps kept at natural size, and a
 * centre piece stretched to fill the gap, with the box collider sized to the full width. Awake
 * caches the sprite sizes that SetupWall needs, so SetupWall must run after Awake. OnValidate
 * repeats the layout with freshly read sizes for inspector edits. Initialize takes the width from
 * WallData, and SaveObject writes it back.
 */
using BRIVONOR;
using UnityEngine;

public class WallScript : BaseObject
{
    #region Components declear
    public Transform leftPiece, centerPiece, rightPiece;
    #endregion

    #region Properties declear
    [Header("Wall size")]
    [Range(0, 20f)]
    public float wallSize;

    //Extend variable
    private float sideSpriteWidth;
    private float centerSpriteWidth;
    private float wallSpriteHeight;
    private BoxCollider2D t_boxCollider2D;
    #endregion

    #region Init
    public override void Awake()
    {
        base.Awake();
        CalculateWallSpriteSize();
        t_boxCollider2D = GetComponent<BoxCollider2D>();
    }

    private void CalculateWallSpriteSize()
    {
        sideSpriteWidth = leftPiece.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        centerSpriteWidth = centerPiece.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        // Widths use unscaled sprite bounds because SetupWall overwrites the x scales. The height
        // includes the centre piece's y scale.
        wallSpriteHeight = centerPiece.GetComponent<SpriteRenderer>().sprite.bounds.size.y * centerPiece.localScale.y;
    }

    public void Initialize(WallData data)
    {
        wallSize = data.wallSize;
        SetupWall();
    }
    #endregion

    #region Set wall
    public void SetupWall(float wallSize)
    {
        this.wallSize = wallSize;
        SetupWall();
    }

    //Call after change wallSize real time
    public void SetupWall()
    {
        float remainWallSize = wallSize;
        // For example, with caps 0.5 wide, a centre 1 wide and wallSize 4, 3 remains: the centre
        // is scaled to 3 and the caps sit at x = ±1.5.
        remainWallSize -= sideSpriteWidth * 2;
        // If the two caps are wider than the wall, as at wallSize 0.8, they are hidden and the
        // centre alone is scaled to 0.8.
        if (remainWallSize < 0)
        {
            leftPiece.localScale = Vector3.zero;
            rightPiece.localScale = Vector3.zero;
            centerPiece.SetScaleX(wallSize / centerSpriteWidth);
        }
        else
        {
            leftPiece.localScale = Vector3.one;
            rightPiece.localScale = Vector3.one;
            centerPiece.SetScaleX(remainWallSize / centerSpriteWidth);
            leftPiece.SetLocalX(-remainWallSize / 2);
            rightPiece.SetLocalX(remainWallSize / 2);
        }
        // The collider always spans the full wallSize, whether or not the caps are shown.
        t_boxCollider2D.size = new Vector2(wallSize, wallSpriteHeight);
    }
    #endregion

    #region Save
    public override void SaveObject()
    {
        // Inactive walls are left out of the saved level.
        if (!t_gameObject.activeInHierarchy) return;
        WallData data = new WallData(t_transform, wallSize);
        LevelEditHelper.GetCurrentLevelData().wallData.AddNew(data);
    }
    #endregion

    #region Edit in editor mode
    private void OnValidate()
    {
        //Cannot get the reference yet
        if (leftPiece == null) return;

        //Local variable
        float sideSpriteWidth, centerSpriteWidth, wallSpriteHeight;
        // Sizes are read into locals because in edit mode Awake has not run to fill the cached
        // fields.
        sideSpriteWidth = leftPiece.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        centerSpriteWidth = centerPiece.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        wallSpriteHeight = centerPiece.GetComponent<SpriteRenderer>().sprite.bounds.size.y * centerPiece.localScale.y;

        float remainWallSize = wallSize;
        remainWallSize -= sideSpriteWidth * 2;
        if (remainWallSize < 0)
        {
            leftPiece.localScale = Vector2.zero;
            rightPiece.localScale = Vector2.zero;
            centerPiece.SetScaleX(wallSize / centerSpriteWidth);
        }
        else
        {
            leftPiece.localScale = Vector2.one;
            rightPiece.localScale = Vector2.one;
            centerPiece.SetScaleX(remainWallSize / centerSpriteWidth);
            leftPiece.SetLocalX(-remainWallSize / 2);
            rightPiece.SetLocalX(remainWallSize / 2);
        }
        GetComponent<BoxCollider2D>().size = new Vector2(wallSize, wallSpriteHeight);
    }
    #endregion

}
