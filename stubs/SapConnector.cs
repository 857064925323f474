// Stand-in for SAP's .NET connector and the SAP system behind it, run in process: no address is
// dialled. It keeps the sales orders it creates for the life of the process and answers the two
// function modules that src/ calls, ZSD_CREATEORDER_ZZJ and ZSDFUDPD. Only the members src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SAP.Middleware.Connector
{
    /// <summary>
    /// The connector's real GetDestination builds its destination from these parameters; this stub
    /// ignores them and connects to nothing.
    /// </summary>
    public class RfcConfigParameters : Dictionary<string, string>
    {
        public const string Name = "NAME";
        public const string AppServerHost = "ASHOST";
        public const string SystemNumber = "SYSNR";
        public const string User = "USER";
        public const string Password = "PASSWD";
        public const string Client = "CLIENT";
        public const string Language = "LANG";
        public const string PoolSize = "POOL_SIZE";
        public const string MaxPoolSize = "MAX_POOL_SIZE";
        public const string IdleTimeout = "IDLE_TIMEOUT";
    }

    public static class RfcDestinationManager
    {
        public static RfcDestination GetDestination(RfcConfigParameters parameters) => new RfcDestination();
    }

    public class RfcDestination
    {
        public RfcRepository Repository { get; } = new RfcRepository();
    }

    public class RfcRepository
    {
        /// <summary>
        /// In SAP's connector, CreateFunction looks the module up in the system's repository and
        /// throws for an unknown name; here any name is accepted, and the failure comes only at
        /// Invoke.
        /// </summary>
        public IRfcFunction CreateFunction(string name) => new RfcFunction(name);

        public RfcStructureMetadata GetStructureMetadata(string name) => new RfcStructureMetadata();
    }

    public class RfcStructureMetadata
    {
        public IRfcStructure CreateStructure() => new RfcStructure();
    }

    public interface IRfcStructure
    {
        void SetValue(string name, object value);
        object GetValue(string name);
        string GetString(string name);
    }

    public interface IRfcTable : IEnumerable<IRfcStructure>
    {
        void Insert(IRfcStructure row);
    }

    public interface IRfcFunction
    {
        void SetValue(string name, object value);
        IRfcTable GetTable(string name);
        string GetString(string name);
        void Invoke(RfcDestination destination);
    }

    /// <summary>Fields by name, as SAP does not tell their case apart.</summary>
    internal class RfcStructure : IRfcStructure
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The real connector throws for a field the function's metadata does not define; this stub
        /// stores any name, and GetTable below creates any table on first use.
        /// </summary>
        public void SetValue(string name, object value) { values[name] = value; }

        public object GetValue(string name) => values.TryGetValue(name, out var value) ? value : null;

        public string GetString(string name) => Convert.ToString(GetValue(name)) ?? "";
    }

    internal class RfcTable : IRfcTable
    {
        private readonly List<IRfcStructure> rows = new List<IRfcStructure>();

        public void Insert(IRfcStructure row) { rows.Add(row); }

        public IEnumerator<IRfcStructure> GetEnumerator() => rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    internal class RfcFunction : RfcStructure, IRfcFunction
    {
        private readonly string name;

        public RfcFunction(string name) { this.name = name; }

        public IRfcTable GetTable(string tableName)
        {
            if (!(GetValue(tableName) is IRfcTable table)) SetValue(tableName, table = new RfcTable());
            return table;
        }

        public void Invoke(RfcDestination destination)
        {
            switch (name)
            {
                case "ZSD_CREATEORDER_ZZJ": SapSystem.CreateOrder(this); break;
                case "ZSDFUDPD": SapSystem.FindOrders(this); break;
                default: throw new InvalidOperationException("Function module " + name + " does not exist.");
            }
        }
    }

    /// <summary>The sales orders of the stand-in SAP system.</summary>
    internal static class SapSystem
    {
        private class SalesOrder
        {
            public string Number, Customer, Text;
            public DateTime Created;
        }

        private static readonly List<SalesOrder> orders = new List<SalesOrder>();

        public static void CreateOrder(IRfcFunction function)
        {
            var result = new RfcStructure();
            function.GetTable("LT_RETURN").Insert(result);
            string customer = function.GetString("IN_KUNNR");
            if (string.IsNullOrWhiteSpace(customer))
            {
                result.SetValue("Message", "未输入客户编号 IN_KUNNR，销售订单未创建。");
                return;
            }
            var items = function.GetTable("OUT_VBAP");
            lock (orders)
            {
                var order = new SalesOrder
                {
                    Number = (orders.Count + 1).ToString("D10"),
                    Customer = customer,
                    Text = string.Join("; ", items.Select(i => i.GetString("ZPTEXT")).Distinct()),
                    Created = DateTime.Today,
                };
                orders.Add(order);
                function.SetValue("OUT_VBELN", order.Number);
                result.SetValue("Message", "销售订单 " + order.Number + " 已创建成功。");
            }
        }

        public static void FindOrders(IRfcFunction function)
        {
            string customer = function.GetString("IN_KUNNR");
            DateTime low = Convert.ToDateTime(function.GetString("IN_ERDAT_LOW")).Date;
            DateTime high = Convert.ToDateTime(function.GetString("IN_ERDAT_HIGH")).Date;
            var found = function.GetTable("OUT_DPD");
            lock (orders)
            {
                foreach (var order in orders.Where(o => o.Customer == customer && o.Created >= low && o.Created <= high))
                {
                    var row = new RfcStructure();
                    row.SetValue("VBELN", order.Number);
                    row.SetValue("ZJGWB", order.Text);
                    found.Insert(row);
                }
            }
        }
    }
}
