/*
 * Runs a character-select carousel, then loads the chosen level behind a loading screen. Each
 * frame, Update finds the button nearest the center marker, fills its image, eases the stat bars
 * toward that character's values and glides the panel so that button sits centered. A click, set
 * from outside, overrides the snap target until the clicked button arrives. OnLoadLevelPanel and
 * OnContinue show an ad and switch panels. OnContinue also saves the model and power and starts an
 * async load, which Update then finishes on Return or after keyAlert.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ControllRectSnap : MonoBehaviour {

    /// <summary>
    /// Per-character value for the first stat bar, indexed like buttons; it also feeds the power
    /// saved by OnContinue.
    /// </summary>
    public float[] Powers;
    /// <summary>
    /// The scrolled content; only its anchored x is moved by LerpToButton.
    /// </summary>
    public RectTransform panel;
    /// <summary>
    /// Fixed marker whose world x defines which button counts as selected.
    /// </summary>
    public RectTransform center;

    /// <summary>
    /// Carousel slots in order; Start reads the first two to get the spacing, so at least two are
    /// needed.
    /// </summary>
    public Button[] buttons;
    [HideInInspector]
    private float[] distances;
    [HideInInspector]
    private bool dragging = false;
    [HideInInspector]
    private int bttnDistance;
    /// <summary>
    /// Slot the panel snaps to: the nearest button, or the clicked one while click is set.
    /// </summary>
    private int minButtonNum;

    /// <summary>
    /// Slot chosen by a click, written by currentClick together with click.
    /// </summary>
    public int index;
    /// <summary>
    /// While true, the snap target is index rather than the nearest button; cleared once that
    /// button becomes nearest.
    /// </summary>
    public bool click;

    /// <summary>
    /// The three stat bars; slot 0 follows Powers and slots 1 and 2 follow fixed per-character
    /// targets.
    /// </summary>
    public Image[] states;

    /// <summary>
    /// Fill speed is 1/waitTime per second, so 0.5 gives 2 per second and a full 0-to-1 sweep in
    /// half a second.
    /// </summary>
    private float waitTime = 0.5f;


    
    public CharacterStats Character_1;
    public CharacterStats Character_2;
    public CharacterStats Character_3;
    public CharacterStats Character_4;
    public CharacterStats Character_5;
    public CharacterStats Character_6;

    public Text text1;
    public Text text2;
    public Text text3;

    public int currentModel;

    public Image loading_bar;
    private AsyncOperation asyncLoad;

    public GameObject Customization_panel;
    public GameObject Loading_panel;
    public GameObject Level_panel;

    public string scenename;

    /// <summary>
    /// Set by keyAlert; lets the finished load activate without the Return key.
    /// </summary>
    private bool keyalert;
    /// <summary>
    /// Set by OnContinue; turns on the loading-bar logic in Update.
    /// </summary>
    private bool continu;
    /// <summary>
    /// Power of the centered character, recomputed every frame and saved rounded by OnContinue.
    /// </summary>
    private float currentPower;

    public Text Loadingtext;
    public Text AnyKeytext;
    /// <summary>
    /// Minimum seconds the loading screen stays before the continue prompt may appear.
    /// </summary>
    private float timeLeft = 7;

    /// <summary>
    /// Scene names indexed by the CurrentLevel preference that scene_selection writes.
    /// </summary>
    public string [] sceneeNames;


    void Start () {
        ConsoliAds.Instance.LoadRewarded(1);
        ConsoliAds.Instance.LoadRewarded(2);
        click = false;
        // Sized once here; buttons must not change length afterwards or Update indexes past it.
        distances = new float[buttons.Length];
        // Example: buttons at x 0 and 300 give 300, so slot 2 snaps the panel to -600.
        bttnDistance = (int)Mathf.Abs (buttons [1].GetComponent<RectTransform> ().anchoredPosition.x - buttons [0].GetComponent<RectTransform> ().anchoredPosition.x);

        Character_1 = new CharacterStats();
        Character_2 = new CharacterStats();
        Character_3 = new CharacterStats();
        Character_4 = new CharacterStats();
        Character_5 = new CharacterStats();
        Character_6 = new CharacterStats();

        Loadingtext.enabled = true;
        AnyKeytext.enabled = false;
        keyalert = false;
        continu = false;

        // Starts on the customization panel; the level and loading panels open later through the
        // two button handlers.
        Customization_panel.SetActive(true);
        Loading_panel.SetActive(false);
        Level_panel.SetActive(false);


    }


    void Update()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            // World-space distance is compared here, while snapping uses anchored positions, so
            // both must share one spacing.
            distances[i] = Mathf.Abs(center.transform.position.x - buttons[i].transform.position.x);
        }

        float minDistance = Mathf.Min(distances);



        for (int a = 0; a < buttons.Length; a++)
        {
            // Exact float equality works because minDistance is one of these same values; on a tie
            // the last matching slot wins.
            if (minDistance == distances[a])
            {

                minButtonNum = a;

                //set image outline center
                buttons[a].GetComponent<Image>().fillAmount +=  (1/waitTime) * Time.deltaTime;
                //button desc
                SetCharacterStats(a);


                currentModel = a;
                // Example: a = 2 with Powers[2] = 0.7 gives 0.7 + 3 = 3.7, saved later as 4.
                currentPower = Powers[a] + (5 - a);

                // The clicked slot has arrived at the center, so normal nearest-button snapping
                // resumes.
                if (index == a)
                {
                    click = false;
                }
            }else
            {
                buttons[a].GetComponent<Image>().fillAmount -= (1 / waitTime) * Time.deltaTime;
            }
            
        }

        if (click)
        {
            // Runs after the loop, so a click still pending this frame overrides the nearest
            // button as the target.
            minButtonNum = index;
        }

        if (!dragging)
        {
            // Negative because moving the panel left brings higher slots to the center.
            LerpToButton(minButtonNum * -bttnDistance);
        }

        if (continu)
        {
            // asyncLoad is already assigned here, since StartCoroutine runs LoadYourAsyncScene up
            // to its first yield inside OnContinue.
            timeLeft -= Time.deltaTime;

            // The bar grows at a rate scaled by load progress and stops being fed once past 0.7,
            // so it may overshoot slightly.
            if (loading_bar.fillAmount <= 0.7)
                loading_bar.fillAmount += asyncLoad.progress * Time.deltaTime;

            // With scene activation held back, load progress stops near 0.9, hence the 0.89
            // threshold; all three conditions must hold before the prompt appears.
            if (asyncLoad.progress >= 0.89f && loading_bar.fillAmount >= 0.7f && timeLeft <=0)
            {
                loading_bar.fillAmount += asyncLoad.progress * Time.deltaTime;

                Loadingtext.enabled = false;
                AnyKeytext.enabled = true;
                if (Input.GetKey(KeyCode.Return) || keyalert)
                {
                    // Only now does the loaded scene replace this one.
                    asyncLoad.allowSceneActivation = true;
                }
            }
           
        }
    }


    void LerpToButton(int position)
    {
        // With t = deltaTime * 2.5, each frame closes a fixed share of the remaining gap, about 4%
        // at 60 fps, so motion eases out.
        float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 2.5f);
        Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);

        panel.anchoredPosition = newPosition;
    }

    public void StartDrag()
    {
        dragging = true;
    }

    public void EndDrag()
    {
        dragging = false;
    }

    //Set Character description bars and proccentage
    void SetCharacterStats(int index)
    {
        // Each case eases the bars toward that character's targets at the same speed, except case
        // 3, whose second bar moves at half speed.
        switch (index)
        {
            case 0:

                // If the bar is below the target, it steps up. If that step crosses the target,
                // the next check steps it back down. So the bar settles within one step under the
                // target instead of landing on it.
                if (states[0].fillAmount <= Powers[index])
                {
                    states[0].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if (states[0].fillAmount >= Powers[index])
                {
                    states[0].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                if(states[1].fillAmount <= 0.8f)
                {
                    states[1].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if(states[1].fillAmount >= 0.8f)
                {
                    states[1].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                if (states[2].fillAmount <= 0.8f)
                {
                    states[2].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if (states[2].fillAmount >= 0.8f)
                {
                    states[2].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                // Fill 0..1 becomes a whole percent, e.g. 0.456 shows as 46%.
                text1.text = Mathf.RoundToInt((states[0].fillAmount / 1 ) * 100)  + "%";
                text2.text = Mathf.RoundToInt((states[1].fillAmount / 1) * 100) + "%";
                text3.text = Mathf.RoundToInt((states[2].fillAmount / 1) * 100) + "%";
                break;
            case 1:

                if (states[0].fillAmount <= Powers[index])
                {
                    states[0].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if (states[0].fillAmount >= Powers[index])
                {
                    states[0].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                if (states[1].fillAmount <= 0.5f)
                {
                    states[1].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if (states[1].fillAmount >= 0.5f)
                {
                    states[1].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                if (states[2].fillAmount <= 0.6f)
                {
                    states[2].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if (states[2].fillAmount >= 0.6f)
                {
                    states[2].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                text1.text = Mathf.RoundToInt((states[0].fillAmount / 1) * 100) + "%";
                text2.text = Mathf.RoundToInt((states[1].fillAmount / 1) * 100) + "%";
                text3.text = Mathf.RoundToInt((states[2].fillAmount / 1) * 100) + "%";
                break;
            case 2:
                if (states[0].fillAmount <= Powers[index])
                {
                    states[0].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if (states[0].fillAmount >= Powers[index])
                {
                    states[0].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                if(states[1].fillAmount <= 0.45f)
                {
                    states[1].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if(states[1].fillAmount >= 0.45f)
                {
                    states[1].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                if(states[2].fillAmount <= 0.5f)
                {
                    states[2].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if(states[2].fillAmount >= 0.5f)
                {
                    states[2].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                text1.text = Mathf.RoundToInt((states[0].fillAmount / 1) * 100) + "%";
                text2.text = Mathf.RoundToInt((states[1].fillAmount / 1) * 100) + "%";
                text3.text = Mathf.RoundToInt((states[2].fillAmount / 1) * 100) + "%";
                break;
            case 3:

                if (states[0].fillAmount <= Powers[index])
                {
                    states[0].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if (states[0].fillAmount >= Powers[index])
                {
                    states[0].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                if(states[1].fillAmount <= 0.9f)
                {
                    states[1].fillAmount += (0.5f / waitTime) * Time.deltaTime;
                }
                if (states[1].fillAmount >= 0.9f)
                {
                    states[1].fillAmount -= (0.5f / waitTime) * Time.deltaTime;
                }

                // No downward check here; the bar rises toward 1.0 and is held there by the fill
                // clamp.
                if(states[2].fillAmount <= 1.0f)
                {
                    states[2].fillAmount += (1 / waitTime) * Time.deltaTime;
                }

                text1.text = Mathf.RoundToInt((states[0].fillAmount / 1) * 100) + "%";
                text2.text = Mathf.RoundToInt((states[1].fillAmount / 1) * 100) + "%";
                text3.text = Mathf.RoundToInt((states[2].fillAmount / 1) * 100) + "%";
                break;
            case 4:

                if (states[0].fillAmount <= Powers[index])
                {
                    states[0].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if (states[0].fillAmount >= Powers[index])
                {
                    states[0].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                if (states[1].fillAmount <= 0.6f)
                {
                    states[1].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if (states[1].fillAmount >= 0.6f)
                {
                    states[1].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                if (states[2].fillAmount <= 0.4f)
                {
                    states[2].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if(states[2].fillAmount >= 0.4f)
                {
                    states[2].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                text1.text = Mathf.RoundToInt((states[0].fillAmount / 1) * 100) + "%";
                text2.text = Mathf.RoundToInt((states[1].fillAmount / 1) * 100) + "%";
                text3.text = Mathf.RoundToInt((states[2].fillAmount / 1) * 100) + "%";
                break;
            case 5:

                if (states[0].fillAmount <= Powers[index])
                {
                    states[0].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if (states[0].fillAmount >= Powers[index])
                {
                    states[0].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                if(states[1].fillAmount <= 0.95f)
                {
                    states[1].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if (states[1].fillAmount >= 0.95f)
                {
                    states[1].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                if(states[2].fillAmount <= 0.9f)
                {
                    states[2].fillAmount += (1 / waitTime) * Time.deltaTime;
                }
                if (states[2].fillAmount >= 0.9f)
                {
                    states[2].fillAmount -= (1 / waitTime) * Time.deltaTime;
                }

                text1.text = Mathf.RoundToInt((states[0].fillAmount / 1) * 100) + "%";
                text2.text = Mathf.RoundToInt((states[1].fillAmount / 1) * 100) + "%";
                text3.text = Mathf.RoundToInt((states[2].fillAmount / 1) * 100) + "%";
                break;
            default:
                // Reached only for slots beyond 5; all bars drain toward empty.
                states[0].fillAmount -= (1 / waitTime) * Time.deltaTime;
                states[1].fillAmount -= (1 / waitTime) * Time.deltaTime;
                states[2].fillAmount -= (1 / waitTime) * Time.deltaTime;
                break;
        }
        
    }

    public void OnLoadLevelPanel()
    {
        // Tries rewarded slot 1, then slot 2, else an interstitial, then opens the level panel
        // regardless of which ad, if any, was shown.
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(1))
        {
            // Show an rewarded video ad to the user
            ConsoliAds.Instance.ShowRewardedVideo(1);
            
        }
        else if (ConsoliAds.Instance.IsRewardedVideoAvailable(2))
        {
            // Show an rewarded video ad to the user
            ConsoliAds.Instance.ShowRewardedVideo(2);
           
        }
      else
        {
            ConsoliAds.Instance.ShowInterstitial(1);
        }

        Customization_panel.SetActive(false);
        Level_panel.SetActive(true);
    }

    public void OnContinue()
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(1))
        {
            // Show an rewarded video ad to the user
            ConsoliAds.Instance.ShowRewardedVideo(1);

        }
        else if (ConsoliAds.Instance.IsRewardedVideoAvailable(2))
        {
            // Show an rewarded video ad to the user
            ConsoliAds.Instance.ShowRewardedVideo(2);

        }
        else
        {
            ConsoliAds.Instance.ShowInterstitial(2);
        }

        // CurrentLevel must be a valid index into sceneeNames.
        scenename = sceneeNames[PlayerPrefs.GetInt("CurrentLevel")];

        // Saved before loading so the next scene can read the chosen model and power.
        PlayerPrefs.SetInt("CurrentModel", currentModel);
        PlayerPrefs.SetInt("CurrentPower", Mathf.RoundToInt(currentPower));


        Customization_panel.SetActive(false);
        Level_panel.SetActive(false);

        Loading_panel.SetActive(true);
        // Set before the coroutine starts; Update then drives the bar and the activation.
        continu = true;
        StartCoroutine(LoadYourAsyncScene());
    }

    /// <summary>
    /// Shows an interstitial and lets the pending load activate without Return.
    /// </summary>
    public void keyAlert()
    {
        ConsoliAds.Instance.ShowInterstitial(3);
        keyalert = true;

    }

    IEnumerator LoadYourAsyncScene()
    {
        asyncLoad = SceneManager.LoadSceneAsync(scenename);
        // Holds the new scene until Update allows activation after the prompt.
        asyncLoad.allowSceneActivation = false;

        // Waits until loading reaches the held point near 0.9, then ends; activation is left to
        // Update.
        while (asyncLoad.progress <= 0.89f) 
        { 
            yield return null;
        }
    }
    }
