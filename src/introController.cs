/*
 * Plays the intro story as a full-width label that slides in and out along the bottom of the
 * screen, showing one line of text per step. Numbered events arrive at OnAnimationEvent, which
 * advances count and picks the slide direction. OnGUI moves the label a fraction of the remaining
 * distance on each call, and the go coroutine raises that fraction over time. The last event loads
 * the "first" level.
 */
using UnityEngine;
using System.Collections;

public class introController : MonoBehaviour {
	public GUISkin skin;
    Rect boxPos;
    Rect destPos;
    /// <summary>
    /// Lerp fraction per OnGUI call, from 0 to 1; at 1 the label lands exactly on destPos.
    /// </summary>
    float controller;
    /// <summary>
    /// Index into text. Events 0, 2, 4, 6, 8 and 10 each add one, so count ends at 6, the last
    /// line; index 0 is the blank shown first.
    /// </summary>
    private int count;
	
	private string[] text = {"","Your name is Jack","You're locked in the basement of your office", "Until recently you are a mobile computer consultant", "but your last work make you find the way to the ultimate jailbreaking tools", "The Peach Computer INC. discover you and locked you where you are now", "Your only hope to escape is to use your mind"};

	// Use this for initialization
	void Start () {
        
        // Before any event, boxPos and destPos both sit one screen width off the left edge, so
        // nothing is visible.
        count =0;
       
        controller=0.5f;
		GUIController guic = (GUIController)FindObjectOfType(typeof(GUIController));
		guic.setActiveGUI("menu");
	

        destPos = new Rect(-Screen.width, Screen.height - 150, Screen.width, 125);
        boxPos = new Rect(-Screen.width, Screen.height - 150, Screen.width, 125);

    }
    void OnAnimationEvent(int i)
    {
        // Even events slide the next line in, alternating from the left and right. Odd events
        // slide the current line out, and event 12 loads the "first" level.
        switch(i)
        {
            case 0:
                count++;
                autoEnterLeftBottom();
                break;
            case 1:
                autoExitLeftBottom();
                break;
            case 2:
                count++;
                autoEnterRightBottom();
                break;
            case 3:
                autoExitRightBottom();
                break;
            case 4:
                count++;
                autoEnterLeftBottom();
                break;
            case 5:
                autoExitLeftBottom();
                break;
            case 6:
                count++;
                autoEnterRightBottom();
                break;
            case 7:
                autoExitRightBottom();
                break;
            case 8:
                count++;
                autoEnterLeftBottom();
                break;
            case 9:
                autoExitRightBottom();
                break;
            case 10:
                count++;
                autoEnterRightBottom();
                break;
            case 11:
                autoExitLeftBottom();
                break;
            case 12:
                Application.LoadLevel("first");
                break;
                
        }
    }
	void OnGUI()
	{
		GUI.skin = skin;
        // Each call closes a fraction of the gap. With a width of 800, x at -800, target 0 and
        // controller 0.1, x becomes -720. OnGUI can run several times a frame, so speed follows
        // that call rate.
        boxPos.x = Mathf.Lerp(boxPos.x, destPos.x, controller);
		GUI.Label(boxPos,text[count]);
	}
	IEnumerator go()
    {
        yield return new WaitForSeconds(0.1f);
        // Adds 0.1 every 0.1 s, so about a second after a slide starts the fraction reaches 1 and
        // is pinned there.
        controller += 0.1f;
        if (controller < 1)
        {
            StartCoroutine(go());
        }
        else
        {
            controller = 1;
        }
    }
    /// <summary>
    /// Enter methods place the label off one side and target x 0, and exit methods do the reverse.
    /// Each resets controller to 0, so the slide starts from no movement and speeds up.
    /// </summary>
    void autoEnterRightBottom()
    {
        boxPos = new Rect(Screen.width, Screen.height - 150, Screen.width, 125);
        destPos = new Rect(0, Screen.height - 150, Screen.width, 125);
        controller = 0;
        StartCoroutine(go());
    }
    void autoEnterLeftBottom()
    {
        boxPos = new Rect(-Screen.width, Screen.height - 150, Screen.width, 125);
        destPos = new Rect(0, Screen.height - 150, Screen.width, 125);
        controller = 0;
        StartCoroutine(go());
    }
    void autoExitRightBottom()
    {
        destPos = new Rect(Screen.width, Screen.height - 150, Screen.width, 125);
        boxPos = new Rect(0, Screen.height - 150, Screen.width, 125);
        controller = 0;
        StartCoroutine(go());
    }
    void autoExitLeftBottom()
    {
        destPos = new Rect(-Screen.width, Screen.height - 150, Screen.width, 125);
        boxPos = new Rect(0, Screen.height - 150, Screen.width, 125);
        controller = 0;
        StartCoroutine(go());
    }    
    /// <summary>
    /// Same slides as the bottom variants, but 25 pixels from the top.
    /// </summary>
    void autoEnterRightTop()
    {
        boxPos = new Rect(Screen.width, 25, Screen.width, 125);
        destPos = new Rect(0,25,Screen.width, 125);
        controller = 0;
        StartCoroutine(go());
    }
    void autoEnterLeftTop()
    {
        boxPos = new Rect(-Screen.width, 25, Screen.width, 125);
        destPos = new Rect(0, 25, Screen.width, 125);
        controller = 0; 
        StartCoroutine(go());
    }
    void autoExitRightTop()
    {   
        destPos = new Rect(Screen.width, 25, Screen.width, 125);
        boxPos = new Rect(0,25,Screen.width, 125);
        controller = 0; 
        StartCoroutine(go());
    }
    void autoExitLeftTop()
    {
        destPos = new Rect(-Screen.width, 25, Screen.width, 125);
        boxPos = new Rect(0, 25, Screen.width, 125);
        controller = 0; 
        StartCoroutine(go());
    }
	
}
