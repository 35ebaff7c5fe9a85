// Stand-in for the java.lang.Integer compatibility class of the porting framework: a boxed int.
namespace java.lang
{
	public class JInteger
	{
		private readonly int value_;

		public JInteger( int value ) { value_ = value; }
		public int IntValue() { return value_; }
	}
}
