using UnityEngine;

public class VideoController : MonoBehaviour {
    public string nameVideo = "Intro.m4v";
    public string nameLevel = "first";
    void Start() {

        // The intro plays in full screen with its controls hidden.
        iPhoneUtils.PlayMovie(nameVideo, Color.black, iPhoneMovieControlMode.Hidden);
        
    }
    void Update()
    {
        // Loads nameLevel on every frame after Start has played the movie.
        Application.LoadLevel(nameLevel);
    }
}
