// Stand-in for the java.util.Vector compatibility class of the porting framework: a growable list.
using System.Collections.Generic;

namespace java.util
{
	public class Vector
	{
		private readonly List<object> list_ = new List<object>();

		public int Size() { return list_.Count; }
		public object ElementAt( int index ) { return list_[index]; }
		public void AddElement( object o ) { list_.Add( o ); }
		public bool RemoveElement( object o ) { return list_.Remove( o ); }
		public void RemoveAllElements() { list_.Clear(); }
		public bool Contains( object o ) { return list_.Contains( o ); }
	}
}
