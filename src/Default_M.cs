/*
 * Gives the sprite a new material that uses the built-in Sprites/Default shader.
 */
using UnityEngine;

public class Default_M : MonoBehaviour
{
	void Awake()
	{
		gameObject.GetComponent<SpriteRenderer>().material = new Material(Shader.Find("Sprites/Default"));
	}
}
