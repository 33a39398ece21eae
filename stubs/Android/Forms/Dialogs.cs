// Stands in for the dialog UI of Android and Xamarin.Forms.Platform.Android: dialogs are printed and answered from a driver's queue.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Android.Host
{
    public static class Dialogs
    {
        static readonly ConcurrentQueue<object> answers = new ConcurrentQueue<object>();
        static readonly ConcurrentQueue<string> texts = new ConcurrentQueue<string>();
        static readonly ConcurrentQueue<int> turns = new ConcurrentQueue<int>();
        static readonly List<string> log = new List<string>();

        /// <summary>Every dialog shown, as "title | message | [button1, button2, ...] -> answer".</summary>
        public static IReadOnlyList<string> Log { get { lock (log) return log.ToList(); } }

        /// <summary>Raised after a dialog was answered (the log line).</summary>
        public static event Action<string> Shown;

        /// <summary>Queues the answer to the next dialog: a button text.</summary>
        public static void Enqueue(string buttonText) => answers.Enqueue(buttonText);

        /// <summary>Queues the answer to the next dialog: a button index (in the order the dialog lists them).</summary>
        public static void Enqueue(int buttonIndex) => answers.Enqueue(buttonIndex);

        /// <summary>Queues the text a user types into the next text field shown in a dialog.</summary>
        public static void EnqueueText(string text) => texts.Enqueue(text);

        /// <summary>The queued typed text, or the field's current text when none is queued.</summary>
        public static string TakeText(string current) => texts.TryDequeue(out var t) ? t : current;

        /// <summary>Queues how far a user turns the next wheels (NumberPickers) shown in a dialog, one value per wheel
        /// in layout order: values up (+) or down (-), 0 for a wheel left alone.</summary>
        public static void EnqueueTurns(params int[] steps) { foreach (var s in steps) turns.Enqueue(s); }

        /// <summary>The queued turn of the next wheel, or 0 when none is queued.</summary>
        public static int TakeTurn() => turns.TryDequeue(out var t) ? t : 0;

        /// <summary>
        /// Prints a dialog and returns the index of the button chosen: the next queued answer, or with an
        /// empty queue the first button. Null or empty buttons are not offered (their index is never returned).
        /// </summary>
        public static int Answer(string title, string message, params string[] buttons)
        {
            buttons = buttons ?? new string[0];
            var offered = Enumerable.Range(0, buttons.Length).Where(i => !string.IsNullOrEmpty(buttons[i])).ToList();
            int chosen = offered.Count > 0 ? offered[0] : -1;
            if (answers.TryDequeue(out var a))
            {
                if (a is int i)
                {
                    if (!offered.Contains(i)) throw new InvalidOperationException($"Dialog '{title}': no button {i} among [{string.Join(", ", buttons)}]");
                    chosen = i;
                }
                else
                {
                    chosen = Array.FindIndex(buttons, b => b == (string)a);
                    if (chosen < 0) throw new InvalidOperationException($"Dialog '{title}': no button '{a}' among [{string.Join(", ", buttons)}]");
                }
            }
            var line = $"{title} | {message} | [{string.Join(", ", offered.Select(i => buttons[i]))}] -> {(chosen >= 0 ? buttons[chosen] : "(none)")}";
            lock (log) log.Add(line);
            Console.WriteLine("[dialog] " + line);
            Shown?.Invoke(line);
            return chosen;
        }
    }
}
