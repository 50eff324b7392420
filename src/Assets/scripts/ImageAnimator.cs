/*
 * Steps an Image through a sprite list, either looping or holding at the end, running forwards or
 * backwards from the last sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageAnimator : MonoBehaviour
{
    public Image img;
    public Sprite[] Images;

    float changeTex;
    int curs;
    public float changeSpeed=1;
    public bool backWards;
    public bool stopAtTheEnd;


    // Use this for initialization
    void Start ()
    {
        if(backWards)
        {
            curs = Images.Length - 1;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
            if (backWards)
            {
                changeTex-= Time.deltaTime * changeSpeed;
            }
            else {
                changeTex += Time.deltaTime * changeSpeed;
            }


            // changeTex moves by changeSpeed per second and resets to 0 on each step, so
            // changeSpeed 10 gives a new sprite about every tenth of a second.
            if (Mathf.Abs(changeTex) > 1)
            {
           

            if (!backWards)
                {
                    curs++;
                }
                else
                {
                    curs--;
                }

                if (!backWards)
                {
                    if (curs >= Images.Length && !stopAtTheEnd)
                    {
                        curs = 0;
                    }

                    if (curs >= Images.Length && stopAtTheEnd)
                    {
                        curs = Images.Length - 1;
                    }
                }

                if (backWards)
                {
                    // Going backwards, looping wraps from below 0 to the last sprite, while
                    // stopping holds at sprite 0.
                    if (curs <0 && !stopAtTheEnd)
                    {
                        curs = Images.Length - 1;
                    }

                    if (curs <=0 && stopAtTheEnd)
                    {
                        curs = 0;
                    }
                }

            changeTex = 0;
            }
        // The sprite is set every frame, so Images needs at least one entry.
        img.sprite = Images[curs];
        
	}
}
