/*
 * Xunit tests load the Settings scene and check that the music, sound and language toggles show
 * their saved PlayerPrefs values, and that switching a toggle saves and applies the choice. Music
 * and sound are stored as 1 for off and 2 for on, and the language as a code such as "RU".
 */
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class SettingsTests : World
{
	static bool On(string toggle) { return Find<UIToggle>("Toggle " + toggle).value; }

	[Fact]
	public void Saved_choices_come_back_on_their_toggles()
	{
		Load("Settings");
		// With nothing saved, no toggle starts on.
		Assert.DoesNotContain(Object.FindObjectsOfType<UIToggle>(), t => t.value);

		PlayerPrefs.SetInt("StateMusic", 1);
		PlayerPrefs.SetInt("StateSound", 2);
		PlayerPrefs.SetString("language", "RU");
		Load("Settings");
		Assert.True(On("Music Off") && On("Sound On") && On("RU"));
		Assert.False(On("Music On") || On("Sound Off") || On("VN") || On("EN") || On("CN"));
	}

	[Fact]
	public void Music_switch_is_saved_and_pauses_or_plays()
	{
		Load("Settings");
		AudioSource music = Find<AudioSource>("BackgroundMusic");
		Assert.True(music.isPlaying);
		Find<UIToggle>("Toggle Music Off").value = true;
		Assert.Equal(1, PlayerPrefs.GetInt("StateMusic"));
		Assert.False(music.isPlaying);
		Find<UIToggle>("Toggle Music On").value = true;
		Assert.Equal(2, PlayerPrefs.GetInt("StateMusic"));
		Assert.True(music.isPlaying);
		// Music Off turns off when Music On is chosen, so the two behave as a pair.
		Assert.False(On("Music Off"));

		// Calling the handler again with the toggle that is already on must not log "Music On" a
		// second time.
		UIToggle.current = Find<UIToggle>("Toggle Music On");
		Find<Setting>("Setting").OnChangeValueToggleMusic();
		Assert.Equal(1, Debug.logs.Count(l => l == "Music On"));
	}

	[Fact]
	public void Sound_switch_sets_every_button_volume_and_gates_PlaySound()
	{
		Load("Settings");
		AudioClip clip = new AudioClip();
		Find<UIToggle>("Toggle Sound Off").value = true;
		Assert.Equal(1, PlayerPrefs.GetInt("StateSound"));
		// Sound off sets every UIPlaySound to volume 0 and makes PlaySound create no one-shot
		// source; sound on restores volume 1 and plays the clip.
		Assert.All(Object.FindObjectsOfType<UIPlaySound>(), s => Assert.Equal(0f, s.volume));
		SoundManager.PlaySound(clip);
		Assert.Null(GameObject.Find("One shot audio"));

		Find<UIToggle>("Toggle Sound On").value = true;
		Assert.All(Object.FindObjectsOfType<UIPlaySound>(), s => Assert.Equal(1f, s.volume));
		SoundManager.PlaySound(clip);
		Assert.Same(clip, Find<AudioSource>("One shot audio").clip);
	}

	[Fact]
	public void Language_choice_is_saved_and_applied()
	{
		Load("Settings");
		Find<UIToggle>("Toggle RU").value = true;
		Assert.Equal("RU", PlayerPrefs.GetString("language"));
		Assert.Equal("RU", Localization.language);
	}

	[Fact]
	public void Background_music_stays_one_across_loads_as_saved()
	{
		Load("Settings");
		BackgroundMusic first = BackgroundMusic.Instance;
		Find<UIToggle>("Toggle Music Off").value = true;
		Load("Settings");
		// Loading the scene again keeps the first BackgroundMusic with no second copy, and it
		// stays stopped as saved.
		Assert.Same(first, Assert.Single(Object.FindObjectsOfType<BackgroundMusic>()));
		Assert.False(first.GetComponent<AudioSource>().isPlaying);
	}
}
