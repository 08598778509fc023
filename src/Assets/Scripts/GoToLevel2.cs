/*
 * Holding either mouse button shows the loading screen and loads SceneOne.
 */
using UnityEngine;

public class GoToLevel2 : MonoBehaviour {
	void Start () {
	}
	
	void Update () {

        if(Input.GetMouseButton(0) || Input.GetMouseButton(1))
        {
            LoadingScreen.show();
            Application.LoadLevel("SceneOne");
        }
	}
}
