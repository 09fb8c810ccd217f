using GameStart;
using UnityEngine;

/// <summary>
/// Level objects are built as a stage carries them: under an inactive root, fields set, then switched
/// on beside the start's scene. Contacts come from the stand-in's physics.
/// </summary>
public abstract class LevelTest : SceneTest
{
    protected readonly GameObject level = new GameObject("Level");

    protected LevelTest()
    {
        level.SetActive(false);
    }

    protected static GameObject Obj(string name, Transform parent, float x, float y)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    protected GameObject Obj(string name, float x, float y) => Obj(name, level.transform, x, y);

    protected static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>A plain Player body of 1 x 1, for components that need nothing of HeroMove.</summary>
    protected Rigidbody2D Runner(float x, float y, float gravity = 1)
    {
        var go = Obj("Runner", null, x, y);
        go.tag = "Player";
        go.layer = Scene.PlayerLayer;
        Box(go, 1, 1);
        var body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = gravity;
        return body;
    }

    protected void Go()
    {
        level.SetActive(true);
        Host.Step();
    }
}
