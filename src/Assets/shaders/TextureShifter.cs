/*
 * Scrolls the renderer's main texture with an offset recomputed from total elapsed time times
 * gameSpeed, so a change in gameSpeed jumps the offset instead of changing only the rate.
 */
using UnityEngine;

public class TextureShifter : MonoBehaviour {
    public float scrollSpeedX = 0.5f;
    public float scrollSpeedY = 0.5f;
    public Renderer rend;

    // Use this for initialization
    void Start () {
        rend = GetComponent<Renderer>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        float offsetX = Time.time * scrollSpeedX * Global.gameSpeed;
        float offsetY = Time.time * scrollSpeedY * Global.gameSpeed;
        rend.material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
    }
}
