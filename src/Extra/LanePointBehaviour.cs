using UnityEngine;

public class LanePointBehaviour : MonoBehaviour {

    public bool taken;
    public Renderer rend;

	// Use this for initialization
	void Start () {
        rend = gameObject.GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
        rend.enabled = taken;
        // This overrides the line above, so the renderer ends every frame disabled whatever taken
        // is.
        rend.enabled = false;
	}
}
