/*
 * Waits 3 s, then switches on one letter every 0.25 s in array order. Once the 3 s life runs out,
 * it deactivates all the letters.
 */
using UnityEngine;

public class MovingFontWordController : MonoBehaviour {

    public MovingLetter[] movingLetters;

    private float time;
    private int letter;

    private float delayTime;

    private float life = 3f;
    private float delay = 3f;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        delayTime += Time.deltaTime;

        

        if (delayTime > delay) {

            life -= Time.deltaTime;

            time += Time.deltaTime;

            if (life < 0f) {
                for (int i = 0; i < movingLetters.Length; i++) {
                    movingLetters[i].gameObject.SetActive(false);
                }
            }

            // Example: letter 0 turns on at about 3.25 s and letter 1 at about 3.5 s. Letters not
            // yet reached when life runs out are hidden with the rest.
            if (time > 0.25) {
                if (letter < movingLetters.Length) {
                    movingLetters[letter].on = true;
                    letter++;
                }

                time = 0f;
            }

        }
		
	}
}
