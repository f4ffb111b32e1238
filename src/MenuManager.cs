/*
 * Runs the title menu. Start hides the options panel and shows the title, and Update quits on
 * Escape or either pad's button 7 and loads scene 2 on either pad's button 0. The public methods
 * give outside callers the same quit, options and play actions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public GameObject OptionsMenu;
    public GameObject TitleText;
    // Start is called before the first frame update
    void Start()
    {
        OptionsMenu.SetActive(false);
        TitleText.SetActive(true);

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Joystick2Button7) || Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
          

        }
        if (Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Joystick2Button0))
        {

            SceneManager.LoadScene(2);
        
        }
    }


    public void ExitGame()
    {

        Application.Quit();
    }

    /// <summary>
    /// Swaps the two panels, the reverse of what Start sets.
    /// </summary>
    public void ShowOptionsMenu()
    {

        OptionsMenu.SetActive(true);
        TitleText.SetActive(false);

    }


    public void GoPlay()
    {

        SceneManager.LoadScene(2);

    }
}
