/*
 * Keeps one music player alive across scene loads and plays or pauses its AudioSource according to
 * the saved StateMusic preference.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour {
	int stateSound;
	int stateMusic;
	
	AudioSource _as;
	static BackgroundMusic mInstance = null;
	public static BackgroundMusic Instance {
		get{
			if(mInstance == null){
				mInstance = GameObject.FindObjectOfType<BackgroundMusic>();
			}
			return mInstance;
		}
	}
	void Awake (){
		if(mInstance){
			GameObject.Destroy(gameObject);
		}else{
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	void Start () {
		_as = gameObject.GetComponent<AudioSource> ();
		setMusic ();
	}

	public void setMusic(){
		// A missing key reads as 0, which plays; 1 pauses and 2 plays; any other value leaves
		// playback unchanged.
		stateMusic = PlayerPrefs.GetInt ("StateMusic");
		if (stateMusic == 0) {
			_as.Play ();
		} else if (stateMusic == 1) {
			_as.Pause ();
		}else if(stateMusic==2){
			_as.Play();
		}
	}

	public void MuteMusic(){
		_as.Pause ();
	}

	public void PlayMusic(){
		_as.Play ();
	}


	void Update () {

	}
}
