using System;
using Prism.Mvvm;
using SoltaRen.Database.Models;
using SoltaRen.Models.Core;

namespace SoltaRen.Models
{
	/// <summary>
	/// 検査中子情報
	/// </summary>
	public class CommonInspectionCoreType : BindableBase, IDBSavable, ICloneable<CommonInspectionCoreType>
	{
		/// <summary>
		/// Gets or sets the primary key.
		/// </summary>
		/// <value>The primary key.</value>
		public long PrimaryKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="CommonInspectionCoreType"/> is deleted.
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
		/// 検査中子情報DBデータへ変換します。
		/// </summary>
		public DBObject ToDBObject()
		{
			// Deleted is stored as 1 or 0 because the DB row keeps it as an integer; PrimaryKey
			// becomes the row Id.
			return new DBCommonInspectionCoreType()
			{
				Id = PrimaryKey,
				Deleted = Deleted ? 1 : 0,
				CreateDate = CreateDate,
				ParentPrimaryKey = ParentPrimaryKey,
				CoreCode = CoreCode,
				CoreName = CoreName
			};
		}

		#region ICloneable<CommonInspectionCoreType> 実装

		/// <summary>
		/// Shallow copy: every field here is a value type or an immutable string, so the clone
		/// shares nothing mutable.
		/// </summary>
		public CommonInspectionCoreType Clone()
		{
			return (CommonInspectionCoreType)this.MemberwiseClone();
		}

		#endregion

		#region Model固有 処理

		/// <summary>
		/// ParentPrimaryKey is left out of this text, so two rows under different parents can print
		/// alike.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[CommonInspectionCoreType: PrimaryKey={0}, Deleted={1}, CreateDate={2}, CoreCode={3}, CoreName={4}]", PrimaryKey, Deleted, CreateDate, CoreCode, CoreName);
		}

		#endregion
	}
}
