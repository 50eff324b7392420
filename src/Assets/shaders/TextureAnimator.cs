/*
 * Cycles a renderer's main texture, and also its emission map when glowing, through a texture
 * list. It advances about every 1/changeSpeed seconds and loops, optionally from a random starting
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextureAnimator : MonoBehaviour
{
    Image img;
    Renderer rend;

    public Texture[] Images;

    float changeTex;
    public float changeSpeed=1;
    public bool glowing;
    int curs;
    public bool randomBeginning;

    // Use this for initialization
    void Start ()
    {
        rend = this.gameObject.GetComponent<Renderer>();

        if(randomBeginning)
        {
            // The integer Random.Range excludes its upper bound, so the start is 0 to Length - 1.
            curs=Random.Range(0, Images.Length);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
            changeTex+=(Time.deltaTime * changeSpeed);

            if (changeTex > 1)
            {
                curs++;

                if (curs >= Images.Length)
                {
                    curs = 0;
                }

                changeTex = 0;
            }

            // With an empty list curs stays 0 and no texture is set.
            if (curs < Images.Length)
            {
            if (glowing)
            {
                rend.material.SetTexture("_EmissionMap", Images[curs]);
            }

            rend.material.SetTexture("_MainTex", Images[curs]);
        }
    }
}
