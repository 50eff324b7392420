/*
 * Editable name field. A left-click release on this object selects it. While selected, typed
 * characters are appended, backspace removes the last character, and Enter or Return deselects.
 * Every frame the text is copied into Global.playerDataContainers[Player - 1].name, so Player is
 * one-based and must be at least 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextSetter : MonoBehaviour {

    public Text gt;
    public TextMesh text;

    public Camera mainCam;

    public int Player=0;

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
        Global.playerDataContainers[Player - 1].name = text.text.ToString();

        if (selected) {
            foreach (char c in Input.inputString) {
                if (c == "\b"[0])
                {
                    // Backspace on empty text does nothing, which avoids a Substring with length
                    // -1.
                    if (text.text.Length != 0)
                        text.text = text.text.Substring(0, text.text.Length - 1);
                }
                else
                {
                    if (c == "\n"[0] || c == "\r"[0])
                    {
                        selected = false;
                    }else
                        text.text += c.ToString();
                }
            }
        }


        if (Input.GetMouseButtonUp(0)) {
            RaycastHit[] hits = Physics.RaycastAll(mainCam.ScreenPointToRay(Input.mousePosition), 10000f);

            // Any left-click release deselects first and reselects only if the ray hit this
            // object, so clicking elsewhere ends editing.
            selected = false;

            foreach (var hit in hits) {
                if (hit.collider.gameObject == gameObject) {
                    selected = true;
                }

            }
        }


	}
}
