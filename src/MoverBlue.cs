/*
 * Runs the same neighbour scan as Mover, over BluePoint objects and their MoverBlue components,
 * and feeds PlayerMovement1's static flags. The copy happens only while an object tagged Player2
 * overlaps this point. It runs before the rescan, so it carries the previous frame's flags.
 */
using UnityEngine;

public class MoverBlue : MonoBehaviour 
{
    public bool moveUp;
    public bool moveDown;
    public bool moveLeft;
    public bool moveRight;
    /// <summary>
    /// Set while any player tag, a LiveWall or a MovingWall overlaps; neighbouring BluePoints read
    /// it to treat this point as taken.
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
        points = GameObject.FindGameObjectsWithTag("BluePoint");
        if(playerMoves == true)
            PlayerMoves();
        MoveAllows();
    }
    void MoveAllows()
    {
        for(int i=0; i<points.Length; i++)
        {
            // A neighbour counts only at exactly 2 units along one axis. With no neighbour in a
            // direction, that flag keeps its last value, which is false at start unless set in the
            // Inspector.
            if(points[i].transform.position.y == transform.position.y+2)
                if(points[i].transform.position.x == transform.position.x)
                    if(!points[i].GetComponent<MoverBlue>().moving)
                        moveUp = true;
                    else
                        moveUp = false;

            if(points[i].transform.position.y == transform.position.y-2)
                if(points[i].transform.position.x == transform.position.x)
                    if(!points[i].GetComponent<MoverBlue>().moving)
                        moveDown = true;
                    else
                        moveDown = false;

            if(points[i].transform.position.x == transform.position.x-2)
                if(points[i].transform.position.y == transform.position.y)
                    if(!points[i].GetComponent<MoverBlue>().moving)
                        moveLeft = true;
                    else
                        moveLeft = false;

            if(points[i].transform.position.x == transform.position.x+2)
                if(points[i].transform.position.y == transform.position.y)
                    if(!points[i].GetComponent<MoverBlue>().moving)
                        moveRight = true;
                    else
                        moveRight = false;
        }

    }
    /// <summary>
    /// Several BluePoints copying in one frame overwrite each other, and the last to run wins.
    /// </summary>
    void PlayerMoves()
    {
        PlayerMovement1.moveUpS = moveUp;
        PlayerMovement1.moveDownS = moveDown;
        PlayerMovement1.moveLeftS = moveLeft;
        PlayerMovement1.moveRightS = moveRight;
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag=="Player")
        {
            moving = true;
        }
        if(other.tag=="Player2")
        {
            playerMoves = true;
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
    /// Any exit clears both flags; an object still inside sets them again on its next
    /// OnTriggerStay2D.
    /// </summary>
    void OnTriggerExit2D()
    {
        playerMoves = false;
        moving = false;
    }
}
