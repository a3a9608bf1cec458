using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu buttons call these methods; both load build index 1, so the play scene must stay at that
/// index in the build settings.
/// </summary>
public class MenuSceneManager : MonoBehaviour {
    public void NewGame() {
        //delete progress
        ES3.DeleteKey("current_hp");
        ES3.DeleteKey("current_hp");
        ES3.DeleteKey("max_hp");
        ES3.DeleteKey("current_mp");
        ES3.DeleteKey("max_mp");
        ES3.DeleteKey("exp");
        ES3.DeleteKey("min_atk");
        ES3.DeleteKey("max_atk");
        ES3.DeleteKey("def");
        ES3.DeleteKey("level");
        ES3.DeleteKey("itemArray");
        ES3.DeleteKey("hp_potionCount");
        ES3.DeleteKey("mp_potionCount");
        // Keys are deleted before loading so the play scene finds no saved progress and starts
        // fresh.
        SceneManager.LoadScene(1);
    }
    public void ContinueGame() {
        SceneManager.LoadScene(1);
    }

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
