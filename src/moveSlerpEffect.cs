/*
 * Holds bounds, a direction flag and a target point set in the Inspector; the SlerpEffectMove
 * coroutine reads only dirRightTrue and changes no position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class moveSlerpEffect : MonoBehaviour
{

    public float pointTop;
    public float  pointDown;
    public bool dirRightTrue;
    public float pointLeft;
    public float pointRight;
    public Vector2 targetFish;
    private void Start()
    {

    }

    IEnumerator SlerpEffectMove()
    {
        while (true)
        {
            if (dirRightTrue)
            {
                continue;
            }

            yield return null;
        }
    }
}
