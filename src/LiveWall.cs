/*
 * Moves a wall one grid step at a time after a player touches it, choosing at random among the
 * free directions that lead away from the player. Mover.LiveWallMoves writes the four static flags
 * from the point the wall sits on. OnTriggerEnter2D works out which side the player came from and
 * calls the matching From method. That method sets a direction on one axis and, through Moving, a
 * target one OneMove away. Control then steps the transform toward that target each frame and
 * snaps onto it.
 */
using UnityEngine;
public class LiveWall : MonoBehaviour
{
    /// <summary>
    /// Multiplier on the per-frame step; with OneMove 2, speed 3 and a 0.02 s frame the wall moves
    /// 0.12 units per frame.
    /// </summary>
    public float speed;
    /// <summary>
    /// Target coordinates written by Moving, measured from where the wall stood when the move was
    /// chosen.
    /// </summary>
    private float nextY;
    private float nextX;
    /// <summary>
    /// Direction per axis: 1 or -1, or 0 before any move. Nothing here resets them to 0, so once
    /// set, an axis is checked in Control every frame from then on.
    /// </summary>
    private int x;
    private int y;
    private Rigidbody2D rig2D;
    /// <summary>
    /// Which neighbouring grid points are free to move into; shared by every LiveWall and written
    /// by Mover.LiveWallMoves.
    /// </summary>
    public static bool moveUpS;
    public static bool moveDownS;
    public static bool moveLeftS;
    public static bool moveRightS;
    /// <summary>
    /// Copied from the static flags each frame in Update; nothing in this class reads them.
    /// </summary>
    public bool moveUp;
    public bool moveDown;
    public bool moveLeft;
    public bool moveRight;
    /// <summary>
    /// Grid step in units; Mover tests for neighbour points exactly 2 apart, so the two agree at
    /// this default.
    /// </summary>
    public float OneMove = 2;
    void Start()
    {
        rig2D = GetComponent<Rigidbody2D>();
    }
    void Update()
    {
        Control();
        moveUp = moveUpS;
        moveDown = moveDownS;
        moveLeft = moveLeftS;
        moveRight = moveRightS;
    }
    void Control()
    {
        // When a step passes the target, the next frame's else branch snaps back onto nextY, so
        // any overshoot lasts one frame. Example: starting at y 0 with a target of 2 and 0.12 per
        // frame, the wall reaches 2.04 on the 17th frame and is set to 2 on the 18th. The snap
        // also sets z to 0 and keeps x at the Rigidbody2D's x.
        if(y == 1)
        {
            if(rig2D.position.y < nextY)
                gameObject.transform.position += new Vector3(0,OneMove*Time.deltaTime*speed,0);
            else
                gameObject.transform.position = new Vector3(rig2D.position.x,nextY,0);
        }
        // Mirror of the upward case: moves down while above nextY, then snaps.
        if(y == -1)
        {
            if(rig2D.position.y > nextY)
                gameObject.transform.position -= new Vector3(0,OneMove*Time.deltaTime*speed,0);
            else
                gameObject.transform.position = new Vector3(rig2D.position.x,nextY,0);
        }
        // After a horizontal move is chosen, Moving has set nextY to the current y, so a leftover
        // y direction only holds the wall on its row while this branch moves it sideways.
        if(x == 1)
        {
            if(rig2D.position.x < nextX)
                gameObject.transform.position +=new Vector3(OneMove*Time.deltaTime*speed,0,0);
            else
                gameObject.transform.position = new Vector3(nextX, rig2D.position.y,0);
        }
        // Leftward case, clipped to nextX the same way.
        if(x == -1)
        {
            if(rig2D.position.x > nextX)
                gameObject.transform.position -=new Vector3(OneMove*Time.deltaTime*speed,0,0);
            else
                gameObject.transform.position = new Vector3(nextX, rig2D.position.y,0);
        }
    }
    /// <summary>
    /// A player coming from a side, within one unit of the wall's row or column, sends the wall
    /// the other way or across.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the three player tags push the wall. With OneMove above 1 the four side tests
        // exclude each other, so a contact calls at most one From method. Example: wall at (4,0),
        // OneMove 2, player at (2,0.5) passes the first left test and calls FromLeft.
        if(other.tag =="Player" || other.tag == "Player2" || other.tag == "PlayerPurple")
        {
            // The three tests per side take a player a little above, a little below or level with
            // the wall's row (or column), so a diagonal contact calls no From method.
            if(other.transform.position.x <= rig2D.position.x-OneMove && other.transform.position.y <= rig2D.position.y+1 && other.transform.position.y > rig2D.position.y)
                FromLeft();
            else if(other.transform.position.x <= rig2D.position.x-OneMove && other.transform.position.y >= rig2D.position.y-1 && other.transform.position.y < rig2D.position.y)
                FromLeft();
            else if(other.transform.position.x <= rig2D.position.x-OneMove && other.transform.position.y == rig2D.position.y)
                FromLeft();
            // Right side: the player is at least OneMove to the right and within one unit of the
            // wall's row.
            if(other.transform.position.x >= rig2D.position.x+OneMove && other.transform.position.y >= rig2D.position.y-1 && other.transform.position.y < rig2D.position.y)
                FromRight();
            else if(other.transform.position.x >= rig2D.position.x+OneMove && other.transform.position.y <= rig2D.position.y+1 && other.transform.position.y > rig2D.position.y)
                FromRight();
            else if(other.transform.position.x >= rig2D.position.x+OneMove && other.transform.position.y == rig2D.position.y)
                FromRight();
            // Above: at least OneMove higher and within one unit of the wall's column.
            if(other.transform.position.y >= rig2D.position.y+OneMove && other.transform.position.x <= rig2D.position.x+1 && other.transform.position.x > rig2D.position.x)
                FromUp();
            else if(other.transform.position.y >= rig2D.position.y+OneMove && other.transform.position.x >= rig2D.position.x-1 && other.transform.position.x < rig2D.position.x)
                FromUp();
            else if(other.transform.position.y >= rig2D.position.y+OneMove && other.transform.position.x == rig2D.position.x)
                FromUp();
            // Below: at least OneMove lower, within one unit of the column.
            if(other.transform.position.y <= rig2D.position.y-OneMove && other.transform.position.x >= rig2D.position.x-1 && other.transform.position.x < rig2D.position.x)
                FromDown();
            else if(other.transform.position.y <= rig2D.position.y-OneMove && other.transform.position.x <= rig2D.position.x+1 && other.transform.position.x > rig2D.position.x)
                FromDown();
            else if(other.transform.position.y <= rig2D.position.y-OneMove && other.transform.position.x == rig2D.position.x)
                FromDown();
        }
        // A point trigger places the wall exactly on the point's x and y; assigning a Vector2 sets
        // z to 0.
        if(other.tag == "Point")
        {
            transform.position = new Vector2(other.transform.position.x,other.transform.position.y);
        }
    }
    /// <summary>
    /// Picks a move away from a player on the left: up, down or right, never left. Integer
    /// Random.Range excludes its upper bound, so (0,3) gives 0, 1 or 2 with equal odds and (0,2)
    /// gives 0 or 1. Each branch matches one combination of the three flags. When none of them is
    /// free, no branch runs and the wall keeps its current direction and target.
    /// </summary>
    void FromLeft()
    {
        if(moveUpS && moveDownS && moveRightS)
        {
            var u=Random.Range(0,3);
            if(u==0){
                y=1;
                Moving(0,OneMove);
            }
            else if(u==1){
                y=-1;
                Moving(0,-OneMove);
            }
            else{
                x=1;
                Moving(OneMove,0);
            }
        }
        else if(!moveUpS && moveDownS && moveRightS)
        {
            var u=Random.Range(0,2);
            if(u==0){
                x=1;
                Moving(OneMove,0);
                }
            else{
                 y=-1;
                Moving(0,-OneMove);
                }        
        }
        else if(moveUpS && !moveDownS && moveRightS)
        {
            var u=Random.Range(0,2);
            if(u==0){
                y=1;
                Moving(0,OneMove);
                }
            else{
                x=1;
                Moving(OneMove,0);
                }
        }
        else if(moveUpS && moveDownS && !moveRightS)
        {
            var u=Random.Range(0,2);
            if(u==0){
                y=1;
                Moving(0,OneMove);
                }
            else{
                y=-1;
                Moving(0,-OneMove);
                }
        }
        else if(moveUpS && !moveDownS && !moveRightS)
        {
            // Only one direction is free, so it is taken without a random draw.
            y=1;
            Moving(0,OneMove);
        }
        else if(!moveUpS && moveDownS && !moveRightS)
        {
            y=-1;
            Moving(0,-OneMove);
        }
        else if(!moveUpS && !moveDownS && moveRightS)
        {
            x=1;
            Moving(OneMove,0);
        }
    }
    /// <summary>
    /// Same selection as FromLeft with left in place of right: the player is on the right, so the
    /// choices are up, down or left.
    /// </summary>
    void FromRight()
    {
        if(moveUpS && moveDownS && moveLeftS)
        {
            var u=Random.Range(0,3);
            if(u==0){
                y=1;
                Moving(0,OneMove);
            }
            else if(u==1){
                y=-1;
                Moving(0,-OneMove);
            }
            else{
                x=-1;
                Moving(-OneMove,0);
            }
        }
        else if(!moveUpS && moveDownS && moveLeftS)
        {
            var u=Random.Range(0,2);
            if(u==0){
                x=-1;
                Moving(-OneMove,0);
                }
            else{
                 y=-1;
                Moving(0,-OneMove);
                }        
        }
        else if(moveUpS && !moveDownS && moveLeftS)
        {
            var u=Random.Range(0,2);
            if(u==0){
                y=1;
                Moving(0,OneMove);
                }
            else{
                x=-1;
                Moving(-OneMove,0);
                }
        }
        else if(moveUpS && moveDownS && !moveLeftS)
        {
            var u=Random.Range(0,2);
            if(u==0){
                y=1;
                Moving(0,OneMove);
                }
            else{
                y=-1;
                Moving(0,-OneMove);
                }
        }
        else if(moveUpS && !moveDownS && !moveLeftS)
        {
            y=1;
            Moving(0,OneMove);
        }
        else if(!moveUpS && moveDownS && !moveLeftS)
        {
            y=-1;
            Moving(0,-OneMove);
        }
        else if(!moveUpS && !moveDownS && moveLeftS)
        {
            x=-1;
            Moving(-OneMove,0);
        }
    }
    /// <summary>
    /// Player above: the choices are down, right or left, picked as in FromLeft.
    /// </summary>
    void FromUp()
    {
        if(moveDownS && moveRightS && moveLeftS)
        {
            var u=Random.Range(0,3);
            if(u==0){
                y=-1;
                Moving(0,-OneMove);
            }
            else if(u==1){
                x=1;
                Moving(OneMove,0);
            }
            else{
                x=-1;
                Moving(-OneMove,0);
            }
        }
        else if(!moveDownS && moveRightS && moveLeftS)
        {
            var u=Random.Range(0,2);
            if(u==0){
                x=1;
                Moving(OneMove,0);
                }
            else{
                x=-1;
                Moving(-OneMove,0);
                }        
        }
        else if(moveDownS && !moveRightS && moveLeftS)
        {
            var u=Random.Range(0,2);
            if(u==0){
                y=-1;
                Moving(0,-OneMove);
                }
            else{
                x=-1;
                Moving(-OneMove,0);
                }
        }
        else if(moveDownS && moveRightS && !moveLeftS)
        {
            var u=Random.Range(0,2);
            if(u==0){
                y=-1;
                Moving(0,-OneMove);
                }
            else{
                x=1;
                Moving(OneMove,0);
                }
        }
        else if(moveDownS && !moveRightS && !moveLeftS)
        {
            y=-1;
            Moving(0,-OneMove);
        }
        else if(!moveDownS && moveRightS && !moveLeftS)
        {
            x=1;
            Moving(OneMove,0);
        }
        else if(!moveDownS && !moveRightS && moveLeftS)
        {
            x=-1;
            Moving(-OneMove,0);
        }
    }
    /// <summary>
    /// Player below: the choices are up, right or left, picked as in FromLeft.
    /// </summary>
    void FromDown()
    {
        if(moveUpS && moveRightS && moveLeftS)
        {
            var u=Random.Range(0,3);
            if(u==0){
                y=1;
                Moving(0,OneMove);
            }
            else if(u==1){
                x=1;
                Moving(OneMove,0);
            }
            else{
                x=-1;
                Moving(-OneMove,0);
            }
        }
        else if(!moveUpS && moveRightS && moveLeftS)
        {
            var u=Random.Range(0,2);
            if(u==0){
                x=1;
                Moving(OneMove,0);
                }
            else{
                x=-1;
                Moving(-OneMove,0);
                }        
        }
        else if(moveUpS && !moveRightS && moveLeftS)
        {
            var u=Random.Range(0,2);
            if(u==0){
                y=1;
                Moving(0,OneMove);
                }
            else{
                x=-1;
                Moving(-OneMove,0);
                }
        }
        else if(moveUpS && moveRightS && !moveLeftS)
        {
            var u=Random.Range(0,2);
            if(u==0){
                y=1;
                Moving(0,OneMove);
                }
            else{
                x=1;
                Moving(OneMove,0);
                }
        }
        else if(moveUpS && !moveRightS && !moveLeftS)
        {
            y=1;
            Moving(0,OneMove);
        }
        else if(!moveUpS && moveRightS && !moveLeftS)
        {
            x=1;
            Moving(OneMove,0);
        }
        else if(!moveUpS && !moveRightS && moveLeftS)
        {
            x=-1;
            Moving(-OneMove,0);
        }
    }

    /// <summary>
    /// Turns a relative step into absolute targets from the Rigidbody2D's current position; the
    /// parameters shadow the fields, hence this. Example: wall at (4,0), Moving(0,2) gives nextX 4
    /// and nextY 2. Setting the unused axis to its current value lets a leftover direction on that
    /// axis hold still in Control.
    /// </summary>
    void Moving(float nextX, float nextY)
    {
        this.nextX = rig2D.position.x+nextX;
        this.nextY = rig2D.position.y+nextY;
    }
}
