/*
 * Sets a UISprite's atlas and sprite name from the Chinese or default pair, chosen by what
 * GD.GetLang returns, then makes the sprite pixel-perfect. Reset runs at Start and can be called
 * again.
 */
using UnityEngine;

public class UISpriteNative : MonoBehaviour
{
	public UIAtlas		defaultAtlas;
	public string		defaultImageName;
	public UIAtlas		chineseAtlas;
	public string		chineseImageName;

	UISprite			mSprite;
	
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
		if ( mSprite == null )
			mSprite = GetComponent<UISprite>();
		if ( mSprite == null )
			return;
		
		if ( GD.GetLang() == Language.LANGUAGE_CHINESE )	// Chinese
		{
			if ( chineseAtlas != null )
				mSprite.atlas = chineseAtlas;

			// A null or empty name keeps the sprite's current name.
			if ( !string.IsNullOrEmpty( chineseImageName ) )
				mSprite.spriteName = chineseImageName;
		}
		else	// default
		{
			if ( defaultAtlas != null )
				mSprite.atlas = defaultAtlas;

			if ( !string.IsNullOrEmpty( defaultImageName ) )
				mSprite.spriteName = defaultImageName;
		}

		mSprite.MakePixelPerfect();
	}
}
