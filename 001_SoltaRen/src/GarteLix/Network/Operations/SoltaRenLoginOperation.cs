/*
 * Concrete login sent by POST to /Reman_Login. BaseLoginOperation supplies the Basic credentials,
 * the form body carrying the language code, and the storing of returned tokens on success.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using GarteLix.Network.Model;
using Newtonsoft.Json;
namespace GarteLix.Network.Operations
{
    public class SoltaRenLoginOperation : BaseLoginOperation<ResponseModelSoltaRenLogin>
    {
        protected override string Tag { get { return "SoltaRenLoginOperation"; } }
        protected internal override int FunctionType { get { return Post; } }
        protected override string EntryPoint { get { return "/Reman_Login"; } }
        protected internal override int OperationId { get { return 114; } }
        public SoltaRenLoginOperation(Args args) : base(args) { }
    }
}
