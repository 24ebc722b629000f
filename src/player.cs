/*
 * Runs the player character. FixedUpdate pushes the rigidbody toward the shared level speed.
 * Update animates a sprite strip by shifting the texture offset and turns button presses into Jump
 * coroutines. The collision callbacks swap between the running, jumping and landing materials and
 * track whether the player stands on a platform. The gameSettings component holds the shared
 * state: this class reads speed and levelMoving from it and writes back distance, velocity, frame
 * rate, the double-jump flag and the last platform.
 */
using UnityEngine;
using System.Collections;

public class player : MonoBehaviour {

    public float speed;
    public Vector3 jumpSpeed;
    public Vector3 doubleJumpSpeed;
    /// <summary>
    /// A grounded jump, a landing or leaving a platform from above sets it to 1, and the double
    /// jump sets it to 0.
    /// </summary>
    public int jumpsAllowed;
    bool grounded;
    gameSettings gameSettings;
    gameSounds gameSounds;

    // animations
    public float frameRate; // defines how often texture is updated
    public float frameFire;
    bool metronome;
    /// <summary>
    /// Offset step per frame: 0.125 is one of eight running frames, and 0.16666 is one of six
    /// jumping or landing frames.
    /// </summary>
    float materialOffsetRunning = 0.125f;
    float materialOffsetJumping = 0.16666f;
    float materialOffsetLanding = 0.16666f;

    public int frameCountRunning;
    public int frameCountJumping;
    public int frameCountLanding;

    public int frame; // stores current frame of texture - only used for checks

    public Material materialRunning;
    public Material materialJumping;
    public Material materialLanding;

    public float maxSpeed;
    public float pixelOffset;

    public float currentSpeed;

    bool done;

    public bool firing;
    public bool landing;

    GameObject currentPlatform;

    public bool jumping;

    public void Awake()
    {
        GameObject gameObj = GameObject.Find("script helper");
        gameSettings = (gameSettings)gameObj.GetComponent("gameSettings");

        gameObj = GameObject.Find("Main Camera");
        gameSounds = (gameSounds)gameObj.GetComponent("gameSounds");

    }

    public void Start()
    {
        if (!gameSettings.levelMoving) frameFire = 0;
    }

    public void Update()
    {
        if (Time.time >= frameFire)
        {

            // A frameRate of 500 marks a stopped level, so no further tick is scheduled.
            if (gameSettings.levelMoving && frameRate < 499) frameFire = Time.time + frameRate;

            if (jumping)
            {
                GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(pixelOffset, 0));
                // 0.833 is the sixth jumping frame (5 × 0.16666), so the offset stops there and
                // the pose holds.
                if (pixelOffset >= 0.833f)
                {
                    frame = frameCountJumping;
                }
                else pixelOffset += materialOffsetJumping;
            }
            else if (landing)
            {
                GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(pixelOffset, 0));
                // frame is not advanced here, so only the offset moves, and OnCollisionEnter waits
                // on that offset to end the landing.
                if (frame > frameCountLanding)
                {
                    frame = frameCountLanding;
                }
                else pixelOffset += materialOffsetLanding;
            }
            else if (frameRate > 0 && frameRate < 1)
            {

                GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(pixelOffset, 0));
                // frame counts up and wraps to 0 after passing frameCountRunning, while the offset
                // keeps adding 0.125.
                if (frame > frameCountRunning)
                {
                    frame = 0;

                }
                else frame++;
                pixelOffset += materialOffsetRunning;
            }

         }

        // Brings an out-of-range rate, such as the 500 of a stopped level, back to 0.125 before
        // the speed-based choice below.
        if (frameRate < 0 || frameRate > 1) frameRate = 0.125f;

        if (gameSettings.levelMoving)
        {

            // Faster runs animate faster: speed 2 gives 0.1 s per frame, 4 gives 0.05 and 6 gives
            // 0.03, while exactly 5 keeps the rate from the line above.
            if (currentSpeed < 3) frameRate = 0.1f;

            else
            if (currentSpeed < 5) frameRate = 0.05f;

            else
                if (currentSpeed > 5) frameRate = 0.03f;

        }else frameRate = 500;
                
        if (Input.GetButtonDown("Jump") && gameSettings.levelMoving)
            StartCoroutine(Jump());


        if (Input.GetButtonDown("Fire1") && gameSettings.levelMoving && !firing)
        {
            firing = true;
            StartCoroutine(Jump());
        }

        if (Input.GetButtonUp("Fire1")) firing = false;
        
        gameSettings.distanceTravelled = transform.localPosition.x;
        
        if (jumpsAllowed > 0) 
            gameSettings.powerup_doubleJump = true;
        else
            gameSettings.powerup_doubleJump = false;

        gameSettings.playerVelocity = rigidbody.velocity;
        gameSettings.frameRate = frameRate;

    }

    public IEnumerator Jump()
    {
        if (grounded)
        {
            frame = 0;
            pixelOffset = 0;
            gameSounds.Jump();

            rigidbody.AddForce(jumpSpeed, ForceMode.Impulse);

            grounded = false;
            jumpsAllowed = 1;

        }
        else
            if (!grounded && jumpsAllowed == 1)
            {
                frame = 0;
                pixelOffset = 0;

                Vector3 velocity = rigidbody.velocity;
                // Zeroing the vertical velocity first makes the height of the double jump
                // independent of how fast the player was falling or rising.
                velocity.y = 0;
                rigidbody.velocity = velocity;

                gameSounds.Jump();

                rigidbody.AddForce(doubleJumpSpeed, ForceMode.Impulse);
                jumpsAllowed = 0;
            }

        yield return null;
    }


    public void FixedUpdate()
    {
        currentSpeed = rigidbody.velocity.x;

        if (gameSettings.levelMoving)
        {
            speed = gameSettings.speed;
            maxSpeed = speed;

            // Forward push happens only while grounded and at or below speed. Above speed, an
            // opposite acceleration brakes: speed 6 and velocity 7 apply −6.
            if (grounded)
                if (rigidbody.velocity.x <= speed)
                    rigidbody.AddForce(speed, 0, 0, ForceMode.Acceleration);
            
            
            if (rigidbody.velocity.x > speed)
                rigidbody.AddForce(-speed, 0, 0, ForceMode.Acceleration);

        }

        
        if (transform.position.x >= (gameSettings.levelLength + gameSettings.offsetWidth) && done == false)
        {
            done = true;
        }
    }

    public IEnumerator OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("platform"))
        {
            currentPlatform = collision.gameObject.transform.parent.gameObject;
            pixelOffset = 0;
            frame = 0;
            GetComponent<Renderer>().material = materialLanding;

            jumping = false; 
            landing = true;

            // Only contact from above grounds the player, while hitting a platform from the side
            // or below still plays the landing animation.
            if (transform.position.y > currentPlatform.transform.position.y)
            {
                grounded = true;
                jumpsAllowed = 1;
                gameSounds.Land();
            }
            
			while (pixelOffset <= 0.8333f) yield return null;
			
			// Once the landing ticks in Update push pixelOffset past 0.8333, after about six steps
			// of 0.16666, the running material returns.
			GetComponent<Renderer>().material = materialRunning;
            landing = false;
            pixelOffset = 0;
        }
       
        
    }
   
    public void OnCollisionStay(Collision collision)
    {
        // Relies on currentPlatform from an earlier platform contact, and any touching collider
        // keeps the player grounded while above it.
        if (transform.position.y > currentPlatform.transform.position.y)
        {
            grounded = true;
            jumpsAllowed = 1;
        }
    }
    
    public void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("platform"))
        {
            GetComponent<Renderer>().material = materialJumping;
            pixelOffset = 0;
            frame = 0;
            
            jumping = true;
            landing = false;

            // grounded stays true for 0.05 s after leaving, so a jump pressed in that window still
            // takes the grounded branch.
            StartCoroutine(GroundedFalse());

            if (transform.position.y > collision.transform.position.y)
            {
                jumpsAllowed = 1;
            }

            gameSettings.lastPlatform = collision.transform;
            
        }

    }
    
    public IEnumerator GroundedFalse()
    {
        yield return new WaitForSeconds(0.05f);
        grounded = false;
    }

}
