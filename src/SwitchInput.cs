/*
 * Turns this object's whole hierarchy on or off to match the latest input device, switching it off
 * when that device equals DeactivateOn.
 */
using Core.Utility;
using UnityEngine;

internal class SwitchInput : MonoBehaviour
{
    [SerializeField]
    private SwitchInputController.SwitchableInput DeactivateOn;

    [SerializeField]
    private bool refreshedManually = false;

    public void Refresh()
    {
        Misc.SetActiveRecursively(gameObject, DeactivateOn != SwitchInputController.LatestInput);
    }

    /// <summary>
    /// Unless refreshed manually, subscribes for device changes and syncs once right away; the
    /// subscription lasts until destroy, so it still works while the object is inactive.
    /// </summary>
    private void Awake()
    {
        if (!refreshedManually)
        {
            SwitchInputController.OnRefresh += Refresh;
            Refresh();
        }
    }

    private void OnDestroy()
    {
        if (!refreshedManually)
        {
            SwitchInputController.OnRefresh -= Refresh;
        }
    }

    private void OnEnable()
    {
        if (!refreshedManually)
        {
            Refresh();
        }
    }
}
