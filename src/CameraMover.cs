using UnityEngine;

/// <summary>
/// Camera that keeps over the red piece (tag Player) in x and y; MouseScript looks at that piece.
/// </summary>
public class CameraMover : MonoBehaviour
{
    public static Transform player;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }
    void Update()
    {
        transform.position = new Vector3(player.position.x, player.position.y, transform.position.z);
    }
}
