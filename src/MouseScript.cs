/*
 * Wanders an object between random points inside the Background's bounds (half its x scale, and
 * its y scale divided by 1.7), re-rolling its speed each frame. On arrival it faces
 * CameraMover.player while time counts down by 0.1 per frame; a time of 1.5 lasts about 15 frames.
 */
using UnityEngine;

public class MouseScript : MonoBehaviour 
{
	private GameObject bg;
	private Vector3 point;
	private float maxX,maxY,speed,time;
    public float minSpeed,maxSpeed;
    void Start () 
    {
        bg = GameObject.FindGameObjectWithTag("Background");
        maxX = bg.transform.localScale.x/2;
        maxY = bg.transform.localScale.y/1.7f;
        point = new Vector3(Random.Range(-maxX,maxX),Random.Range(-maxY,maxY),transform.position.z);
        time = Random.Range(minSpeed,maxSpeed);
    }
	void Update ()
	{
		if(new Vector2(transform.position.x,transform.position.y)!=new Vector2(point.x,point.y))
		{
			speed = Random.Range(minSpeed,maxSpeed);
			transform.position = Vector3.MoveTowards(transform.position, point,Time.deltaTime*speed);
			transform.LookAt(point);
		}
		else
		{
			if(time>0)
			{
				time-=0.1f;
				transform.LookAt(CameraMover.player);
			}
			else
			{
				time = Random.Range(minSpeed,maxSpeed);
				point = new Vector3(Random.Range(-maxX,maxX),Random.Range(-maxY,maxY),transform.position.z);
			}
		}
	}
}
