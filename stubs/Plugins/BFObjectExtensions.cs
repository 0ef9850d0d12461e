// Stand-in for the maker's shared object extensions (namespace BFObjectExtensions): raise an
// event's handlers when it has any.

namespace BFObjectExtensions
{
	public static class ObjectExtensions
	{
		public static void Notify(this object sender, System.Action handlers)
		{
			if (handlers != null)
			{
				handlers();
			}
		}

		public static void Notify<T>(this object sender, System.Action<T> handlers, T argument)
		{
			if (handlers != null)
			{
				handlers(argument);
			}
		}
	}
}
