/*
 * Puts this object on the player's Rigidbody2D position every frame, with z becoming 0.
 */
using UnityEngine;

public class MovingTowardPlayer : MonoBehaviour 
{
	public GameObject player;
	private Rigidbody2D rigPlayer;
	void Start () 
	{
		rigPlayer = player.GetComponent<Rigidbody2D>();
	}
	void Update () 
	{
		transform.position = rigPlayer.position;
	}
}
