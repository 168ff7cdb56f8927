/*
 * Runs the neighbour scan over PurplePoint objects, reading each neighbour's MoverPurple, and
 * hands the result to PlayerMovementPurple. The copy is made only while an object tagged
 * PlayerPurple overlaps this point. It runs before the rescan, so the purple player receives flags
 * from the previous frame.
 */
using UnityEngine;

public class MoverPurple : MonoBehaviour 
{
    public bool moveUp;
    public bool moveDown;
    public bool moveLeft;
    public bool moveRight;
    /// <summary>
    /// Raised by any of the three player tags, a LiveWall or a MovingWall, so neighbouring
    /// PurplePoints treat this one as blocked.
    /// </summary>
    public bool moving;
    public static bool moveUpS;
    public static bool moveDownS;
    public static bool moveLeftS;
    public static bool moveRightS;
    private GameObject[] points;
    public static Vector2 posLW;
    private bool playerMoves;
    void Update()
    {
        points = GameObject.FindGameObjectsWithTag("PurplePoint");
        if(playerMoves == true)
            PlayerMoves();
        MoveAllows();
    }
    void MoveAllows()
    {
        for(int i=0; i<points.Length; i++)
        {
            // Matches only neighbours exactly 2 units away by float equality. A side with no
            // neighbour leaves its flag at the last value, false at start unless set in the
            // Inspector.
            if(points[i].transform.position.y == transform.position.y+2)
                if(points[i].transform.position.x == transform.position.x)
                    if(!points[i].GetComponent<MoverPurple>().moving)
                        moveUp = true;
                    else
                        moveUp = false;

            if(points[i].transform.position.y == transform.position.y-2)
                if(points[i].transform.position.x == transform.position.x)
                    if(!points[i].GetComponent<MoverPurple>().moving)
                        moveDown = true;
                    else
                        moveDown = false;

            if(points[i].transform.position.x == transform.position.x-2)
                if(points[i].transform.position.y == transform.position.y)
                    if(!points[i].GetComponent<MoverPurple>().moving)
                        moveLeft = true;
                    else
                        moveLeft = false;

            if(points[i].transform.position.x == transform.position.x+2)
                if(points[i].transform.position.y == transform.position.y)
                    if(!points[i].GetComponent<MoverPurple>().moving)
                        moveRight = true;
                    else
                        moveRight = false;
        }

    }
    /// <summary>
    /// All PurplePoints write the same statics, so when several copy in one frame the last one to
    /// run decides.
    /// </summary>
    void PlayerMoves()
    {
        PlayerMovementPurple.moveUpS = moveUp;
        PlayerMovementPurple.moveDownS = moveDown;
        PlayerMovementPurple.moveLeftS = moveLeft;
        PlayerMovementPurple.moveRightS = moveRight;
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag=="Player")
        {
            moving = true;
        }
        if(other.tag=="Player2")
        {
            moving = true;
        }
        if(other.tag=="PlayerPurple")
        {
            playerMoves = true;
            moving = true;
        }
        if(other.tag == "LiveWall")
            moving = true;
        if(other.tag == "MovingWall")
            moving = true;
    }
    /// <summary>
    /// Clears both flags on any exit, even if a matching object remains; that object's next
    /// OnTriggerStay2D raises them again.
    /// </summary>
    void OnTriggerExit2D()
    {
        playerMoves = false;
        moving = false;
    }
}
