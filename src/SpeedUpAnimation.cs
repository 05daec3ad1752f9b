/*
 * Lets the player hurry intro animations: on an attack, accept or left-click press, each listed
 * Animation clip is switched to the configured playback speed, which then stays set.
 */
using UnityEngine;

public class SpeedUpAnimation : MonoBehaviour {

	[System.Serializable]
	public class AnimEntry
	{
		public GameObject Target;
		public string AnimationName = string.Empty;
	}


	[SerializeField]
	AnimEntry[] targets;
	[SerializeField]
	float speed = 10f;

	// Update is called once per frame
	[SerializeField] void Update () {
		if (Input.GetButtonDown("Attack") || Input.GetButtonDown("MenuAccept") || Input.GetMouseButtonDown(0))
		{
			for (int i = 0; i < targets.Length; ++i)
			{
				targets[i].Target.GetComponent<Animation>()[targets[i].AnimationName].speed = speed;
			}
		}
	}
}
