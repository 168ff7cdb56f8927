using UnityEngine;

/// <summary>
/// Moves the blue piece (tag Player2) as PlayerMovement does, with the flags from its MoverBlue cell.
/// </summary>
public class PlayerMovement1 : MonoBehaviour
{
    public static bool moveUpS;
    public static bool moveDownS;
    public static bool moveLeftS;
    public static bool moveRightS;
    void Update()
    {
        PlayerMovement.Step(transform, moveUpS, moveDownS, moveLeftS, moveRightS);
    }
}
