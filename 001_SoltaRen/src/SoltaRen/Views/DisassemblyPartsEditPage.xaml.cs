using System.Reactive.Disposables;
using System.Reactive.Linq;
using SoltaRen.Base;
using SoltaRen.Models;
using SoltaRen.Services;
using SoltaRen.ViewModels;
using Microsoft.Practices.ObjectBuilder2;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using ZXing;

namespace SoltaRen.Views
{
	public partial class DisassemblyPartsEditPage : PageBase
	{
		/// <summary>
		/// Holds the same text as the class name; rename both together.
		/// </summary>
		public const string Name = "DisassemblyPartsEditPage";

		public DisassemblyPartsEditPage()
		{
            // Builds the XAML-declared controls; named elements are null until this runs.
            InitializeComponent();
		}
	}
}
