/*
 * Fades tutorial hint textures in and out over the screen, sharing one fAlpha between the fade
 * coroutines. The shake hint fades in three seconds after start and fades out on a shake. Once
 * maniLegate is gone, the bubble hint shows for eight seconds. In the "sottoscala" skybox, once
 * lima is gone, inventaryT fills the screen until the GUIController's activElement is 1.
 */
using UnityEngine;
using System.Collections;

/*
    Gestisce l'icona animata del fumetto che si visualizza sullo schermo
    per insegnare all'utente come interagire con la Bubble nella scena
*/


public class TutorialController : MonoBehaviour {

    /// <summary>
    /// Each flag is cleared after its branch runs, so each hint step fires once.
    /// </summary>
    public bool stop = true;
    public bool stop0 = true;
    public bool stop1 = true;
    public ObjInteractive maniLegate;
    public GameObject lima;
    public Texture2D shake;
    public Texture2D bubble;
    public Texture2D inventaryT;
    public bool bubblAC;
    public bool tutAc;
    private Texture2D txForeground;
    public float fAlpha;
    private GUIController guic;
    private Rect dimensions;
	void Start ()
    {
        // A centred rect at half the screen size; at 1024x768 it is (256, 192, 512, 384).
        dimensions = new Rect(Screen.width / 2 - Screen.width / 4, Screen.height / 2 - Screen.height / 4,
                               Screen.width / 2, Screen.height / 2);
        tutAc = true;
        StartCoroutine(activateTutorial(3));
        this.txForeground = this.shake;
        guic = (GUIController)FindObjectOfType(typeof(GUIController));


    }

    void Update()
    {
        Vector3 dir = Input.acceleration;
        float x = dir.x;
        float y = dir.y;
        float z = dir.z;
        // Acceleration is measured in g, so a device at rest reads about 1; reaching 1.5 needs a
        // shake.
        float scuotamento = Mathf.Sqrt(x * x + y * y + z * z);
        if (scuotamento >= 1.5f && stop0)
        {
            // Cancels the pending fade-in so it cannot raise fAlpha while the fade-out lowers it.
            StopAllCoroutines();
            StartCoroutine(deactivateTutorial(0.1f));
            stop0 = false;
        }
        // A destroyed Unity object compares equal to null, so this fires once maniLegate is
        // destroyed.
        if (this.maniLegate == null && stop)
        {
            bubblAC = true;
            this.txForeground = this.bubble;
            StartCoroutine(activateTutorial(0.1f));
            StartCoroutine(deactivateTutorial(8));
            stop = false;
            tutAc = false;
        }

        if (this.lima == null && RenderSettings.skybox.name == "sottoscala")
        {
            if (stop1 && bubblAC == false)
            {
                bubblAC = true;
                this.txForeground = this.inventaryT;
                StartCoroutine(activateTutorial(0.1f));
                stop1 = false;
                dimensions = new Rect(0, 0, Screen.width, Screen.height);
            }
            if(guic.activElement == 1)
            {
                bubblAC = false;
                tutAc = false;
            }
        }
    }

    void OnGUI()
    {
        if (tutAc || bubblAC)
        {
            Color c = GUI.color;
            // Only the alpha changes; fAlpha is driven by the fade coroutines.
            GUI.color = new Color(c.r, c.g, c.b, this.fAlpha);
            GUI.DrawTexture(dimensions, this.txForeground);
        }
    }

    IEnumerator activateTutorial(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // Steps of 0.1 every 0.1 seconds take about one second from 0 to 1; the final assignment
        // snaps away float drift.
        while (fAlpha < 1)
        {
            fAlpha += 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
        fAlpha = 1;
    }

    IEnumerator deactivateTutorial(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // The loop runs while fAlpha is at least 0, so it ends just below zero.
        while (fAlpha >= 0)
        {
            fAlpha -= 0.1f;
            yield return new WaitForSeconds(0.1f);
        }

        // If tutAc is still set, only it is cleared and bubblAC stays on; otherwise both overlays
        // are switched off.
        if (tutAc)
        {
            tutAc = false;
        }
        else
        {
            tutAc = false;
            bubblAC = false;            
        }


    }
}
