/*
 * Spins a physics wheel with torque set by a UI slider. Start finds the slider and rigidbody and
 * sets up collision layers. Update turns the slider value into a target torque and moves the
 * applied torque toward it, and FixedUpdate applies that torque about the local X axis on each
 * physics step. Torque climbs at Accelerate_Rate per second but drops to the target at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Drive_Wheel : MonoBehaviour
{

    //-----------------------------------------------------------------------------------------

    public Slider speedSlider;
    // Props
    public bool Drive_Flag = true;
    public float Max_Torque = 800f;
    public float Accelerate_Rate = 200f;
    public float Brake_Drag = 5f;
    public float Idle_Drag = .1f;

    //-----------------------------------------------------------------------------------------

    // Private Vars
    private Rigidbody This_RigidBody;
    private float Target_Torque, Current_Torque;

    public UIController uiui;
    //-----------------------------------------------------------------------------------------

    void Start()
    {
        uiui = GameObject.Find("UIController").GetComponent<UIController>();
        speedSlider = GameObject.Find("Slider").GetComponent<Slider>();
        This_RigidBody = GetComponent<Rigidbody>();
        // Caps wheel spin at 50 rad/s.
        This_RigidBody.maxAngularVelocity = 50f;
        This_RigidBody.angularDrag = Idle_Drag;

        // Physics collision detection stuff
        gameObject.layer = 8;
        // Layer 8 objects ignore layer 0 colliders but still collide with each other.
        Physics.IgnoreLayerCollision(0, 8, true);
        Physics.IgnoreLayerCollision(8, 8, false);
    }

    void Update()
    {
        if (Drive_Flag)
        {
            // A negative slider value leaves the previous target in place.
            if (speedSlider.value >= 0)
            {
                // Lerp clamps to 0..1, so a value of 0.5 gives 400 and zero gives none.
                Target_Torque = Mathf.Lerp(0, Max_Torque, speedSlider.value);
            }
        }

        if (Current_Torque != Target_Torque)
        {
            if (Current_Torque < Target_Torque)
            {
                // At 200 per second and 60 frames per second this adds about 3.3 per frame, so
                // going from 0 to 800 takes 4 seconds.
                Current_Torque = Mathf.MoveTowards(Current_Torque, Target_Torque, Accelerate_Rate * Time.deltaTime);
            }
            else if (Current_Torque > Target_Torque)
            {
                Current_Torque = Target_Torque;
            }
        }
    }
    // I know not the right way of doing this but hey it works as long as the wheels are perfect spheres!
    void FixedUpdate()
    {
        GetComponent<Rigidbody>().AddRelativeTorque(Current_Torque, 0, 0);
    }


    //-----------------------------------------------------------------------------------------



    //-----------------------------------------------------------------------------------------

}
