// Stands in for ZXing.Net.Mobile(.Forms): ZXingScannerView, ZXingDefaultOverlay, MobileBarcodeScanningOptions; called members only.
// The camera is a device: while scanning and analyzing, the view decodes the frames a driver queued, with ZXing.Net.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        /// <summary>
        /// This stub stores both options but never reads them, and it decodes queued frames back to
        /// back with default reader settings. The library waits DelayBetweenAnalyzingFrames between
        /// analyses and uses DisableAutofocus to control the camera's focus.
        /// </summary>
        public int DelayBetweenAnalyzingFrames { get; set; }
        public bool DisableAutofocus { get; set; }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public static readonly BindableProperty ScanResultCommandProperty =
            BindableProperty.Create(nameof(ScanResultCommand), typeof(ICommand), typeof(ZXingScannerView));

        public static readonly BindableProperty IsScanningProperty =
            BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false, propertyChanged: OnStateChanged);

        public static readonly BindableProperty IsAnalyzingProperty =
            BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true, propertyChanged: OnStateChanged);

        public static readonly BindableProperty OptionsProperty =
            BindableProperty.Create(nameof(Options), typeof(MobileBarcodeScanningOptions), typeof(ZXingScannerView));

        public ICommand ScanResultCommand
        {
            get => (ICommand)GetValue(ScanResultCommandProperty);
            set => SetValue(ScanResultCommandProperty, value);
        }

        public bool IsScanning
        {
            get => (bool)GetValue(IsScanningProperty);
            set => SetValue(IsScanningProperty, value);
        }

        public bool IsAnalyzing
        {
            get => (bool)GetValue(IsAnalyzingProperty);
            set => SetValue(IsAnalyzingProperty, value);
        }

        public MobileBarcodeScanningOptions Options
        {
            get => (MobileBarcodeScanningOptions)GetValue(OptionsProperty);
            set => SetValue(OptionsProperty, value);
        }

        static readonly ConcurrentQueue<QueuedFrame> Frames = new ConcurrentQueue<QueuedFrame>();
        static readonly List<ZXingScannerView> Scanning = new List<ZXingScannerView>();

        /// <summary>
        /// Driver side: the camera sees this frame next — 32-bit pixels in B,G,R,A byte order, row by row
        /// (as ZXing's BarcodeWriterPixelData renders a code). A scanning, analyzing view decodes it on the main thread.
        /// </summary>
        public static void QueueFrame(byte[] bgra32, int width, int height)
        {
            Frames.Enqueue(new QueuedFrame { Pixels = bgra32, Width = width, Height = height });
            Device.BeginInvokeOnMainThread(AnalyzeQueuedFrames);
        }

        static void OnStateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (ZXingScannerView)bindable;
            lock (Scanning)
            {
                Scanning.Remove(view);
                if (view.IsScanning) Scanning.Add(view);
            }
            if (view.IsScanning && view.IsAnalyzing) Device.BeginInvokeOnMainThread(AnalyzeQueuedFrames);
        }

        static void AnalyzeQueuedFrames()
        {
            while (true)
            {
                ZXingScannerView view;
                lock (Scanning) view = Scanning.Find(v => v.IsScanning && v.IsAnalyzing);
                if (view == null || !Frames.TryDequeue(out var frame)) return;
                var source = new RGBLuminanceSource(frame.Pixels, frame.Width, frame.Height, RGBLuminanceSource.BitmapFormat.BGRA32);
                var result = new BarcodeReaderGeneric().Decode(source);
                if (result == null) continue;   // nothing readable in this frame: keep scanning
                var command = view.ScanResultCommand;
                if (command != null && command.CanExecute(result)) command.Execute(result);
            }
        }

        struct QueuedFrame
        {
            public byte[] Pixels;
            public int Width;
            public int Height;
        }
    }

    /// <summary>The overlay drawn over the camera picture; here a plain grid holding its two texts.</summary>
    public class ZXingDefaultOverlay : Grid
    {
        /// <summary>
        /// This stub only stores both texts, because the grid has no children. The library's
        /// overlay shows them in labels above and below the scanning area.
        /// </summary>
        public static readonly BindableProperty TopTextProperty =
            BindableProperty.Create(nameof(TopText), typeof(string), typeof(ZXingDefaultOverlay), string.Empty);

        public static readonly BindableProperty BottomTextProperty =
            BindableProperty.Create(nameof(BottomText), typeof(string), typeof(ZXingDefaultOverlay), string.Empty);

        public string TopText
        {
            get => (string)GetValue(TopTextProperty);
            set => SetValue(TopTextProperty, value);
        }

        public string BottomText
        {
            get => (string)GetValue(BottomTextProperty);
            set => SetValue(BottomTextProperty, value);
        }
    }
}
