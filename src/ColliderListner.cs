/*
 * Forwards one chosen physics event on this object to a method named by string on a target object.
 * Each of the six collision and trigger callbacks checks that the component is enabled and that
 * the selected trigger matches. It then hands the Collision or Collider to a sender. The sender
 * does nothing without a function name, uses this GameObject when no target is set, and calls
 * SendMessage.
 */
using UnityEngine;


public class ColliderListner : MonoBehaviour
{
    public enum Trigger
    {
        OnCollisionEnter,
        OnCollisionStay,
        OnCollisionExit,
        OnTriggerEnter,
        OnTriggerStay,
        OnTriggerExit,
    }

    public GameObject target;
    public string functionName;
    /// <summary>
    /// Only the callback whose name matches this value forwards anything; the other five have no
    /// effect.
    /// </summary>
    public Trigger trigger;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        // Unity still delivers collision and trigger callbacks to disabled components, so this
        // check is what mutes them.
        if (enabled)
        {
            if (trigger == Trigger.OnCollisionEnter)
            {
           
                SendCollision(collision);
            }
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (enabled)
        {
            if (trigger == Trigger.OnCollisionStay)
            {
                SendCollision(collision);
            }
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (enabled)
        {
            if (trigger == Trigger.OnCollisionExit)
            {
                SendCollision(collision);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (enabled)
        {
            if (trigger == Trigger.OnTriggerEnter)
            {
                SendCollider(other);
            }
        }
    }

    

    void OnTriggerStay(Collider other)
    {
        if (enabled)
        {
            if (trigger == Trigger.OnTriggerStay)
            {
                SendCollider(other);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (enabled)
        {
            if (trigger == Trigger.OnTriggerExit)
            {
                SendCollider(other);
            }
        }
    }

    private void SendCollision(Collision collision)
    {
        if (string.IsNullOrEmpty(functionName))
        {
            return;
        }

        if (target == null)
        {
            // The fallback is written back into the field, so after the first send an unassigned
            // target stays this GameObject.
            target = gameObject;
        }

        // DontRequireReceiver makes a target without a matching method ignore the message instead
        // of logging an error.
        target.SendMessage(functionName, collision, SendMessageOptions.DontRequireReceiver);
    }

    private void SendCollider(Collider other)
    {
        if (string.IsNullOrEmpty(functionName))
        {
            return;
        }

        if (target == null)
        {
            target = gameObject;
        }

        target.SendMessage(functionName, other, SendMessageOptions.DontRequireReceiver);
    }
}
