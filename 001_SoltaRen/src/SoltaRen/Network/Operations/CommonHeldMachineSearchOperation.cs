/*
 * Searches the location server for held machines within a radius of a point and passes the
 * matching machines to a subscriber. The constructor renders latitude, longitude, radius, limit
 * and start into a query string held in Parameters, reusing a StringBuilder shared by every
 * instance. On parsing, a Result of "0" raises OnDataLoadedAsync with Value.Machines. The handler
 * is detached on both success and failure, so it runs at most once.
 */
using GarteLix.Network;
using GarteLix.Network.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using static SoltaRen.Network.Operations.CommonHeldMachineSearchOperation;

namespace SoltaRen.Network.Operations
{
    public class CommonHeldMachineSearchOperation : FENNETORestOperation
    {
        private static readonly bool IsDebugLog = false;

        /// <summary>
        /// Shared across instances. The reset at the start of the constructor and the ToString at
        /// its end keep each instance's query independent of the next one built.
        /// </summary>
        private static readonly StringBuilder StrBuilder = new StringBuilder();

        public class Args
        {
            public readonly double Latitude;
            public readonly double Longitude;
            public readonly float Radius;
            public readonly int Limit;
            public readonly int Start;

            private Args(Builder builder)
            {
                this.Latitude = builder.Latitude;
                this.Longitude = builder.Longitude;
                this.Radius = builder.Radius;
                this.Limit = builder.Limit;
                this.Start = builder.Start;
            }

            public class Builder
            {
                public double Latitude { get; private set; }
                public double Longitude { get; private set; }
                public float Radius { get; private set; }
                public int Limit { get; private set; }
                public int Start { get; private set; }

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

                public Builder SetLimit(int limit)
                {
                    this.Limit = limit;

                    return this;
                }

                public Builder SetStart(int start)
                {
                    this.Start = start;

                    return this;
                }

                public Args Build()
                {
                    return new Args(this);
                }
            }
        }

        private class Result : RestResultValue<ResponseModelCommonHeldMachineSearch> { }

        public delegate Task DataLoadedAsync(IList<ResponseModelCommonHeldMachineSearch.Data> elements);

        protected override string Tag
        {
            get { return nameof(CommonHeldMachineSearchOperation); }
        }

        protected override string EntryPoint
        {
            get { return "/Common_HeldMachine_Search"; }
        }

        protected override string Uri
        {
            // Unlike CommonHeldMachineAllSearchOperation, which uses ServerAddress, this request
            // goes to LocationServerAddress.
            get { return RestManager.GetInstance().LocationServerAddress + EntryPoint + Parameters; }
        }

        protected override internal int OperationId
        {
            get { return 19; }
        }
        
        public event DataLoadedAsync OnDataLoadedAsync;

        private string Parameters { get; }

        public CommonHeldMachineSearchOperation(Args args)
        {

            StrBuilder.Length = 0;

            // Convert.ToString formats with the current culture, so any comma is swapped for a dot
            // to keep the decimal separator the same on every device. Example: 35.68 rendered as
            // "35,68" under a comma-decimal culture is sent as 35.68.
            var latitude = Convert.ToString(args.Latitude).Replace(',', '.');
            StrBuilder.Append("?Lat=");
            StrBuilder.Append(latitude);

            var longitude = Convert.ToString(args.Longitude).Replace(',', '.');
            StrBuilder.Append("&Lon=");
            StrBuilder.Append(longitude);

            // 表示対象範囲
            StrBuilder.Append("&Rds=");
            // Radius gets the same comma-to-dot treatment. All five parameters are always present,
            // for example ?Lat=35.68&Lon=139.76&Rds=1.5&Lmt=50&Start=0.
            StrBuilder.Append(Convert.ToString(args.Radius).Replace(',', '.'));

			// 表示件数上限
			StrBuilder.Append("&Lmt=");
            StrBuilder.Append(args.Limit);

            // 表示開始位置
            StrBuilder.Append("&Start=");
            StrBuilder.Append(args.Start);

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
                // The awaited handler gets Value.Machines. The event is cleared afterwards.
                await this.OnDataLoadedAsync.Invoke(res.Value.Machines);
            }

            this.OnDataLoadedAsync = null;
            return res;
        }
    }
}
