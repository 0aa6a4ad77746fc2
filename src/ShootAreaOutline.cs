using UnityEngine;
using BRIVONOR;

public class ShootAreaOutline : BaseMonoBehaviour
{
	public Transform outLineRootTrans;

    [Space]
    [Header("Line Sprite")]
    public Sprite spr_line;
    
    float lineSpriteWidth = 0.08f, lineSpriteHeight = 0.08f;

	float areaSpriteWidth, areaSpriteHeight;

	[Header("Outline Size")]
	public float lineHeight = 0.2f;
	public float lineWidth = 0.5f;
	public float lineSpace = 0.2f;
	public float outLinePadding = 0.1f;

    public override void Awake()
    {
        base.Awake();
        
        lineSpriteWidth = spr_line.bounds.size.x;
        lineSpriteHeight = spr_line.bounds.size.y;
		areaSpriteWidth = GetComponentInChildren<SpriteRenderer>().sprite.bounds.size.x;
		areaSpriteHeight = GetComponentInChildren<SpriteRenderer>().sprite.bounds.size.y;
    }

    public void DrawOutline()
    {
        DeactiveAllOutLine();

		// The background sprite's world size is padded by outLinePadding so the dashes sit just
		// outside the area.
		float parentWidth = t_transform.GetChild(0).localScale.x * areaSpriteWidth + outLinePadding;
		float parentHeight = t_transform.GetChild(0).localScale.y * areaSpriteHeight + outLinePadding;

		//T o p  a n d  b o t t o m    l i n e .
		float posStartLineTopBot =  - parentWidth / 2f + lineWidth / 2f;
		// Dash count is floored. For example, width 2.1 gives (int)(2.1/0.7) = 3 dashes.
		int numLine = (int)(parentWidth / (lineWidth + lineSpace));
		// Leftover width is spread across the gaps. In the example, (2.1 − 1.9)/2 + 0.2 = 0.3 gap,
		// so the dashes end flush with both corners. A single dash has no gap to spread.
		float space = (parentWidth - (lineWidth * numLine + lineSpace * (numLine - 1))) / Mathf.Max(1, numLine - 1) + lineSpace;
		for(int i = 0; i < numLine; i++)
		{
			CreateLine(new Vector2(posStartLineTopBot + (lineWidth + space) * i, parentHeight / 2f - lineHeight / 2f), 0f);
			CreateLine(new Vector2(posStartLineTopBot + (lineWidth + space) * i, -parentHeight / 2f + lineHeight / 2f), 0f);
		}

		//L e f t   a n d   R i g h t   l i n e .
		float posStartLineLeftRight = parentHeight / 2f - lineWidth / 2f;
		numLine = (int)(parentHeight / (lineWidth + lineSpace));
		space = (parentHeight - (lineWidth * numLine + lineSpace * (numLine - 1))) / Mathf.Max(1, numLine - 1) + lineSpace;
		for(int i = 0; i < numLine; i++)
		{
			// Side dashes are rotated 90°, so lineHeight becomes their thickness along x.
			CreateLine(new Vector2(parentWidth / 2f - lineHeight / 2f, posStartLineLeftRight - (lineWidth + space) * i), 90f);
			CreateLine(new Vector2(-parentWidth / 2f + lineHeight / 2f, posStartLineLeftRight - (lineWidth + space) * i), 90f);
		}
    }

    void CreateLine(Vector2 position, float rotation)
    {
        Transform line = PoolingHelper.SpawnObject(ObjectPoolID.Outline).transform;
        line.SetParent(outLineRootTrans);
        // The scale turns the sprite's native size into lineWidth by lineHeight world units.
        line.localScale = new Vector2 (lineWidth / lineSpriteWidth, lineHeight / lineSpriteHeight);
		line.localRotation = Quaternion.Euler(new Vector3(0, 0, rotation));
        line.localPosition = position;
    }

    void DeactiveAllOutLine()
    {
        // Old dashes are hidden and not destroyed, which returns them to use by the pool.
        for(int i = 0; i < outLineRootTrans.childCount; i++)
        {
            outLineRootTrans.GetChild(i).gameObject.SetActive(false);
        }
    }
}
