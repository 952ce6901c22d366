/*
 * Draws tex full-screen with a back button that loads the scene named loadNextLevel. At start it
 * switches the found GUIController to its "menu" GUI.
 */
using UnityEngine;

public class ImageController : MonoBehaviour {
	public Texture2D tex;
	public string loadNextLevel;
	public GUISkin sk;
    private GUIController guic;
    public Texture2D back;

   
    void Start ()
    {
        guic = (GUIController)FindObjectOfType(typeof(GUIController));
        guic.setActiveGUI("menu");
    }


    void OnGUI()
    {
        GUI.skin = sk;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tex);
        // The 128-pixel button sits 10 pixels in from the bottom-right corner.
        if (GUI.Button(new Rect(Screen.width - 138, Screen.height - 138, 128, 128), back))
        {
            Application.LoadLevel(loadNextLevel);
        }

    }
}
