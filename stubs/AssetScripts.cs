// Stand-ins for the bike and animal asset scripts that the game reads and writes (the asset packs are not
// served by any registry): plain components with those fields and the little they do.
using UnityEngine;

public class BikeControl : MonoBehaviour
{
    public class BikeSetting
    {
        public float bikePower;
    }

    public BikeSetting bikeSetting = new BikeSetting();
    public bool grounded = true;
    public bool crash;
    public float notGroundedTime;

    // Counts the time since the wheels left the ground.
    void Update()
    {
        notGroundedTime = grounded ? 0 : notGroundedTime + Time.deltaTime;
    }
}

public class DetectTrigger : MonoBehaviour
{
    public bool backflip;
    public bool forwardflip;
    public bool flipped;
    public bool flipped2;
    public bool flipTime;
    public float time;
}

public class Locomotion
{
    private readonly Animator animator;

    public Locomotion(Animator animator)
    {
        this.animator = animator;
    }

    public void Do(float speed, float direction)
    {
        animator.SetFloat("Speed", speed);
        animator.SetFloat("Direction", direction);
    }
}

public class HorseControl : MonoBehaviour
{
    public bool canControll;
    public GameObject backBone;
    public GameObject horseSaddle;
}

public class DogControl : MonoBehaviour
{
    public bool idling = true;
}

public class AnimalSounds : MonoBehaviour
{
    public void PlaySound()
    {
        GetComponent<AudioSource>().Play();
    }
}

public class DoorControl : MonoBehaviour
{
    public Transform teleportTo;
    public Camera camToEnable;
    public Camera camToDisable;
}
