using UnityEngine;

/// <summary>
/// The game screen's time and lives. Time counts down while play is not paused; at 0 the game is
/// over.
/// </summary>
public class GameScreenControl : MonoBehaviour {

	public float totalTime = 180f;
	public UILabel lblTime;
	public UILabel lblLives;

	static GameScreenControl mInstance;
	public static GameScreenControl Instance {
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType (typeof(GameScreenControl)) as GameScreenControl;
			}
			return mInstance;
		}
	}

	void Update () {
		if (GameContext.isPause || GameContext.gameOver) {
			return;
		}
		totalTime -= Time.deltaTime;
		if (totalTime <= 0) {
			totalTime = 0;
			GameContext.gameOver = true;
		}
		lblTime.text = "" + (int)totalTime;
	}

	public void addLives () {
		GameContext.NUMBER_LIVES_PLAYER++;
		lblLives.text = "" + GameContext.NUMBER_LIVES_PLAYER;
	}
}
