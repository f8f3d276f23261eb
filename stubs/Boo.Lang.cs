// Stand-in for Boo's runtime (Boo.Lang), which no package serves: the Hash that the scripts fill.
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable { }
}
