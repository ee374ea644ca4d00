// Stand-in for the 2D Toolkit plug-in (tk2dSprite, tk2dUIScrollableArea): the sprite keeps the
// id or name it is set to, the scroll area keeps its value. Nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
	public string spriteName = "";

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	public void SetSprite(string newSpriteName)
	{
		spriteName = newSpriteName;
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float ContentLength = 1f;
	public float Value;
}
