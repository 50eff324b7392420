/*
 * Animates an Image through a sprite sequence while on and hides it while off. A frame advances
 * each time changeTex, which grows by changeSpeed per second, passes 1. Playback runs forward or
 * backward, looping or clamping at the end. Start shows the last sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovingLetter : MonoBehaviour {

    public Image img;

    public Sprite[] Images;

    private float changeTex;

    public float changeSpeed=1f;

    private int curs;

    public bool on;
    public bool backWards;

    public bool stopAtTheEnd=false;

    void Start() {
        img.sprite = Images[Images.Length - 1];
        if (backWards) {
            // Backward playback starts one past the last index, so the first step lands on the
            // last sprite.
            curs = Images.Length;
        }
    }
    void Update() {
        if (on) {
            changeTex += Time.deltaTime * changeSpeed;


            // Example: changeSpeed 4 advances about four frames per second.
            if (changeTex > 1) {

                if (!backWards) {
                    curs++;
                } else {
                    curs--;
                }

                if (!backWards) {
                    if (curs >= Images.Length && !stopAtTheEnd) {
                        curs = 0;
                    }

                    if (curs >= Images.Length && stopAtTheEnd) {
                        curs = Images.Length-1;
                    }
                }

                if (backWards) {
                    if (curs <= 0 && !stopAtTheEnd) {
                        curs = Images.Length;
                    }

                    if (curs <= 0 && stopAtTheEnd) {
                        curs = 0;
                    }
                }




                changeTex = 0f;
            }

            // curs can equal Images.Length after a backward wrap. This check then keeps the
            // previous sprite instead of reading past the end of the array.
            if (curs < Images.Length) {
                img.sprite = Images[curs];
            }
            img.enabled = true;
        }
        else
        {
            img.enabled = false;
        }
        

    }
}
