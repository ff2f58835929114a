/*
 * Applies the low-quality graphics setting from MUI_data once after sixteen frames, then again
 * whenever the setting changes. Applying flags Weather for a quality change, toggles the static
 * forest, clouds and cirrus objects, and sets the shader maximum LOD and the L_O_D multiplier.
 * Static objects that are not assigned are skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GraphicQuality : MonoBehaviour {
	bool lowRes;
	public static GameObject forest, clouds, cirrus;
	bool ready;

	IEnumerator Start () {
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		Change();
		ready = true;
	}
	
	void Update () {
		if(!ready)
			return;
	
		if(lowRes != MUI_data.Get(eCheck.graphics))
			Change();
	}

	void Change()
	{
		lowRes = MUI_data.Get(eCheck.graphics);
		Weather.changeQuality = true;
		
		if(forest)
			forest.SetActive(!lowRes);
		if(clouds)
			clouds.SetActive(!lowRes);
		if(cirrus)
			cirrus.SetActive(!lowRes);
		
		if(lowRes){
			Shader.globalMaximumLOD = 200;
			L_O_D.mul = 0.8f;
		}else{
			Shader.globalMaximumLOD = 300;
			L_O_D.mul = 1f;
		}
	}
}
