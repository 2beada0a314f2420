/*
 * Unlocks level buttons from saved preferences: all five are disabled, then each level whose key
 * equals 1 is re-enabled and its first child hidden, otherwise the child is shown. LastScene ends
 * as the highest unlocked index, because the checks run in order and each overwrites it.
 */
using UnityEngine;
using UnityEngine.UI;

public class loced_level : MonoBehaviour {

    public Button[] scenes_Buttons;

    private void Start()
    {
        // Level 1 is marked unlocked on every start, so its button is always enabled.
        PlayerPrefs.SetInt("level1", 1); 
        foreach (Button bttn in scenes_Buttons)
        {
            // Only the Button component is disabled; the object stays visible.
            bttn.enabled = false;

        }
        // scenes_Buttons needs at least five entries, since indices 0 to 4 are used below.
        if (PlayerPrefs.GetInt("level1") == 1)
        {
            scenes_Buttons[0].enabled = true;
            scenes_Buttons[0].gameObject.transform.GetChild(0).gameObject.SetActive(false);

            PlayerPrefs.SetInt("LastScene", 0);
        }
        else{
            scenes_Buttons[0].gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level2") == 1)
        {
            scenes_Buttons[1].enabled = true;
            scenes_Buttons[1].gameObject.transform.GetChild(0).gameObject.SetActive(false);

            PlayerPrefs.SetInt("LastScene", 1);
        }else
            scenes_Buttons[1].gameObject.transform.GetChild(0).gameObject.SetActive(true);

        if (PlayerPrefs.GetInt("level3") == 1)
        {
            scenes_Buttons[2].enabled = true;
            scenes_Buttons[2].gameObject.transform.GetChild(0).gameObject.SetActive(false);

            PlayerPrefs.SetInt("LastScene", 2);
        }else
            scenes_Buttons[2].gameObject.transform.GetChild(0).gameObject.SetActive(true);

        if (PlayerPrefs.GetInt("level4") == 1)
        {
            scenes_Buttons[3].enabled = true;
            scenes_Buttons[3].gameObject.transform.GetChild(0).gameObject.SetActive(false);

            PlayerPrefs.SetInt("LastScene", 3);
        }else
            scenes_Buttons[3].gameObject.transform.GetChild(0).gameObject.SetActive(true);

        if (PlayerPrefs.GetInt("level5") == 1)
        {
            scenes_Buttons[4].enabled = true;
            scenes_Buttons[4].gameObject.transform.GetChild(0).gameObject.SetActive(false);

            PlayerPrefs.SetInt("LastScene", 4);
        }else
        scenes_Buttons[4].gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }


}
