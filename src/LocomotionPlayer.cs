/*
 * Drives the player's Animator from stick input and handles the E and F interactions. Each frame,
 * speed and direction from JoystickToEvents are scaled and passed to Locomotion. E inside a
 * "doorway" trigger teleports the player and swaps cameras. A 3-unit ray cast forward finds
 * objects named "horse" or "dog". Mounting snaps to the horse's mount point, and after 1.6 s the
 * player is parented to the horse's backbone. F unparents the player and, after 1.6 s, eases them
 * back to the mount point. FixedUpdate copies the jump and riding flags into the Animator.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;


[RequireComponent(typeof(Animator))]
public class LocomotionPlayer : MonoBehaviour
{
    public GameObject currentHorse,currentDoor;
    public bool atDoor;
    Transform mountPoint;

    protected Animator animator;

    // privates fields

    bool _jump;
    bool _getOnHorse;
    public bool ridingHorse;

    /// <summary>
    /// Filled by JoystickToEvents each frame: speed from 0 to 1, direction from -1 to 1.
    /// </summary>
    float speed, direction;

    Locomotion locomotion;

    void Start()
    {
        animator = GetComponent<Animator>();

        locomotion = new Locomotion(animator);
    }

    void Update()
    {
        // only update animator if exist and camera exist
        if (animator && Camera.main)
        {
            _jump = Input.GetButton("Jump");

            JoystickToEvents.Do(transform, Camera.main.transform, ref speed, ref direction);

            // Full stick gives a speed of 6, and a direction of 0.5 gives 90 degrees.
            locomotion.Do(speed * 6, direction * 180f);
        }



        // When E goes down away from a door, or at a door without both cameras, Update returns
        // here, so the horse, dog and dismount checks below are skipped that frame.
        if(Input.GetKeyDown(KeyCode.E))
        {
            if (atDoor && currentDoor != null)
            {
                Transform nextRoom = currentDoor.GetComponent<DoorControl>().teleportTo;
                Camera camToEnable = currentDoor.GetComponent<DoorControl>().camToEnable;
                Camera camToDisable = currentDoor.GetComponent<DoorControl>().camToDisable;

                //at this moment it is a fast solution 
                this.transform.position = nextRoom.position;
                if (camToEnable != null)
                    camToEnable.enabled = true;
                else
                    return;
                if (camToDisable != null)
                    camToDisable.enabled = false;
                else
                    return;

            }
            else
            {
                return;
            }
        }
        Vector3 fwd = transform.forward;
        // The ray starts one unit above the pivot so it points ahead at body height rather than
        // along the ground.
        Vector3 playerPos= new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
        Ray ray = new Ray(playerPos, fwd);
        RaycastHit rayHit;

        if (Physics.Raycast(ray, out rayHit, 3))
        {
            // Objects are recognised only by an exact GameObject name.
            if(rayHit.transform.gameObject.name== "horse")
            {
                currentHorse = rayHit.transform.gameObject;
                // mountPoint is kept after the ray loses the horse because getOffHorse returns the
                // rider to it.
                mountPoint = currentHorse.transform.Find("horseMountPoint");

                // GetKey is true on every held frame, so only the first while not riding mounts.
                if (Input.GetKey(KeyCode.E) && !ridingHorse)
                {
                    this.transform.position = mountPoint.position;
                    this.transform.rotation = mountPoint.rotation;
                    ridingHorse = true;
                    StartCoroutine(getOnHorse());
                    _getOnHorse = true;
                }

            }
            if (rayHit.transform.gameObject.name == "dog")
            {
                if (Input.GetKey(KeyCode.E))
                {
                    rayHit.transform.gameObject.GetComponent<DogControl>().idling = false;
                    rayHit.transform.gameObject.GetComponent<AnimalSounds>().PlaySound();
                }
            }
        }

        if (ridingHorse && Input.GetKey(KeyCode.F))
        {
            _getOnHorse = false;
            ridingHorse =false;
            // Root motion, switched off while riding, is restored so the player's own animation
            // moves them again.
            animator.applyRootMotion = true;
            currentHorse.GetComponent<HorseControl>().canControll = false;
            this.transform.parent = null;
            // A getOnHorse still waiting would put the rider back on the horse.
            StopAllCoroutines();
            StartCoroutine(getOffHorse());
        }
    }

    /// <summary>
    /// Flags read in Update are pushed to the Animator on the physics step.
    /// </summary>
    private void FixedUpdate()
    {
        animator.SetBool("Jump", _jump);
        animator.SetBool("OnHorse", _getOnHorse);
    }
    IEnumerator getOnHorse()
    {
        // The delay lets the mount animation play before the rider is attached to the horse.
        yield return new WaitForSeconds(1.6f);
        animator.applyRootMotion = false;
        currentHorse.GetComponent<HorseControl>().canControll = true;
        // Parenting to the backbone makes the rider follow the horse; the position is then set 0.1
        // above it, and the rotation is matched to the saddle.
        this.transform.parent = currentHorse.GetComponent<HorseControl>().backBone.transform;
        this.transform.position = currentHorse.GetComponent<HorseControl>().backBone.transform.position;
        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.1f, this.transform.position.z);
        this.transform.rotation = currentHorse.GetComponent<HorseControl>().horseSaddle.transform.rotation;
    }
    IEnumerator getOffHorse()
    {
        yield return new WaitForSeconds(1.6f);
        // Eases toward the mount point frame by frame until the rider stands there.
        while ((this.transform.position - mountPoint.position).sqrMagnitude > 0.0001f)
        {
            // With t = 10·deltaTime, about a sixth of the remaining gap closes per frame at 60
            // fps; the loop stops within 0.01 units.
            this.transform.position = Vector3.Slerp(this.transform.position, mountPoint.position, 10 * Time.deltaTime);
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, mountPoint.rotation, 10 * Time.deltaTime);
            yield return null;
        }

    }
    void OnTriggerEnter(Collider trigg)
    {
        // Only colliders tagged "doorway" count as doors.
        if(trigg.gameObject.tag== "doorway")
        {
            atDoor = true;
            currentDoor = trigg.gameObject;
        }
    }
    void OnTriggerExit(Collider trigg)
    {
        if (trigg.gameObject.tag == "doorway")
        {
            atDoor = false;
            currentDoor = null;
        }
    }
}
