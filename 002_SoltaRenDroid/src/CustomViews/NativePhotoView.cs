using Android.Content;
using SoltaRen.Models;

namespace SoltaRen.Droid.CustomViews
{
	public class Marker
	{
		/// <summary>
		/// 이 정적 데이터 기준으로 1명의 유저에 한해 여러 사진에 대한 균일한 마커 위치가 설정되는 원리.
		/// </summary>
		public static int PhotoDx { get; set; }

		/// <summary>
		/// 이 정적 데이터 기준으로 1명의 유저에 한해 여러 사진에 대한 균일한 마커 위치가 설정되는 원리.
		/// </summary>
		public static int PhotoDy { get; set; }

		public int type { get; set; } // 마커의 종류 (0,1,2,3,4,5,...)
		float _mx;

		public float mx 
		{
			get { return _mx; }
			// Stored values have the shared photo offset subtracted, so reads do not return what
			// was assigned.
			set { _mx = value - PhotoDx; }
		}
		float _my;

		public float my 
		{
			get { return _my; }
			set { _my = value - PhotoDy; }
		}

		/// <summary>
		/// Write-only staging values, copied into the stored position only by CommitScaledPosition
		/// without subtracting the offset.
		/// </summary>
		public float tmpx { private get; set; }

		public float tmpy { private get; set; }

		public int degrees { get; set; }

		public void CommitScaledPosition()
		{
			_mx = tmpx;
			_my = tmpy;
		}
	}

	public class Photo
	{
		public Android.Graphics.Bitmap img { get; set; }
		public int RotateDegrees { get; set; }
		public int DistanceX { get; set; }
		public int DistanceY { get; set; }

		public float BaseScale { get; set; } = 1.0f;

		public int ImageWidth { get; set; }

		public int ImageHeight { get; set; }

		/// <summary>
		/// Resets size, offset and scale but keeps RotateDegrees, and drops the bitmap reference
		/// without recycling it.
		/// </summary>
		public void Init()
		{
			img = null;
			DistanceX = 0;
			DistanceY = 0;
			BaseScale = 1.0f;
			ImageWidth = 0;
			ImageHeight = 0;
		}
	}
}
