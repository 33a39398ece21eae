using System;
using Prism.Mvvm;
using SoltaRen.Database.Models;
using SoltaRen.Models.Core;

namespace SoltaRen.Models
{
	/// <summary>
	/// 検査アイテム情報
	/// </summary>
	public class CommonInspectionItem : BindableBase, IDBSavable, ICloneable<CommonInspectionItem>
	{
		/// <summary>
		/// Backing field for State so the UI is notified when the state value changes.
		/// </summary>
		private int _state;

		/// <summary>
		/// Gets or sets the primary key.
		/// </summary>
		/// <value>The primary key.</value>
		public long PrimaryKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="CommonInspectionItem"/> is deleted.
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
		/// 検査アイテムコード
		/// </summary>
		/// <value>The check item code.</value>
		public string CheckItemCode
		{
			get;
			set;
		}

		/// <summary>
		/// 検査アイテム名称
		/// </summary>
		/// <value>The name of the check item.</value>
		public string CheckItemName { get; set; }

		/// <summary>
		/// 状態値
		/// </summary>
		public int State
		{
			get { return _state; }
			set { SetProperty(ref _state, value); }
		}

		/// <summary>
		/// その他記録文言
		/// </summary>
		public string OtherContent { get; set; }

		/// <summary>
		/// 検査アイテム情報DBデータへ変換します。
		/// </summary>
		public DBObject ToDBObject()
		{
			// Deleted is stored as 1 or 0; State and OtherContent carry the inspector's input into
			// the DB row.
			return new DBCommonInspectionItem()
			{
				Id = PrimaryKey,
				Deleted = Deleted ? 1 : 0,
				CreateDate = CreateDate,
				ParentPrimaryKey = ParentPrimaryKey,
				CoreCode = CoreCode,
				CoreName = CoreName,
				CheckGroupCode = CheckGroupCode,
				CheckGroupName = CheckGroupName,
				CheckItemCode = CheckItemCode,
				CheckItemName = CheckItemName,
				State = State,
				OtherContent = OtherContent
			};
		}

		#region ICloneable<CommonInspectionItem> 実装

		/// <summary>
		/// Shallow copy; every field is a value type or string, so the clone is safe to edit apart
		/// from the original.
		/// </summary>
		public CommonInspectionItem Clone()
		{
			return (CommonInspectionItem)this.MemberwiseClone();
		}

		#endregion

		#region Model固有 処理

		public override string ToString()
		{
			return string.Format("[CommonInspectionItem: PrimaryKey={0}, Deleted={1}, CreateDate={2}, CoreCode={3}, CoreName={4}, CheckGroupCode={5}, CheckGroupName={6}, CheckItemCode={7}, CheckItemName={8}, State={9}, OtherContent={10}]", PrimaryKey, Deleted, CreateDate, CoreCode, CoreName, CheckGroupCode, CheckGroupName, CheckItemCode, CheckItemName, State, OtherContent);
		}

		/// <summary>
		/// 変更されているかどうかを判定します。
		/// </summary>
		/// <returns><c>true</c>, if default was ised, <c>false</c> otherwise.</returns>
		public bool IsDefault()
		{
			// Any State above zero counts as entered; zero or negative is treated as not yet set.
			if (0 < State)
			{
				return false;
			}
			// Null and empty OtherContent are both treated as no input.
			if (!string.IsNullOrEmpty(OtherContent))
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
		public static bool IsChanged(CommonInspectionItem original, CommonInspectionItem comparison)
		{
			// Only State and OtherContent decide whether to save; other fields are ignored. Both
			// arguments must be non-null.
			if (original.State != comparison.State)
			{
				return true;
			}
			// Null versus empty text counts as a change here, although IsDefault treats the two
			// alike.
			if (!string.Equals(original.OtherContent, comparison.OtherContent))
			{
				return true;
			}

			return false;
		}

		#endregion
	}
}
