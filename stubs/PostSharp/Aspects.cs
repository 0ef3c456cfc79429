// Stand-in for PostSharp's method-boundary aspects, whose weaver is not served here. Instead of
// weaving, AspectInvoker.Invoke calls a method (or constructor) with the aspects found on it and
// on its class: OnEntry before, OnException when it throws, OnExit after.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace PostSharp.Aspects
{
    public class MethodExecutionArgs
    {
        public MethodBase Method { get; set; }
        public object[] Arguments { get; set; }
        public object ReturnValue { get; set; }
        public Exception Exception { get; set; }
    }

    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public virtual void OnEntry(MethodExecutionArgs args)
        {
        }

        public virtual void OnExit(MethodExecutionArgs args)
        {
        }

        public virtual void OnException(MethodExecutionArgs args)
        {
        }
    }

    public static class AspectInvoker
    {
        /// <summary>Calls the method; an exception it throws is rethrown as it was thrown.</summary>
        public static object Invoke(MethodBase method, object target, object[] arguments)
        {
            var aspects = method.GetCustomAttributes<OnMethodBoundaryAspect>()
                .Concat(method.DeclaringType.GetCustomAttributes<OnMethodBoundaryAspect>()).ToList();
            var args = new MethodExecutionArgs { Method = method, Arguments = arguments };
            aspects.ForEach(a => a.OnEntry(args));
            try
            {
                args.ReturnValue = method is ConstructorInfo constructor ? constructor.Invoke(arguments) : method.Invoke(target, arguments);
            }
            catch (TargetInvocationException ex)
            {
                args.Exception = ex.InnerException;
                aspects.ForEach(a => a.OnException(args));
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
            finally
            {
                aspects.ForEach(a => a.OnExit(args));
            }
            return args.ReturnValue;
        }
    }
}
