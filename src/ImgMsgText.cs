/*
 * Holds an image-and-text toast. Init sets the sprite, the text and the sound name, and PopSound
 * plays that sound only when a name was given.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImgMsgText : MonoBehaviour
{
		public Image img;
		public Text msgText;

		string popSound;

		public void PopSound ()
		{
				if (!string.IsNullOrEmpty (popSound))
						DCUtility.soundPopAtOrigin (popSound, false);
		}

		public void Init (Sprite spr, string msg, string soundName = "")
		{
				img.sprite = spr;
				msgText.text = msg;

				popSound = soundName;
		}
}
