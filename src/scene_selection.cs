/*
 * Picks the level to play: CurrentLevel is set from LastScene at start, or from this button's
 * index on click, and the chosen sprite is fully opaque while the rest are half transparent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class scene_selection : MonoBehaviour {

    public Image[] scenes_sprites;
    public int index;
    public bool selected;

    private void Start()
    {
        // A level already chosen on this instance keeps its choice instead of falling back to
        // LastScene.
        if(!selected)
        {
            PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("LastScene"));

            Color c = new Color(1, 1, 1, 1);


            for (int a = 0; a < scenes_sprites.Length; a++)
            {
                if (a == PlayerPrefs.GetInt("LastScene"))
                {
                    c.a = 1;
                    scenes_sprites[a].color = c;
                }
                else
                {
                    // Non-selected sprites are dimmed to half alpha.
                    c.a = 0.5f;
                    scenes_sprites[a].color = c;
                }
            }
        }
       



    }

    public void ChangeLevel()
    {
        selected = true;

        // OnContinue in ControllRectSnap reads this key to pick the scene name.
        PlayerPrefs.SetInt("CurrentLevel", index);

        Color c = new Color(1, 1, 1, 1);


        for (int a = 0; a < scenes_sprites.Length; a++)
        {
            if(a == index )
            {
                c.a = 1;
                scenes_sprites[a].color = c;
            }else
            {
                c.a = 0.5f;
                scenes_sprites[a].color = c;
            }
        }
        
    }
}
