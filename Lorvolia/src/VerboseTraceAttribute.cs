/*
 * PostSharp method-boundary aspect that writes entry, success and exception lines to
 * System.Diagnostics.Trace for each method it is applied to. The qualified method name is worked
 * out once at build time and kept in the serialized aspect; OnEntry indents the trace output and
 * OnSuccess or OnException unindents it, so nested traced calls show as an indented tree.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using PostSharp.Aspects;

namespace Lorvolia
{
    
    [Serializable]
    public class VerboseTraceAttribute : OnMethodBoundaryAspect
    {
        private string _methodName;

        // This method is called at build time.
        public override void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo)
        {
            _methodName = method.DeclaringType.FullName + "." + method.Name;
        }

        public override void OnEntry(MethodExecutionArgs args)
        {
            Trace.TraceInformation("{0}: Enter", _methodName);
            Trace.Indent();
        }

        public override void OnSuccess(MethodExecutionArgs args)
        {
            Trace.Unindent();
            Trace.TraceInformation("{0}: Success", _methodName);
        }

        /// <summary>
        /// Writes one error line such as "Ns.Type.Method(this=obj; 1, null): Exception
        /// InvalidOperationException: message", with null arguments shown as "null"; no Success
        /// line is written for that call.
        /// </summary>
        public override void OnException(MethodExecutionArgs args)
        {
            Trace.Unindent();
            StringBuilder sb = new StringBuilder(1024);
            sb.Append(_methodName);
            sb.Append('(');

            object instance = args.Instance;

            if (instance != null)
            {
                sb.Append("this=");
                sb.Append(instance);

                if (args.Arguments.Count > 0)
                    sb.Append("; ");
            }

            for (int i = 0; i < args.Arguments.Count; i++)
            {
                if (i > 0)
                    sb.Append(", ");

                sb.Append(args.Arguments.GetArgument(i) ?? "null");
            }

            sb.AppendFormat("): Exception ");
            sb.Append(args.Exception.GetType().Name);
            sb.Append(": ");
            sb.Append(args.Exception.Message);
            Trace.TraceError(sb.ToString());
        }
    }
}
