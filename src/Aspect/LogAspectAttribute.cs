using System;
using System.Linq;
using Newtonsoft.Json;
using PostSharp.Aspects;
using RenvoVel;

namespace Aspect
{
    /// <summary>
    /// Logs the entry, exit and exceptions of the methods it is put on (or of every method of the
    /// class it is put on); with Category = AlwaysFull the arguments and the result too.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method)]
    public class LogAspectAttribute : OnMethodBoundaryAspect
    {
        public const int AlwaysFull = 1;

        public int Category { get; set; }

        public override void OnEntry(MethodExecutionArgs args)
        {
            string arguments = Category == AlwaysFull ? "(" + string.Join(", ", args.Arguments.Select(a => JsonConvert.SerializeObject(a))) + ")" : string.Empty;
            Logger.getInstance().info("Entering " + Name(args) + arguments);
        }

        public override void OnException(MethodExecutionArgs args)
        {
            ErrorHandler.getInstance().handle(args.Exception);
        }

        public override void OnExit(MethodExecutionArgs args)
        {
            string result = Category == AlwaysFull && args.Exception == null ? " returning " + JsonConvert.SerializeObject(args.ReturnValue) : string.Empty;
            Logger.getInstance().info("Leaving " + Name(args) + result);
        }

        private static string Name(MethodExecutionArgs args)
        {
            return args.Method.DeclaringType.Name + "." + args.Method.Name;
        }
    }
}
