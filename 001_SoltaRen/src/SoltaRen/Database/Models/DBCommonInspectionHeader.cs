/*
 * Stores an inspection header as a child row and rebuilds a CommonInspectionHeader from it,
 * carrying the core and check group codes and names, the picture flag and the thumbnail details.
 */
using System;
using SoltaRen.Models;
using Newtonsoft.Json;
using SQLite;

namespace SoltaRen.Database.Models
{
	public class DBCommonInspectionHeader : DBObjectChild, IDBLoadable<CommonInspectionHeader>
	{
        public DateTime CreateDate { get; set; }

        public string CoreCode { get; set; }

        public string CoreName { get; set; }

        public string CheckGroupCode { get; set; }

        public string CheckGroupName { get; set; }

        public bool HasPicture { get; set; }

        public string ThumbnailPath { get; set;}

        public int ThumbnailCount { get; set; }

        public int PredictionRank { get; set; }

		/// <summary>
		/// Id becomes PrimaryKey, and the numeric Deleted turns into a bool that is true only for a
		/// stored 1. The remaining fields are assigned unchanged, including HasPicture and
		/// ThumbnailCount.
		/// </summary>
		public CommonInspectionHeader CreateEntity()
		{
			return new CommonInspectionHeader
			{
				PrimaryKey = this.Id,
                Deleted = this.Deleted == 1,
                CreateDate = this.CreateDate,
                CoreCode = this.CoreCode,
                CoreName = this.CoreName,
                CheckGroupCode = this.CheckGroupCode,
                CheckGroupName = this.CheckGroupName,
                HasPicture = this.HasPicture,
                ThumbnailPath = this.ThumbnailPath,
                ThumbnailCount = this.ThumbnailCount
			};
		}

		/// <summary>
		/// Puts Id, the parent key, the raw Deleted number and the descriptive fields into one
		/// bracketed line.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[DBCommonInspectionHeader: Id={0},ParentPrimaryKey={1},Deleted={2},CreateDate={3},CoreCode={4},CoreName={5},CheckGroupCode={6},CheckGroupName={7},HasPicture={8},ThumbnailPath={9}]", Id, ParentPrimaryKey, Deleted, CreateDate, CoreCode, CoreName, CheckGroupCode, CheckGroupName, HasPicture, ThumbnailPath);
		}
	}
}
