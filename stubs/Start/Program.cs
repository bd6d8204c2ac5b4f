// Stand-in for the host (IIS with WCF and Windows sign-in) that receives a request and calls
// PowerShellService: for one request it sets HttpContext.Current, calls the named operation with
// its arguments and prints the result as DataContract XML.
//   PoshBoard.Start <Operation> [argument ...]
// Strings and bools are given as text; PBWidget, PBPage and PBConfiguration as a file holding the
// DataContract XML that the wire carries. Settings (environment): POSHBOARD_SITE, the folder that
// holds PoshBoardWebConfig.xml (default: beside this program); POSHBOARD_USER and POSHBOARD_GROUPS
// (comma-separated), the signed-in user (default: the OS user, in the group Everyone).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.ServiceModel;
using System.Web;
using System.Xml;
using PoshBoard.Web;

namespace PoshBoard.Start
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: PoshBoard.Start <Operation> [argument ...]");
                return 2;
            }
            string site = Environment.GetEnvironmentVariable("POSHBOARD_SITE") ?? AppContext.BaseDirectory;
            string user = Environment.GetEnvironmentVariable("POSHBOARD_USER");
            string groups = Environment.GetEnvironmentVariable("POSHBOARD_GROUPS") ?? "";
            WindowsIdentity identity = string.IsNullOrEmpty(user) ? WindowsIdentity.GetCurrent()
                : new WindowsIdentity(user, groups.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
            HttpContext.Current = new HttpContext(site, identity);

            MethodInfo operation = typeof(PowerShellService).GetMethods()
                .FirstOrDefault(m => m.Name == args[0] && m.GetCustomAttribute<OperationContractAttribute>() != null);
            if (operation == null)
            {
                Console.Error.WriteLine("no operation " + args[0]);
                return 2;
            }
            ParameterInfo[] parameters = operation.GetParameters();
            if (parameters.Length != args.Length - 1)
            {
                Console.Error.WriteLine(operation.Name + " takes " + string.Join(", ", parameters.Select(p => p.ParameterType.Name + " " + p.Name)));
                return 2;
            }
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
                values[i] = ReadArgument(parameters[i].ParameterType, args[i + 1]);

            object result;
            try
            {
                result = operation.Invoke(new PowerShellService(), values);
            }
            catch (TargetInvocationException e)
            {
                // WCF would answer the client with a fault; here the message goes to stderr.
                Console.Error.WriteLine(operation.Name + " failed: " + e.InnerException.Message);
                return 1;
            }
            if (operation.ReturnType != typeof(void))
            {
                using (XmlWriter writer = XmlWriter.Create(Console.Out, new XmlWriterSettings { Indent = true }))
                    new DataContractSerializer(operation.ReturnType).WriteObject(writer, result);
                Console.WriteLine();
            }
            return 0;
        }

        static object ReadArgument(Type type, string text)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(bool)) return bool.Parse(text);
            using (XmlReader reader = XmlReader.Create(text))
                return new DataContractSerializer(type).ReadObject(reader);
        }
    }
}
