using System;
using System.Linq;
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Graphics;

using SoltaRen.Consts;
using SoltaRen.Models;
using SoltaRen.Utils;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.Utils;
using Util = SoltaRen.Utils.Util;

namespace SoltaRen.Droid.CustomViews
{
	/// <summary>
	/// Swipeable part photo viewer: fling or chevron tap changes the part, long press shows a
	/// magnifier popup of the area around the finger.
	/// </summary>
	public class NativeFlickablePartsImageView : View, GestureDetector.IOnGestureListener
	{
		static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

		/// <summary>
		/// Chevron sizes are scaled from a 750-wide design, e.g. on a 1500 px wide view the margin
		/// is 104, width 80, height 120.
		/// </summary>
		const float BaseWidthOfDesignComp = 750f;

		static readonly Paint MaskPaint = new Paint();
		static readonly Rect SrcRect = new Rect();
		static readonly Rect DstRect = new Rect();

		PartsImageFlipperRenderer Renderer { get; set; }
		List<Parts> _partsList = new List<Parts>();
		Parts _currentParts;

		// Draw 재사용을 위한 멤버변수.
		static int _width, _height, _centerHorizontal, _centerVertical;
		static int _chevronMargin, _chevronWidth, _chevronHeight;
		static Bitmap _bmpChevronLeft, _bmpChevronRight;
		GestureDetector _gesture;
		bool _isLongPressing;
		int _pressingX, _pressingY;
		static int _circleSize;
		static int _popupWidth, _popupHeight;
		static int _popupBoundaryY;
		string _curPath;
		int _curDegrees;
		Bitmap _curRotateImg;

		// 비동기 작업을 끝냈을 때 해당 인스턴스가 살아 있다고 가정해서 코드 실행을 막기 위한 멤버변수.
		bool _disposing;

		int ItemsSourceLastIndex => _partsList.Count - 1;

		public NativeFlickablePartsImageView(Context context, PartsImageFlipperRenderer renderer) : base(context)
		{
			Renderer = renderer;

			// 빌드 액션을 Resource로 지정하여 일단 리소스 폴더에서 이미지 가져옴. 인스턴스 1개만 하고 이 인스턴스는 정적 공유중.
			if (_bmpChevronLeft == null || _bmpChevronRight == null)
			{
				string packageName = MainApplication.GetApplicationContext().PackageName;
				Android.Content.Res.Resources res = MainApplication.GetApplicationContext().Resources;

				if (_bmpChevronLeft == null)
				{
					int id = MainApplication.GetApplicationContext().Resources.
						GetIdentifier("chevron_left", "drawable", packageName);
					_bmpChevronLeft = BitmapFactory.DecodeResource(res, id);
				}

				if (_bmpChevronRight == null)
				{
					int id = MainApplication.GetApplicationContext().Resources.
						GetIdentifier("chevron_right", "drawable", packageName);
					_bmpChevronRight = BitmapFactory.DecodeResource(res, id);
				}
			}

			_gesture = new GestureDetector(context, this);
			_gesture.IsLongpressEnabled = true;
			MaskPaint.Color = Color.Argb(128, 0, 0, 0);
		}

		public void SetItemsSource(IList<Parts> partsList)
		{
			if (partsList == null)
				return;

			foreach (Parts parts in partsList)
				_partsList.Add(parts);

			// Items are appended to the existing list, then deleted parts are dropped; the first
			// remaining part becomes current.
			_partsList.RemoveAll(x => x.IsDeleted);

			if (0 < _partsList.Count)
				_currentParts = _partsList[0];
		}

		public void SetSelectedItem(Parts item)
		{
			_currentParts = item;
		}

		public void UpdateParameter()
		{
			// The index is taken before deleted parts are removed, then clamped to the new last
			// index; if the list is empty it returns without notifying.
			int selectedIndex = _partsList.IndexOf(_currentParts);
			_partsList.RemoveAll(x => x.IsDeleted);
			int lastIndex = _partsList.Count - 1;
			int index = Math.Min(selectedIndex, lastIndex);
			if (index < 0)
				return;
			_currentParts = _partsList[index];
			Renderer.OnSelectedItemChanged(_currentParts);
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			// View가 레이아웃 될 때마다 계산된 뷰 크기 가져와서 캐시하는 멤버변수 자체를 갱신.
			if (_width != Width || _height != Height)
			{
				_centerHorizontal = (int)(Width * 0.5f);
				_centerVertical = (int)(Height * 0.5f);

				_chevronMargin = (int)(Width * 52.0f / BaseWidthOfDesignComp);
				_chevronWidth = (int)(Width * 40.0f / BaseWidthOfDesignComp);
				_chevronHeight = (int)(Width * 60.0f / BaseWidthOfDesignComp);

				_circleSize = (int)(Width * 0.125f);
				_popupWidth = (int)(Width * 0.5f);
				_popupHeight = (int)(Height * 0.5f);
				_popupBoundaryY = (int)(Height * 0.25f);

				_width = Width;
				_height = Height;
			}

			Parts parts = _currentParts;
			if (parts == null)
				return;

			Bitmap bmp = ImageCache.GetInstance().GetImage(parts.ImgPathMain);
			float scale = 1.0f;
			if (bmp != null)
			{
				int rotateDegrees = parts.RotateDegrees;

				scale = Util.GetFitScale(bmp.Width, bmp.Height, Width, Height);

				// 우리 사각형 View 안에 정중앙에 그림이 위치하고 뷰 크기에 맞게 스케일.
				Drawer.DrawImage(canvas, bmp, 512,
					_centerHorizontal, _centerVertical, scale, scale, rotateDegrees);
			}
			else
			{
				LoadImage(parts.ImgPathMain);
			}

			int selectedIndex = 0;
			// Matching is by OrderNumber, not reference; with no match the index falls back to 0,
			// and duplicate numbers select the last one.
			for (int i = 0; i < _partsList.Count; ++i)
			{
				if (object.Equals(_partsList[i].OrderNumber, parts.OrderNumber))
					selectedIndex = i;
			}

			if (0 < selectedIndex)
				Drawer.DrawImage(canvas, _bmpChevronLeft, 256, _chevronMargin, _centerVertical,
				_chevronWidth, _chevronHeight);

			// The right chevron is hidden on the last item and whenever there is only one part.
			if (selectedIndex != ItemsSourceLastIndex && 1 < _partsList.Count)
				Drawer.DrawImage(canvas, _bmpChevronRight, 256, Width - _chevronMargin, _centerVertical,
				_chevronWidth, _chevronHeight);

			if (!_isLongPressing)
				return;

			if (bmp == null)
				return;
			
			// The rotated copy is rebuilt only when the path or rotation changes, so repeated
			// redraws while moving the finger reuse it.
			if (!string.Equals(parts.ImgPathMain, _curPath) || parts.RotateDegrees != _curDegrees)
			{
				Matrix matrix = new Matrix();
				matrix.SetRotate(parts.RotateDegrees, bmp.Width * 0.5f, bmp.Height * 0.5f); // 정중앙을 중심으로 회전.
				_curRotateImg = Bitmap.CreateBitmap(bmp, 0, 0, bmp.Width, bmp.Height, matrix, true);
				_curPath = parts.ImgPathMain;
				_curDegrees = parts.RotateDegrees;
			}

			// Offsets are measured in view pixels relative to the image's top-left corner, clamped
			// to stay 10% of the view size inside each edge.
			var imgWidth = (int)(_curRotateImg.Width * scale); // 확대되지 않은 실제 이미지가 차지하는 폭.
			var centerX = (int)(imgWidth * 0.5f); // UI상 화면 중앙에 위치한 이미지 폭의 중심.
			var left = _centerHorizontal - centerX; // UI상 화면 중앙에 위치한 이미지의 좌측 좌표.
			var diffX = _pressingX - left; // 이미지의 실제 위치에서 롱프레스 위치의 터치 포인트와의 간격.
			var boundary = (int)(Width * 0.1f); // 롱프레스 된 이미지 좌측 경계점으로 부터 10% 만큼 선택 가능 영역
			var minX = boundary;

			if (diffX < minX) // 롱프레스 된 이미지 좌측 경계점으로 부터 10% 밖으로 나가면.
				diffX = minX;

			bool isRightBoundaryOverflown = false; // 선택 가능 영역에서 우측으로 벗어났는지 테스트.
			var maxX = imgWidth - boundary;

			if (maxX < diffX)
			{
				diffX = maxX;
				isRightBoundaryOverflown = true;
			}

			var imgHeight = (int)(_curRotateImg.Height * scale); // 확대되지 않은 실제 이미지가 차지하는 길이.
			var centerY = (int)(imgHeight * 0.5f); // UI상 화면 중앙에 위치한 이미지 길이의 중심.
			var top = _centerVertical - centerY; // UI상 화면 중앙에 위치한 이미지의 상단 좌표.
			var diffY = _pressingY - top; // 이미지의 실제 위치에서 롱프레스 위치의 터치 포인트와의 간격.
			var boundaryY = (int)(Height * 0.1f); // 롱프레스 된 이미지 상단 경계점으로 부터 10% 만큼 선택 가능 영역
			var minY = boundaryY;

			if (diffY < minY) // 롱프레스 된 이미지 상단 경계점으로 부터 10% 밖으로 나가면.
				diffY = minY;

			bool isLowerBoundaryOverflown = false; // 선택 가능 영역에서 하단으로 벗어났는지 테스트.
			var maxY = imgHeight - boundaryY;

			if (maxY < diffY)
			{
				diffY = maxY;
				isLowerBoundaryOverflown = true;
			}

			// 이미 그려진 Back 지우고 덧씌우기 전에 이전에 선택한 터치 포인트 원을 Back으로 채우는 기능.
			var path = new Path();
			// The rectangle and circle wound in opposite directions leave the circle unfilled,
			// dimming everything but the touched spot.
			path.AddRect(0.0f, 0.0f, _width, _height, Path.Direction.Cw);
			path.AddCircle(_pressingX, _pressingY, _circleSize, Path.Direction.Ccw);
			canvas.DrawPath(path, MaskPaint);

			// Roi 정보는 확대된 이미지 상에서의 좌표이기 때문에 실제 이미지 상에서의 좌표로 변환.
			SrcRect.Left = (int)((diffX - boundary) / scale);
			SrcRect.Right = (int)((diffX + boundary) / scale);
			SrcRect.Top = (int)((diffY - boundaryY) / scale);
			SrcRect.Bottom = (int)((diffY + boundaryY) / scale);
			DstRect.Left = 0;
			DstRect.Right = _popupWidth;
			DstRect.Top = 0;
			DstRect.Bottom = _popupHeight;

			// 터치 포인트가 화면 가장자리에 각각 위치할 때 정확히 보이긴 하지만 감격작.
			var x = _pressingX - _popupWidth;
			if (x < 0)
				x = 0;

			var y = _pressingY - _popupHeight;
			if (y < 0)
			{
				// 스스로 판단하여 기존 좌측 중앙에 유지된 롱프레스 이미지를 좌측 상단으로 보내기.
				if (x == 0 && y < -_popupBoundaryY)
					y = _pressingY;
				if (y < 0)
					y = 0;
			}

			// 롱프레스 팝업창을 좌측 상단 또는 중앙으로 이동시키기.
			DstRect.Offset(x, y);

			canvas.DrawBitmap(_curRotateImg, SrcRect, DstRect, null);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Flag read by LoadImage after its await so a disposed view is not invalidated.
			_disposing = disposing;

			if (disposing)
			{
				_currentParts = null;
				_partsList?.Clear();
				_partsList = null;
				_gesture?.Dispose();
				_gesture = null;
				Renderer = null;
			}
		}

		public override bool OnTouchEvent(MotionEvent e)
		{
			// The gesture detector sees every event first so long press and fling are recognised;
			// Up and Cancel always end the magnifier.
			bool result = _gesture.OnTouchEvent(e);
			switch (e.Action)
			{
				case MotionEventActions.Move:
					if (_isLongPressing)
					{
						_pressingX = (int)e.GetX();
						_pressingY = (int)e.GetY();
					}
					break;

				case MotionEventActions.Up:
				case MotionEventActions.Cancel:
					// Scrolling state is set on long press and released here so the parent stops
					// intercepting touches while magnifying.
					Renderer.UpdateScrollingState(false);
					_isLongPressing = false;
					break;
			}

			Invalidate();

			if (result)
				return result;

			return base.OnTouchEvent(e);
		}

		static bool IsLeftChevronClicked(int x, int y)
		{
			// Hit area is twice the chevron's size around its drawn anchor, making the arrow
			// easier to tap.
			int top = _centerVertical - _chevronHeight;
			int bottom = _centerVertical + _chevronHeight;

			if (top <= y && y <= bottom)
			{
				int left = _chevronMargin - _chevronWidth;
				int right = _chevronMargin + _chevronWidth;

				if (left <= x && x <= right)
				{
					return true;
				}
			}

			return false;
		}

		static bool IsRightChevronClicked(int x, int y)
		{
			int top = _centerVertical - _chevronHeight;
			int bottom = _centerVertical + _chevronHeight;

			if (top <= y && y <= bottom)
			{
				int left = _width - _chevronMargin - _chevronWidth;
				int right = _width - _chevronMargin + _chevronWidth;

				if (left <= x && x <= right)
				{
					return true;
				}
			}

			return false;
		}

		async void LoadImage(string path)
		{
			// Decodes the file into the shared cache at up to 640; OnDraw picks it up on the next
			// redraw.
			await ImageCache.GetInstance().CreateBitmapFromFile(path, true, 640);

			// Dispose 없이 겹쳐진 화면 onPause/Dispose와 비동기하게 일어난 화면 로딩과 약간의 타임 갭 발생으로 인해 NA 가능성 빈도수가 낮음.
			if (!_disposing)
				Invalidate(); // 하단 비동기 작업을 끝내고 화면 갱신 시킬 때 뷰가 살아 있을 광범위하게 조건 체크.
		}

		#region Gesture member functions.
		public bool OnDown(MotionEvent e)
		{
			// gesture #1.
			if (IsDebugLog)
				System.Diagnostics.Debug.WriteLine("PHY Flicking onDown gesture detected." +
					$" x : {e.GetX()} / y : {e.GetY()}.");
			// Returning true on down is required for the detector to deliver later fling and tap
			// callbacks.
			return true;
		}

		public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
		{
			// gesture #2.
			if (IsDebugLog)
				System.Diagnostics.Debug.WriteLine($"PHY Flicking onFling onFling gesture detected. velocity x : {velocityX} / velocity y : {velocityY}.");
			if (_isLongPressing)
				return true;

			int selectedIndex = 0;
			for (int i = 0; i < _partsList.Count; ++i)
			{
				if (object.Equals(_partsList[i].OrderNumber, _currentParts.OrderNumber))
					selectedIndex = i;
			}

			int index = selectedIndex;
			if (index < 0)
				return false;
			
			// Negative horizontal velocity means a swipe to the left, which moves to the next
			// part.
			if (velocityX < 0)
			{
				if (index < (_partsList.Count() - 1))
				{
					int next = ++index;
					_currentParts = _partsList[next];
					Renderer.OnSelectedItemChanged(_currentParts);
					return true;
				}
			}
			else if (index != 0)
			{
				int prev = --index;
				_currentParts = _partsList[prev];
				Renderer.OnSelectedItemChanged(_currentParts);
				return true;
			}
			return false;
		}

		public void OnLongPress(MotionEvent e)
		{
			// gesture #3.
			if (IsDebugLog)
				System.Diagnostics.Debug.WriteLine("PHY Flicking OnLongPress gesture detected.");
			Renderer.UpdateScrollingState(true);
			_isLongPressing = true;
			_pressingX = (int)e.GetX();
			_pressingY = (int)e.GetY();
		}

		public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
		{
			// gesture #4.
			if (IsDebugLog)
				System.Diagnostics.Debug.WriteLine("PHY Flicking onScroll gesture detected.");
			return true;
		}

		public void OnShowPress(MotionEvent e)
		{
			// gesture #5.
			if (IsDebugLog)
				System.Diagnostics.Debug.WriteLine("PHY Flicking onShowPress gesture detected.");
		}

		public bool OnSingleTapUp(MotionEvent e)
		{
			// gesture #6.
			if (IsDebugLog)
				System.Diagnostics.Debug.WriteLine("PHY Flicking onSingleTapUp gesture detected.");

			var x = (int)e.GetX();
			var y = (int)e.GetY();

			if (IsLeftChevronClicked(x, y))
			{
				int selectedIndex = 0;
				for (int i = 0; i < _partsList.Count; ++i)
				{
					if (object.Equals(_partsList[i].OrderNumber, _currentParts.OrderNumber))
						selectedIndex = i;
				}

				int index = selectedIndex;
				if (0 < index)
				{
					int prevIndex = index - 1;
					_currentParts = _partsList[prevIndex];
					Renderer.OnSelectedItemChanged(_currentParts);
					return true;
				}
			}
			if (IsRightChevronClicked(x, y))
			{
				int selectedIndex = 0;
				for (int i = 0; i < _partsList.Count; ++i)
				{
					if (object.Equals(_partsList[i].OrderNumber, _currentParts.OrderNumber))
						selectedIndex = i;
				}

				int index = selectedIndex;
				if (index < (_partsList.Count() - 1))
				{
					int nextIndex = index + 1;
					_currentParts = _partsList[nextIndex];
					Renderer.OnSelectedItemChanged(_currentParts);
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}
