// Stand-in for Stan's Assets Android Native's UnionAssets.FLE.EventDispatcher: a component that keeps
// listeners per event name and calls them with a CEvent.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	public delegate void CEventHandler(CEvent e);

	public class EventDispatcher : MonoBehaviour
	{
		Dictionary<string, List<CEventHandler>> listeners = new Dictionary<string, List<CEventHandler>>();

		public void addEventListener(string eventName, CEventHandler handler)
		{
			List<CEventHandler> list;
			if (!listeners.TryGetValue(eventName, out list))
			{
				list = new List<CEventHandler>();
				listeners[eventName] = list;
			}
			list.Add(handler);
		}

		public void removeEventListener(string eventName, CEventHandler handler)
		{
			List<CEventHandler> list;
			if (listeners.TryGetValue(eventName, out list))
				list.Remove(handler);
		}

		public void dispatch(string eventName, object data)
		{
			List<CEventHandler> list;
			if (!listeners.TryGetValue(eventName, out list))
				return;
			CEvent e = new CEvent(data, this);
			foreach (CEventHandler handler in list.ToArray())
				handler(e);
		}

		// The device answers on a later frame: the services queue their results through this.
		protected void NextFrame(Action action)
		{
			StartCoroutine(RunNextFrame(action));
		}

		IEnumerator RunNextFrame(Action action)
		{
			yield return null;
			action();
		}
	}
}
