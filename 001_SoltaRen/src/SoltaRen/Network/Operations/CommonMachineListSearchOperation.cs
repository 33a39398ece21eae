/*
 * Searches the location server for machines by any mix of area, model, serial, PIN, sticker,
 * customer name, customer ad number, paging and sort key. It passes the total hit count and the
 * returned page to a subscriber. The constructor builds the query string once from whichever Args
 * fields are set, writing "?" before the first parameter and "&" before the rest, and stores it in
 * Parameters. Uri appends that string to the location server address. ParseJsonAsync treats a
 * Result of "0" as success and raises OnDataLoadedAsync with Value.HitCount and Value.Machines. It
 * detaches the handler whichever way the response goes.
 */
using GarteLix.Network;
using GarteLix.Network.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using static SoltaRen.Network.Operations.CommonMachineListSearchOperation;

namespace SoltaRen.Network.Operations
{
    public class CommonMachineListSearchOperation : FENNETORestOperation
    {
        private static readonly bool IsDebugLog = false;

        /// <summary>
        /// One builder is reused by every instance. The constructor clears it before writing and
        /// copies the result into Parameters, so earlier instances keep their own query.
        /// </summary>
        private static readonly StringBuilder StrBuilder = new StringBuilder();

        /// <summary>
        /// Every field is optional. Strings that are null or empty, a Radius not above 0, and a
        /// MaxNumber or Offset of 0 are all left out of the query.
        /// </summary>
        public class Args
        {
            public readonly double Latitude;
            public readonly double Longitude;
            public readonly float Radius;

            public readonly string Model;
            public readonly string Serial;
            public readonly string Pin;
            public readonly string Sticker;

            public readonly string CustomerName;
            public readonly string CustomerAdNumber;
            public readonly int MaxNumber;
            public readonly int Offset;

            public readonly string SortKey;

            private Args(Builder builder)
            {
                this.Latitude = builder.Latitude;
                this.Longitude = builder.Longitude;
                this.Radius = builder.Radius;
                this.Model = builder.Model;
                this.Serial = builder.Serial;
                this.Pin = builder.Pin;
                this.Sticker = builder.Sticker;
                this.CustomerName = builder.CustomerName;
                this.MaxNumber = builder.MaxNumber;
                this.Offset = builder.Offset;
                this.SortKey = builder.SortKey;
                this.CustomerAdNumber = builder.CustomerAdNumber;
            }

            public class Builder
            {
                public double Latitude { get; private set; }
                public double Longitude { get; private set; }
                public float Radius { get; private set; }
                public string Model { get; private set; }
                public string Serial { get; private set; }
                public string Pin { get; private set; }
                public string Sticker { get; private set; }
                public string CustomerName { get; private set; }
                public int MaxNumber { get; private set; }
                public int Offset { get; private set; }
                public string SortKey { get; private set; }
                public string CustomerAdNumber { get; private set; }

                public Builder SetLatitude(double latitude)
                {
                    this.Latitude = latitude;

                    return this;
                }

                public Builder SetLongitude(double longitude)
                {
                    this.Longitude = longitude;

                    return this;
                }

                public Builder SetRadius(float radius)
                {
                    this.Radius = radius;

                    return this;
                }

                public Builder SetModel(string model)
                {
                    this.Model = model;

                    return this;
                }

                public Builder SetSerial(string serial)
                {
                    this.Serial = serial;

                    return this;
                }

                public Builder SetPin(string pin)
                {
                    this.Pin = pin;

                    return this;
                }

                public Builder SetSticker(string sticker)
                {
                    this.Sticker = sticker;

                    return this;
                }

                public Builder SetCustomerName(string customerName)
                {
                    this.CustomerName = customerName;

                    return this;
                }

                public Builder SetMaxNumber(int maxNumber)
                {
                    this.MaxNumber = maxNumber;

                    return this;
                }

                public Builder SetOffset(int offset)
                {
                    this.Offset = offset;

                    return this;
                }

                public Builder SetSortKey(string sortKey)
                {
                    this.SortKey = sortKey;

                    return this;
                }

                public Builder SetCustomerAdNumber(string customerAdNumber)
                {
                    this.CustomerAdNumber = customerAdNumber;

                    return this;
                }

                public Args Build()
                {
                    return new Args(this);
                }
            }
        }

        private class Result : RestResultValue<ResponseModelCommonMachineListSearch> { }

        public delegate Task DataLoadedAsync(int hitCount, IList<ResponseModelCommonMachineListSearch.Data> elements);

        protected override string Tag
        {
            get { return nameof(CommonMachineListSearchOperation); }
        }

        protected override string EntryPoint
        {
            get { return "/Common_Machine_List_Search"; }
        }

        protected override internal long TimeoutMillis
        {
            // Overrides the base timeout with 30000 ms, that is 30 seconds.
            get { return 30000L; }
        }

        protected override string Uri
        {
            get { return RestManager.GetInstance().LocationServerAddress + EntryPoint + Parameters; }
        }

        protected override internal int OperationId
        {
            get { return 18; }
        }
        
        public event DataLoadedAsync OnDataLoadedAsync;

        private string Parameters { get; }

        public CommonMachineListSearchOperation(Args args)
        {
            StrBuilder.Length = 0;

            // delim records the builder length right after the reset, which is 0. Each later
            // parameter compares against it to learn whether anything was already written, and so
            // picks "?" or "&".
            var delim = StrBuilder.Length;
            // The area filter is all-or-nothing. Latitude, longitude and radius are written
            // together only when Radius is greater than 0, so a radius of 0, a negative radius or
            // NaN sends no location. This block is always first when it runs, so it starts with
            // "?" directly.
            if (0f < args.Radius)
            {
                // Replacing commas with dots fixes the decimal separator of the culture-dependent
                // Convert.ToString output, as in CommonHeldMachineSearchOperation.
                string latitude = Convert.ToString(args.Latitude).Replace(',', '.');
                StrBuilder.Append("?Lat=");
                StrBuilder.Append(latitude);

                string longitude = Convert.ToString(args.Longitude).Replace(',', '.');
                StrBuilder.Append("&Lon=");
                StrBuilder.Append(longitude);

                StrBuilder.Append("&Rds=");
                StrBuilder.Append(Convert.ToString(args.Radius).Replace(',', '.'));
            }

            if (!string.IsNullOrEmpty(args.Model))
            {
                // Example: Radius 0, Model "pc200", Serial "A 1" and Offset 10 give
                // ?Model=PC200&SerialNo=A%201&Start=10. Model is written first, so it gets "?".
                var arg = StrBuilder.Length == delim ? "?" : "&";
                StrBuilder.Append(arg);
                StrBuilder.Append("Model=");
                // Model and PinVin are upper-cased before sending. Serial, Sticker and the
                // customer fields keep their case.
                StrBuilder.Append(args.Model.ToUpper());
            }

            if (!string.IsNullOrEmpty(args.Serial))
            {
                var arg = StrBuilder.Length == delim ? "?" : "&";
                StrBuilder.Append(arg);
                StrBuilder.Append("SerialNo=");
                // EscapeDataString percent-encodes reserved characters and spaces, so an & or a
                // space in the serial is sent as %26 or %20 instead of splitting the query. Model,
                // PinVin and SortKey are appended without this encoding.
                StrBuilder.Append(System.Uri.EscapeDataString(args.Serial));
            }

            if (!string.IsNullOrEmpty(args.Pin))
            {
                var arg = StrBuilder.Length == delim ? "?" : "&";
                StrBuilder.Append(arg);
                StrBuilder.Append("PinVin=");
                StrBuilder.Append(args.Pin.ToUpper());
            }

            if (!string.IsNullOrEmpty(args.Sticker))
            {
                var arg = StrBuilder.Length == delim ? "?" : "&";
                StrBuilder.Append(arg);
                StrBuilder.Append("Sticker=");
                StrBuilder.Append(System.Uri.EscapeDataString(args.Sticker));
            }

            if (!string.IsNullOrEmpty(args.CustomerName))
            {
                var arg = StrBuilder.Length == delim ? "?" : "&";
                StrBuilder.Append(arg);
                StrBuilder.Append("CustomerName=");
                StrBuilder.Append(System.Uri.EscapeDataString(args.CustomerName));
            }

            // MaxNumber and Offset are skipped at 0 but written for any other value, negatives
            // included. Offset is sent under the name Start.
            if (args.MaxNumber != 0)
            {
                var arg = StrBuilder.Length == delim ? "?" : "&";
                StrBuilder.Append(arg);
                StrBuilder.Append("MaxNum=");
                StrBuilder.Append(args.MaxNumber);
            }

            if (args.Offset != 0)
            {
                var arg = StrBuilder.Length == delim ? "?" : "&";
                StrBuilder.Append(arg);
                StrBuilder.Append("Start=");
                StrBuilder.Append(args.Offset);
            }

            // SortKey is appended as given, with no escaping and no case change.
            if (!string.IsNullOrEmpty(args.SortKey))
            {
                var arg = StrBuilder.Length == delim ? "?" : "&";
                StrBuilder.Append(arg);
                StrBuilder.Append("SortKey=");
                StrBuilder.Append(args.SortKey);
            }

            if (!string.IsNullOrEmpty(args.CustomerAdNumber))
            {
                var arg = StrBuilder.Length == delim ? "?" : "&";
                StrBuilder.Append(arg);
                StrBuilder.Append("CustomerAdNo=");
                StrBuilder.Append(System.Uri.EscapeDataString(args.CustomerAdNumber));
            }

            // If no field qualifies, Parameters is empty and Uri is just the address and entry
            // point.
            this.Parameters = StrBuilder.ToString();
        }

        protected override AuthenticationHeaderValue GetAuthentication()
        {
            return new AuthenticationHeaderValue("Bearer", GarteLix.Network.RestManager.GetInstance().AccessToken);
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            var res = JsonConvert.DeserializeObject<Result>(json);

            // Any Result other than "0" detaches the handler without calling it and returns the
            // parsed result.
            if (!string.Equals(res.Result, "0"))
            {
                this.OnDataLoadedAsync = null;

                return res;
            }

            if (this.OnDataLoadedAsync != null)
            {
                // The subscriber gets the server's hit count together with the machines in this
                // response. The two values are read from separate fields of Value.
                await this.OnDataLoadedAsync.Invoke(res.Value.HitCount, res.Value.Machines);
            }

            this.OnDataLoadedAsync = null;
            return res;
        }
    }
}
