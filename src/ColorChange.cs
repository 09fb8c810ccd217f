/*
 * When the player enters, every listed sprite except the last gets lastColor with its collider on,
 * and the last gets firstColor with its collider off; both lists need matching, non-empty entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorChange : MonoBehaviour
{
	public Color firstColor;
	public Color lastColor;
	int listNum;
	public List<SpriteRenderer> ObjectSpriteList;
	public List<BoxCollider2D> ColliderBoxList;
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			listNum = ObjectSpriteList.Count;
			for (int i = 0; i < listNum - 1; i++)
			{
				ObjectSpriteList[i].color = lastColor;
				ColliderBoxList[i].enabled = true;
			}
			ObjectSpriteList[listNum - 1].color = firstColor;
			ColliderBoxList[listNum - 1].enabled = false;

		}
	}

}
