/*
 * Shows a still image stretched to a 16:9 frame until a click inside the window switches it to a
 * movie with its soundtrack. A second click, or the movie finishing, plays the villian clip,
 * disables this component and enables IntroCloak.
 */
using UnityEngine;

public class Splash : MonoBehaviour {
	public Texture2D texture;
	public MovieTexture movie;
	public Texture current;
	public AudioClip villian;

	// Use this for initialization
	void Start () {
		current = texture;
	}
	
	// Update is called once per frame
	void Update () {
		// A click only counts when the pointer lies within the window's pixel bounds.
		if (	Input.GetMouseButtonDown(0) &&
				Input.mousePosition.x >= 0 && Input.mousePosition.x < Screen.width &&
				Input.mousePosition.y >= 0 && Input.mousePosition.y < Screen.height ) {
			if (current == texture) {
				current = movie;
				movie.Play();
				audio.clip = movie.audioClip;
				audio.Play();
			} else {
				audio.Stop();
				audio.clip = villian;
				audio.Play();
				this.enabled = false;
				GetComponent<IntroCloak>().enabled = true;
			}
		} else if (current == movie) {
			if (!movie.isPlaying) {
				audio.Stop();
				audio.clip = villian;
				audio.Play();
				this.enabled = false;
				GetComponent<IntroCloak>().enabled = true;
			}
		}
	}
	
	void OnGUI () {
		// The width is kept at 16:9 of the screen height, using integer arithmetic, and centered
		// horizontally. At 1024x768 it is 1365 wide at x = -170.5.
		GUI.DrawTexture(new Rect(-(Screen.height * 16/9 - Screen.width) / 2f, 0, Screen.height * 16/9, Screen.height), current);
	}
}
