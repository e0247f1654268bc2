// Stand-in for PostSharp.Aspects: the base classes of a method-boundary aspect. PostSharp weaves the
// calls into the program at build time; without its weaver nothing calls these members.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PostSharp.Aspects
{
    public class AspectInfo
    {
    }

    public class Arguments
    {
        private readonly IList<object> _values;

        public Arguments(IList<object> values)
        {
            _values = values;
        }

        public int Count => _values.Count;

        public object GetArgument(int index) => _values[index];
    }

    public class MethodExecutionArgs
    {
        public MethodExecutionArgs(object instance, Arguments arguments)
        {
            Instance = instance;
            Arguments = arguments;
        }

        public object Instance { get; }

        public Arguments Arguments { get; }

        public Exception Exception { get; set; }
    }

    [Serializable]
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Class, AllowMultiple = true)]
    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public virtual void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo)
        {
        }

        public virtual void OnEntry(MethodExecutionArgs args)
        {
        }

        public virtual void OnSuccess(MethodExecutionArgs args)
        {
        }

        public virtual void OnException(MethodExecutionArgs args)
        {
        }
    }
}
