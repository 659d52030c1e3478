// Stand-in for Stan's Assets Android Native's CEvent (UnionAssets.FLE events): the event a dispatcher hands
// to its listeners.
namespace UnionAssets.FLE
{
	public class CEvent
	{
		public object data;
		public EventDispatcher dispatcher;

		public CEvent(object data, EventDispatcher dispatcher)
		{
			this.data = data;
			this.dispatcher = dispatcher;
		}
	}
}
