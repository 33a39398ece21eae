using Prism.Mvvm;

namespace SoltaRen.Models
{
    /// <summary>
    /// Photo state of the report being edited: whether parts exist, how many are not deleted and
    /// whether the photo list changed since it was loaded or saved.
    /// </summary>
    public class InspectionStatus : BindableBase
    {
        private bool _existsParts;
        public bool ExistsParts
        {
            get { return _existsParts; }
            set { SetProperty(ref _existsParts, value); }
        }

        private int _partsCount;
        public int PartsCount
        {
            get { return _partsCount; }
            set { SetProperty(ref _partsCount, value); }
        }

        public bool IsChangeParts { get; set; }

        /// <summary>
        /// At least one part has to stay, so a part can be deleted only while two or more remain.
        /// </summary>
        public bool CanDeletePart => 1 < PartsCount;
    }
}
