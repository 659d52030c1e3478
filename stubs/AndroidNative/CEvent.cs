// Stand-in for Stan's Assets Android Native's CEvent (UnionAssets.FLE events): the event a dispatcher hands
// to its listeners.
namespace UnionAssets.FLE
{
	public class CEvent
	{
		public string name;
		public object data;
		public EventDispatcher dispatcher;

		public CEvent(string name, object data, EventDispatcher dispatcher)
		{
			this.name = name;
			this.data = data;
			this.dispatcher = dispatcher;
		}
	}
}
