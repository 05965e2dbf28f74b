/*
 * Scrolls the first material's main texture by subtracting Speed times frame time from the offset
 * each frame, so the scroll rate does not depend on frame rate.
 */
using UnityEngine;

public class testuv : MonoBehaviour
{
    public Vector2 Speed;
    float x;
    float y;

    public void Update()
    {
        x -= Speed.x * Time.deltaTime;
        y -= Speed.y * Time.deltaTime;
        GetComponent<Renderer>().materials[0].SetTextureOffset("_MainTex", new Vector2(x, y));
    }
}
