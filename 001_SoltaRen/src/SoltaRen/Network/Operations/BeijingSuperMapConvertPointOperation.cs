/*
 * Converts one latitude/longitude pair between the coordinate systems named by From and To using a
 * coordinate web service, then hands the converted points to a subscriber. A caller fills an
 * Args.Builder and builds an Args. The constructor freezes the whole query string into Parameters.
 * Uri is read on each access, and ParseJsonAsync handles the response body. A Status of "10000"
 * raises OnDataLoadedAsync with the array of converted points. Any other status returns the parsed
 * result without raising it.
 */
using SoltaRen.Network.Model;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using static SoltaRen.Network.Operations.BeijingSuperMapConvertPointOperation;

namespace SoltaRen.Network.Operations
{
    public class BeijingSuperMapConvertPointOperation : BeijingSuperMapRestOperation
    {
        private static readonly bool IsDebugLog = false;
        /// <summary>
        /// Sent as the key query parameter on every request this class builds.
        /// </summary>
        private const string AccessKey = "YOUR_DITUHUI_ACCESS_KEY";

        /// <summary>
        /// Immutable request values. Fields never set on the Builder keep their defaults: 0 for the
        /// coordinates and null for From and To.
        /// </summary>
        public class Args
        {
            public readonly double Latitude;
            public readonly double Longitude;
            public readonly string From;
            public readonly string To;

            private Args(Builder builder)
            {
                this.Latitude = builder.Latitude;
                this.Longitude = builder.Longitude;
                this.From = builder.From;
                this.To = builder.To;
            }

            public class Builder
            {
                public double Latitude { get; private set; }
                public double Longitude { get; private set; }
                public string From { get; private set; }
                public string To { get; private set; }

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

                public Builder SetFrom(string from)
                {
                    this.From = from;

                    return this;
                }

                public Builder SetTo(string to)
                {
                    this.To = to;

                    return this;
                }

                public Args Build()
                {
                    return new Args(this);
                }
            }
        }

        private class Result : BeijingSuperMapRestResultValue<ResponseModelBeijingSuperMapConvertPoint[]> { }

        public delegate Task DataLoadedAsync(ResponseModelBeijingSuperMapConvertPoint[] result);

        protected override string Tag
        {
            get { return nameof(BeijingSuperMapConvertPointOperation); }
        }

        protected override string EntryPoint
        {
            get { return "/convert"; }
        }

        protected override string Uri
        {
            get { return (string.IsNullOrEmpty(Consts.BuildConfig.Server) ? "http://apps.dituhui.com" : Consts.BuildConfig.Server) + "/v1/coord" + EntryPoint + Parameters; }
        }

        protected override internal int OperationId
        {
            get { return -1; }
        }

        private string Parameters { get; }

        public event DataLoadedAsync OnDataLoadedAsync;

        public BeijingSuperMapConvertPointOperation(Args args)
        {
            // InvariantCulture keeps a dot as the decimal separator whatever the device culture,
            // so 39.9 never becomes 39,9 and clashes with the comma between the two coordinates.
            // Latitude is written first, then longitude. From and To are inserted as given.
            this.Parameters = string.Format(CultureInfo.InvariantCulture, "?points={0},{1}&from={2}&to={3}&key={4}", 
                args.Latitude, 
                args.Longitude,
                args.From,
                args.To,
                AccessKey);
        }

        protected override AuthenticationHeaderValue GetAuthentication()
        {
            // This service takes its key in the query string, so no authorization header value is
            // supplied.
            return null;
        }

        protected override async Task<object> ParseJsonAsync(string json)
        {
            var res = JsonConvert.DeserializeObject<Result>(json);

            // Only Status "10000" counts as success. On any other status the handler is detached
            // without being called, and the parsed result is still returned.
            if (!string.Equals(res.Status, "10000"))
            {
                this.OnDataLoadedAsync = null;

                return res;
            }

            // The subscriber receives the points array and is awaited. The event is then cleared,
            // so subscribers are dropped and fire at most once per instance.
            if (this.OnDataLoadedAsync != null)
            {
                await this.OnDataLoadedAsync.Invoke(res.Result);
            }

            this.OnDataLoadedAsync = null;
            return res;
        }
    }
}
