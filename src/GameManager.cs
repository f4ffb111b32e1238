using UnityEngine;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour
{

    public GameObject Player1;
    public GameObject Player2;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        // Start on either gamepad, or Escape, returns to build index 1, the scene the splash
        // screen opens.
        if (Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Joystick2Button7)||Input.GetKeyDown(KeyCode.Escape) )
        {

            SceneManager.LoadScene(1);

        }


    }
}
