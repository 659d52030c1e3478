/*
 * A general answer parser added with TorleTor.AddListener: every packet received while connected is
 * offered to it; it answers true when the packet was its own, which ends the offer to later listeners.
 */
using System;

public class TorleTorEventListener
{
	readonly Func<string, TorleTorParameter, bool> handler;

	public TorleTorEventListener(Func<string, TorleTorParameter, bool> handler)
	{
		this.handler = handler;
	}

	public bool onReceive(string compile, TorleTorParameter col)
	{
		return handler(compile, col);
	}
}
