using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds an AudioSource for the inspector and has no behaviour of its own.
/// </summary>
public class AudioSourceController : MonoBehaviour
{ 
    public AudioSource audioSource;

    // Use this for initialization
    void Start ()
    {
      
    }
	
	// Update is called once per frame
	void Update ()
    {
  
    }
}
