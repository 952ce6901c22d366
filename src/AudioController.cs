using UnityEngine;

/// <summary>
/// Plays the looping scene music and the named sound effects.
/// </summary>
public class AudioController : MonoBehaviour {

	public AudioClip[] loops;
	public int[] indexLoop;
	public AudioClip[] sfx;
    private bool music = true;

    
	void Start () {
        // This object persists across scenes, so the music flag and the clip survive level loads.
        DontDestroyOnLoad(gameObject);	
	}

    /*
     
        Ogni volta che viene caricata la scena, viene attivata la musica specifica per
        la scena caricata.
        Poi viene attivata la micro animazione della Bubble che entra nella scena
     */
    void OnLevelWasLoaded(int level)
    {
        // Music stays off after StopMusic even when new scenes load.
        if (music)
        {
            StartPlaying();
        }
        // Moves this object 4 units right of the main camera in 0.02 seconds.
        iTween.MoveTo(this.gameObject, new Vector3(Camera.mainCamera.gameObject.transform.position.x + 4 , Camera.mainCamera.gameObject.transform.position.y, Camera.mainCamera.gameObject.transform.position.z), 0.02f);
    }

    void StartPlaying()
    {
        // indexLoop needs one entry per scene build index. A value of -1 leaves the current clip
        // as it is.
        int i = Application.loadedLevel;
        
        if (indexLoop[i] != -1)
        {
            audio.clip = loops[indexLoop[i]];
            audio.loop = true;
            audio.volume = 0.7f;
            audio.Play();  
        }
    }

    /// <summary>
    /// Unknown names play nothing. Effects play at volume scale 4, except laugh at 2.
    /// </summary>
    public void playSound(string s)
    {
        if (s == "doorOpen")
        {
            audio.PlayOneShot(sfx[1], 4);
        }
        else if (s == "guiOpen")
        {
            audio.PlayOneShot(sfx[3], 4);
        }
        else if (s == "error")
        {
            audio.PlayOneShot(sfx[4], 4);
        }
        else if (s == "codeOk")
        {
            audio.PlayOneShot(sfx[5], 4);
        }
        else if (s == "objOk")
        {
            audio.PlayOneShot(sfx[0], 4);
        }
        else if (s == "doorClosed")
        {
            audio.PlayOneShot(sfx[2], 4);
        }
        else if (s == "laugh")
        {
            audio.PlayOneShot(sfx[6], 2);
        }
        else if (s == "skid")
        {
            audio.PlayOneShot(sfx[7], 4);
        }
    }

    //Disattiva la musica
    public void StopMusic()
    {
        music = false;
        audio.Stop();
    }

    //Riattiva la musica
    public void RestartMusic()
    {
        music = true;
        StartPlaying();
        // A scene whose loop entry is -1 keeps the stopped clip: play it again.
        if (indexLoop[Application.loadedLevel] == -1) audio.Play();
    }

}
