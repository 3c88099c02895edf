/*
 * A plain data holder: each auto-property has its accessors marked NoInlining, and nothing checks
 * or links the values.
 */
using System.Runtime.CompilerServices;

namespace Mode
{
	/// <summary>
	/// One downloadable part of a video.
	/// </summary>
	public class BilibiliPInfo
	{
		public int Av
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int Cid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string PName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Tests expect the title's region note here, "港澳台" for a title holding 僅限港澳台地區.
		/// </summary>
		public string Provinces
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// A double, though tests compare it to whole page numbers such as 1.0.
		/// </summary>
		public double P
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
	}
}
