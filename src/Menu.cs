/*
 * Runs the main menu. On start it totals the saved level records into the static starSum shown on
 * screen, starts one randomly chosen music track and spawns the banner when none exists yet. Music
 * and sound settings are stored in PlayerPrefs as 0 for on and 1 for off; since GetInt returns 0
 * for a missing key, both start on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Menu : MonoBehaviour 
{
	public Toggle music;
	public Toggle sound;
	public int levelSum;
	public AudioSource[] musicSources;
	public GameObject banner;
	private int musicOff;
	private int soundOff;
	private int randM;
	public Text starSumText;
	public static int starSum;
	void Start()
	{
		randM = Random.Range(0,musicSources.Length);
		musicOff = PlayerPrefs.GetInt("Music");
		soundOff = PlayerPrefs.GetInt("Sound");
		starSum=0;
		// Sums levels 1 to levelSum-1; with levelSum 5, the records for levels 1 to 4 are added.
		for(int i=1; i<levelSum;i++)
		{
			starSum += PlayerPrefs.GetInt("Level"+i+" record");
		}
		starSumText.text=string.Empty+starSum;
		if(GameObject.FindGameObjectWithTag("Music")==null)
		{
			RandTrack();
		}
		if(GameObject.FindGameObjectWithTag("Banner")==null)
		{
			Instantiate(banner,transform.position,Quaternion.identity);
		}
	}
	void Update()
	{
		// The toggles are set from the stored flags every frame.
		if(musicOff==0)
		{
			music.isOn = true;
		}
		else
		{
			music.isOn = false;
		}
		if(soundOff==0)
		{
			sound.isOn = true;
		}
		else
		{
			sound.isOn = false;
		}
		// Marking the Music and Banner objects each frame keeps them alive across scene loads.
		DontDestroyOnLoad(GameObject.FindGameObjectWithTag("Music"));
		DontDestroyOnLoad(GameObject.FindGameObjectWithTag("Banner"));
	}
	void RandTrack()
	{
		if(musicOff==0)
		{
			Instantiate(musicSources[randM],transform.position,Quaternion.identity);
		}
		else
		{
			Destroy(GameObject.FindGameObjectWithTag("Music"));
		}
	}
	/// <summary>
	/// Saves the level number under "Level Number" and then loads the scene named level followed by
	/// that number.
	/// </summary>
	public static void LoadLevel(int level)
	{
		PlayerPrefs.SetInt("Level Number",level);
		SceneManager.LoadScene("level"+level);
	}
	public void OnClickMusic()
	{
		if(music.isOn)
		{
			musicOff=0;
		}
		else
		{
			musicOff=1;
		}
		RandTrack();
		PlayerPrefs.SetInt("Music",musicOff);
	}
	public void OnClickSound()
	{
		if(sound.isOn)
		{
			soundOff=0;
		}
		else
		{
			soundOff=1;
		}
		PlayerPrefs.SetInt("Sound",soundOff);
	}
	public void OnClickDelete()
	{
		PlayerPrefs.DeleteAll();
		SceneManager.LoadScene("menu");
	}
	public void OnClickGP()
	{
		Application.OpenURL("https://developer.example/");
	}
	public void OnClickShare()
	{
		Application.OpenURL("https://www.facebook.com/dialog/share?app_id=YOUR_APP_ID&href=https://developer.example/");
	}
	public void OnClickExit()
	{
		Application.Quit();
	}
}
