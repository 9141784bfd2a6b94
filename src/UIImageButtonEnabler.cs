/*
 * Keeps the button's image, message, sound and collider components switched on or off together
 * with this component, by calling EnableControl from OnEnable and OnDisable. The static helper
 * lets other code toggle all of these through a button's GameObject.
 */
using UnityEngine;
using System;

public class UIImageButtonEnabler : MonoBehaviour
{
	void Start () 
	{

	}
	
	void Update () 
	{

	}

	void EnableControl( bool enable )
	{
		UIImageButton image = gameObject.GetComponent<UIImageButton>();
		if ( image != null )
		{
			image.enabled = enable;
		}

		// Disable other stuffs
		UIButtonMessage btnMsg = gameObject.GetComponent<UIButtonMessage>();
		if ( btnMsg != null )
		{
			btnMsg.enabled = enable;
		}
		
		UIButtonSound btnSnd = gameObject.GetComponent<UIButtonSound>();
		if ( btnSnd != null )
		{
			btnSnd.enabled = enable;
		}
		
		// Disable control
		if ( collider != null )
		{
			collider.enabled = enable;
		}
	}
	
	void OnEnable()
	{
		EnableControl( true );
	}
	
	void OnDisable()
	{
		EnableControl( false );
	}
	
	static public void EnableImageButton( UnityEngine.Object obj, bool enabled )
	{
		if ( obj != null )
		{
			// The cast throws if obj is not a GameObject, for example when a component is passed.
			GameObject btn = (GameObject)obj;
			UIImageButtonEnabler enabler = btn.GetComponent<UIImageButtonEnabler>();
			if ( enabler != null )
			{
				enabler.enabled = enabled;
			}
		}
	}
}
