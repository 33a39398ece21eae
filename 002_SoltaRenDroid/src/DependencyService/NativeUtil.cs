/*
 * Android side of INativeUtil. VersionUpdated awaits nothing, so the task it returns is already
 * completed, with true on every call.
 */
using SoltaRen.Consts;
using SoltaRen.Droid.DependencyService;
using SoltaRen.Interfaces;
using System.Threading.Tasks;

namespace SoltaRen.Droid.DependencyService
{
    public class NativeUtil : INativeUtil
    {
        /// <summary>
        /// 出力ログを表示するオプション
        /// </summary>
        private static readonly bool IsDebugLog = BuildConfig.IsDebug;

        public async Task<bool> VersionUpdated()
        {
            return true;
        }
    }
}
