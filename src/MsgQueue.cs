/*
 * Sends queued messages with SendMessage once each element's delay has passed since its start
 * time, and removes each element after it is sent.
 */
using UnityEngine;
using System.Collections;

public class MsgQueue {
	protected ArrayList queue;

	public MsgQueue() {
		queue = new ArrayList();	
	}
	
	public void Add(MsgElement _msg)
	{
		queue.Add(_msg);
	}
	
	public void Update()
	{
		for (int i = 0; i < queue.Count; i++) {
			MsgElement e = queue[i] as MsgElement;
			if( Time.time - e.startTm > e.delayTm )
			{
				if( e.param != null)
					e.dst.SendMessage(e.msg, e.param);
				else
					e.dst.SendMessage(e.msg);
				queue.RemoveAt(i);
				// At most one message is sent per Update call.
				break;
			}
		}
	}
}
