using UnityEngine;
using System.Collections;

//CACHE FONTS IN GPU

//Add this script to a dummy object that is visible in the game view when loading starts

public class PreCacheFonts : MonoBehaviour {

	// EDIT FONT STRING TO REFLECT YOUR GAME'S GLYPH USAGE
	private static readonly string kPrecacheFontGlyphsString = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789!@#$%^&*()-_+=~`[]{}|\\:;\"'<>,.?/ ";

	public Font[] fonts;
	private TextMesh preCacheText;


	void Start()
	{
		preCacheText = GetComponent<TextMesh>();
		StartCoroutine(Cache());
	}


	/// <summary>
	/// Builds the glyph string once per font, switching the font and material each time so every
	/// font renders the characters.
	/// </summary>
	IEnumerator Cache()
	{
		//Render all the glyph characters on the dummy object
		MeshRenderer mText = GetComponent<MeshRenderer>();

		//Loop through each font
		for (int dex = 0; dex < fonts.Length; dex++)
		{
			//Render each character to pre-cache it
			for (int i = 0; i < kPrecacheFontGlyphsString.Length; i++)
			{
				preCacheText.font = fonts[dex];
				mText.material = preCacheText.font.material;
				// The text grows across fonts and is never reset, so later fonts render the
				// earlier glyphs as well.
				preCacheText.text += kPrecacheFontGlyphsString[i];
			}
		}

		yield return null;
	}

}
