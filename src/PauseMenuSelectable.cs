/*
 * An entry of the pause menu; _command names what choosing it does.
 */
using UnityEngine;

public class PauseMenuSelectable : MonoBehaviour
{
    public string _command;
}
