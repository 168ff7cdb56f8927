using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Ends the level once Between sets exit: the level saved under "Level Number" gets a one-star
/// record, a higher one staying, and the menu loads.
/// </summary>
public class GameController : MonoBehaviour
{
    public static bool exit;
    /// <summary>
    /// exit is static, so a win must not carry into the next level.
    /// </summary>
    void Start()
    {
        exit = false;
    }
    void Update()
    {
        if(exit)
        {
            string record = "Level"+PlayerPrefs.GetInt("Level Number")+" record";
            if(PlayerPrefs.GetInt(record) < 1)
                PlayerPrefs.SetInt(record, 1);
            SceneManager.LoadScene("menu");
        }
    }
}
