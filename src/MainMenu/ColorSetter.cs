/*
 * Cycles a player's colour through Global.playerColors on each left-click release over this
 * object. It shows the colour on the renderer, both base and emission, and writes it into the
 * player's data slot. The player comes from the linked PlayerSetter each frame: 0 writes nothing,
 * and N writes slot N-1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSetter : MonoBehaviour {

    public Text gt;
    public TextMesh text;

    public Camera mainCam;

    public int Player = 0;

    public new Renderer renderer;

    public int colorIndex;

    public PlayerSetter playerSetter;

    public bool selected;

	// Use this for initialization
	void Start () {
        if (mainCam == null) {
            mainCam = GameObject.FindGameObjectWithTag("MenuCamera").GetComponent<Camera>();
        }
        gt = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {

        Player = playerSetter.playerInd;

        // Wraps the index before use, so a click that stepped past the last colour shows colour 0
        // on the next frame.
        if (colorIndex >= Global.playerColors.Length) {
            colorIndex = 0;
        }

        if (Player > 0) {
            Global.playerDataContainers[Player - 1].color = Global.playerColors[colorIndex];
        }

        if (colorIndex < Global.playerColors.Length) {
            renderer.material.color = Global.playerColors[colorIndex];
            renderer.material.SetColor("_EmissionColor", Global.playerColors[colorIndex]);

        }
        else
        {
            colorIndex = 0;
        }






        if (Input.GetMouseButtonUp(0)) {
            RaycastHit[] hits = Physics.RaycastAll(mainCam.ScreenPointToRay(Input.mousePosition), 10000f);


            foreach (var hit in hits) {
                if (hit.collider.gameObject == gameObject) {
                    // The index rises once for every hit on this object. RaycastAll still finds it
                    // when other colliders lie in front.
                    colorIndex = colorIndex + 1;
                }

            }

        }


	}
}
