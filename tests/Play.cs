/*
 * Points ES3 at a temp file, and deletes that file for a new save. Clears the static grid handlers
 * and item map, which would otherwise outlive a previous run in the same process, seeds Random
 * with 7 and starts the host. NewGame clicks New Game and waits; Text, Anim and Log read UI state
 * by GameObject name.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Starts the host as a new run of the program would, with the tests' own save file.
static class Play
{
    public static void Start(bool newSave = true)
    {
        ES3.path = Path.Combine(Path.GetTempPath(), "rpg-tests.es3");
        if (newSave)
        {
            File.Delete(ES3.path);
        }
        GridImage.OnEnter = null;
        GridImage.OnExit = null;
        ItemModel.gridItem.Clear();
        UnityEngine.Random.InitState(7);
        Host.Start();
    }

    public static void NewGame()
    {
        Start();
        Host.Run("click NewGameButton\nwait 20");
    }

    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    public static Animator Anim(string name) => GameObject.Find(name).GetComponent<Animator>();

    public static string[] Log()
    {
        Transform content = GameObject.Find("MessageContent").transform;
        return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).Find("Text").GetComponent<Text>().text).ToArray();
    }
}
