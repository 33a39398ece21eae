/*
 * Holds one captured picture entry for UI binding: image names and paths, capture time and
 * position, a condition status, a comment and an orientation code. Properties backed by
 * SetProperty raise change notifications; the rest are plain auto-properties. ToDBObject copies
 * the state into a DBParts row for storage. RotateImageLeft steps the orientation code through 1,
 * 8, 3 and 6, and RotateDegrees turns that code into an angle for display.
 */
using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Globalization;
using SoltaRen.Controls;
using SoltaRen.Database.Models;

namespace SoltaRen.Models
{
    public class Parts : BindableBase, IDBSavable
    {
        public bool IsPictureDeleted
        {
            get => _isPictureDeleted;
            set => SetProperty(ref _isPictureDeleted, value);
        }
        private bool _isPictureDeleted;

        /// <summary>
        /// These auto-properties raise no change notification, so a bound view will not see them
        /// change until it reads them again.
        /// </summary>
        public long Id { get; set; }
        public long ReportPrimaryKey { get; set; }
        public string ReportId { get; set; }
        public bool IsDeleted { get; set; }
        public string CaptureCd { get; set; }
        public string ReportCategory { get; set; }
        public int OrderNumber { get; set; }

        public bool IsDisplay 
        {
            get => _isDisplay;
            set => SetProperty(ref _isDisplay, value);
        }
        private bool _isDisplay;

        public string ImgNameMain
        {
            get => _imgNameMain;
            set => SetProperty(ref _imgNameMain, value);
        }
        private string _imgNameMain;

        public string ImgNameThumbnail
        {
            get => _imgNameThumbnail;
            set => SetProperty(ref _imgNameThumbnail, value);
        }
        private string _imgNameThumbnail;

        public string ImgPathMain
        {
            get => _imgPathMain;
            set => SetProperty(ref _imgPathMain, value);
        }
        private string _imgPathMain;

        public string ImgPathThumbnail
        {
            get => _imgPathThumbnail;
            set => SetProperty(ref _imgPathThumbnail, value);
        }
        private string _imgPathThumbnail;

        /// <summary>
        /// Has no storage of its own. It reads and writes StatusIndex through Consts.PartCondition.
        /// Setting a code stores its index, and that raises the StatusIndex notification but none
        /// for StatusCode.
        /// </summary>
        public int StatusCode
        {
            get => Consts.PartCondition.CodeAt(StatusIndex);
            set => StatusIndex = Consts.PartCondition.IndexOf(value);
        }
        private int _statusCode;

        public string ClassCode
        {
            get => _classCode;
            set => SetProperty(ref _classCode, value);
        }
        private string _classCode;

        public string Comment
        {
            get => _comment;
            // The button color is set before the text is stored, and it is set even when the value
            // is unchanged. Null or empty gives Red; any other text gives Green.
            set{ CommentButtonColor = string.IsNullOrEmpty(value) ? RoundImageButton.Color.Red : RoundImageButton.Color.Green;
                SetProperty(ref _comment, value);}
        }
        /// <summary>
        /// Starts empty, which matches the Red starting color of CommentButtonColor.
        /// </summary>
        private string _comment = string.Empty;

        public DateTime CaptureDateTime
        {
            get => _captureDateTime;
            set => SetProperty(ref _captureDateTime, value);
        }
        private DateTime _captureDateTime;

        /// <summary>
        /// Computed on every read and never notified. DateTime.ToLocalTime returns a Local-kind
        /// value unchanged and treats an Unspecified one as UTC.
        /// </summary>
        public DateTime LocalDateTime => _captureDateTime.ToLocalTime();

        public double Latitude
        {
            get => _latitude;
            set => SetProperty(ref _latitude, value);
        }
        private double _latitude;

        public double Longitude
        {
            get => _longitude;
            set => SetProperty(ref _longitude, value);
        }
        private double _longitude;

        /// <summary>
        /// Holds orientation codes. Only 0, 1, 3, 6 and 8 are handled by the rotation members
        /// below.
        /// </summary>
        public int Orientation { get; set; }

        /// <summary>
        /// Maps 6 to 90, 3 to 180 and 8 to 270. Any other code, 0 and 1 included, gives 0. It
        /// raises no notification when Orientation changes.
        /// </summary>
        public int RotateDegrees
        {
            get
            {
                switch (Orientation)
                {
                    case 8:
                        return 270;
                    case 3:
                        return 180;
                    case 6:
                        return 90;
                    default:
                        return 0;
                }
            }
        }

        public int StatusIndex
        {
            get => _statusIndex;
            set => SetProperty(ref _statusIndex, value);
        }
        private int _statusIndex;

        public RoundImageButton.Color CommentButtonColor
        {
            get => _commentButtonColor;
            set => SetProperty(ref _commentButtonColor, value);
        }
        private RoundImageButton.Color _commentButtonColor = RoundImageButton.Color.Red;

        public string FileId
        {
            get;
            set;
        }

        /// <summary>
        /// A shallow copy. All fields are value types or strings, so the copies do not share
        /// mutable state. The copied PropertyChanged delegate does mean the clone starts with the
        /// original's subscribers.
        /// </summary>
        public Parts Clone()
        {
            return (Parts)MemberwiseClone();
        }

        /// <summary>
        /// Deleted is stored as 1 or 0. ParentPrimaryKey gets the same value as ReportPrimaryKey.
        /// StatusCode is worked out again from StatusIndex. ApplicationVersion is a fixed string.
        /// </summary>
        public DBObject ToDBObject()
        {
            return new DBParts()
            {
                ApplicationVersion = "1.4.0",
                IsPictureDeleted = IsPictureDeleted,

                Id = Id,
                ReportPrimaryKey = ReportPrimaryKey,
                ParentPrimaryKey = ReportPrimaryKey,
                ReportId = ReportId,
                Deleted = IsDeleted ? 1 : 0,

                CaptureCd = CaptureCd,
                ReportCategory = ReportCategory,
                OrderNumber = OrderNumber,

                ImgNameMain = ImgNameMain,
                ImgPathMain = ImgPathMain,
                ImgNameThumbnail = ImgNameThumbnail,
                ImgPathThumbnail = ImgPathThumbnail,

                ClassCode = ClassCode,
                StatusCode = StatusCode,
                Comment = Comment,
                IsDisplay = IsDisplay,

                CaptureDateTime = CaptureDateTime,
                Latitude = Latitude,
                Longitude = Longitude,
                Orientation = Orientation,

                FileId = FileId
            };
        }

        /// <summary>
        /// Both times use the invariant culture so the output does not depend on device locale.
        /// ReportCategory, Orientation and FileId are left out.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "[Parts: IsPictureDeleted={0}, Id={1}, ReportPrimaryKey={2}, ReportId={3}, IsDeleted={4}, CaptureCd={5}, OrderNumber={6}, IsDisplay={7}, ImgNameMain={8}, ImgNameThumbnail={9}, ImgPathMain={10}, ImgPathThumbnail={11}, StatusCode={12}, ClassCode={13}, Comment={14}, CaptureDateTime={15}, LocalDateTime={16}, Latitude={17}, Longitude={18}]",
                IsPictureDeleted, Id, ReportPrimaryKey, ReportId, IsDeleted, CaptureCd, OrderNumber, IsDisplay, ImgNameMain, ImgNameThumbnail, ImgPathMain, ImgPathThumbnail, StatusCode, ClassCode, Comment, CaptureDateTime.ToString(CultureInfo.InvariantCulture), LocalDateTime.ToString(CultureInfo.InvariantCulture), Latitude, Longitude);
        }

        public void RotateImageLeft()
        {
            // Clears FileId because the orientation is about to change. A null FileId stays null;
            // only a non-empty one becomes empty.
            if (!string.IsNullOrEmpty(FileId))
            {
                FileId = string.Empty;
            }

            // Each step takes 90 degrees off RotateDegrees. For example, 1 (0) becomes 8 (270),
            // then 3 (180), then 6 (90), then 1 (0) again. Codes 2, 4, 5 and 7 are left as they
            // are.
            switch (Orientation)
            {
                case 8:
                    Orientation = 3;
                    break;
                case 3:
                    Orientation = 6;
                    break;
                case 6:
                    Orientation = 1;
                    break;
                case 0:
                case 1:
                    Orientation = 8;
                    break;
                default:
                    break;
            }
        }
    }
}
