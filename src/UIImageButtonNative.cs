/*
 * Chooses the atlas and sprite names for a UIImageButton from the language that GD.GetLang
 * reports. Language.LANGUAGE_CHINESE gets the Chinese set and every other language gets the
 * default set. The button's target then shows the normal sprite at its pixel size. Reset runs at
 * Start and can be called again to apply the choice once more.
 */
using UnityEngine;
// Perfect pixel
public class UIImageButtonNative : MonoBehaviour
{
	public UIAtlas		defaultAtlas;
	/// <summary>
	/// The entries are normal, hover and pressed, in that order, and any missing entries keep the
	/// button's current names.
	/// </summary>
	public string[]		defaultImageName;
	public UIAtlas		chineseAtlas;
	public string[]		chineseImageName;

	UIImageButton		mButton;
	
	void Start()
	{
		Reset();
	}
	
	void Update()
	{
	}

	public void Reset()
	{
		// Get
		if ( mButton == null )
			mButton = GetComponent<UIImageButton>();
		if ( mButton == null )
			return;
		
		if ( GD.GetLang() == Language.LANGUAGE_CHINESE )	// Chinese
		{
			if ( chineseAtlas != null )
				mButton.target.atlas = chineseAtlas;

			// Returning here skips the sprite refresh below, although the atlas has already been
			// changed.
			if ( chineseImageName == null )
				return;
			
			if ( chineseImageName.Length > 0 )
				mButton.normalSprite = chineseImageName[ 0 ];
			if ( chineseImageName.Length > 1 )
				mButton.hoverSprite = chineseImageName[ 1 ];
			if ( chineseImageName.Length > 2 )
				mButton.pressedSprite = chineseImageName[ 2 ];
		}
		else	// default
		{
			if ( defaultAtlas != null )
				mButton.target.atlas = defaultAtlas;

			if ( defaultImageName == null )
				return;
			
			if ( defaultImageName.Length > 0 )
				mButton.normalSprite = defaultImageName[ 0 ];
			if ( defaultImageName.Length > 1 )
				mButton.hoverSprite = defaultImageName[ 1 ];
			if ( defaultImageName.Length > 2 )
				mButton.pressedSprite = defaultImageName[ 2 ];
		}

		mButton.target.spriteName = mButton.normalSprite;
		mButton.target.MakePixelPerfect();
	}
}
