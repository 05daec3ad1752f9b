/*
 * On Ouya builds where the full game was not bought, turns this menu entry into a buy button by
 * changing its sprite animation, command and size.
 */
using UnityEngine;

public class SwitchToBuyButtonInDemo : MonoBehaviour
{
	private void Start () {
		if (Platform.IsOuya && !Platform.BoughtFullgame)
		{
			PackedSprite sprite = GetComponentInChildren<PackedSprite>();
			sprite.PlayAnim(1);
			GetComponent<PauseMenuSelectable>()._command = "buy";
			sprite.transform.localScale = new Vector3(0.46f, 0.13f, 1);
		}
	}
}
