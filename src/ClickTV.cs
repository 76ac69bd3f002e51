/*
 * On click, loads the scene named in scene1 through SceneController, if one exists.
 */
using UnityEngine;

public class ClickTV : MonoBehaviour {
	public string scene1 = "LittleGameSelector";

	public void Click() {
        if (SceneController.instance != null)
        {
            SceneController.instance.LoadingScene(scene1);
        }
	}
}
