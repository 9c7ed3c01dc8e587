/*
 * Sets up a level button in another level-select layout. On enable it parses the level from the
 * button name, reads the saved grade under a debug or normal key, lights that many stars and hooks
 * LoadLevel. A level with no record opens only if it is level 1 or the previous level's grade is
 * above zero; debug builds unlock every button. OnDisable unhooks LoadLevel so re-enabling does
 * not stack handlers.
 */
using UnityEngine;
using System;

public class LevelButtonControl : MonoBehaviour
{


    public tk2dUIItem button;
    public tk2dSprite lockLevel;
    public tk2dSprite star1;
    public tk2dSprite star2;
    public tk2dSprite star3;
    private int level = -1;
    private int grade = -1;

    void OnEnable()
    {
        // Everything after the seventh character is parsed, so a name with "12" there yields level
        // 12.
        level = Convert.ToInt32(button.name.Substring(7));
        if (GameData.isDebugVersioin)
        {
            grade = PlayerPrefs.GetInt("DebugLevel" + level.ToString(), -1);
        }
        else
        {
            // -1 means no record; 0 to 3 is the number of stars earned.
            grade = PlayerPrefs.GetInt("Level" + level.ToString(), -1);
        }
        // Grades other than -1 to 3 match no case, so stars and lock keep their previous look.
        switch (grade)
        {
            case -1:
                {
                    star1.spriteId = star1.GetSpriteIdByName("DarkStar");
                    star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                    star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                    // With no record, level 5 opens only when "Level4" holds 1 or more.
                    if (level == 1 || PlayerPrefs.GetInt("Level" + (level - 1).ToString(), -1) > 0)
                    {
                        lockLevel.renderer.enabled = false;
                        button.OnClick += LoadLevel;
                        button.enabled = true;
                    }
                    else
                    {
                        lockLevel.renderer.enabled = true;
                        button.enabled = false;
                    }
                }
                break;
            case 0:
                {
                    lockLevel.renderer.enabled = false;
                    star1.spriteId = star1.GetSpriteIdByName("DarkStar");
                    star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                    star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                    button.OnClick += LoadLevel;
                }
                break;
            case 1:
                {
                    lockLevel.renderer.enabled = false;
                    star1.spriteId = star1.GetSpriteIdByName("LightStar");
                    star2.spriteId = star2.GetSpriteIdByName("DarkStar");
                    star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                    button.OnClick += LoadLevel;
                }
                break;
            case 2:
                {
                    lockLevel.renderer.enabled = false;
                    star1.spriteId = star1.GetSpriteIdByName("LightStar");
                    star2.spriteId = star2.GetSpriteIdByName("LightStar");
                    star3.spriteId = star3.GetSpriteIdByName("DarkStar");
                    button.OnClick += LoadLevel;
                }
                break;
            case 3:
                {
                    lockLevel.renderer.enabled = false;
                    star1.spriteId = star1.GetSpriteIdByName("LightStar");
                    star2.spriteId = star2.GetSpriteIdByName("LightStar");
                    star3.spriteId = star3.GetSpriteIdByName("LightStar");
                    button.OnClick += LoadLevel;
                }
                break;
        }
        if (GameData.isDebugVersioin)
        {
            lockLevel.renderer.enabled = false;
            // Removing first leaves the handler attached once even when a case above already added
            // it.
            button.OnClick -= LoadLevel;
            button.OnClick += LoadLevel;
            button.enabled = true;
        }
    }
    void OnDisable()
    {
        button.OnClick -= LoadLevel;
    }

    /// <summary>
    /// Stores the chosen level, shows the loading overlay and starts the delayed load with a 2
    /// second wait.
    /// </summary>
    void LoadLevel()
    {
        GameData.currentLevel = level;
		GameData.InstantiateLoading ();
		StartCoroutine(GameData.WaitAndLoadLevel (2.0f));
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
