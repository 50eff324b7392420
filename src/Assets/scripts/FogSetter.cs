using UnityEngine;
using UnityEngine.UI;

public class FogSetter : MonoBehaviour {
    public Color color;
    public bool enableFog;
    public float distance=120;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
    
        // Writes global fog every frame, overriding any other script that set it earlier in the
        // frame.
        RenderSettings.fogColor = color;
        RenderSettings.fog = enableFog;
        RenderSettings.fogEndDistance = distance;

    }
}
