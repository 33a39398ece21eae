/*
 * Login response type adding no members of its own to BaseResponseModelLogin.
 */
using Newtonsoft.Json;
using Prism.Mvvm;

namespace GarteLix.Network.Model
{
		public class ResponseModelCommonLogin : BaseResponseModelLogin
    {
    }
}
