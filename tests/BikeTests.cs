/*
 * Drives BikeController through Scene's simulated host and asserts motor speeds, drag, lean rates
 * and sounds. Each test builds a fresh bike with Bike, then lands its ground checker, presses keys
 * or calls the do* methods, and advances fixed steps. Later asserts depend on the steps counted
 * before them. The three AudioClip fields are compared by reference, so the asserts can tell which
 * sound the bike chose.
 */
using UnityEngine;
using Xunit;

public class BikeTests : Scene
{
    readonly AudioClip riding = new AudioClip(), freeSpin = new AudioClip(), falling = new AudioClip();

    /// <summary>
    /// Builds the hierarchy BikeController expects: a Player-tagged body, a BackTire child with the
    /// CheckForGround, and a Pider child. Both children carry hinge joints, and the clips are wired
    /// by field name. The number names the object, so Bike(2) produces the "Bike2" that the
    /// clone-name assert checks.
    /// </summary>
    BikeController Bike(int number = 1)
    {
        GameObject bike = Make("Bike" + number, null, 0, "Player");
        bike.AddComponent<AudioSource>();
        GameObject tire = Make("BackTire", bike);
        tire.AddComponent<Rigidbody2D>();
        tire.AddComponent<AudioSource>();
        GameObject pider = Make("Pider", bike);
        pider.AddComponent<Rigidbody2D>();
        return Add<BikeController>(bike, "myBikeNumber", number, "bikeBody", bike.AddComponent<Rigidbody2D>(),
            "backTire", tire.AddComponent<HingeJoint2D>(), "pider", pider.AddComponent<HingeJoint2D>(),
            "groundChecker", tire.AddComponent<CheckForGround>(), "ridingSound", riding, "freeSpinSound", freeSpin, "fallingSound", falling);
    }

    [Fact]
    public void RightArrow_on_the_ground_ramps_the_motor_to_its_cap_and_release_winds_it_down()
    {
        BikeController bike = Bike();
        Land(bike.groundChecker, ground, -5);
        Input.Press(KeyCode.RightArrow);
        // The next test asserts 16 after a single grounded step, so 160 after eleven steps means
        // ten steps of ramping at 16 each.
        Host.Step(11);
        Assert.Equal(160, bike.pider.motor.motorSpeed, 2);
        Assert.True(bike.pider.useMotor);
        Assert.Equal(-10, bike.backTire.GetComponent<Rigidbody2D>().angularVelocity, 2);
        // Thirty-one steps in total would pass 400 at that rate, so 400 is the cap rather than a
        // point on the ramp.
        Host.Step(20);
        Assert.Equal(400, bike.pider.motor.motorSpeed);

        Input.Release(KeyCode.RightArrow);
        // The speed has fallen only from 400 to 398, but both motors are already off. The
        // wind-down is gradual, and 250 further steps bring it to zero.
        Host.Step(2);
        Assert.Equal(398, bike.pider.motor.motorSpeed, 2);
        Assert.False(bike.pider.useMotor);
        Assert.False(bike.backTire.useMotor);
        Host.Step(250);
        Assert.Equal(0, bike.pider.motor.motorSpeed);
    }

    [Fact]
    public void The_drive_needs_ground_and_stops_adding_tire_torque_at_its_cap()
    {
        BikeController bike = Bike();
        Rigidbody2D tire = bike.backTire.GetComponent<Rigidbody2D>();
        // The checker has not landed, so the motor speed stays at zero.
        bike.doAccelerate();
        Host.Step(5);
        Assert.Equal(0, bike.pider.motor.motorSpeed);

        Land(bike.groundChecker, ground, -5);
        // The tire is set to its cap. It keeps exactly -1500 after a step, so no torque is added,
        // but the pider still ramps by 16.
        tire.angularVelocity = -1500;
        Host.Step();
        Assert.Equal(-1500, tire.angularVelocity);
        Assert.Equal(16, bike.pider.motor.motorSpeed, 2);
    }

    [Fact]
    public void LeftArrow_brakes_by_drag_blocks_the_drive_and_Z_C_lean()
    {
        BikeController bike = Bike();
        Land(bike.groundChecker, ground, -5);
        Input.Press(KeyCode.LeftArrow);
        Host.Step();
        // Left arrow has already been held for a step, so this accelerate request is blocked and
        // the motor stays at zero.
        bike.doAccelerate();
        Host.Step(50);
        Assert.Equal(10, bike.bikeBody.drag, 2);
        Assert.Equal(0, bike.pider.motor.motorSpeed);
        Input.Release(KeyCode.LeftArrow);
        Host.Step(2);
        Assert.Equal(0, bike.bikeBody.drag);

        // Each lean key adds 80 to the body's angular velocity on its own. Z alone gives 80, Z
        // with C gives 160, and C alone is back to 80.
        Input.Press(KeyCode.Z);
        Host.Step(2);
        Assert.Equal(80, bike.bikeBody.angularVelocity, 2);
        Input.Press(KeyCode.C);
        Host.Step(2);
        Assert.Equal(160, bike.bikeBody.angularVelocity, 2);
        Input.Release(KeyCode.Z);
        Host.Step(2);
        Assert.Equal(80, bike.bikeBody.angularVelocity, 2);
    }

    [Fact]
    public void A_crashed_bike_takes_no_drive_and_plays_the_fall_sound_at_full_volume()
    {
        BikeController bike = Bike();
        Land(bike.groundChecker, ground, -5);
        // While crashed, both accelerate and lean-back are ignored for ten steps, and the falling
        // clip is played as a one-shot at volume 1.
        bike.setCrashed(true);
        bike.doAccelerate();
        bike.doLeanBack();
        Host.Step(10);
        Assert.Equal(0, bike.pider.motor.motorSpeed);
        Assert.Equal(0, bike.bikeBody.angularVelocity);
        AudioSource audio = bike.GetComponent<AudioSource>();
        Assert.Same(falling, audio.lastOneShot);
        Assert.Equal(1, audio.volume);
    }

    [Fact]
    public void A_saved_selectedBike_of_2_swaps_in_bike2_carrying_the_scene_bikes_tuning()
    {
        // The stored choice of 2 makes the scene bike replace itself with a clone of bike2. The ==
        // null assert relies on Unity treating a destroyed object as equal to null.
        PlayerPrefs.SetInt("selectedBike", 2);
        BikeController bike2 = Bike(2);
        Host.Prefab(bike2.gameObject);
        BikeController bike = Bike();
        bike.bike2 = bike2.gameObject;
        bike.maxPiderSpeed = 300;
        Host.Step(2);
        Assert.True(bike == null);
        BikeController copy = GameObject.FindWithTag("Player").GetComponent<BikeController>();
        Assert.Equal("Bike2(Clone)", copy.name);
        Assert.Equal(300, copy.maxPiderSpeed);
        Land(copy.groundChecker, ground, -5);
        copy.doAccelerate();
        // The clone keeps the 300 cap that was set on the scene bike, so thirty grounded steps
        // stop at 300 instead of 400.
        Host.Step(30);
        Assert.Equal(300, copy.pider.motor.motorSpeed);
    }

    [Fact]
    public void Sounds_follow_speed_and_ground_until_stopSounds()
    {
        BikeController bike = Bike();
        AudioSource audio = bike.GetComponent<AudioSource>();
        Rigidbody2D tire = bike.backTire.GetComponent<Rigidbody2D>();
        Land(bike.groundChecker, ground, -5);
        bike.doAccelerate();
        // At speed 12 the riding clip plays while grounded. The freeSpin clip replaces it once the
        // checker leaves the ground.
        tire.velocity = new Vector2(12, 0);
        Host.Step(11);
        Assert.Same(riding, audio.clip);
        Assert.True(audio.isPlaying);

        Send(bike.groundChecker, "OnCollisionExit2D", new Collision2D(ground, Vector2.right));
        Host.Step(10);
        Assert.Same(freeSpin, audio.clip);

        // Speed 5 stops the sound and speed 12 restarts it. After stopSounds it stays silent even
        // at 12.
        tire.velocity = new Vector2(5, 0);
        Host.Step(10);
        Assert.False(audio.isPlaying);

        tire.velocity = new Vector2(12, 0);
        Host.Step(10);
        Assert.True(audio.isPlaying);
        bike.stopSounds();
        Host.Step(20);
        Assert.False(audio.isPlaying);
    }

    [Fact]
    public void A_landing_after_more_than_0_8_s_in_the_air_plays_at_impact_speed_over_20()
    {
        CheckForGround checker = Bike().groundChecker;
        AudioSource audio = checker.GetComponent<AudioSource>();
        Send(checker, "OnCollisionExit2D", new Collision2D(ground, Vector2.right));
        // Thirty steps in the air are not long enough, so this landing is silent. Forty-five steps
        // are long enough. The 3 s after 150 steps in the segway test implies 0.02 s steps,
        // putting 0.8 s between these two counts.
        Host.Step(30);
        Land(checker, ground, -12);
        Host.Step();
        Assert.False(audio.isPlaying);

        Send(checker, "OnCollisionExit2D", new Collision2D(ground, Vector2.right));
        Host.Step(45);
        Land(checker, ground, -12);
        Assert.True(checker.isOnGroundCheck());
        Host.Step();
        Assert.True(audio.isPlaying);
        // The volume 0.6 is the impact speed 12 divided by 20.
        Assert.Equal(0.6f, audio.volume, 3);
    }

    [Fact]
    public void An_archplatform_snaps_the_bikes_x()
    {
        BikeController bike = Bike();
        Collider2D arch = Hit("archplatform");
        arch.transform.position = new Vector3(5, 9, 0);
        // Only x follows the arch, from 0 to 5. The arch's y of 9 is not applied, so y stays 0.
        Send(bike, "OnTriggerEnter2D", arch);
        Assert.Equal(new Vector3(5, 0, 0), bike.transform.position);
    }
}
