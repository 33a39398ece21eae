/*
 * Keeps one shared inspection state: an elapsed-time counter published both as a number and as
 * text, plus the work order and login values received on a URL-scheme launch. StartInspection sets
 * a base time and subscribes to IsRunning, so each change of that flag runs RunningStateChanged,
 * which starts or stops the stopwatch and a repeating platform timer. Each tick of the timer adds
 * the stopwatch reading to the base and republishes both properties. SuspendInspection and
 * ResumeInspection save and restore the running flag around interruptions.
 */
using System;
using System.Diagnostics;
using SoltaRen.Base;
using Prism.Mvvm;
using Reactive.Bindings;
using Xamarin.Forms;

namespace SoltaRen.Utils
{
    public class InspectionManager : BindableBase
    {
        /// <summary>
        /// Each tick recomputes the total from the stopwatch, so this interval sets only how often
        /// the display refreshes, not how accurate the count is.
        /// </summary>
        private const int UpdateIntervalMilliseconds = 1;

        /// <summary>
        /// Milliseconds per hour, minute and second, used by MillisecondsToString to split a total
        /// into fields.
        /// </summary>
        private const int Hour = 1 * 60 * 60 * 1000;
        private const int Minute = 1 * 60 * 1000;
        private const int Second = 1 * 1000;
        /// <summary>
        /// Returned for a total of zero or less.
        /// </summary>
        private const string DefaultTime = "00:00:00 000";

        private Stopwatch _stopwatch = new Stopwatch();

        private long _elappsedMilliseconds;

        public long ElapsedMilliseconds
        {
            get { return _elappsedMilliseconds; }
            set { SetProperty(ref _elappsedMilliseconds, value); }
        }

        // ms -> HH:MM:SS ms

        private string _elapsedMillisecondsAsString;

        public string ElapsedMillisecondsAsString
        {
            get { return _elapsedMillisecondsAsString; }
            set { SetProperty(ref _elapsedMillisecondsAsString, value); }
        }

        private Action _dataUpdate;

        /// <summary>
        /// Time carried over from earlier work, so the stopwatch only measures time since
        /// StartInspection and is added on top.
        /// </summary>
        private long _baseMilliseconds;
        private ViewModelBase _vm;
        /// <summary>
        /// Running flag saved by SuspendInspection and restored by ResumeInspection.
        /// </summary>
        private bool _bkIsRunning;

        public Mode EditMode { get; set; }

        public string UrlSchemeWorkOrderNo { get; private set; }
        public string UrlSchemeModelName { get; private set; }
        public string UrlSchemeSerialNumber { get; private set; }
        public string UrlSchemePin { get; private set; }

        public string UrlSchemeInspectionCode { get; private set; }
        public string UrlSchemeMachineCode { get; private set; }
        public string UrlSchemeLoginUserId { get; private set; }
        public string UrlSchemeLoginPassword { get; private set; }

        public bool IsLaunchFromUrlScheme { get; private set; }

        /// <summary>
        /// One-shot switch: when true, the next SuspendInspection leaves the counter running and
        /// then clears the switch.
        /// </summary>
        public bool NotStopCountUp { private get; set; }

        private static InspectionManager _instance;

        /// <summary>
        /// Created on first access and shared afterwards; the private constructor prevents other
        /// instances.
        /// </summary>
        public static InspectionManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new InspectionManager();
                }
                return _instance;
            }
        }

        private InspectionManager()
        {
            
        }

        public void SetDataUpdateAction(Action act)
        {
            _dataUpdate = act;
        }

        public void ResetDataUpdateAction()
        {
            _dataUpdate = null;
        }

        public void SetupWorkOrderNoData(
            string workOrderNumber, string modelName, string serialNumber
            , string pin, string inspectionCode, string machineCode, string loginUserId, string loginPassword)
        {
            // A null or empty work order number leaves the stored values and IsLaunchFromUrlScheme
            // unchanged and skips the update action.
            if (string.IsNullOrEmpty(workOrderNumber))
            {
                return;
            }

            UrlSchemeWorkOrderNo = workOrderNumber;
            UrlSchemeModelName = modelName;
            UrlSchemeSerialNumber = serialNumber;
            UrlSchemePin = pin;
            UrlSchemeInspectionCode = inspectionCode;
            UrlSchemeMachineCode = machineCode;
            UrlSchemeLoginUserId = loginUserId;
            UrlSchemeLoginPassword = loginPassword;

            IsLaunchFromUrlScheme = true;

            if (_dataUpdate != null)
            {
                _dataUpdate();
            }
        }

        #region Timer

        public enum Mode
        {
            Create, Edit
        }

        private static readonly TimeSpan UpdateInterval = TimeSpan.FromMilliseconds(UpdateIntervalMilliseconds);

        public ReactiveProperty<bool> IsRunning { get; } 
            = new ReactiveProperty<bool>();
        
        public void StartInspection(ViewModelBase vm, long elapsedMilliseconds, bool startImmediate)
        {
            _vm = vm;
            _stopwatch.Reset();

            _baseMilliseconds = elapsedMilliseconds;
            ElapsedMilliseconds = _baseMilliseconds;
            ElapsedMillisecondsAsString = MillisecondsToString(elapsedMilliseconds);

            // Removing before adding keeps a single subscription when StartInspection runs more
            // than once, so one change does not start several timers.
            IsRunning.PropertyChanged -= RunningStateChanged;
            IsRunning.PropertyChanged += RunningStateChanged;

            // If this changes the value, RunningStateChanged starts or stops counting.
            IsRunning.Value = startImmediate;
        }

        public void ResumeInspection()
        {
            // Restores the flag saved by the last SuspendInspection, or false if it was never
            // suspended.
            IsRunning.Value = _bkIsRunning;
        }

        public void SuspendInspection()
        {
            _bkIsRunning = IsRunning.Value;
            if (NotStopCountUp == false)
            {
                IsRunning.Value = false;
            }

            NotStopCountUp = false;
        }

        public void FinishInspection()
        {
            _vm = null;
        }

        /// <summary>
        /// UrlSchemeLoginUserId, UrlSchemeLoginPassword and the published elapsed properties are
        /// not cleared here.
        /// </summary>
        public virtual void Reset()
        {
            _stopwatch.Stop();
            _stopwatch.Reset();
            _baseMilliseconds = 0;
            IsRunning.Value = false;

            UrlSchemeWorkOrderNo = null;
            UrlSchemeModelName = null;
            UrlSchemeSerialNumber = null;
            UrlSchemePin = null;
            UrlSchemeInspectionCode = null;
            UrlSchemeMachineCode = null;

            IsLaunchFromUrlScheme = false;
        }

        private void RunningStateChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (IsRunning.Value == true)
            {
                // Device.StartTimer keeps repeating while the callback returns true, so the timer
                // ends on the first tick after IsRunning turns false.
                Device.StartTimer(UpdateInterval, TimerProcess);
                _stopwatch.Start();
            }
            else
            {
                _stopwatch.Stop();
            }
        }

        private bool TimerProcess()
        {
            // For example, a base of 5000 and a stopwatch reading of 1234 give 6234.
            ElapsedMilliseconds = _baseMilliseconds + _stopwatch.ElapsedMilliseconds;

            ElapsedMillisecondsAsString = MillisecondsToString(_baseMilliseconds + _stopwatch.ElapsedMilliseconds);

            return IsRunning.Value;
        }

        private string MillisecondsToString(long msec)
        {
            if (msec <= 0)
            {
                return DefaultTime;
            }

            // For example, 3723045 ms gives 1 hour with 123045 left, then 2 minutes with 3045
            // left, then 3 seconds and 45 ms, formatted as "01:02:03 045"; hours above 99 print
            // with more digits.
            long hour = msec / Hour;
            msec = msec % Hour;

            long min = msec / Minute;
            msec = msec % Minute;

            long sec = msec / Second;
            msec = msec % Second;

            return string.Format("{0:00}:{1:00}:{2:00} {3:000}", hour, min, sec, msec);
        }

        #endregion
    }
}
