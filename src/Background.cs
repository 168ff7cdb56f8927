/*
 * Scrolls each background object down every frame at bgSpeed units per second, and moves any that
 * reaches endPoint back up to startPoint so the pieces loop without end.
 */
using UnityEngine;

public class Background : MonoBehaviour {
    public GameObject[] background;
    public float bgSpeed;

    private float startPoint = 19.3f;
    private float endPoint = -19.3f;

    void Start () {
		
	}
	
	void Update () {
        for (int i = 0; i < background.Length; i++)
        {
            background[i].transform.position -= new Vector3(0, Time.deltaTime * bgSpeed, 0);
            if (background[i].transform.position.y <= endPoint)
            {
                // Wraps to startPoint with x reset to 0, keeping any overshoot past endPoint.
                background[i].transform.position = new Vector3(0, startPoint + background[i].transform.position.y - endPoint, 0);
            }
        }		
	}
}
