/*
 * Holds one part entry of a report with its images as a bindable model: image names and paths,
 * part codes, a status, a comment and the photo's orientation. Setting ClassCode or CommentCode
 * re-evaluates through IsCommentVisibleAsync whether a comment may be entered, which can query the
 * SQLite class table, and ClassCode is also split into three sub-codes. StatusCode has no storage
 * of its own and is kept as a display index. ToDBObject maps the model to its DBRemanPartMaster
 * row, and IsChanged compares two instances field by field to detect edits.
 */
using System;
using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Database;
using SoltaRen.Database.Models;
using Prism.Mvvm;

namespace SoltaRen.Models
{
    public class RemanPartMaster : BindableBase, IDBSavable
    {
        /// <summary>
        /// -1 means no comment type has been chosen yet; the CommentType setter derives CommentCode
        /// only for values of 0 or more, so at the start CommentCode stays null.
        /// </summary>
        private int _commentType = -1;
        private string _comment = string.Empty;
        /// <summary>
        /// Starts Red to match the empty starting comment; after that the Comment setter keeps
        /// color and text in step.
        /// </summary>
        private RoundImageButton.Color _commentButtonColor = RoundImageButton.Color.Red;

        private bool _isPictureDeleted;
        private string _imgNameMain;
        private string _imgNameThumbnail;
        private string _imgPathMain;
        private string _imgPathThumbnail;
        private int _statusCode;
        private int _statusIndex;
        private string _classCode;
        private string _coreProductCode;
        private string _largeCode;
        private string _middleCode;
        private string _commentCode;
        private bool _isVisibleComment;
        private DateTime _captureDateTime;

        //削除対象画像か
        public bool IsPictureDeleted
        { get { return _isPictureDeleted; } set { SetProperty(ref _isPictureDeleted, value); } }

        public long Id { get; set; }

        /// <summary>
        /// ToDBObject also writes this value as ParentPrimaryKey, so both columns carry the same
        /// key.
        /// </summary>
        public long ReportPrimaryKey { get; set; }

        //論理削除対象データか
        public bool IsDeleted { get; set; }

        //画面表示順
        public int OrderNumber { get; set; }

        //表示用
        public string ImgNameMain
        { get { return _imgNameMain; } set { SetProperty(ref _imgNameMain, value); } }

        //表示用
        public string ImgNameThumbnail
        { get { return _imgNameThumbnail; } set { SetProperty(ref _imgNameThumbnail, value); } }

        public string ImgPathMain
        { get { return _imgPathMain; } set { SetProperty(ref _imgPathMain, value); } }

        public string ImgPathThumbnail
        { get { return _imgPathThumbnail; } set { SetProperty(ref _imgPathThumbnail, value); } }

        //Web引数表示状態
        public int StatusCode
        {
            // Each read converts StatusIndex through PartCondition.CodeAt, and each set converts
            // back through PartCondition.IndexOf, so only the index is stored and bound to the
            // view.
            get { return PartCondition.CodeAt(StatusIndex); }
            set { StatusIndex = PartCondition.IndexOf(value); }
        }

        /// <summary>
        /// 表示上のIndex
        /// 表示はテキスト表示。
        /// DBで保存するコードはStatusCode属性を使用する。
        /// </summary>
        public int StatusIndex
        { get { return _statusIndex; } set { SetProperty(ref _statusIndex, value); } }

        public string ClassCode
        {
            get { return _classCode; }
            set
            {
                // The value is stored before the next two calls because both read ClassCode
                // through the property.
                SetProperty(ref _classCode, value);
                // Visibility is recomputed from the new class code, which may mean a database
                // lookup on every set.
                IsVisibleComment = IsCommentVisibleAsync();
                SetClassCode();
            }
        }

        public string CoreProductCode
        { get { return _coreProductCode; } set { SetProperty(ref _coreProductCode, value); } }

        public string LargeCode
        { get { return _largeCode; } set { SetProperty(ref _largeCode, value); } }

        public string MiddleCode
        { get { return _middleCode; } set { SetProperty(ref _middleCode, value); } }

        public int CommentType
        {
            get { return _commentType; }
            set
            {
                SetProperty(ref _commentType, value);
                // Negative values, such as the starting -1, leave CommentCode and IsVisibleComment
                // as they were.
                if (value >= 0)
                {
                    CommentCode = Consts.CommentCode.ValueOf(value);
                }
            }
        }

        public string CommentCode
        {
            get { return _commentCode; }
            set
            {
                SetProperty(ref _commentCode, value);
                // Visibility depends on both CommentCode and ClassCode, so the setters of both
                // re-evaluate it.
                IsVisibleComment = IsCommentVisibleAsync();
            }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                // The color comes from the incoming value before it is stored: null or "" gives
                // Red, any other text gives Green.
                CommentButtonColor =
                    string.IsNullOrEmpty(value) ? RoundImageButton.Color.Red : RoundImageButton.Color.Green;
                SetProperty(ref _comment, value);
            }
        }

        public bool IsVisibleComment
        { get { return _isVisibleComment; } set { SetProperty(ref _isVisibleComment, value); } }

        public DateTime CaptureDateTime
        {
            get { return _captureDateTime; }
            set { SetProperty(ref _captureDateTime, value); }
        }

        /// <summary>
        /// Computed on each read with DateTime.ToLocalTime: a value whose Kind is Local comes back
        /// unchanged, and one whose Kind is Unspecified is treated as UTC.
        /// </summary>
        public DateTime LocalDateTime => _captureDateTime.ToLocalTime();

        /// <summary>
        /// Plain property without change notice; RotateDegrees maps it to an angle and
        /// RotateImageLeft steps it.
        /// </summary>
        public int Orientation { get; set; }

        public int RotateDegrees
        {
            get
            {
                // Mapping: 8 gives 270, 3 gives 180, 6 gives 90; 0, 1 and every other value give
                // 0.
                switch (Orientation)
                {
                    case 8: return 270;
                    case 3: return 180;
                    case 6: return 90;
                }
                return 0;
            }
        }

        public RoundImageButton.Color CommentButtonColor
        { get { return _commentButtonColor; } set { SetProperty(ref _commentButtonColor, value); } }

        public string FileId { get; set; }

        public RemanPartMaster Clone()
        {
            // Shallow field copy: no setters run, so derived values such as IsVisibleComment and
            // CommentButtonColor are copied as they are, not recomputed.
            return (RemanPartMaster)MemberwiseClone();
        }

        public DBObject ToDBObject()
        {
            // Deleted is written as 1 or 0, StatusCode is read through its getter so the saved
            // code is derived from StatusIndex, and ReportPrimaryKey fills ParentPrimaryKey too.
            var dbobj = new DBRemanPartMaster
            {
                IsPictureDeleted = IsPictureDeleted,
                Id = Id,
                ReportPrimaryKey = ReportPrimaryKey,
                ParentPrimaryKey = ReportPrimaryKey,
                Deleted = IsDeleted ? 1 : 0,
                OrderNumber = OrderNumber,
                ImgNameMain = ImgNameMain,
                ImgPathMain = ImgPathMain,
                ImgNameThumbnail = ImgNameThumbnail,
                ImgPathThumbnail = ImgPathThumbnail,
                ClassCode = ClassCode,
                CoreProductCode = CoreProductCode,
                LargeCode = LargeCode,
                MiddleCode = MiddleCode,
                StatusCode = StatusCode,
                CommentType = CommentType,
                CommentCode = CommentCode,
                Comment = Comment,
                CaptureDateTime = CaptureDateTime,
                Orientation = Orientation
            };

            return dbobj;
        }

        public override string ToString()
        {
            // ParentPrimaryKey in the text is filled from ReportPrimaryKey, as in ToDBObject;
            // CommentType, FileId and StatusIndex are not printed.
            return
                string.Format(
                    "[RemanPartMaster: IsPictureDeleted={0}, Id={1}, ReportPrimaryKey={2}, ParentPrimaryKey={3}, IsDeleted={4}, OrderNumber={5}, ImgNameMain={6}, ImgPathMain={7}, ImgNameThumbnail={8}, ImgPathThumbnail={9}, ClassCode={10}, CoreProductCode={11}, LargeCode={12}, MiddleCode={13}, StatusCode={14}, CommentCode={15}, Comment={16}, CaptureDateTime={17}, Orientation={18}]",
                    IsPictureDeleted, Id, ReportPrimaryKey, ReportPrimaryKey, IsDeleted, OrderNumber, ImgNameMain,
                    ImgPathMain, ImgNameThumbnail, ImgPathThumbnail, ClassCode, CoreProductCode, LargeCode, MiddleCode,
                    StatusCode, CommentCode, Comment, CaptureDateTime, Orientation);
        }

        public void RotateImageLeft()
        {

            //FileIdをnullにして、ImageUploadAsyncで画像更新をしてもらう
            if (!string.IsNullOrEmpty(FileId))
            {
                // Only a non-empty id is replaced; a null FileId stays null.
                FileId = string.Empty;
            }

            //UpDownの判定
            switch (Orientation)
            {
                // Each call steps 0 or 1 to 8, 8 to 3, 3 to 6 and 6 back to 1, so RotateDegrees
                // goes 0, 270, 180, 90, 0: a quarter turn less each time. Any other Orientation
                // value is left unchanged.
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
            }
        }

        private bool IsCommentVisibleAsync()
        {
            //クラスコード未入力ならコメント不可
            if (string.IsNullOrEmpty(ClassCode))
            {
                // Returning here skips the database lookup while no class code is set.
                return false;
            }

            //フリーコメント可の機器なら入力可
            var isFreeComment =
                SQLiteManager.GetInstance().CheckRemanClassFreeComent(ClassCode);

            //実在するクラスコードでコメント種別が「その他」なら入力可
            var isOtherComment = CommentCode == "999";

            // True when the class allows free comments or CommentCode is "999"; a class code
            // without free comments combined with any other code gives false.
            if (isFreeComment || isOtherComment)
            {
                return true;
            }
            return false;
        }

        private void SetClassCode()
        {
            if (string.IsNullOrEmpty(ClassCode))
            {
                return;
            }
            // Only an 8-character code is split, for example "AB123456" gives CoreProductCode
            // "AB", LargeCode "123" and MiddleCode "456". Any other length leaves the three
            // sub-codes at their previous values.
            if (ClassCode.Length == 8)
            {
                CoreProductCode = ClassCode.Substring(0, 2);
                LargeCode = ClassCode.Substring(2, 3);
                MiddleCode = ClassCode.Substring(5, 3);
            }
        }

        public static bool IsChanged(RemanPartMaster original, RemanPartMaster comparison)
        {
            // A null on either side counts as unchanged, so a missing instance never reports an
            // edit.
            if (null == original || null == comparison)
            {
                return false;
            }
            // The first differing field returns true. Id, ReportPrimaryKey, the thumbnail name and
            // path, FileId and IsVisibleComment are not compared; StatusCode is compared through
            // its getter, so it reflects StatusIndex.
            if (!object.Equals(original.IsPictureDeleted, comparison.IsPictureDeleted))
            {
                return true;
            }
            if (!object.Equals(original.IsDeleted, comparison.IsDeleted))
            {
                return true;
            }
            if (!object.Equals(original.OrderNumber, comparison.OrderNumber))
            {
                return true;
            }
            if (!string.Equals(original.ImgNameMain, comparison.ImgNameMain))
            {
                return true;
            }
            if (!string.Equals(original.ImgPathMain, comparison.ImgPathMain))
            {
                return true;
            }
            if (!object.Equals(original.CommentType, comparison.CommentType))
            {
                return true;
            }
            if (!string.Equals(original.CommentCode, comparison.CommentCode))
            {
                return true;
            }
            if (!string.Equals(original.Comment, comparison.Comment))
            {
                return true;
            }
            if (!string.Equals(original.ClassCode, comparison.ClassCode))
            {
                return true;
            }
            if (!string.Equals(original.CoreProductCode, comparison.CoreProductCode))
            {
                return true;
            }
            if (!string.Equals(original.LargeCode, comparison.LargeCode))
            {
                return true;
            }
            if (!string.Equals(original.MiddleCode, comparison.MiddleCode))
            {
                return true;
            }
            if (!object.Equals(original.StatusCode, comparison.StatusCode))
            {
                return true;
            }
            // DateTime equality compares ticks only, so two values with equal ticks but a
            // different Kind count as the same.
            if (!object.Equals(original.CaptureDateTime, comparison.CaptureDateTime))
            {
                return true;
            }
            if (!object.Equals(original.Orientation, comparison.Orientation))
            {
                return true;
            }
            return false;
        }
    }
}
