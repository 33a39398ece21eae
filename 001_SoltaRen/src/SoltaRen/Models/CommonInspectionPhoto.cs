using System;
using Prism.Mvvm;
using SoltaRen.Consts;
using SoltaRen.Database.Models;
using SoltaRen.Models.Core;

namespace SoltaRen.Models
{
	/// <summary>
	/// 検査写真情報
	/// </summary>
	public class CommonInspectionPhoto : BindableBase, IPhoto, IDBSavable, ICloneable<CommonInspectionPhoto>
	{
		private string _coreCode;
		private string _coreName;
		private string _checkGroupCode;
		private string _checkGroupName;
		private string _path;
		private string _thumbnailPath;
		private string _comment;
		private int _statusIndex;
		private int _statusCode;
		private int _orientation;
		private int _rotateDegrees;

		/// <summary>
		/// Gets or sets the primary key.
		/// </summary>
		/// <value>The primary key.</value>
		public long PrimaryKey { get; set; }

		/// <summary>
		/// Gets or sets the parent primary key.
		/// </summary>
		/// <value>The parent primary key.</value>
		public long ParentPrimaryKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="SoltaRen.Models.CommonInspectionPhoto"/> is deleted.
		/// </summary>
		/// <value><c>true</c> if deleted; otherwise, <c>false</c>.</value>
		public bool Deleted { get; set; }

		/// <summary>
		/// Gets or sets the create date.
		/// </summary>
		/// <value>The create date.</value>
		public DateTime CreateDate { get; set; }

		/// <summary>
		/// 中子コード
		/// </summary>
		/// <value>The core code.</value>
		public string CoreCode
		{
			get { return _coreCode; }
			set { SetProperty(ref _coreCode, value); }
		}

		/// <summary>
		/// 中子名称
		/// </summary>
		/// <value>The name of the core.</value>
		public string CoreName
		{
			get { return _coreName; }
			set { SetProperty(ref _coreName, value); }
		}

		/// <summary>
		/// 検査グループコード
		/// </summary>
		/// <value>The check group code.</value>
		public string CheckGroupCode
		{
			get { return _checkGroupCode; }
			set { SetProperty(ref _checkGroupCode, value); }
		}

		/// <summary>
		/// 検査グループ名称
		/// </summary>
		/// <value>The name of the check group.</value>
		public string CheckGroupName
		{
			get { return _checkGroupName; }
			set { SetProperty(ref _checkGroupName, value); }
		}

		/// <summary>
		/// 画像へのパス
		/// </summary>
		public string Path
		{
			get { return _path; }
			set { SetProperty(ref _path, value); }
		}

		/// <summary>
		/// 画像へのパス（サムネイル）
		/// </summary>
		public string ThumbnailPath
		{
			get { return _thumbnailPath; }
			set { SetProperty(ref _thumbnailPath, value); }
		}

		/// <summary>
		/// 撮影コメント
		/// </summary>
		/// <value>The comment.</value>
		public string Comment
		{
			get { return _comment; }
			set { SetProperty(ref _comment, value); }
		}

		/// <summary>
		/// 状態（インデックス）
		/// </summary>
		public int StatusIndex
		{
			get { return _statusIndex; }
			set { SetProperty(ref _statusIndex, value); }
		}

		/// <summary>
		/// 状態
		/// </summary>
		public int StatusCode
		{
			// The stored code is derived from StatusIndex through PartCondition, so only
			// StatusIndex holds state and raises change events.
			get { return PartCondition.CodeAt(StatusIndex); }
			// Setting the code converts it back to an index, so the code and index always stay in
			// step.
			set { StatusIndex = PartCondition.IndexOf(value); }
		}

		/// <summary>
		/// Plugin.Media の DoPickPhotoAsync で取得した写真の ID
		/// </summary>
		public string FileId { get; set; }

		/// <summary>
		/// Exifから取得した回転情報
		/// </summary>
		public int Orientation
		{
			get { return _orientation; }
			set
			{
				// Maps the Exif orientation to a rotation; 8 gives 270, 3 gives 180, 6 gives 90,
				// and any other value gives 0.
				switch (value)
				{
					case 8: // 270
						RotateDegrees = 270;
						break;

					case 3: // 180
						RotateDegrees = 180;
						break;

					case 6: // 90
						RotateDegrees = 90;
						break;

				    default:
						RotateDegrees = 0;
						break;
				}
				// RotateDegrees is set before the orientation is stored, so the rotation is
				// already current when Orientation's change is raised.
				SetProperty(ref _orientation, value);
			}
		}

		/// <summary>
		/// 回転させる度数
		/// </summary>
		public int RotateDegrees
		{
			get { return _rotateDegrees; }
			set { SetProperty(ref _rotateDegrees, value); }
		}

		/// <summary>
		/// 検査写真情報DBデータへ変換します。
		/// </summary>
		public DBObject ToDBObject()
		{
			// Only StatusCode and Orientation are saved; StatusIndex and RotateDegrees are rebuilt
			// from them on load.
			return new DBCommonInspectionPhoto()
			{
				Id = PrimaryKey,
				ParentPrimaryKey = ParentPrimaryKey,
				Deleted = Deleted ? 1 : 0,
				CreateDate = CreateDate,
				CoreCode = CoreCode,
				CoreName = CoreName,
				CheckGroupCode = CheckGroupCode,
				CheckGroupName = CheckGroupName,
				Path = Path,
				ThumbnailPath = ThumbnailPath,
				Comment = Comment,
				StatusCode = StatusCode,
				FileId = FileId,
				Orientation = Orientation
			};
		}

		/// <summary>
		/// 写真の回転
		/// </summary>
		public void RotateImageLeft()
		{
			// The rotated image no longer matches the picked file, so its picker ID is dropped.
			if (!string.IsNullOrEmpty(FileId))
			{
				/* 画像を回転させる場合は FileId をクリアしておく */
				FileId = string.Empty;
			}

			// Each call turns the image a further 90 degrees left: 1 or 0 goes to 8 (270), then 3
			// (180), then 6 (90), then back to 1 (0).
			switch (Orientation)
			{
				case 8: // 270
					Orientation = 3;
					break;

				case 3: // 180
					Orientation = 6;
					break;

				case 6: // 90
					Orientation = 1;
					break;

				case 0:
				case 1:
					Orientation = 8;
					break;

				// Other Exif values such as mirrored ones are left as they are, so the image does
				// not rotate.
				default:
					break;
			}
		}

		#region ICloneable<CommonInspectionPhoto> 実装

		public CommonInspectionPhoto Clone()
		{
			return (CommonInspectionPhoto)this.MemberwiseClone();
		}

		#endregion

		#region Model固有 処理

		/// <summary>
		/// Orientation and rotation are left out of this text, so two photos that differ only in
		/// rotation print alike.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[CommonInspectionPhoto: PrimaryKey={0}, ParentPrimaryKey={1}, Deleted={2}, CreateDate={3}, CoreCode={4}, CoreName={5}, CheckGroupCode={6}, CheckGroupName={7}, Path={8}, ThumbnailPath={9}, Comment={10}, StatusCode={11}, FileId={12}]", PrimaryKey, ParentPrimaryKey, Deleted, CreateDate, CoreCode, CoreName, CheckGroupCode, CheckGroupName, Path, ThumbnailPath, Comment, StatusCode, FileId);
		}

		#endregion
	}
}
