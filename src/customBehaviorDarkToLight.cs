/*
 * Snaps each crossing bar to its dark pose at start and to its lit pose when this component is
 * destroyed. The three arrays are paired by index, so dark and darkToLight need at least as many
 * entries as crossingBars.
 */
using UnityEngine;

public class customBehaviorDarkToLight : MonoBehaviour {

	public Transform[] darkToLight;
	public Transform[] dark;
    public GameObject[] crossingBars;
	
	
	// Use this for initialization
	void Start () {
		for(int i=0; i<crossingBars.Length; i++)
		{	
			iTween.MoveTo (crossingBars[i],dark[i].position,0.01f);
       		iTween.RotateTo (crossingBars[i], dark[i].rotation.eulerAngles,0.01f);
		}
	}
	void OnDestroy()
	{	
		for(int i=0; i<crossingBars.Length; i++)
		{
			if((crossingBars[i] != null) && (darkToLight[i] != null))
			{
				iTween.MoveTo (crossingBars[i], darkToLight[i].position,0.01f);
				iTween.RotateTo (crossingBars[i], darkToLight[i].rotation.eulerAngles,0.01f);
			}
		}

	}
    
	
	
}
