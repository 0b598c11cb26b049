// Helpers that build objects as a loaded scene holds them, and give each test a fresh world.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance per test, so the constructor and Dispose bracket each test;
/// GameManager's statics and ES2.folder are shared, which is why the assembly turns off parallel
/// runs.
/// </summary>
public abstract class Scene : IDisposable
{
    protected Scene()
    {
        Host.Reset();
        ResetGameManager();
        // A new Guid-named temp folder per test keeps saves from one test out of the next; Dispose
        // deletes it.
        ES2.folder = Path.Combine(Path.GetTempPath(), "es2-test-" + Guid.NewGuid());
        SceneManager.LoadScene("GamePlay");
    }

    static readonly FieldInfo[] state = typeof(GameManager).GetFields();
    /// <summary>
    /// Declared after state because static initializers run in order; the snapshot is taken before
    /// any test changes GameManager.
    /// </summary>
    static readonly object[] start = state.Select(f => f.GetValue(null)).ToArray();

    /// <summary>GameManager's starting values, as at a new launch.</summary>
    protected static void ResetGameManager()
    {
        for (int i = 0; i < state.Length; i++)
            state[i].SetValue(null, start[i] is Array a ? a.Clone() : start[i] is IList ? Activator.CreateInstance(start[i].GetType()) : start[i]);
    }

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(ES2.folder)) Directory.Delete(ES2.folder, true);
    }

    /// <summary>An object with components whose inspector fields are set before its Awake.</summary>
    protected static GameObject Build(string name, params Type[] components)
    {
        var go = new GameObject(name);
        // Inactive, so adding components runs no Awake until the caller activates the object.
        go.SetActive(false);
        foreach (var t in components)
        {
            var c = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
            // Only MonoBehaviours are filled; AudioSource and other components keep their
            // defaults.
            if (c is MonoBehaviour b) Fill(b);
        }
        return go;
    }

    /// <summary>Fills each empty inspector field with a new object, and arrays with ten.</summary>
    static void Fill(MonoBehaviour b)
    {
        // Fields already set, and value types, are never null here, so only empty references get
        // replaced.
        foreach (var f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.GetValue(b) == null))
        {
            var t = f.FieldType;
            if (t.IsArray)
            {
                var a = Array.CreateInstance(t.GetElementType(), 10);
                // Elements are named after the field and index, e.g. a field Sticks gives Sticks0
                // to Sticks9.
                for (int i = 0; i < 10; i++) a.SetValue(Make(t.GetElementType(), f.Name + i), i);
                f.SetValue(b, a);
            }
            else f.SetValue(b, Make(t, f.Name));
        }
    }

    static object Make(Type t, string name)
    {
        if (t == typeof(GameObject)) return new GameObject(name);
        if (t == typeof(Transform)) return new GameObject(name).transform;
        if (t == typeof(AudioClip)) return new AudioClip { name = name };
        // Other types give null, leaving the field or element empty; a MonoBehaviour type is built
        // and filled in turn and left inactive.
        if (!typeof(MonoBehaviour).IsAssignableFrom(t)) return null;
        return Build(name, t).GetComponent<MonoBehaviour>();
    }

    protected static void Audio()
    {
        var audio = Build("Audio", typeof(AudioSource), typeof(AudioController));
        audio.tag = "Audio";
        audio.SetActive(true);
    }

    /// <summary>The GamePlay scene: Audio, the named buttons with colliders, a GamePlayController, its first frame.</summary>
    protected static GamePlayController Stage(int stage)
    {
        GameManager.stage = stage;
        Audio();
        foreach (var n in new[] { "Attack", "Skill1", "Skill2", "HelpHealth", "Pause", "replay", "Slide", "HelpBigHealth" })
            new GameObject(n).AddComponent<Collider>();
        var go = Build("GamePlay", typeof(GamePlayController));
        var gp = go.GetComponent<GamePlayController>();
        // Fill made these panels active; they are hidden before the controller wakes, and
        // Host.Frame then gives it its first frame.
        foreach (var panel in new[] { gp.systemPause, gp.systemWin, gp.HandTutorial, gp.DOG }) panel.SetActive(false);
        go.SetActive(true);
        Host.Frame(1f / 60);
        return gp;
    }
}
