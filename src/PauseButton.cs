/*
 * Hooks the attached Button at Start so that a click asks the LevelManager-tagged object to pause
 * the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour
{
    Button button;
    
    // Use this for initialization
    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(HandleClick);
    }


    void HandleClick()
    {
        GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>().PauseGame();
    }

}
