/*
 * Tweens two filled sprites against each other. The background fill follows the tween factor and
 * the foreground gets one minus that factor. The fillstyle setter sets both sprites' invert flags
 * to choose the side each one fills from.
 */
using UnityEngine;

[AddComponentMenu( "UITweenSprite" )]
public class UITweenSprite : UITweener
{
	public UIFilledSprite		mBkSprite;
	public UIFilledSprite		mFrSprite;
	public FillStyle			mFillStyle;
	
	public enum FillStyle
	{
		Left,
		Right
	}
	
	protected override void OnUpdate( float factor, bool isFinished )
	{
		if ( mBkSprite != null )
			mBkSprite.fillAmount	= factor;
		if ( mFrSprite != null )
			mFrSprite.fillAmount	= 1.0f - factor;
	}
	
	public FillStyle fillstyle { set
		{
			mFillStyle	= value;
			switch ( mFillStyle )
			{
			case FillStyle.Left:
				if ( mBkSprite != null )
					mBkSprite.invert = false;
				if ( mFrSprite != null )
					mFrSprite.invert = true;
				break;
			case FillStyle.Right:
				if ( mBkSprite != null )
					mBkSprite.invert = true;
				if ( mFrSprite != null )
					mFrSprite.invert = false;
				break;
			}
		}
		get
		{
			return mFillStyle;
		}
	}
	
	static public UITweenSprite Begin( GameObject go, float duration, UIFilledSprite frsprite )
	{
		UITweenSprite comp	= UITweener.Begin<UITweenSprite>( go, duration );
		comp.mBkSprite		= go.GetComponent<UIFilledSprite>();
		comp.mFrSprite		= frsprite;
		// Setting the field directly bypasses the fillstyle setter, so the invert flags are left
		// unchanged.
		comp.mFillStyle		= FillStyle.Left;
		
		// A zero or negative duration jumps to the end state, with the background full and the
		// front empty, and then stops the tween.
		if ( duration <= 0f )
		{
			comp.Sample( 1f, true );
			comp.enabled = false;
		}
		return comp;
	}
}
