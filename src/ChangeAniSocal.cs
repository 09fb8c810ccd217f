/*
 * Each Changesocal call flips the RectTransform's x scale: -1, then 1, and so on, starting again
 * after every enable.
 */
using UnityEngine;

public class ChangeAniSocal : MonoBehaviour
{
	public RectTransform anivectorySocal;
	public int isright = 1;
	public int tempdir = -1;

	void Changesocal()
	{
		ChangesocalNum();
		anivectorySocal.localScale = new Vector3(isright, 1, 1);
	}
	void ChangesocalNum()
	{
		isright = tempdir;
		tempdir = isright * -1;

	}

	//重置方向
	void OnEnable()
	{
		isright = 1;
		tempdir = -1;
	}
}
