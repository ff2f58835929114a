/*
 * Its Start and Update bodies are empty, so attaching it does nothing.
 */
using UnityEngine;

public class EditorWindowSimple : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
	}
}
