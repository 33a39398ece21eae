using Prism.Mvvm;

namespace SoltaRen.Models
{
	/// <summary>
	/// Application settings.
	/// </summary>
	public class AppSettings : BindableBase
	{
		/// <summary>
		/// The distance unit.
		/// </summary>
		private int _distanceUnit = -1;

		/// <summary>
		/// Gets or sets the distance unit.
		/// </summary>
		/// <value>The distance unit.</value>
		public int DistanceUnit
		{
			// SetProperty raises PropertyChanged only when the value differs; the initial -1 means
			// no unit has been chosen yet.
			set { SetProperty(ref _distanceUnit, value); }
			get { return _distanceUnit; }
		}
	}
}
