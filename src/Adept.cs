/*
 * Drives one follower: each frame it works out a speed, eases toward either a world position or a
 * checkpoint's transform, and switches from heading to the ellipse to circling its checkpoint once
 * it arrives. GoToEllipse, MoveInsideEllipse and GoToHouse set the movement state and targets.
 * During a ritual, a click either cycles its dance, which tints the mask and plays a matching
 * sound, or picks it for the sacrifice. Speed limits come from the shared Ellipse's speed, and
 * click behaviour depends on the GameManager state.
 */
using UnityEngine;

public class Adept : MonoBehaviour {

    // TEST: Ellipse radius
    private float ELLIPSE_THRESHOLD = 1f;

    /// <summary>
    /// Number of dances; indexes run from 0 to MAX_DANCES-1 and pick the "Dance N" animation, the
    /// "dance_N" sound and the mask tint.
    /// </summary>
    static public int MAX_DANCES = 3;

    // Animator
    public Animator animator;

    // Mask
    public SpriteRenderer maskSr;

    // Keeps track of the dances
    public int currentDanceIndex;

    // Target in the checkpoints
    public CheckPoint targetCheckpoint;

    // Speed movement.
    // How to change directions
    public float speed = 4f;
    public float speedMin = 0.5f;
    public float speedMax = 5f;

    /// <summary>
    /// Captured in Awake so StopRandomSpeed can put speed back to its configured value.
    /// </summary>
    private float startSpeed;

    // Target of position
    public Vector3 followPos = Vector3.zero;
    // Target of transform
    public Transform followTransform = null;

    private bool rndSpeed = true;

    /// <summary>
    /// Per-adept Perlin offset, so adepts sampled at the same time get different noise.
    /// </summary>
    private float seed;
    public float noise;

    public float newSpeed;

    public enum AdeptMoveState
    {
        TO_ELLIPSE,
        IN_ELLIPSE,
        TO_HOUSE
    }

    public AdeptMoveState moveState;


    void Awake()
    {
        startSpeed = speed;
    }

    // Use this for initialization
    void Start () {
        // The mask is drawn at random from the factory's sprite list, so AdeptFactory must already
        // have run its Awake.
        maskSr.sprite = RandomUtilities.UniformFromList(AdeptFactory.instance.maskSprites);

        seed = Random.value;

        // A random start time keeps adepts from animating in step.
        animator.SetTime(Random.value);
    }

    // Update is called once per frame
    void Update()
    {
        // Limits are recomputed every frame from the ellipse speed; for example 0.005 gives 5, so
        // max is 3.5 and min is 0.7.
        speedMax = Ellipse.instance.speed * 1000;

        speedMax = speedMax * 0.7f;
        speedMin = speedMax * 0.2f;


        if (rndSpeed)
        {
            // PerlinNoise gives roughly 0 to 1; shifting and doubling gives -1 to 1, and times 6
            // gives about -6 to 6 around speed. For example, speed 4 with noise -5 gives -1, which
            // is clamped up to speedMin.
            noise = (Mathf.PerlinNoise(Time.time / 5 + seed, 0f) - 0.5f) * 2;
            noise *= 6;
            newSpeed = speed + noise;
            newSpeed = Mathf.Clamp(newSpeed, speedMin, speedMax);
        } else
        {
            newSpeed = speed;
        }
        

        // Follow the checkpoint's transform
        if (followTransform != null)
        {
            // Lerp with t = newSpeed * deltaTime covers that fraction of the remaining gap, about
            // 6.7% per frame at speed 4 and 60 fps. Motion therefore slows as the gap closes, and
            // a t of 1 or more snaps onto the target.
            transform.position = Vector3.Lerp(transform.position, followTransform.position, newSpeed * Time.deltaTime);
        }

        // Follow a given position
        if (followPos != Vector3.zero)
        {
            transform.position = Vector3.Lerp(transform.position, followPos, newSpeed * Time.deltaTime);
        }

        switch (moveState)
        {
            case AdeptMoveState.TO_ELLIPSE:
                // Only TO_ELLIPSE reacts here: once within the threshold of its entry point, the
                // adept hands over to its checkpoint.
                if ((transform.position - followPos).sqrMagnitude <= ELLIPSE_THRESHOLD * ELLIPSE_THRESHOLD)
                {
                    MoveInsideEllipse();
                }
                break;
            case AdeptMoveState.IN_ELLIPSE:
                break;
            case AdeptMoveState.TO_HOUSE:    
                break;
        }
    }

    public void RemoveMovements()
    {
        followPos = Vector3.zero;
        followTransform = null;
    }

    public void GoToEllipse()
    {
        // The entry point depends on where the adept is now, and random speed is turned off while
        // it walks there.
        followPos = Ellipse.instance.GetEntryPoint(transform.position);
        followTransform = null;
        moveState = AdeptMoveState.TO_ELLIPSE;
        StopRandomSpeed();
        Animate("Walk");
    }

    public void MoveInsideEllipse()
    {
        followPos = Vector3.zero;
        // targetCheckpoint must already be assigned, as AdeptFactory.CreateAdept does.
        followTransform = targetCheckpoint.transform;
        moveState = AdeptMoveState.IN_ELLIPSE;
        StartRandomSpeed();
        Animate("Walk");
    }

    public void GoToHouse()
    {
        // Only the state and animation change; the current targets stay as they are.
        moveState = AdeptMoveState.TO_HOUSE;
        Animate("Walk");
    }

    private void OnMouseUpAsButton()
    {
        // In InRitual a click advances the dance and asks the minigame to check the adepts; in
        // InRitual_Sacrifice it registers this adept and completes the ritual.
        if (GameManager.instance.currentState == GameManager.GameState.InRitual)
        {
            // In minigame
            // Play song again
            NextDance();
            MinigameManager.instance.CheckCorrectAdepts();
        }
        else if (GameManager.instance.currentState == GameManager.GameState.InRitual_Sacrifice)
        {
            RitualManager.instance.AddSelectedAdept(this);
            RitualManager.instance.CompleteRitual_Dance();
            Animate("Awe");
        }
    }

    public void StartDancing()
    {
        // The int form of Random.Range excludes its upper bound, so this yields 0, 1 or 2.
        SetDance(Random.Range(0, MAX_DANCES));
    }

    public void StopDancing()
    {
        Animate("Idle");
    }

    private void NextDance()
    {
        // Wraps around, so index 2 goes back to 0.
        currentDanceIndex++;
        if (currentDanceIndex >= MAX_DANCES)
            currentDanceIndex = 0;
        SetDance(currentDanceIndex);        
    }

    private void SetDance(int anim)
    {
        currentDanceIndex = anim;
        Color newColour = Color.white;
        // Any index outside 0 to 2 keeps the white tint.
        switch (currentDanceIndex)
        {
            case 0:
                newColour = Color.green;
                break;
            case 1:
                newColour = Color.red;
                break;
            case 2:
                newColour = Color.blue;
                break;
        }
        // Adding 0.75 white lightens the tint: green becomes (0.75, 1.75, 0.75), and alpha also
        // rises to 1.75, hence the reset below.
        newColour = newColour + Color.white*0.75f;
        newColour.a = 1.0f;
        maskSr.color = newColour;
        // SfxController.PlaySound first stops any playing source whose key contains "dance_", and
        // a variance of 0.2 gives a pitch between 0.8 and 1.2.
        SfxController.instance.PlaySound("dance_" + currentDanceIndex, 0.2f);
        Animate("Dance " + currentDanceIndex);       
    }

    public void Animate(string s)
    {
        // Plays the state on layer 0 from a random normalized time.
        animator.Play(s, 0, Random.value);
    }

    public void StartRandomSpeed()
    {
        
        rndSpeed = true;
    }

    public void StopRandomSpeed()
    {
        // Random mode never changes speed itself; this puts it back to startSpeed anyway.
        speed = startSpeed;
        rndSpeed = false;
    }
}
