using UnityEngine;

public class PlayerDataContainer : MonoBehaviour
{
    public int health = 10;
    public int maxHealth = 10;
    public Color color=Color.magenta;
    public string name;
    public int points;
    public int reload;
    public Global.PlayerControl playerControl;

    // Use this for initialization
    void Start () {
        // Refills health to maxHealth at start, replacing any value set beforehand.
        health = maxHealth;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
