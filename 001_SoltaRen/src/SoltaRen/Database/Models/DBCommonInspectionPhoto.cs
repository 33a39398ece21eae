/*
 * Stores an inspection photo as a child row and rebuilds a CommonInspectionPhoto from it. The row
 * holds the image and thumbnail paths, the comment, status code, file id and orientation, next to
 * the core and check group codes and names.
 */
using System;
using SoltaRen.Models;
using Newtonsoft.Json;

namespace SoltaRen.Database.Models
{
	public class DBCommonInspectionPhoto : DBObjectChild, IDBLoadable<CommonInspectionPhoto>
	{
		public DateTime CreateDate { get; set;}

		public string CoreCode { get; set;}

		public string CoreName { get; set; }

		public string CheckGroupCode { get; set;}

		public string CheckGroupName { get; set; }

		public string Path { get; set; }

		public string ThumbnailPath { get; set;}

		public string Comment { get; set;}

		public int StatusCode { get; set; }

		public string FileId { get; set; }

		public int Orientation { get; set; }


		/// <summary>
		/// Id becomes PrimaryKey, and the integer Deleted turns into a bool that is true only for
		/// 1. Every other field is copied as stored, with Orientation kept as the raw int.
		/// </summary>
		public CommonInspectionPhoto CreateEntity()
		{
			return new CommonInspectionPhoto
			{
				PrimaryKey = this.Id,
                Deleted = this.Deleted == 1,
				CreateDate = this.CreateDate,
				ParentPrimaryKey = this.ParentPrimaryKey,
				CoreCode = this.CoreCode,
                CoreName = this.CoreName,
				CheckGroupCode = this.CheckGroupCode,
                CheckGroupName = this.CheckGroupName,
				Path = this.Path,
				ThumbnailPath = this.ThumbnailPath,
				Comment=this.Comment,
				StatusCode = this.StatusCode,
				FileId = this.FileId,
				Orientation = this.Orientation
			};
		}

		public override string ToString()
		{
			return string.Format("Id:{0}, Deleted:{1}, CreateDate:{2}, ParentPrimaryKey:{3}, CoreCode:{4}, CoreName:{5}, CheckGroupCode:{6}, CheckGroupName:{7}, Path:{8}, ThumbnailPath:{9}, Comment:{10}, FileId:{11}", Id, Deleted, CreateDate.ToString(), ParentPrimaryKey, CoreCode, CoreName, CheckGroupCode, CheckGroupName, Path, ThumbnailPath, Comment, FileId);
		}

	}
}
