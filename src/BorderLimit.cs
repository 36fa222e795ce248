/*
 * At startup, moves this object's x to the world x of the screen's right edge, keeps its y and
 * sets z to 0.
 */
using UnityEngine;

public class BorderLimit : MonoBehaviour {


    void Awake()
    {
        Vector2 rPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0f, -10f));
        transform.position = new Vector3(rPos.x, transform.position.y, 0f);

    }
}
