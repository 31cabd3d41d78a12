using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does: the build list and scenes, the main menu first, then frames.
static class Play
{
    public const float Frame = Program.Frame;

    // The Android side answers the two switches as set here; saved prefs come before the launch.
    public static void Start(int adSwitch = 0, int hbSwitch = 0, System.Action savedPrefs = null)
    {
        EngineHost.Reset();
        AndroidSide.Answers["AdSwitch"] = adSwitch;
        AndroidSide.Answers["HbSwitch"] = hbSwitch;
        savedPrefs?.Invoke();
        Scenes.Register();
        EngineHost.LoadFirstScene();
        EngineHost.Step(Frame);
    }

    public static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        EngineHost.Step(Frame);
    }

    public static void Mission(int n)
    {
        Start();
        Open("Mission" + n);
    }

    // The host delivers a collision with, or a trigger entered by, an object of that tag.
    public static void Hit(Component target, string tag)
    {
        target.gameObject.SendMessage("OnCollisionEnter", new Collision(Scenes.Blank("Other", true, tag)));
    }

    public static void Enter(Component target, string tag)
    {
        target.gameObject.SendMessage("OnTriggerEnter", Scenes.Blank("Other", true, tag).AddComponent<Collider>());
    }

    public static void Run(float seconds)
    {
        Program.Run(seconds);
    }

    public static bool Shown(string name)
    {
        return EngineHost.Find(name).activeSelf;
    }
}
