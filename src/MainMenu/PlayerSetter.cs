using UnityEngine;

public class PlayerSetter : MonoBehaviour {

    /// <summary>
    /// A 1-based player index read by ColorSetter; 0 writes no colour.
    /// </summary>
    public int playerInd;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
