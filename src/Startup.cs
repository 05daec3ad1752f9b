/*
 * Loads the named first scene as soon as this object starts.
 */
using UnityEngine;

public class Startup : MonoBehaviour {

	// Use this for initialization
	public string sceneToLoad = "Intro01";
	void Start () {
        Application.LoadLevel(sceneToLoad);


	}
}
