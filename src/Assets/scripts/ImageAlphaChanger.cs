/*
 * Fades an Image linearly by addValue alpha per second while the image is enabled, using this
 * object's own Image if none is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
public class ImageAlphaChanger : MonoBehaviour
{
    public Image imageToSet;
    public float baseAlpha;
    public float addValue;

    // Use this for initialization
    void Start()
    {
        if (imageToSet== null)
        {
            imageToSet = this.GetComponent<Image>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (imageToSet!=null && imageToSet.enabled)
        {
            // With addValue -0.5, alpha goes from 1 to 0 in two seconds.
            baseAlpha += Time.deltaTime * addValue;

            Color clr = imageToSet.color;
            clr.a = baseAlpha;
            imageToSet.color = clr;
        }
    }
}
