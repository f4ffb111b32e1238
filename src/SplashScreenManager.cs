using UnityEngine;
using UnityEngine.SceneManagement;
public class SplashScreenManager : MonoBehaviour
{
    float SplashTime;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        SplashTime = SplashTime + Time.deltaTime;

        // After 3 seconds of scaled time, the main menu (build index 1) loads.
        if (SplashTime >= 3)
        {

            SceneManager.LoadScene(1);
        }
        
    }
}
