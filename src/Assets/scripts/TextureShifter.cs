/*
 * Scrolls the renderer's main texture by adding to its offset each frame, scaled by gameSpeed, so
 * speed changes alter the scroll rate without jumping the offset.
 */
using UnityEngine;

public class BackgroundTextureShifter : MonoBehaviour {
    public float scrollSpeedX = 0.5f;
    public float scrollSpeedY = 0.5f;
    public Renderer rend;

    float valueX;
    float valueY;
    // Use this for initialization
    void Start () {
        rend = GetComponent<Renderer>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        valueX += Time.deltaTime * scrollSpeedX * Global.gameSpeed;
        valueY += Time.deltaTime * scrollSpeedY * Global.gameSpeed;

        rend.material.SetTextureOffset("_MainTex", new Vector2(valueX, valueY));
    }
}
