/*
 * Tracks which neighbouring grid points are free and passes that to LiveWall. Each frame Update
 * collects all Point-tagged objects; a neighbour exactly 2 units away along one axis counts as
 * free when its moving flag is false. While a LiveWall overlaps this point, the flags are copied
 * into LiveWall's statics.
 */
using UnityEngine;

public class Mover : MonoBehaviour 
{
    public bool moveUp;
    public bool moveDown;
    public bool moveLeft;
    public bool moveRight;
    public bool moving;
    public static bool moveUpS;
    public static bool moveDownS;
    public static bool moveLeftS;
    public static bool moveRightS;
    private GameObject[] points;
    public static Vector2 posLW;
    private bool liveWallMoves;
    void Update()
    {
        points = GameObject.FindGameObjectsWithTag("Point");
        // The copy runs before the rescan, so LiveWall gets last frame's flags; if several points
        // copy in one frame, the last one to run wins.
        if(liveWallMoves == true)
            LiveWallMoves();
        MoveAllows();
    }
    void MoveAllows()
    {
        for(int i=0; i<points.Length; i++)
        {
            // Uses exact float equality, and a direction with no neighbour keeps its old value.
            // Each Point-tagged object needs a Mover.
            if(points[i].transform.position.y == transform.position.y+2)
                if(points[i].transform.position.x == transform.position.x)
                    if(!points[i].GetComponent<Mover>().moving)
                        moveUp=true;
                    else
                        moveUp=false;

            if(points[i].transform.position.y == transform.position.y-2)
                if(points[i].transform.position.x == transform.position.x)
                    if(!points[i].GetComponent<Mover>().moving)
                        moveDown=true;
                    else
                        moveDown=false;

            if(points[i].transform.position.x == transform.position.x-2)
                if(points[i].transform.position.y == transform.position.y)
                    if(!points[i].GetComponent<Mover>().moving)
                        moveLeft=true;
                    else
                        moveLeft=false;

            if(points[i].transform.position.x == transform.position.x+2)
                if(points[i].transform.position.y == transform.position.y)
                    if(!points[i].GetComponent<Mover>().moving)
                        moveRight=true;
                    else
                        moveRight=false;
        }

    }
    void LiveWallMoves()
    {
        LiveWall.moveUpS = moveUp;
        LiveWall.moveDownS = moveDown;
        LiveWall.moveLeftS = moveLeft;
        LiveWall.moveRightS = moveRight;
    }
    /// <summary>
    /// Only the purple player, a LiveWall or a MovingWall mark this point as occupied.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag=="PlayerPurple")
            moving = true;
        if(other.tag == "LiveWall")
        {
            liveWallMoves = true;
            posLW = new Vector2(transform.position.x,transform.position.y);
            moving = true;
        }
        if(other.tag == "MovingWall")
            moving = true;
    }
    /// <summary>
    /// Any exit clears both flags, even if a matching object still overlaps; that object's next
    /// OnTriggerStay2D raises them again.
    /// </summary>
    void OnTriggerExit2D()
    {
        liveWallMoves = false;
        moving = false;
    }
}
