using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene on an Android phone, in keyboard mode, with nothing saved.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.NewScene();
        SwitchInputController.LatestInput = SwitchInputController.SwitchableInput.InKeyboard;
        SystemInfo.deviceModel = "Android phone";
        OuyaStore.FullGameBought = false;
        PlayerPrefs.DeleteAll();
        Social.Calls.Clear();
    }

    protected static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.RunFrame();
        }
    }

    /// <summary>
    /// Runs frames until done, for at most a hundred.
    /// </summary>
    protected static void RunUntil(System.Func<bool> done)
    {
        for (int i = 0; i < 100 && !done(); i++)
        {
            Host.RunFrame();
        }
        Xunit.Assert.True(done());
    }

    protected static T Field<T>(object script, string name)
    {
        return (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);
    }
}
