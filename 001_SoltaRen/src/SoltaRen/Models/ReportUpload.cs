using System.Collections.Generic;
using System.Threading.Tasks;
using GarteLix.Common;
using GarteLix.Network;
using SoltaRen.Interfaces;
using SoltaRen.Network.Operations;
using Xamarin.Forms;

namespace SoltaRen.Models
{
    /// <summary>
    /// The upload steps the report managers share: queue operations on RestManager the way the
    /// view models do, and register the photos that have no FileId yet.
    /// </summary>
    internal static class ReportUpload
    {
        /// <summary>
        /// The report type sent with a report follows its inspection category: "CSR1" gives
        /// "RS1", "CSR3" gives "RS3", "CS07" gives "RS7". A manual variant shares the type of the
        /// report it stands for ("CSR4" gives "RS3", "CS06" gives "RS5"): the searches look up
        /// acceptance reports by "RS3" alone.
        /// </summary>
        internal static string ReportTypeOf(string inspectionCategory)
        {
            switch (inspectionCategory)
            {
                case null: case "": return string.Empty;
                case "CSR4": return "RS3";
                case "CS06": return "RS5";
                default: return "RS" + inspectionCategory.Substring(inspectionCategory.Length - 1);
            }
        }

        internal static int ToInt(string value)
        {
            return int.TryParse(value, out int number) ? number : 0;
        }

        /// <summary>
        /// One file registration per photo; the FileId the server returns is handed to the
        /// photo's setter.
        /// </summary>
        internal static CommonFileRegistrationOperation FileOperation(string path, int degrees, System.Action<string> setFileId)
        {
            var data = DependencyService.Get<IImageHelper>().GetBase64FromFile(path, degrees);
            var op = new CommonFileRegistrationOperation(new CommonFileRegistrationOperation.Args.Builder()
                .SetData(data)
                .SetExtention(Extentions.Jpeg)
                .SetKey(path)
                .Build());
            op.OnRegisteredAsync += (key, fileId) =>
            {
                setFileId(fileId);
                return Task.CompletedTask;
            };
            return op;
        }

        /// <summary>
        /// Runs the operations in one queue. True when all of them succeeded. On a failure the
        /// caller's error handler has run: RestManager calls it for server and network errors,
        /// and this method calls it when the queue could not start at all.
        /// </summary>
        internal static async Task<bool> RunAsync(IList<RestOperation> operations, RestManager.OnRestErrored onErrored)
        {
            if (operations.Count == 0)
            {
                return true;
            }

            var errored = false;
            RestManager.OnRestErrored handler = async (operationId, errorCode, errorMsg) =>
            {
                errored = true;
                if (onErrored != null)
                {
                    await onErrored(operationId, errorCode, errorMsg);
                }
            };

            var mgr = RestManager.GetInstance();
            foreach (var op in operations)
            {
                mgr.SetOperation(op);
            }
            mgr.OnErrored += handler;
            int ret;
            try
            {
                ret = await mgr.StartAsync();
            }
            finally
            {
                mgr.OnErrored -= handler;
            }

            if (ret == RestManager.OperationStartSucceeded)
            {
                return true;
            }
            if (!errored && onErrored != null)
            {
                var message = ret == RestManager.ErrorCodeInvalidRefreshToken
                    ? Resx.AppResources.Common_InvalidRefreshToken
                    : Network.Resx.AppResources.Common_DialogMsg_NetworkError;
                await onErrored(0, ret.ToString(), message);
            }
            return false;
        }
    }
}
