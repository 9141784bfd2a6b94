using UnityEngine;
using System;

/// <summary>
/// Keeps a picture button's image swap, click message, click sound and collider on or off together,
/// following this component's own enabled state.
/// </summary>
public class UIImageButtonEnabler : MonoBehaviour
{
	void Start () 
	{

	}
	
	void Update () 
	{

	}

	void EnableControll( bool enabeld )
	{
		UIImageButton image = gameObject.GetComponent<UIImageButton>();
		if ( image != null )
		{
			image.enabled = enabeld;
		}

		// Disable other stuffs
		UIButtonMessage btnMsg = gameObject.GetComponent<UIButtonMessage>();
		if ( btnMsg != null )
		{
			btnMsg.enabled = enabeld;
		}
		
		UIButtonSound btnSnd = gameObject.GetComponent<UIButtonSound>();
		if ( btnSnd != null )
		{
			btnSnd.enabled = enabeld;
		}
		
		// Disable controll
		if ( collider != null )
		{
			collider.enabled = enabeld;
		}
	}
	
	void OnEnable()
	{
		EnableControll( true );
	}
	
	void OnDisable()
	{
		EnableControll( false );
	}
	
	static public void EnableImageButton( UnityEngine.Object obj, bool enabled )
	{
		if ( obj != null )
		{
			// Throws if obj is not a GameObject; only null is screened out.
			GameObject btn = (GameObject)obj;
			UIImageButtonEnabler jn = btn.GetComponent<UIImageButtonEnabler>();
			if ( jn != null )
			{
				// Setting enabled fires OnEnable or OnDisable, which does the actual switching.
				jn.enabled = enabled;
			}
		}
	}
}
