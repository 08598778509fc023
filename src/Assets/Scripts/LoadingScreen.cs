/*
 * Keeps a single persistent loading overlay. The first instance adds a hidden GUITexture and
 * survives scene loads, while later copies destroy themselves. show and hide toggle the overlay,
 * and Update hides it once no level is loading.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	
	public Texture2D texture;
	private static LoadingScreen instance;
	
	void Awake(){
		if(instance) {
			Destroy(gameObject);
			hide();
			return;
		}
		instance = this;
		
		gameObject.AddComponent<GUITexture>().enabled = false;
		guiTexture.texture = texture;
		// GUITexture uses viewport coordinates, so 0.5, 0.5 centres it.
		transform.position = new Vector3(0.5f, 0.5f, 1.0f);
		DontDestroyOnLoad(this);
	}
	
	void Update(){
		if(!Application.isLoadingLevel){
			hide ();
		}
	}
	
	public static void show(){
		if(!InstanceExists()) return;
		
		instance.guiTexture.enabled = true;
	}
	
	public static void hide(){
		if(!InstanceExists()) return;
		
		instance.guiTexture.enabled = false;
	}
	
	private static bool InstanceExists(){
		if(!instance) return false;
		
		return true;
	}
}
