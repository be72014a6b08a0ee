/*
 * Handles button actions: switching screens by writing GameManager.CurrentScreen, reloading the
 * active scene by its build index, and quitting. completeGame sets the title screen before
 * reloading, and every action except restart plays the click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {
    public GameManager gm;
    public AudioSource clicksource;
    public AudioClip click;


	public void restartCurrentScene(){
		int scene = SceneManager.GetActiveScene().buildIndex;
		SceneManager.LoadScene(scene, LoadSceneMode.Single);
	}

	public void changeScreen(string Screen){
		gm.CurrentScreen = Screen;
        clicksource.Play();
	}

    public void completeGame()
    {
        gm.CurrentScreen = "Title";
        int scene = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(scene, LoadSceneMode.Single);
        clicksource.Play();
    }

	public void QuitRequest()
	{
        clicksource.Play();
		Debug.Log ("Quit requested");
		Application.Quit ();
	}
}
