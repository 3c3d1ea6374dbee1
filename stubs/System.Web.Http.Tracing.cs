// Stand-in for Microsoft.AspNet.WebApi.Tracing, which NuGet does not serve here: the
// EnableSystemDiagnosticsTracing extension that WebApiConfig calls. It registers a trace writer
// that sends Web API's trace records to System.Diagnostics.Trace.
using System.Diagnostics;
using System.Net.Http;
using System.Web.Http.Tracing;

namespace System.Web.Http
{
    public static class SystemDiagnosticsTracingExtensions
    {
        public static ITraceWriter EnableSystemDiagnosticsTracing(this HttpConfiguration configuration)
        {
            var writer = new SystemDiagnosticsTraceWriter();
            configuration.Services.Replace(typeof(ITraceWriter), writer);
            return writer;
        }
    }
}

namespace System.Web.Http.Tracing
{
    public class SystemDiagnosticsTraceWriter : ITraceWriter
    {
        public void Trace(HttpRequestMessage request, string category, TraceLevel level, Action<TraceRecord> traceAction)
        {
            if (level == TraceLevel.Off)
                return;
            var record = new TraceRecord(request, category, level);
            traceAction(record);
            string text = string.Format("{0} {1} {2} {3} {4}", record.Category, record.Operator, record.Operation,
                record.Message, record.Exception);
            if (level >= TraceLevel.Error)
                System.Diagnostics.Trace.TraceError(text);
            else if (level == TraceLevel.Warn)
                System.Diagnostics.Trace.TraceWarning(text);
            else
                System.Diagnostics.Trace.TraceInformation(text);
        }
    }
}
