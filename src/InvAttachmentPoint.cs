using UnityEngine;

/// <summary>
/// Attachment points are used to link up equipment items (such as sword models) with characters.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to the attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// The same prefab keeps its existing instance. A different prefab destroys the old child
		// first, and null only clears it.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				var t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				var ct = mChild.transform;
				// Parenting first and then resetting the local values places the model exactly on
				// the point at unit local scale.
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
