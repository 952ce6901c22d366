/*
 * Swaps the scene skybox in RenderSettings, either at once or behind a zoom effect on the main
 * camera. The animated path stores the new material and a step size in static fields. It then
 * chains coroutines on the caller's MonoBehaviour: zoom in, swap the skybox, zoom back out.
 */
using UnityEngine;
using System.Collections;

public class bubble : MonoBehaviour {
	
	
	private static Material skybox_new;
	/// <summary>
	/// Zoom step, a tenth of the starting field of view. Both statics are shared, so a second
	/// animated call overwrites them mid-animation.
	/// </summary>
	private static float lapseChangeSkybox;
	
	
	public static void changeSkybox(Material skybox)
	{
		RenderSettings.skybox = skybox;
	}
	
	public static void changeSkybox(Material skybox, MonoBehaviour target)
	{
		
		skybox_new = skybox;
		
		if(Camera.mainCamera.fieldOfView < 59) 
			Camera.mainCamera.fieldOfView = 59;
		
		// The view is first raised to at least 59. A view of 60 gives a step of 6, so zoom-in runs
		// 60, 54, ... 6, 0 before the swap.
		lapseChangeSkybox = Camera.mainCamera.fieldOfView/10;
		target.StartCoroutine(commitAnimationChangeSkyboxZoomIn(target));
	}
	
	public static void changeSkybox(Material skybox, MonoBehaviour target,string mode)
	{
		
		skybox_new = skybox;
		if(Camera.mainCamera.fieldOfView < 59) 
			Camera.mainCamera.fieldOfView = 59;
		
		
		
		// Only the exact string "none" swaps without animation; the clamp above still applies.
		if(mode=="none")
				RenderSettings.skybox = skybox_new;
		else
		{
			lapseChangeSkybox = Camera.mainCamera.fieldOfView/10;
			target.StartCoroutine(commitAnimationChangeSkyboxZoomIn(target));
		}
	}
	
	
	static IEnumerator commitAnimationChangeSkyboxZoomIn(MonoBehaviour target)
	{
		yield return new WaitForSeconds(0.001f);
		
		if(Camera.mainCamera.fieldOfView >2)
		{	
			Camera.mainCamera.fieldOfView-=lapseChangeSkybox;
			target.StartCoroutine(commitAnimationChangeSkyboxZoomIn(target));
		}
		else
		{
			RenderSettings.skybox= skybox_new;
			target.StartCoroutine(commitAnimationChangeSkyboxZoomOut(target));
		}
	}
	
	static IEnumerator commitAnimationChangeSkyboxZoomOut(MonoBehaviour target)
	{
		yield return new WaitForSeconds(0.02f);
		
		if(Camera.main.fieldOfView <= lapseChangeSkybox*10)
		{	
			Camera.mainCamera.fieldOfView+=lapseChangeSkybox;
			target.StartCoroutine(commitAnimationChangeSkyboxZoomOut(target));
		}
		
	}
	
}
