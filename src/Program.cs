using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using PostSharp.Aspects;

namespace RenvoVel
{
    /// <summary>
    /// The start: "LorriliaService32 WMI &lt;Controller&gt; &lt;Method&gt; [args...]" calls one public
    /// method of a controller, picked by name and argument count, and prints its result. The call
    /// goes through the aspects on the method and its class ([LogAspect] logs it).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Type controller = args.Length >= 3 && args[0] == "WMI" ? typeof(Program).Assembly.GetType("RenvoVel." + args[1]) : null;
            string[] arguments = args.Skip(3).ToArray();
            MethodInfo method = controller == null ? null : controller
                .GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == args[2] && m.GetParameters().Length == arguments.Length);
            if (method == null)
            {
                Console.Error.WriteLine("usage: LorriliaService32 WMI <Controller> <Method> [args...]");
                return 2;
            }

            object result;
            try
            {
                object target = method.IsStatic ? null : AspectInvoker.Invoke(controller.GetConstructor(Type.EmptyTypes), null, new object[0]);
                result = AspectInvoker.Invoke(method, target, arguments);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }

            if (method.ReturnType != typeof(void))
                Console.WriteLine(Format(result));
            return 0;
        }

        /// <summary>
        /// A list of dictionaries as key:value lines (a DIV entry prints DIV:DIV), a string as it
        /// is, anything else as JSON.
        /// </summary>
        public static string Format(object result)
        {
            if (result is List<Dictionary<string, string>> list)
                return string.Join(Environment.NewLine, list.SelectMany(d => d).Select(e => e.Key + ":" + e.Value));
            if (result is string text)
                return text;
            return JsonConvert.SerializeObject(result, Formatting.Indented);
        }
    }
}
