/*
 * Menu button handlers: PlayGame loads the next scene in build order, and QuitGame exits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
   
    public void PlayGame()
    {
         SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        
    }

    
    public void QuitGame()
    {
        Debug.Log("QUIT");
        Application.Quit();
        
    }
}
