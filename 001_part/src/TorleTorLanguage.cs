/*
 * The language module added with TorleTor.AddListener: the server's "Language" packets are handed to
 * it to bring the game's texts up to date.
 */
using System;

public class TorleTorLanguage
{
	readonly Action<TorleTorParameter> handler;

	public TorleTorLanguage(Action<TorleTorParameter> handler)
	{
		this.handler = handler;
	}

	public void Update(TorleTorParameter col)
	{
		if (handler != null) handler(col);
	}
}
