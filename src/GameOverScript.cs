/*
 * Shows the entry of SelectWinner picked by the index saved under "Winner". Escape or either pad's
 * button 7 then loads scene 1, and either pad's button 0 loads scene 5 or 6, since the integer
 * Random.Range excludes its upper bound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameOverScript : MonoBehaviour
{

    public List<GameObject> SelectWinner;
    int Winner;
    // Start is called before the first frame update
    void Start()
    {
        Winner = PlayerPrefs.GetInt("Winner");
        // A missing key reads as 0, and the index must lie within SelectWinner.
        SelectWinner[Winner].SetActive(true);

    }

    // Update is called once per frame
    void Update()
    {
    

        if (Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Joystick2Button7) || Input.GetKeyDown(KeyCode.Escape))
        {

            SceneManager.LoadScene(1);
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Joystick2Button0))
        {
            SceneManager.LoadScene(Random.Range(5,7));

        }

    }
}
