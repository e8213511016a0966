/*
 * Drives a 2D motorbike from the arrow keys, Z and C, or from the public do/stop methods. Update
 * turns key presses into four intent flags. Unless crashed is set, FixedUpdate turns those flags
 * into pider motor speed, back-tire torque, body drag and lean torque. A CheckForGround reference
 * reports ground contact, which acceleration and braking both need. At Start the object may
 * replace itself with the bike stored in PlayerPrefs, copying its tuning values across. It then
 * polls playSound every 0.2 seconds to choose between the falling, free-spin and riding clips.
 */
using UnityEngine;

public class BikeController : MonoBehaviour
{
    public HingeJoint2D backTire;
    public HingeJoint2D pider;
    public Rigidbody2D bikeBody;
    public CheckForGround groundChecker;
    public GameObject bike1;
    public GameObject bike2;
    public GameObject bike3;
    public int myBikeNumber;
    public AudioClip freeSpinSound;
    public AudioClip ridingSound;
    public AudioClip fallingSound;

    /// <summary>
    /// These ...On flags record what FixedUpdate applied. Only brakeOn is read back, to block
    /// acceleration while braking.
    /// </summary>
    private bool accelerateOn;
    private bool brakeOn;
    private bool leanBackOn;
    private bool leanForwardOn;
    private bool crashed;
    private bool playerStarted;
    private bool freeSpinSoundIsPlaying;
    private bool ridingSoundIsPlaying;
    private bool crashedSoundPlaying;

    /// <summary>
    /// Intent flags set by keyInput or the public do/stop methods and read on each physics step.
    /// </summary>
    private bool leanBack;
    private bool leanForward;
    private bool brake;
    private bool accelerate;

    /// <summary>
    /// Set by stopSounds; once it is true, playSound returns at once.
    /// </summary>
    private bool levelFinished;

    public int maxMotorSpeed = 1500;
    /// <summary>
    /// Negative, like BackTireTorqueStep, so the limit applies to spin in the direction that torque
    /// pushes.
    /// </summary>
    public int maxBackTireTorque = -1500;
    public int maxPiderSpeed = 400;
    public int speedStepPlus = 300;
    public float BackTireTorqueStep = -50;
    public int speedStepMinus = 100;
    public int piderSpeedStepPlus = 800;
    public int brakeStep = 10;
    public float torqgueForce = 4000;


    void OnEnable()
    {

    }
    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 300;
        // May destroy this object and put the stored bike in its place.
        showSelectedBike();
        // Starts polling at once, then every 0.2 seconds. The method is named by string, so
        // renaming playSound means changing this string too.
        InvokeRepeating("playSound", 0, 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
        keyInput();
    }

    void FixedUpdate()
    {
        // Once crashed, none of the four functions run, so motor speed and drag keep whatever
        // values they last had.
        if (!crashed)
        {
            accelerateFunction();
            brakeFunction();
            leanBackFunction();
            leanForwardFunction();
        }
    }

    private void accelerateFunction()
    {
        JointMotor2D tmpMotor = pider.motor;

        // brakeOn here is the value brakeFunction left on the previous step, because brakeFunction
        // runs after this method in FixedUpdate.
        if (accelerate && !brakeOn && groundChecker.isOnGroundCheck())
        {
            callStartTimer();

            // With the defaults, this adds -50 torque each step until angularVelocity falls to
            // -1500.
            if (backTire.GetComponent<Rigidbody2D>().angularVelocity > maxBackTireTorque)
            {
                backTire.GetComponent<Rigidbody2D>().AddTorque(BackTireTorqueStep);
            }

            pider.useMotor = true;
            // In FixedUpdate, Time.deltaTime is the fixed step. At 0.02 s the speed rises by 800 *
            // 0.02 = 16 per step and reaches the 400 cap after 25 steps from zero.
            tmpMotor.motorSpeed = pider.motor.motorSpeed + (Time.deltaTime * piderSpeedStepPlus);
            // JointMotor2D is a struct, so the edited copy must be assigned back before the joint
            // changes.
            pider.motor = tmpMotor;

            if (pider.motor.motorSpeed > maxPiderSpeed)
            {
                tmpMotor.motorSpeed = maxPiderSpeed;
                pider.motor = tmpMotor;
            }
        }
        else
        {
            accelerateOn = false;
            // At a 0.02 s step this decays by 100 * 0.02 = 2 per step, floored at 0. Since the
            // motor is then switched off, this speed only sets where the next acceleration starts
            // from.
            tmpMotor.motorSpeed = pider.motor.motorSpeed - (Time.deltaTime * speedStepMinus);
            pider.motor = tmpMotor;

            if (pider.motor.motorSpeed < 0)
            {
                tmpMotor.motorSpeed = 0;
                pider.motor = tmpMotor;
            }

            // The back tire is turned only by AddTorque above, never by its own motor.
            backTire.useMotor = false;
            pider.useMotor = false;
        }
    }

    private void brakeFunction()
    {
        if (brake && groundChecker.isOnGroundCheck())
        {
            backTire.useMotor = false;
            brakeOn = true;
            // Drag grows the longer the brake is held: 10 per second, or 0.2 per 0.02 s step. It
            // drops back to 0 on release or when the bike leaves the ground.
            bikeBody.drag = bikeBody.drag + (brakeStep * (Time.deltaTime));
        }
        else
        {
            brakeOn = false;
            bikeBody.drag = 0;
        }
    }

    private void leanBackFunction()
    {
        if (leanBack)
        {
            leanBackOn = true;
            // Positive torque turns the body counterclockwise. Lean forward applies the same force
            // with the opposite sign, so holding Z and C together cancels out.
            bikeBody.AddTorque(torqgueForce);
        }
        else
        {
            leanBackOn = false;
        }
    }

    private void leanForwardFunction()
    {
        if (leanForward)
        {
            leanForwardOn = true;
            bikeBody.AddTorque(-torqgueForce);
        }
        else
        {
            leanForwardOn = false;
        }
    }

    /// <summary>
    /// Blocks all four physics functions and makes the next playSound poll start the falling clip.
    /// </summary>
    public void setCrashed(bool par)
    {
        crashed = par;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Moves the bike's x to the platform's x and keeps y and z. The collision handler below
        // does the same.
        if (other.gameObject.tag == "archplatform")
        {
            Vector3 tmp = transform.position;
            tmp.x = other.gameObject.transform.position.x;
            transform.position = tmp;
            Debug.Log("arch triggered");
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "archplatform")
        {
            Vector3 tmp = transform.position;
            tmp.x = other.gameObject.transform.position.x;
            transform.position = tmp;
            Debug.Log("arch triggered");
        }
    }

    /// <summary>
    /// Set on the first grounded acceleration and never cleared here. playSound stays silent until
    /// then.
    /// </summary>
    private void callStartTimer()
    {
        if (!playerStarted)
        {
            playerStarted = true;
        }
    }

    private void showSelectedBike()
    {
        int selectedBike;
        GameObject selectedBikeObj = gameObject;
        if (PlayerPrefs.HasKey("selectedBike"))
        {
            selectedBike = PlayerPrefs.GetInt("selectedBike");
        }
        else
        {
            // With nothing stored, bike 1 counts as chosen.
            selectedBike = 1;
        }

        // A bike that already matches the choice stays and keeps its own tuning.
        if (myBikeNumber == selectedBike)
        {
            return;
        }

        // A stored value other than 1 to 3 keeps selectedBikeObj as this object, so the copied
        // settings land on itself and it is then destroyed.
        switch (selectedBike)
        {
            case 1:
                selectedBikeObj = Instantiate(bike1, gameObject.transform.position, Quaternion.identity);
                break;

            case 2:
                selectedBikeObj = Instantiate(bike2, gameObject.transform.position, Quaternion.identity);
                break;

            case 3:
                selectedBikeObj = Instantiate(bike3, gameObject.transform.position, Quaternion.identity);
                break;
        }
        // This object's tuning is copied onto the new bike, so values set on the scene bike win
        // over the prefab's.
        BikeController bikeController = selectedBikeObj.GetComponent<BikeController>();
        bikeController.maxMotorSpeed = maxMotorSpeed;
        bikeController.maxBackTireTorque = maxBackTireTorque;
        bikeController.maxPiderSpeed = maxPiderSpeed;
        bikeController.speedStepPlus = speedStepPlus;
        bikeController.BackTireTorqueStep = BackTireTorqueStep;
        bikeController.speedStepMinus = speedStepMinus;
        bikeController.piderSpeedStepPlus = piderSpeedStepPlus;
        bikeController.brakeStep = brakeStep;
        bikeController.torqgueForce = torqgueForce;

        Destroy(gameObject);

    }

    //function plays sounds depending on players status 
    private void playSound()
    {
        // After the falling clip starts, or once the level is finished, no later poll changes the
        // audio.
        if (crashedSoundPlaying || levelFinished)
        {
            return;
        }

        if (crashed && !crashedSoundPlaying)
        {
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().volume = 10;
            GetComponent<AudioSource>().PlayOneShot(fallingSound);
            crashedSoundPlaying = true;
        }
        else if (!playerStarted)
        {
            return;
        }
        else if (backTire.GetComponent<Rigidbody2D>().velocity.magnitude <= 10)
        {
            GetComponent<AudioSource>().Stop();
            freeSpinSoundIsPlaying = false;
            ridingSoundIsPlaying = false;
        }
        else if (backTire.GetComponent<Rigidbody2D>().velocity.magnitude >= 10
            && !groundChecker.isOnGroundCheck() && !freeSpinSoundIsPlaying)
        {
            print("sound freeSpin ");
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = freeSpinSound;
            GetComponent<AudioSource>().Play();
            freeSpinSoundIsPlaying = true;
            ridingSoundIsPlaying = false;
        }
        else if (backTire.GetComponent<Rigidbody2D>().velocity.magnitude >= 10
            && groundChecker.isOnGroundCheck() && !ridingSoundIsPlaying)
        {
            print("sound riding ");
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = ridingSound;
            GetComponent<AudioSource>().Play();
            freeSpinSoundIsPlaying = false;
            ridingSoundIsPlaying = true;
        }
    }

    public void stopSounds()
    {
        // Setting this first makes every later playSound poll return before touching the audio.
        levelFinished = true;
        GetComponent<AudioSource>().Stop();
    }

    public void keyInput()
    {
        // A key press sets each flag and its release clears it. The public do/stop methods set the
        // same flags for other callers.
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            doAccelerate();
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            stopAccelerate();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            doBrake();
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            stopBrake();
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            doLeanBack();
        }
        else if (Input.GetKeyUp(KeyCode.Z))
        {
            stopLeanBack();
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            doLeanForward();
        }
        else if (Input.GetKeyUp(KeyCode.C))
        {
            stopLeanForward();
        }
    }

    public void doLeanBack()
    {
        leanBack = true;
    }

    public void stopLeanBack()
    {
        leanBack = false;
    }

    public void doLeanForward()
    {
        leanForward = true;
    }

    public void stopLeanForward()
    {
        leanForward = false;
    }

    public void doAccelerate()
    {
        accelerate = true;
    }

    public void stopAccelerate()
    {
        accelerate = false;
    }

    public void doBrake()
    {
        brake = true;
    }

    public void stopBrake()
    {
        brake = false;
    }
}
