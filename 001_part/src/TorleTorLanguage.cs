/*
 * The language module that TorleTor.AddListener takes: the server's "Language" packets are handed to
 * its Update. The game adds none, so there are no texts for it to bring up to date.
 */
public class TorleTorLanguage
{
	public void Update(TorleTorParameter col)
	{
	}
}
