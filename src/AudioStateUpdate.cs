/*
 * Swaps a button's sprites to match the muted flag on OptionButtons. The image shows the current
 * audio state, while the pressed, highlighted and disabled sprites show the opposite state.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioStateUpdate : MonoBehaviour {


	private Image myImage;
	private Button myButton;


	public Sprite audioOn;
	public Sprite audioOff;
	private SpriteState audioSpriteState = new SpriteState ();



	// Use this for initialization
	void Start () {
		// Start must run before UpdateAudioButtonStatus, which uses both components.
		myImage = GetComponent<Image>();
		myButton = GetComponent<Button>();
	}
	
	public void UpdateAudioButtonStatus () {
		if (!OptionButtons.instance.muted) {
			myImage.sprite = audioOn;
			var mySprite = audioOff;
			audioSpriteState.disabledSprite = mySprite;
			audioSpriteState.pressedSprite = mySprite;
			audioSpriteState.highlightedSprite =mySprite;
		}
		else {
			myImage.sprite = audioOff;
			var mySprite = audioOn;
			audioSpriteState.disabledSprite = mySprite;
			audioSpriteState.pressedSprite = mySprite;
			audioSpriteState.highlightedSprite =mySprite;
		}

		// spriteState is a struct property, so the whole SpriteState value is assigned back to the
		// button.
		myButton.spriteState = audioSpriteState;
	}
}
