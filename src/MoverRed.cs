/*
 * Runs the neighbour scan over RedPoint objects, reading each neighbour's MoverRed, and passes the
 * result to PlayerMovement. The copy is made only while an object tagged Player overlaps this
 * point. It happens before the rescan, so it carries the previous frame's flags.
 */
using UnityEngine;

public class MoverRed : MonoBehaviour 
{
    public bool moveUp;
    public bool moveDown;
    public bool moveLeft;
    public bool moveRight;
    /// <summary>
    /// True while any player tag, a LiveWall or a MovingWall stays in this trigger; neighbouring
    /// RedPoints read it and report that side as blocked.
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
        points = GameObject.FindGameObjectsWithTag("RedPoint");
        if(playerMoves == true)
            PlayerMoves();
        MoveAllows();
    }
    void MoveAllows()
    {
        for(int i=0; i<points.Length; i++)
        {
            // Uses exact float comparison against a 2-unit offset on one axis. A side with no
            // neighbour keeps its earlier flag, false at start unless set in the Inspector.
            if(points[i].transform.position.y == transform.position.y+2)
                if(points[i].transform.position.x == transform.position.x)
                    if(!points[i].GetComponent<MoverRed>().moving)
                        moveUp = true;
                    else
                        moveUp = false;

            if(points[i].transform.position.y == transform.position.y-2)
                if(points[i].transform.position.x == transform.position.x)
                    if(!points[i].GetComponent<MoverRed>().moving)
                        moveDown = true;
                    else
                        moveDown = false;

            if(points[i].transform.position.x == transform.position.x-2)
                if(points[i].transform.position.y == transform.position.y)
                    if(!points[i].GetComponent<MoverRed>().moving)
                        moveLeft = true;
                    else
                        moveLeft = false;

            if(points[i].transform.position.x == transform.position.x+2)
                if(points[i].transform.position.y == transform.position.y)
                    if(!points[i].GetComponent<MoverRed>().moving)
                        moveRight = true;
                    else
                        moveRight = false;
        }

    }
    /// <summary>
    /// Every RedPoint writes the same PlayerMovement statics, so the last to copy in a frame wins.
    /// </summary>
    void PlayerMoves()
    {
        PlayerMovement.moveUpS = moveUp;
        PlayerMovement.moveDownS = moveDown;
        PlayerMovement.moveLeftS = moveLeft;
        PlayerMovement.moveRightS = moveRight;
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag=="Player")
        {
            playerMoves = true;
            moving = true;
        }
        if(other.tag=="Player2")
        {
            moving = true;
        }
        if(other.tag=="PlayerPurple")
            moving = true;
        if(other.tag == "LiveWall")
            moving = true;
        if(other.tag == "MovingWall")
            moving = true;
    }
    /// <summary>
    /// Any exit resets both flags; an object still inside restores them on its next
    /// OnTriggerStay2D.
    /// </summary>
    void OnTriggerExit2D()
    {
        playerMoves = false;
        moving = false;
    }
}
