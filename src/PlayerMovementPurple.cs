using UnityEngine;

/// <summary>
/// Moves the purple piece (tag PlayerPurple) as PlayerMovement does, with the flags from its
/// MoverPurple cell.
/// </summary>
public class PlayerMovementPurple : MonoBehaviour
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
