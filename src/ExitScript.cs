/*
 * Polls input every frame: the Exit button quits the application, and R erases all saved
 * PlayerPrefs.
 */
using UnityEngine;

public class ExitScript : MonoBehaviour
{
    void Update()
    {
        if (Input.GetButtonDown("Exit"))
        {
            Application.Quit();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }
    }
}
