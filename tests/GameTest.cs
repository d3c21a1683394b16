using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the host's shell, seeded, as the README's commands do.</summary>
public abstract class GameTest : IDisposable
{
    protected Shell shell = new Shell(1);
    string prefsFile;

    /// <summary>Starts the host again over a prefs file that holds these ints, as a saved game outlives the process.</summary>
    protected void StartOver(params (string key, int value)[] prefs)
    {
        prefsFile = Path.GetTempFileName();
        PlayerPrefs.UseFile(prefsFile);
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        shell = new Shell(1, prefsFile);
    }

    protected static SharData Data => SharData.instance;
    protected static ObjectInstance Objects => ObjectInstance.instance;
    protected static Transform PlayerTrans => Objects.playerObject.transform;

    protected string Run(params string[] commands) =>
        string.Join("\n", commands.Select(c => shell.Execute(c)).Where(s => s.Length > 0));

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    protected static T Get<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();
    protected static GameObject[] All(string name) =>
        Runtime.Objects.Where(g => g.activeInHierarchy && g.name == name).ToArray();

    /// <summary>New game with the character that many clicks right of the first.</summary>
    protected void StartGame(int character = 0)
    {
        Run("wait 0.1", "click NewGame", "wait 0.1");
        for (int i = 0; i < character; i++) Run("click RightButton");
        Run("click SelectButton", "wait 0.1");
    }

    /// <summary>Puts the player at x, facing right, standing.</summary>
    protected void StandAt(float x)
    {
        PlayerTrans.position = new Vector3(x - 0.02f, 0, 0);
        Run("press RightArrow", "wait 0.02", "release RightArrow", "wait 0.02");
    }

    /// <summary>Plays whole seconds kept at day, so that no enemy comes.</summary>
    protected void PlayByDay(int seconds)
    {
        for (int i = 0; i < seconds; i++)
        {
            Data.dayTime = 0;
            Run("wait 1");
        }
    }

    protected static GameObject Build(int index)
    {
        Objects.CreateItem(index);
        return Objects.buildPrefabs[index].name is string n ? All(n).Last() : null;
    }

    protected static EnemyMng Spawn(int kind, float x)
    {
        Objects.SetMapAnimals(new[] { new Vector4(x, kind, 0, 0) });
        return All(Objects.enemyPrefabs[kind].name).Select(g => g.GetComponent<EnemyMng>())
            .OrderBy(e => Mathf.Abs(e.transform.position.x - x)).First();
    }

    /// <summary>Active ground items of the type within range of x.</summary>
    protected static int Drops(int type, float x = 0, float range = 1000) => Runtime.Objects.Count(g => g.activeInHierarchy &&
        g.GetComponent<GroundItem>()?.type == type && Mathf.Abs(g.transform.position.x - x) < range);

    protected static float HpShown(EnemyMng enemy) => enemy.hpBar.localScale.x * enemy.maxHp;

    public void Dispose()
    {
        if (prefsFile != null) File.Delete(prefsFile);
        Assert.Equal(0, Runtime.ErrorCount);
    }
}
