/*
 * An asset bundle download listener added with TorleTor.AddListener: the server's "ItemState" packets
 * are offered to it first; it answers true when it took the packet, else TorleTor.onItemState gets it.
 */
using System;

public class TorleTorAssetBundleListener
{
	readonly Func<TorleTorParameter, bool> handler;

	public TorleTorAssetBundleListener(Func<TorleTorParameter, bool> handler)
	{
		this.handler = handler;
	}

	public bool _onItemState(TorleTorParameter col)
	{
		if (handler == null) return false;
		return handler(col);
	}
}
