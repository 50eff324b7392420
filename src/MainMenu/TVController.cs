using UnityEngine;

public class TVController : MonoBehaviour {

    public GameObject vhsMenu;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The menu shows only until a game start begins.
        vhsMenu.active = !Global.gameStartStarted;
	}
}
