/*
 * Stretches this object between two players every frame: it sits at their midpoint, its x scale
 * equals their distance, and it turns toward the first player. Obstacle-tagged colliders that
 * overlap it are kept in the three obs slots, and GameController.exit is recomputed every frame
 * from those slots and the two flags.
 */
using UnityEngine;

public class Between : MonoBehaviour {
    public Rigidbody2D[] players;
    private Rigidbody2D rig2D;
    private float y;
    private float x;
    /// <summary>
    /// Static, so every instance shares it, and each instance's Start resets it to false.
    /// </summary>
    public static bool start;
    private bool crossed;
    public Collider2D[] obs;

    float xRed;
    float xBlue;
    float yRed;
    float yBlue;

    float scaleX;
    void Start ()
    {
        start = false;
        crossed = false;
    }

    void Update ()
    {
        xRed = players[0].position.x;
        xBlue = players[1].position.x;
        yRed = players[0].position.y;
        yBlue = players[1].position.y;

        Quaternion rotationVector = Quaternion.LookRotation(players[0].transform.position - transform.position,
                                                            transform.TransformDirection(Vector3.up));
        // Keeping only the z and w parts of the look rotation limits the turn to rotation about
        // the z axis.
        transform.rotation = new Quaternion(0f,0f,rotationVector.z, rotationVector.w);

        y = (yRed + yBlue) / 2;
        x = (xRed + xBlue) / 2;

        // Straight-line distance between the players; for example, red at (0,0) and blue at (3,4)
        // gives 5.
        scaleX = Mathf.Sqrt(Mathf.Pow(xRed - xBlue, 2) + Mathf.Pow(yRed - yBlue,2));
        transform.localScale = new Vector3(scaleX, transform.localScale.y, 1);

        gameObject.transform.position = new Vector3(x, y, -.4f);


        // Exit needs all three slots empty, start set by a piece's step, and an obstacle once
        // tracked in slot 0.
        if (obs[0] == null && obs[1] == null && obs[2] == null && start == true && crossed == true)
        {
            GameController.exit = true;
        }
        else
        {
            GameController.exit = false;
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Obstacle" || collision.tag == "MovingWall" || collision.tag == "LiveWall")
        {
            // This runs every frame while overlapping, so stored colliders must be skipped. A
            // fourth obstacle overwrites slot 2.
            if(obs[0] == null && obs[1] != collision && obs[2] != collision)
            {
                obs[0] = collision;
                crossed = true;
            }
            else if (obs[1] == null && obs[0] != collision && obs[2] != collision)
            {
                obs[1] = collision;
            }
            else if(obs[0] != collision && obs[1] != collision)
            {
                obs[2] = collision;
            }
        }
    }

    /// <summary>
    /// Clears only the slot that holds the leaving collider; crossed is never reset here, so later
    /// exits can still meet the check in Update.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (obs[0] == collision)
        {
            obs[0] = null;
        } else if (obs[1] == collision)
        {
            obs[1] = null;
        } else if (obs[2] == collision)
        {
            obs[2] = null;
        }
    }
}
