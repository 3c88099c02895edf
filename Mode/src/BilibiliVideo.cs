/*
 * Describes one video entry: category strings, uploader details, numeric identifiers, a pin flag
 * with its time, two images, timestamps, text fields and a list of BilibiliPInfo items in
 * DownLoadData. Some properties wrap an explicit private field and the rest are auto-properties;
 * no accessor validates or changes its value. The constructor sets only the backing fields, so the
 * auto-property strings, MovieID and DownLoadData keep their defaults and DownLoadData is null
 * until a list is assigned.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Mode
{
	public class BilibiliVideo
	{
		public string SubSort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string Sort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int SqStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string UpSign
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Mid is a string here but an int in BilibiliUserInfo, so matching a video to a user needs
		/// a conversion.
		/// </summary>
		public string Mid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string UpImage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Null after construction; assign a list before adding items, or Add throws.
		/// </summary>
		public List<BilibiliPInfo> DownLoadData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		private int lastUpdateTime;

		public int LastUpdateTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return lastUpdateTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				lastUpdateTime = value;
			}
		}

		/// <summary>
		/// The constructor doesn't set key, so Key is null until assigned, while Title, Img and the
		/// other field-backed strings start empty.
		/// </summary>
		private string key;

		public string Key
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return key;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				key = value;
			}
		}

		private int av;

		public int Av
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return av;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				av = value;
			}
		}

		public int MovieID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		private int cid;

		public int Cid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return cid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				cid = value;
			}
		}

		/// <summary>
		/// Top and TopTime are stored separately; setting one leaves the other unchanged.
		/// </summary>
		private bool top;

		public bool Top
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return top;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				top = value;
			}
		}

		private int topTime;

		public int TopTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return topTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				topTime = value;
			}
		}

		private string img_Two;

		public string Img_Two
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return img_Two;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				img_Two = value;
			}
		}

		private string img;

		public string Img
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return img;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				img = value;
			}
		}

		private int addtime;

		public int Addtime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return addtime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				addtime = value;
			}
		}

		/// <summary>
		/// Exposed as BilibiliTime, and the only long among the time values, while Addtime, TopTime
		/// and LastUpdateTime are int.
		/// </summary>
		private long time;

		public long BilibiliTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return time;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				time = value;
			}
		}

		private string up;

		public string Up
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return up;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				up = value;
			}
		}

		private string description;

		public string Description
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return description;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				description = value;
			}
		}

		private string title;

		public string Title
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return title;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				title = value;
			}
		}

		/// <summary>
		/// The numeric and bool assignments repeat their defaults. The string ones matter, because
		/// they make title, description, up, img and img_Two empty instead of null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BilibiliVideo()
		{
			cid = 0;
			top = false;
			topTime = 0;
			img_Two = "";
			img = "";
			addtime = 0;
			time = 0L;
			up = "";
			description = "";
			title = "";
		}
	}
}
