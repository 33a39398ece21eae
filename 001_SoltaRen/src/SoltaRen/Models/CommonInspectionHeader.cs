using System;
using Prism.Mvvm;
using SoltaRen.Database.Models;
using SoltaRen.Models.Core;

namespace SoltaRen.Models
{
	/// <summary>
	/// 検査ヘッダー情報
	/// </summary>
	public class CommonInspectionHeader : BindableBase, IDBSavable, ICloneable<CommonInspectionHeader>
	{
		/// <summary>
		/// These three fields back the properties that notify the UI; the rest are plain
		/// auto-properties without change events.
		/// </summary>
		private bool _hasPicture;
		private string _thumbnailPath;
		private int _thumbnailCount;

		/// <summary>
		/// Gets or sets the primary key.
		/// </summary>
		/// <value>The primary key.</value>
		public long PrimaryKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="CommonInspectionHeader"/> is deleted.
		/// </summary>
		/// <value><c>true</c> if deleted; otherwise, <c>false</c>.</value>
		public bool Deleted { get; set; }

		/// <summary>
		/// Gets or sets the create date.
		/// </summary>
		/// <value>The create date.</value>
		public DateTime CreateDate { get; set; }

		/// <summary>
		/// 親キー（リマン部品納品情報／帳票No）
		/// </summary>
		/// <value>The parent primary key.</value>
		public long ParentPrimaryKey { get; set; }

		/// <summary>
		/// 中子コード
		/// </summary>
		/// <value>The core code.</value>
		public string CoreCode { get; set; }

		/// <summary>
		/// 中子名称
		/// </summary>
		/// <value>The name of the core.</value>
		public string CoreName { get; set; }

		/// <summary>
		/// 検査グループコード
		/// </summary>
		/// <value>The check group code.</value>
		public string CheckGroupCode { get; set; }

		/// <summary>
		/// 検査グループ名称
		/// </summary>
		/// <value>The name of the check group.</value>
		public string CheckGroupName { get; set; }

		/// <summary>
		/// 状態記録（写真）有無
		/// </summary>
		public bool HasPicture
		{
			get { return _hasPicture; }
			set { SetProperty(ref _hasPicture, value); }
		}

		/// <summary>
		/// 写真のパス
		/// </summary>
		public string ThumbnailPath
		{
			get { return _thumbnailPath; }
			set { SetProperty(ref _thumbnailPath, value); }
		}

		/// <summary>
		/// 写真の枚数
		/// </summary>
		public int ThumbnailCount
		{
			get { return _thumbnailCount; }
			set { SetProperty(ref _thumbnailCount, value); }
		}

		/// <summary>
		/// 検査ヘッダー情報DBデータへ変換します。
		/// </summary>
		public DBObject ToDBObject()
		{
			// Deleted becomes 1 or 0 for the DB row; the picture flag, path and count are saved
			// with the header.
			return new DBCommonInspectionHeader()
			{
				Id = PrimaryKey,
				Deleted = Deleted ? 1 : 0,
				CreateDate = CreateDate,
				ParentPrimaryKey = ParentPrimaryKey,
				CoreCode = CoreCode,
				CoreName = CoreName,
				CheckGroupCode = CheckGroupCode,
				CheckGroupName = CheckGroupName,
				HasPicture = HasPicture,
				ThumbnailPath = ThumbnailPath,
				ThumbnailCount = ThumbnailCount
			};
		}

		#region ICloneable<CommonInspectionHeader> 実装

		/// <summary>
		/// Shallow copy; all fields are value types or strings, so an edited clone leaves the
		/// original as it was.
		/// </summary>
		public CommonInspectionHeader Clone()
		{
			return (CommonInspectionHeader)this.MemberwiseClone();
		}

		#endregion

		#region Model固有 処理

		public override string ToString()
		{
			return string.Format("[CommonInspectionHeader: PrimaryKey={0}, Deleted={1}, CreateDate={2}, CoreCode={3}, CoreName={4}, CheckGroupCode={5}, CheckGroupName={6}, HasPicture={7}, ThumbnailPath={8}, ThumbnailCount={9}]", PrimaryKey, Deleted, CreateDate, CoreCode, CoreName, CheckGroupCode, CheckGroupName, HasPicture, ThumbnailPath, ThumbnailCount);
		}

		/// <summary>
		/// 変更されているかどうかを判定します。
		/// </summary>
		/// <returns><c>true</c>, if default was ised, <c>false</c> otherwise.</returns>
		public bool IsDefault()
		{
			// A header counts as untouched only when it has no picture flag, no thumbnail path
			// (null or empty) and a zero count.
			if (HasPicture)
			{
				return false;
			}
			if (!string.IsNullOrEmpty(ThumbnailPath))
			{
				return false;
			}
			if (0 < ThumbnailCount)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 指定された Model が Save の対象となるかどうかを判定します。
		/// </summary>
		/// <returns><c>true</c>, if changed was ised, <c>false</c> otherwise.</returns>
		/// <param name="original">Original.</param>
		/// <param name="comparison">Comparison.</param>
		public static bool IsChanged(CommonInspectionHeader original, CommonInspectionHeader comparison)
		{
			// Only the picture fields are compared; changes to codes, names or keys alone never
			// make the header a save target. Both arguments must be non-null or this throws.
			if (original.HasPicture != comparison.HasPicture)
			{
				return true;
			}
			// string.Equals treats null and null as equal but null and empty as different, so
			// clearing a null path to empty counts as a change.
			if (!string.Equals(original.ThumbnailPath, comparison.ThumbnailPath))
			{
				return true;
			}
			if (original.ThumbnailCount != comparison.ThumbnailCount)
			{
				return true;
			}

			return false;
		}

		#endregion
	}
}
