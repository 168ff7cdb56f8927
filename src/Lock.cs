/*
 * Enables a level button and shows its Locked or Unlocked child by comparing starsNeed with
 * Menu.starSum, so it relies on Menu having totalled the stars before this Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lock : MonoBehaviour 
{
	public int starsNeed;
	private Button button;
	private GameObject locked,unlocked;
	void Start ()
	{
		button = GetComponent<Button>();
		locked = GameObject.Find(gameObject.name+"/Locked");
		unlocked = GameObject.Find(gameObject.name+"/Unlocked");
		if(Menu.starSum<starsNeed)
		{
			button.interactable=false;
			locked.SetActive(true);
			unlocked.SetActive(false);
		}
		else
		{
			button.interactable=true;
			locked.SetActive(false);
			unlocked.SetActive(true);
		}
	}
	void Update () 
	{
	
	}
}
