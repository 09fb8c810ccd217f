using UnityEngine;

/// <summary>
/// A trigger box that shows its children when the player enters it.
/// </summary>
public class TriggerChildSetActiveTrue : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
}
