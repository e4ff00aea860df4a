/*
 * Loads the "game" scene by name as soon as this component starts.
 */
using UnityEngine;

public class UI_MainMenu : MonoBehaviour {


	public Texture BackGround;
	void Start () {
		Application.LoadLevel("game");
	}
	
	void Update () {

	}
}
