/*
 * Names whether a help-page sample applies to the request or to the response; there are only these
 * two values.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using System.Web.Http.Description;
using Newtonsoft.Json;

namespace ObveTro.Areas.HelpPage
{
    /// <summary>
    /// This is used to identify the place where the sample should be applied.
    /// </summary>
    public enum SampleDirection
    {
        Request,
        Response
    }
}
