/*
 * Runs one player's car. It reads input through a ControlSetup that it adds at Start, moves
 * between lanes by claiming LanePointBehaviour points, and handles shooting, powerups, damage,
 * points, death and respawn. It also drives the particle and UI feedback. Health, points, reload,
 * colour, name and control scheme live in Global.playerDataContainers[Player], so Player must
 * index a valid entry before Update runs. CarController and SpaceshipController read
 * movementDirection, laneIndex, isSlowing and isSpeeding from this class. Most effects are timers
 * that Update counts down by Time.deltaTime and shows while they are above zero.
 */
using UnityEngine;


public class PlayerController : MonoBehaviour
{


    /// <summary>
    /// PlayersController sets this to the slot index plus one; Update takes the control scheme from
    /// playerControl in playerDataContainers.
    /// </summary>
    public int control;

    /// <summary>
    /// Lane objects that laneIndex indexes; while the player is alive the index is clamped to this
    /// array every frame.
    /// </summary>
    public GameObject[] lanes;

    /// <summary>
    /// The lane point this car holds and drives toward; it stays marked taken while held.
    /// </summary>
    public GameObject currentLanePoint;

    public bool isSlowing;
    public bool isSpeeding;

    public GameObject projectile;

    public GameObject shieldProjectile;

    public GameObject fireball;

    public GameObject textMesh;

    /// <summary>
    /// Seconds since the last shot that reset it; shooting needs more than 0.1 s.
    /// </summary>
    float laserReload = 0;

    public TextMesh licensePlate;



    public enum MovementDirection
    {
        GoLeft, Stay, GoRight,Accelarate
    }

    public ParticleSystem damagedParticle;
    public ParticleSystem pointParticle;
    public ParticleSystem damagedShieldParticle;

    /// <summary>
    /// Countdown timers for the point, damage and shield-hit particles; each system emits while its
    /// timer is above zero.
    /// </summary>
    public float pointTime;
    public float damagedTime;
    public float damagedShieldTime;

    public GameObject playerModel;

    public CarController carController;

    public GameObject fire;

    public float fireTime;

    public string name;

    public int Player;

    public ControlSetup controlSetup;

    /// <summary>
    /// CarController treats 0 and lanes.Length-1 as the edge lanes.
    /// </summary>
    public int laneIndex = 3;

    public float blinkTime;
    public bool blinkVal;

    /// <summary>
    /// Seconds since the last hit; sufferDamage ignores any hit within 0.2 s of the previous one.
    /// </summary>
    public float sufferTime;

    /// <summary>
    /// Set on the first dead frame so the shake, hiscore check and point reset run once per death.
    /// </summary>
    public bool destroyed;

    public AudioClip explosion;

    public GameObject[] colorSetters;

    public float getHealth()
    {
        return Global.playerDataContainers[Player].health;
    }

    public void sufferDamage()
    {
        // With a Shield the hit costs no health and only flashes the shield particle, but it still
        // shakes the camera, plays the sound and restarts the grace period. Without a shield each
        // hit removes 2 health, so health can go below zero.
        if (sufferTime > 0.2&&Global.playerDataContainers[Player].health>0)
        {
            if (powerup != Global.PowerupTypes.Shield)
            {
                Global.playerDataContainers[Player].health -= 2;
                damagedTime = 0.5f;
            }
            else
            {
                damagedShieldTime = 0.07f;
            }
            Global.cameraShake = 0.3f;
            sufferTime = 0;

            SoundPlayer.PlayClipWithRandomPitch(explosion, new Vector3(0, 0, 0), new Vector2(-0.3f, 0.3f));
        }
           
    }




    public PlayerController.MovementDirection movementDirection;

    public Global.PowerupTypes powerup;
    public float powerUpTime;

    public GameObject shield;

    public GameObject destructionAnimation;

    public GameObject laser;

    public GameObject lightning;

    public GameObject lightningBeam;

    /// <summary>
    /// Lane change cooldown: a change happens only while this is below zero, and it is then reset
    /// to 0.15 s.
    /// </summary>
    public float controlTime = 1;

    /// <summary>
    /// Shot energy. Each shot spends 0.2, Update refills 0.8 per second while it is below 1, and a
    /// shot needs it above zero.
    /// </summary>
    public float reloadEnergy = 1;

    public void pickupPowerup(Global.PowerupTypes pickedUpPowerup)
    {

        // A dead player gets nothing. Otherwise the new powerup replaces any current one with a
        // full 7 s timer and scores 1 + floor(0.1 * playersSpeed); speed 35 gives 4 points.
        if (Global.playerDataContainers[Player].health > 0)
        {
            powerup = pickedUpPowerup;
            powerUpTime = powerupTimeMax;
            pointTime = 0.5f;
            Global.playerDataContainers[Player].points += 1+Mathf.FloorToInt(0.1F*Global.playersSpeed);
        }
       
    }

    public void sufferPoints()
    {
        // Scores the same as pickupPowerup but grants no powerup.
        if (Global.playerDataContainers[Player].health > 0)
        {
            pointTime = 0.5f;
            Global.playerDataContainers[Player].points += 1 + Mathf.FloorToInt(0.1F * Global.playersSpeed);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        canvasController = FindObjectOfType<CanvasController>();

        damagedParticle.enableEmission = false;
        // Update copies the player's control scheme into this component every frame.
        controlSetup = gameObject.AddComponent(typeof(ControlSetup)) as ControlSetup;

        pointParticle.enableEmission = false;
    }

    public void shoot()
    {
        fireTime = 0.1f;
        // The muzzle flash gets a random orientation for each shot and is shown for 0.1 s.
        fire.transform.eulerAngles = new Vector3(Random.value * 360, Random.value * 360, Random.value * 360);
        // Each powerup fires its own pattern: DoubleShot fires two projectiles 0.7 units apart on
        // either side, TripleShot fires three at -2, 0 and +2, and Fireball fires three fireballs
        // at one spot. Laser and Lightning spawn nothing here but still spend energy.
        if (powerup == Global.PowerupTypes.None)
        {
            if(projectile != null)
                Instantiate(projectile, transform.position, transform.rotation);
            laserReload = 0;
        }

        if (powerup == Global.PowerupTypes.DoubleShot)
        {
            if (projectile != null)
            {
                Instantiate(projectile, transform.position + new Vector3(-0.7f, 0f, 0), transform.rotation);
                Instantiate(projectile, transform.position + new Vector3(0.7f, 0f, 0), transform.rotation);
            }
            laserReload = 0;
        }
        if (powerup == Global.PowerupTypes.TripleShot)
        {
            if (projectile != null)
            {
                Instantiate(projectile, transform.position + new Vector3(-2f, 0f, 0), transform.rotation);
                Instantiate(projectile, transform.position + new Vector3(2f, 0f, 0), transform.rotation);
                Instantiate(projectile, transform.position, transform.rotation);
            }
            laserReload = 0;
        }

        if (powerup == Global.PowerupTypes.Fireball)
        {
            if (fireball != null)
            {

                Instantiate(fireball, transform.position, transform.rotation);
                Instantiate(fireball, transform.position, transform.rotation);
                Instantiate(fireball, transform.position, transform.rotation);
            }
            laserReload = 0;
        }



        if (powerup == Global.PowerupTypes.Shield)
        {
            if (shieldProjectile != null)
            {
                Instantiate(shieldProjectile, transform.position, transform.rotation);
            }
            laserReload = 0;
        }


        reloadEnergy -= 0.2f;
    }



    public AudioClip thunder;
    public AudioClip hiscore;

    /// <summary>
    /// Seconds since the last lightning strike; strikes come at most every 0.05 s.
    /// </summary>
    float lightningReload;

    public GameObject powerupBar;
    public GameObject powerupBarInside;

    /// <summary>
    /// Length in seconds of every powerup, and the value the bar fill is divided by.
    /// </summary>
    private float powerupTimeMax=7;
    // Update is called once per frame
    void Update()
    {


        lightningReload += Time.deltaTime;

        if (powerup != Global.PowerupTypes.None)
        {
            weaponShower.text = powerup.ToString();
        }
        else
        {
            weaponShower.text="";
        }

        if (getHealth() <= 0)
        {
            powerUpTime = 0;
            weaponShower.text = "";
        }

        powerupBar.active = powerUpTime > 0;

        if (powerUpTime > 0)
        {
            Vector3 barScale = powerupBarInside.transform.localScale;

             // The bar width is the fraction of powerup time left; 3.5 s of 7 gives scale 0.5.
             barScale.x = (powerUpTime/ powerupTimeMax);
            powerupBarInside.transform.localScale = barScale;
        }


        laser.active = powerup == Global.PowerupTypes.Laser;

        lightningBeam.active = powerup == Global.PowerupTypes.Lightning;
        lightning.active = powerup == Global.PowerupTypes.Lightning;


        // F5 grants Lightning for a full powerup period.
        if (Input.GetKeyUp(KeyCode.F5))
        {
            powerup = Global.PowerupTypes.Lightning;
            powerUpTime = powerupTimeMax;
        }

        if (powerup == Global.PowerupTypes.Lightning && lightningReload > 0.05f)
        {
            // Lightning destroys the first object tagged Obstacle that is returned, anywhere in
            // the scene. Destroy takes effect at the end of the frame, so its position can still
            // be read for the spawned effect.
            GameObject[] lightningobs = GameObject.FindGameObjectsWithTag("Obstacle");

            if (lightningobs.Length != 0)
            {
                GameObject targetObstacle = lightningobs[0];
                Destroy(targetObstacle);
                SoundPlayer.PlayClipWithRandomPitch(thunder, new Vector3(0, 0, 0), new Vector2(-0.3f, 0.3f));
                GameObject lightningObject = Instantiate(lightningInstance);
                lightningObject.transform.position = targetObstacle.transform.position;
                lightningReload = 0;
            }
        }

        if (reloadEnergy < 1)
        {
            reloadEnergy += Time.deltaTime * 0.8f;
        }



        // Reload is stored as 0 to 5 by truncation; energy 0.59 stores 2.
        Global.playerDataContainers[Player].reload = (int)(reloadEnergy*5);


        controlSetup.control= Global.playerDataContainers[Player].playerControl;

        shield.active = powerup == Global.PowerupTypes.Shield;

        // The timer keeps falling after expiry, and the powerup resets to None whenever it is at
        // or below zero; that is why every grant sets it to powerupTimeMax.
        powerUpTime -= Time.deltaTime;
        if (powerUpTime <= 0)
        {
            powerup = Global.PowerupTypes.None;
        }

        for (int i = 0; i < colorSetters.Length; i++)
        {
            colorSetters[i].GetComponent<Renderer>().material.color = Global.playerDataContainers[Player].color;
        }

        // F3 sets health to zero, which starts the death sequence below.
        if (Input.GetKeyUp(KeyCode.F3))
        {
            Global.playerDataContainers[Player].health = 0;
        }

        sufferTime += Time.deltaTime;

        blinkTime += Time.deltaTime;


        // While the player is dead the blink interval shrinks by 0.025 s per toggle until it is no
        // longer above 0.05 s. Each frame alive resets it to 0.25 s.
        if (blinkTime > blinkTimeSize)
        {
            if (blinkTimeSize > 0.05)
                blinkTimeSize -= 0.025f;
            blinkVal = !blinkVal;
            blinkTime = 0;
        }

        if (Global.playerDataContainers[Player].health > 0)
        {
            playerModel.SetActive(true);
            destructionAnimation.SetActive(false);
            blinkTimeSize = 0.25f;
        }

        if (Global.playerDataContainers[Player].health <= 0)
        {



            if (destroyed == false)
            {

                Global.cameraShake = 0.5f;

                // A new record must beat Global.hiscore and be non-zero. The points are zeroed
                // afterwards whether or not it was a record.
                if (Global.hiscore < Global.playerDataContainers[Player].points && Global.playerDataContainers[Player].points != 0)
                {
                    canvasController.animateHiscore();
                    SoundPlayer.PlayClipWithRandomPitch(hiscore, new Vector3(0, 0, 0), new Vector2(-0.04f, 0.04f));
                    Global.hiscore = Global.playerDataContainers[Player].points;
                    Global.hiscoreTime = 2;
                    Debug.Log("New Highscore");
                }
                Debug.Log("Destroyed");
                Global.playerDataContainers[Player].points = 0;
            }
            destroyed = true;

            // destroyedTime counts time spent dead. It starts at 1 for the first death and at 0
            // after each respawn, so the destruction animation lasts 1.5 s the first time and 2.5
            // s after that. After the animation the model blinks until respawn.
            if (destroyedTime > 2.5)
            {
                playerModel.SetActive(blinkVal);
            }
            else
            {
                destructionAnimation.SetActive(true);
                playerModel.SetActive(false);
            }
        }

        if (Global.playerDataContainers[Player].health <= 0)
        {
            destroyedTime += Time.deltaTime;
        }

        // After 5 s dead the player respawns with maxHealth, and destroyed clears so the next
        // death runs its one-time block again.
        if (destroyedTime > 5)
        {
            destroyed = false;
            Global.playerDataContainers[Player].health = Global.playerDataContainers[Player].maxHealth;
            destroyedTime = 0;
        }





        pointTime -= Time.deltaTime;
        if (pointTime > 0)
        {
            pointParticle.enableEmission = true;
        }
        else
        {
            pointParticle.enableEmission = false;
        }

        damagedTime -= Time.deltaTime;
        damagedShieldTime -= Time.deltaTime;

        if (damagedTime > 0)
        {
            damagedParticle.enableEmission = true;
        }
        else
        {
            damagedParticle.enableEmission = false;
        }

        if (damagedShieldTime > 0)
        {
            damagedShieldParticle.enableEmission = true;
        }
        else
        {
            damagedShieldParticle.enableEmission = false;
        }





        laserReload += Time.deltaTime;

        licensePlate.text = Global.playerDataContainers[Player].name;

        if (Global.playerDataContainers[Player].health > 0)
        {
            if (Global.actualWorld < 0)
            {
                Global.actualWorld = 2;
            }
            // The cooldown stops falling at -1.
            if (controlTime > -1)
            {
                controlTime -= Time.deltaTime;
            }
            // Holding a direction changes lane once per 0.15 s. movementDirection is set every
            // frame the direction is held, so the models lean even during the cooldown.
            if (controlSetup.pushedLeft())
            {
                if (controlTime < 0)
                {
                    laneIndex--;
                    controlTime = 0.15f;
                }
                movementDirection = MovementDirection.GoLeft;
            }
            // The throw input discards the current powerup.
            if (controlSetup.pushedThrow())
            {
                powerUpTime = 0;
                powerup = Global.PowerupTypes.None;
            }
            if (controlSetup.pushedRight())
            {
                if (controlTime < 0)
                {
                    laneIndex++;
                    controlTime = 0.15f;
                }
                movementDirection = MovementDirection.GoRight;
            }

            if (controlSetup.pushedRight() == false && controlSetup.pushedLeft() == false)
            {
                movementDirection = MovementDirection.Stay;
            }

            if (Input.GetKey(KeyCode.S) && Global.playersSpeed > Global.playerMinSpeed)
            {
                isSlowing = true;
                Global.playersSpeed -= 10* Time.deltaTime;
            }

            Global.currentLane = laneIndex;

        
            isSlowing = false;

            isSpeeding = false;

            if ((movementDirection == MovementDirection.GoLeft || movementDirection == MovementDirection.GoRight) == false)
            {
                movementDirection = MovementDirection.Stay;
            }



            // Accelerating raises speed by 2 per second up to playerMaxSpeed; otherwise speed
            // falls by 5 per second down to playerMinSpeed. Either step can pass the bound by one
            // frame.
            if (controlSetup.pushedAccelerate())
            {
                isSpeeding = true;
                if (Global.playersSpeed < Global.playerMaxSpeed)
                {
                    Global.playersSpeed += 2 * Time.deltaTime;
                }
            }
            else if (Global.playersSpeed > Global.playerMinSpeed)
            {
                isSlowing = true;
                Global.playersSpeed -= 5 * Time.deltaTime;
            }

            fireTime -= Time.deltaTime;
            fire.active = fireTime > 0;

            if (controlSetup.pushedShoot() && laserReload > 0.1f && reloadEnergy>0)
            {
                shoot();
            }

            // Clamping runs after the input step, so pushing toward an edge keeps the index in
            // range.
            if (laneIndex < 0)
            {
                laneIndex = 0;
            }

            if (laneIndex > lanes.Length - 1)
            {
                laneIndex = lanes.Length - 1;
            }


            if (lanes[laneIndex] != null)
            {


                if (lanes[laneIndex] != null)
                {
                    if (lanes[laneIndex].GetComponent<LaneBehaviour>() != null)
                    {
                        // Each free point found releases the point held so far and claims itself.
                        // After the loop the car holds the last point that was free, or keeps its
                        // old point if none was free.
                        for (int i = 0; i < lanes[laneIndex].GetComponent<LaneBehaviour>().LanePoints.Length; i++)
                        {

                            if (lanes[laneIndex].GetComponent<LaneBehaviour>().LanePoints[i].GetComponent<LanePointBehaviour>().taken == false)
                            {
                                if (currentLanePoint != null)
                                {
                                    currentLanePoint.GetComponent<LanePointBehaviour>().taken = false;
                                }
                                currentLanePoint = lanes[laneIndex].GetComponent<LaneBehaviour>().LanePoints[i];
                                lanes[laneIndex].GetComponent<LaneBehaviour>().LanePoints[i].GetComponent<LanePointBehaviour>().taken = true;
                            }
                        }
                    }
                }




                Vector3 otherPosition = currentLanePoint.gameObject.transform.position;

                // Moves toward the held point at 12 units per second, whatever the game speed.
                transform.position = Vector3.MoveTowards(transform.position, otherPosition, Time.deltaTime * 1.2f * 10);
            }
        }




    }


    public float destroyedTime=1;


    /// <summary>
    /// Blink interval in seconds: 0.25 while alive, shrinking while dead.
    /// </summary>
    public float blinkTimeSize=0.25f;

    public GameObject lightningInstance;

    public UnityEngine.TextMesh weaponShower;

    /// <summary>
    /// Found at Start and used to play the hiscore animation.
    /// </summary>
    public CanvasController canvasController;
}
