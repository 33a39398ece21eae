using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>
    /// Label whose words listed in ItemsSource are links; tapping one runs Command with that word.
    /// </summary>
    public class SpannbleLabel : Label
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SpannbleLabel), null);
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(SpannbleLabel), null);
        public static readonly BindableProperty LinkColorProperty = BindableProperty.Create(nameof(LinkColor), typeof(Color), typeof(SpannbleLabel), Color.Default);

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public IList ItemsSource { get => (IList)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public Color LinkColor { get => (Color)GetValue(LinkColorProperty); set => SetValue(LinkColorProperty, value); }

        /// <summary>No platform renderer draws the links, so a tap on the label runs Command with
        /// the first link word that occurs in Text.</summary>
        public SpannbleLabel()
        {
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
        }

        private void OnTapped()
        {
            if (ItemsSource == null || Command == null) return;
            foreach (var item in ItemsSource)
            {
                var word = item as string;
                if (!string.IsNullOrEmpty(word) && (Text ?? string.Empty).Contains(word) && Command.CanExecute(word))
                {
                    Command.Execute(word);
                    return;
                }
            }
        }
    }
}
