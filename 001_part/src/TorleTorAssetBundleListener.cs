/*
 * An asset bundle download listener that TorleTor.AddListener takes: the server's "ItemState" packets
 * are offered to it first. The game adds none and downloads no bundles, so it takes no packet (false)
 * and TorleTor.onItemState gets it.
 */
public class TorleTorAssetBundleListener
{
	public bool _onItemState(TorleTorParameter col)
	{
		return false;
	}
}
