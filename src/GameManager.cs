/*
 * Runs the game's screen state machine: each frame it reads CurrentScreen, which LevelManager
 * writes, and for the matching name it moves the single camera transform, enables exactly one
 * canvas and chooses which looping sounds play. It also drives the intro, where two countdowns in
 * turn start a dial-up sound, fade it out, then play a notification and reveal the email button.
 * The report button unlocks once ObjectHandler has collected enough objects. toggleLight flips the
 * light flag that both the camera screens' music mix and ObjectHandler's click handling depend on.
 * Start must run before Update, because the three music sources are only fetched there.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    public bool introActive = false;
    public bool GameStarted = false;
    public bool EmailActive = false;
    public bool lightActive = false;
    public GameObject light;
    int screen_num;
    public Canvas titleCanvas;
    public Canvas emailCanvas;
    public Canvas uiCanvas;
    public Canvas reportCanvas;
    public Canvas creditCanvas;
    public Canvas finalEmailCanvas;
    public GameObject emailButton;
    public GameObject sendReportButton;
    public bool sendReportButtonActive = false;
    public ObjectHandler objHandler;

    public GameObject wall1;
    public GameObject wall2;
    public GameObject wall3;
    public GameObject wall4;

    public MeshRenderer wall1_mesh;
    public MeshRenderer wall2_mesh;
    public MeshRenderer wall3_mesh;
    public MeshRenderer wall4_mesh;

    public GameObject Camera1;
    public GameObject Camera2;

    public Transform camera;

    public Text cameraText;
    public Text cameraDatetime;

    /// <summary>
    /// Update compares this against fixed names. A value that matches no branch leaves the
    /// canvases, camera and sounds as the last matched screen set them.
    /// </summary>
    public string CurrentScreen = "Title";
    public string[] screens = { "Title", "Email", "Camera1", "Camera2", "Report", "FinalEmail", "Credits"};

    public GameObject audioManager;
    AudioSource elevatorMusic;
    AudioSource officeSounds;
    AudioSource hellMusic;

    public AudioSource sfx_audio;
    public AudioClip dialUp;
    public AudioClip emailNotification;

    /// <summary>
    /// When false, every screen branch stops all three music sources on each frame.
    /// </summary>
    public bool audioON = true;
    public AudioSource clicksource;

	/// <summary>
	/// Both countdowns are changed in place and go negative. They only return to these values when
	/// the scene reloads.
	/// </summary>
	public float timeToDialUp =3.0f;
	public float timeToEmail = 12.0f;

	// Use this for initialization
	void Start () {
        // GetComponent fetches this object's own AudioSource and replaces whatever was assigned to
        // sfx_audio.
        sfx_audio = GetComponent<AudioSource>();
        // audioManager must hold at least three AudioSource components. Their order on the object
        // decides which becomes the office, hell and elevator sound.
        AudioSource[] sources = audioManager.GetComponents<AudioSource>();
        officeSounds = sources[0];
        hellMusic = sources[1];
        elevatorMusic = sources[2];
        // The email button stays hidden until Update finishes the intro, or until it runs the else
        // branch when the intro is off.
        emailButton.active = false;
        sfx_audio.clip = dialUp;
        light.active = lightActive;
        sendReportButton.active = sendReportButtonActive;
        // Canvas state starts on the title view, which matches the default CurrentScreen.
        titleCanvas.enabled = true;
        emailCanvas.enabled = false;
        uiCanvas.enabled = false;
        reportCanvas.enabled = false;
        creditCanvas.enabled = false;
        finalEmailCanvas.enabled = false;
	}

	// Update is called once per frame
	void Update () {
        // The intro runs only while introActive is set. Otherwise the else branch unlocks the
        // email button on every frame.
        if (introActive) {
			// Dial-up starts once the first countdown passes below zero; only then does
			// timeToEmail count down.
			if(timeToDialUp < 0 && !GameStarted){
	        sfx_audio.clip = dialUp;
                GameStarted = true;
                sfx_audio.Play();
			}
			else if(!EmailActive){
				timeToDialUp -= Time.deltaTime;

                // This branch goes on after the dial-up starts, so the dial-up fades out over the
                // last 3 seconds of timeToEmail.
                if (timeToEmail < 3) {
                    // The deltaTime factors cancel, so the volume is timeToEmail divided by 3.
                    // With 1.5 seconds left it is 0.5, and it falls toward 0 as the countdown
                    // nears zero.
                    sfx_audio.volume = (timeToEmail/Time.deltaTime)/(3/Time.deltaTime);
                }
			}
			if(timeToEmail < 0 && GameStarted && !EmailActive){
                // Volume is set back to full because the fade has left it near zero by the time
                // the notification plays.
                sfx_audio.volume = 1;
				sfx_audio.clip = emailNotification;
                sfx_audio.Play();
                EmailActive = true;
                emailButton.active = EmailActive;
			}
			else if(GameStarted && !EmailActive){
				timeToEmail -= Time.deltaTime;
			}
        }
        else  {
            EmailActive = true;
            emailButton.active = EmailActive;
        
        }

        // More than 4 means the button appears with the fifth collected object, and nothing in
        // this class hides it again.
        if (objHandler.collectedObjects.Count > 4) {
            sendReportButtonActive = true;
            sendReportButton.active = sendReportButtonActive;
        }

	    // Each branch is reapplied every frame. Writing CurrentScreen is therefore enough to
	    // switch screens, and camera, canvases and sounds are forced back even if something else
	    // changed them.
	    if(CurrentScreen == "Title"){
            camera.position = new Vector3(-20, 0, 0);
            camera.rotation = Quaternion.Euler(0, 0, 0);
            titleCanvas.enabled = true;
            emailCanvas.enabled = false;
            uiCanvas.enabled = false;
            reportCanvas.enabled = false;
            creditCanvas.enabled = false;
            finalEmailCanvas.enabled = false;
            if (audioON) {
                // The isPlaying checks stop a looping source from restarting from its beginning on
                // every frame.
                if (!officeSounds.isPlaying) {
                    officeSounds.Play();
                }
                hellMusic.Stop();
                elevatorMusic.Stop();
            }
            else {
                officeSounds.Stop();
                hellMusic.Stop();
                elevatorMusic.Stop();
            }
        }
        else if (CurrentScreen == "Email")
        {
            camera.position = new Vector3(-40, 0, 0);
            camera.rotation = Quaternion.Euler(0, 0, 0);
            titleCanvas.enabled = false;
            emailCanvas.enabled = true;
            uiCanvas.enabled = false;
            reportCanvas.enabled = false;
            creditCanvas.enabled = false;
            finalEmailCanvas.enabled = false;
            if (audioON)
            {
                if (!officeSounds.isPlaying)
                {
                    officeSounds.Play();
                }
                hellMusic.Stop();
                elevatorMusic.Stop();
            }
            else
            {
                officeSounds.Stop();
                hellMusic.Stop();
                elevatorMusic.Stop();
            }
        }
        else if (CurrentScreen == "Camera1")
        {
            // Camera 1 and Camera 2 sit at mirrored positions on opposite sides, with yaws 180
            // degrees apart.
            camera.position = new Vector3(13f, 12f, -9.15f);
            camera.rotation = Quaternion.Euler(40, -60, 0);
            titleCanvas.enabled = false;
            emailCanvas.enabled = false;
            uiCanvas.enabled = true;
            reportCanvas.enabled = false;
            creditCanvas.enabled = false;
            finalEmailCanvas.enabled = false;

            // Each camera view hides the pair of wall meshes that the other view shows: walls 2
            // and 3 here, and walls 1 and 4 for Camera 2.
            wall2_mesh.enabled = false;
            wall3_mesh.enabled = false;
            wall1_mesh.enabled = true;
            wall4_mesh.enabled = true;
            // The object named after this view is switched off and the other one on; the Camera2
            // branch reverses this.
            Camera1.active = false;
            Camera2.active = true;
            cameraText.text = "Camera 1";
            // The clock text is rebuilt from the system time every frame, so it ticks while the
            // view is open. Camera 1 puts a fixed prefix before a 24-hour time, while Camera 2
            // shows the full local date-time format.
            cameraDatetime.text = "03/09/1992 - " + System.DateTime.Now.ToString("HH:mm:ss");
            if (audioON)
            {
                // With the light on, all three sources play. With it off, the office and hell
                // sounds keep playing and the elevator music stops.
                if (lightActive)
                {
                    if (!officeSounds.isPlaying)
                    {
                        officeSounds.Play();
                    }
                    if (!hellMusic.isPlaying)
                    {
                        hellMusic.Play();
                    }
                    if (!elevatorMusic.isPlaying)
                    {
                        elevatorMusic.Play();
                    }
                }
                else {
                    if (!officeSounds.isPlaying)
                    {
                        officeSounds.Play();
                    }
                    if (!hellMusic.isPlaying)
                    {
                        hellMusic.Play();
                    }
                    if (elevatorMusic.isPlaying)
                    {
                        elevatorMusic.Stop();
                    }
                
                }
            }
            else {
                officeSounds.Stop();
                hellMusic.Stop();
                elevatorMusic.Stop();
            }
        }
        else if (CurrentScreen == "Camera2")
        {
            camera.position = new Vector3(-13f, 12f, 9.15f);
            camera.rotation = Quaternion.Euler(40, 120, 0);
            titleCanvas.enabled = false;
            emailCanvas.enabled = false;
            uiCanvas.enabled = true;
            reportCanvas.enabled = false;
            creditCanvas.enabled = false;
            finalEmailCanvas.enabled = false;
            wall2_mesh.enabled = true;
            wall3_mesh.enabled = true;
            wall1_mesh.enabled = false;
            wall4_mesh.enabled = false;
            Camera1.active = true;
            Camera2.active = false;
            cameraText.text = "Camera 2";
            cameraDatetime.text = System.DateTime.Now.ToString();
            if (audioON)
            {
                if (lightActive)
                {
                    if (!officeSounds.isPlaying)
                    {
                        officeSounds.Play();
                    }
                    if (!hellMusic.isPlaying)
                    {
                        hellMusic.Play();
                    }
                    if (!elevatorMusic.isPlaying)
                    {
                        elevatorMusic.Play();
                    }
                }
                else
                {
                    if (!officeSounds.isPlaying)
                    {
                        officeSounds.Play();
                    }
                    if (!hellMusic.isPlaying)
                    {
                        hellMusic.Play();
                    }
                    if (elevatorMusic.isPlaying)
                    {
                        elevatorMusic.Stop();
                    }
                    
                }
            }
            else
            {
                officeSounds.Stop();
                hellMusic.Stop();
                elevatorMusic.Stop();
            }
        }
        else if (CurrentScreen == "Report")
        {
            // The report view reuses the Camera 1 position and rotation. It shows the report
            // canvas and plays all three sources whatever the light state.
            camera.position = new Vector3(13f, 12f, -9.15f);
            camera.rotation = Quaternion.Euler(40, -60, 0);
            titleCanvas.enabled = false;
            emailCanvas.enabled = false;
            uiCanvas.enabled = false;
            reportCanvas.enabled = true;
            creditCanvas.enabled = false;
            finalEmailCanvas.enabled = false;
            if (audioON)
            {
                if (!officeSounds.isPlaying)
                {
                    officeSounds.Play();
                }
                if (!hellMusic.isPlaying)
                {
                    hellMusic.Play();
                }
                if (!elevatorMusic.isPlaying)
                {
                    elevatorMusic.Play();
                }
            }
            else
            {
                officeSounds.Stop();
                hellMusic.Stop();
                elevatorMusic.Stop();
            }
        } else if (CurrentScreen == "Credits")
        {
            camera.position = new Vector3(20, 0, 0);
            camera.rotation = Quaternion.Euler(0, 0, 0);
            titleCanvas.enabled = false;
            emailCanvas.enabled = false;
            uiCanvas.enabled = false;
            reportCanvas.enabled = false;
            creditCanvas.enabled = true;
            finalEmailCanvas.enabled = false;
            // Credits stop the office and hell sounds and keep only the elevator music.
            if (audioON)
            {
                if (officeSounds.isPlaying)
                {
                    officeSounds.Stop();
                }
                if (hellMusic.isPlaying)
                {
                    hellMusic.Stop();
                }
                if (!elevatorMusic.isPlaying)
                {
                    elevatorMusic.Play();
                }
            }
            else
            {
                officeSounds.Stop();
                hellMusic.Stop();
                elevatorMusic.Stop();
            }
        }
        else if (CurrentScreen == "FinalEmail")
        {
            // The final email view sits at x -60, further along the same line as the title at -20
            // and the email at -40; credits sit on the other side at +20.
            camera.position = new Vector3(-60f, 0, 0);
            camera.rotation = Quaternion.Euler(0, 0, 0);
            titleCanvas.enabled = false;
            emailCanvas.enabled = false;
            uiCanvas.enabled = false;
            reportCanvas.enabled = false;
            creditCanvas.enabled = false;
            finalEmailCanvas.enabled = true;
            if (audioON)
            {
                if (!officeSounds.isPlaying)
                {
                    officeSounds.Play();
                }
                hellMusic.Stop();
                elevatorMusic.Stop();
            }
            else
            {
                officeSounds.Stop();
                hellMusic.Stop();
                elevatorMusic.Stop();
            }
        }
    }

    /// <summary>
    /// Inverts lightActive, copies it onto the light object and plays the click. The camera screens
    /// pick up the new music mix on the next Update, and ObjectHandler accepts clicks only while
    /// the flag is true.
    /// </summary>
    public void toggleLight() {
        if (lightActive)
        {
            lightActive = false;
             Debug.Log(lightActive);
            
        }
        else {
            lightActive = true;
             Debug.Log(lightActive);
        }
        light.active = lightActive;
        clicksource.Play();
    }
}
