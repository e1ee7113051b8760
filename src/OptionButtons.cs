using UnityEngine;

/// <summary>
/// The audio option: its toggle mutes or unmutes music and sound effects and swaps the button's sprite.
/// </summary>
public class OptionButtons : MonoBehaviour {

	public static OptionButtons instance;

	public bool muted;
	public AudioStateUpdate audioButton;

	void Awake () {
		instance = this;
	}

	public void ToggleAudio () {
		muted = !muted;
		if (muted) {
			MusicController.instance.Mute ();
			SfxController.instance.MuteAll ();
		} else {
			MusicController.instance.Unmute ();
			SfxController.instance.UnmuteAll ();
		}
		audioButton.UpdateAudioButtonStatus ();
	}
}
