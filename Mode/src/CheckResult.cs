/*
 * Records the outcome of one check: its kind from CheckType, a pass flag, an ID and a data string.
 * Key has no setter and is fixed in the constructor to a new GUID string, so each instance carries
 * its own key.
 */
using System;
using System.Runtime.CompilerServices;

namespace Mode
{
	public class CheckResult
	{
		public enum CheckType
		{
			Video,
			Anime,
			Ep,
			Movie,
			SS,
			Media
		}

		public string Data
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public bool Pass
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public CheckType Type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int ID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		private string key;

		public string Key
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return key;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CheckResult()
		{
			key = Guid.NewGuid().ToString();
		}
	}
}
