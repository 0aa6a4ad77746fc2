/*
 * Ground piece whose editor save writes nothing; GameGround saves the layout.
 */
using UnityEngine;

public class GroundScript : WallScript
{
	public override void SaveObject()
	{

	}
}
