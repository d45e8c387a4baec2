// Stand-in for System.Management (WMI) off Windows: reads the class name and the
// "Name='value' AND ..." conditions of the WQL queries the service writes.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Management
{
    internal class Wql
    {
        private static readonly Regex Select = new Regex(@"^\s*SELECT\s+.+?\s+FROM\s+(\w+)(?:\s+WHERE\s+(.*?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Condition = new Regex(@"(\w+)\s*=\s*'((?:\\.|[^'\\])*)'");

        public string ClassName { get; private set; }
        public Dictionary<string, string> Conditions { get; private set; }

        public static Wql Parse(string query)
        {
            var match = Select.Match(query ?? string.Empty);
            if (!match.Success)
                throw new ManagementException("Invalid query");
            var wql = new Wql { ClassName = match.Groups[1].Value, Conditions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) };
            // Only Name='value' pairs are read and all must match; unlike WMI, OR acts as AND.
            foreach (Match condition in Condition.Matches(match.Groups[2].Value))
                wql.Conditions[condition.Groups[1].Value] = Regex.Replace(condition.Groups[2].Value, @"\\(.)", "$1");
            return wql;
        }

        public bool Matches(ManagementBaseObject instance)
        {
            foreach (var condition in Conditions)
            {
                var value = instance[condition.Key];
                if (value == null || !string.Equals(value.ToString(), condition.Value, StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
        {
        }
    }
}
