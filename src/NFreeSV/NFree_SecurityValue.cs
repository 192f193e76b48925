/*
 * Overlays a float on an int, and a double on a long, at the same byte offset. Writing either
 * field of a pair rewrites the bits the other field reads.
 */
using System.Runtime.InteropServices;

namespace NFreeSV
{
	public delegate void DelegateMemoryModulation();

	[StructLayout( LayoutKind.Explicit )]
	public struct u_float
	{
		[FieldOffset( 0 )]
		public float mRealValue;

		[FieldOffset( 0 )]
		public int mFakeValue;
	};


	[StructLayout( LayoutKind.Explicit )]
	public struct u_double
	{
		[FieldOffset( 0 )]
		public double mRealValue;

		[FieldOffset( 0 )]
		public long mFakeValue;
	};
} // end of namespace
