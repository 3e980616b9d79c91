/*
 * Counts seconds of unpaused play and shows them truncated to a whole number, so 12.9 s displays
 * 12.
 */
using UnityEngine;

public class LevelTimer : MonoBehaviour
{
    private float playTime;

    void OnGUI()
    {
        GetComponent<GUIText>().text = ((int)playTime).ToString();
    }

    void Update()
    {
        if (GameInfo.Instance.IsPaused == false)
        {
            playTime += Time.deltaTime;
        }
    }
}
