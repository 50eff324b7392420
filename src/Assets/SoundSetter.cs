/*
 * Copies the options slider value, unscaled, into Global.soundVolume whenever the slider changes;
 * nothing is copied before the first change.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSetter : MonoBehaviour
{


    [Header("Settings")]

    public Slider mainSlider;


    // Use this for initialization
    public void Start()
    {

        mainSlider.onValueChanged.AddListener((v) =>
        {
            ValueChangeCheck();
        });

    }



    public void ValueChangeCheck()
    {
        Global.soundVolume = mainSlider.value;
    }
}
