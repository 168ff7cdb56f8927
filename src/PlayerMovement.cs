using UnityEngine;

/// <summary>
/// Moves the red piece (tag Player) with the arrow keys, as far as the flags from its MoverRed cell
/// allow.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public static bool moveUpS;
    public static bool moveDownS;
    public static bool moveLeftS;
    public static bool moveRightS;
    void Update()
    {
        Step(transform, moveUpS, moveDownS, moveLeftS, moveRightS);
    }
    /// <summary>
    /// Steps one cell, 2 units (the spacing the Mover scripts test), on an arrow key whose flag
    /// allows it, and tells Between that a piece has moved.
    /// </summary>
    public static void Step(Transform piece, bool moveUp, bool moveDown, bool moveLeft, bool moveRight)
    {
        float x = 0;
        float y = 0;
        if(moveUp && Input.GetKeyDown(KeyCode.UpArrow))
            y = 2;
        if(moveDown && Input.GetKeyDown(KeyCode.DownArrow))
            y = -2;
        if(moveLeft && Input.GetKeyDown(KeyCode.LeftArrow))
            x = -2;
        if(moveRight && Input.GetKeyDown(KeyCode.RightArrow))
            x = 2;
        if(x != 0 || y != 0)
        {
            piece.position += new Vector3(x, y, 0);
            Between.start = true;
        }
    }
}
