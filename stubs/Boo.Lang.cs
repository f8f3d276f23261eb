// Stand-in for Boo's runtime (Boo.Lang), which no package serves: the Hash that the scripts fill, and
// RuntimeServices.SetProperty, which sets the named property or field through reflection.
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object SetProperty(object target, string name, object value)
		{
			var property = target.GetType().GetProperty(name);
			if (property != null)
				property.SetValue(target, value);
			else
				target.GetType().GetField(name).SetValue(target, value);
			return value;
		}
	}
}
