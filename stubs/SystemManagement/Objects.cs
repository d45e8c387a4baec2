// Stand-in for System.Management (WMI) off Windows: the object, class and searcher types
// SystemChecker uses, answering from this machine (see MachineData).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Management
{
    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; set; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly Dictionary<string, PropertyData> properties = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

        public PropertyData this[string propertyName]
        {
            get
            {
                PropertyData data;
                if (!properties.TryGetValue(propertyName, out data))
                    throw new ManagementException("Not found: " + propertyName);
                return data;
            }
        }

        internal bool Contains(string propertyName)
        {
            return properties.ContainsKey(propertyName);
        }

        internal void Set(string name, object value)
        {
            properties[name] = new PropertyData(name, value);
        }

        public IEnumerator GetEnumerator()
        {
            return properties.Values.GetEnumerator();
        }
    }

    public class ManagementBaseObject : IDisposable
    {
        internal ManagementBaseObject(IDictionary<string, object> values)
        {
            Properties = new PropertyDataCollection();
            if (values != null)
                foreach (var value in values)
                    Properties.Set(value.Key, value.Value);
        }

        public virtual PropertyDataCollection Properties { get; private set; }

        public virtual object this[string propertyName]
        {
            // An unknown property reads as null here, where System.Management throws
            // ManagementException.
            get { return Properties.Contains(propertyName) ? Properties[propertyName].Value : null; }
            set { Properties.Set(propertyName, value); }
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        private readonly string path;
        private bool bound;

        internal ManagementObject(IDictionary<string, object> values) : base(values)
        {
            bound = true;
        }

        /// <summary>Path "Class.Key=\"value\"" or "Class=@" (the single instance); bound on first read.</summary>
        public ManagementObject(string path) : base(null)
        {
            this.path = path;
        }

        public override PropertyDataCollection Properties
        {
            get
            {
                if (!bound)
                    Get();
                return base.Properties;
            }
        }

        public override object this[string propertyName]
        {
            get
            {
                if (!bound)
                    Get();
                return base[propertyName];
            }
            set { base[propertyName] = value; }
        }

        public void Get()
        {
            if (bound || path == null)
                return;
            var parts = path.Split(new[] { '.', '=' }, 2);
            var instances = MachineData.Instances(parts[0]);
            // A path without a key binds to the first instance; WMI accepts that only for a
            // singleton class.
            ManagementObject found = instances.FirstOrDefault();
            if (parts.Length == 2 && parts[1] != "@" && path.Contains("."))
            {
                var key = parts[1].Split(new[] { '=' }, 2);
                var keyValue = key.Length == 2 ? key[1].Trim('"', '\'') : string.Empty;
                found = instances.FirstOrDefault(i => i[key[0]] != null && string.Equals(i[key[0]].ToString(), keyValue, StringComparison.OrdinalIgnoreCase));
            }
            if (found == null)
                throw new ManagementException("Not found");
            foreach (PropertyData property in found.Properties)
                base.Properties.Set(property.Name, property.Value);
            bound = true;
        }
    }

    public class ManagementClass : ManagementObject
    {
        private readonly string className;

        public ManagementClass(string path) : base(new Dictionary<string, object>())
        {
            // The whole path is taken as the class name, so a path with a namespace such as
            // root\cimv2:Win32_BIOS is refused.
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(MachineData.Instances(className));
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(IEnumerable<ManagementObject> items)
        {
            this.items = items.ToList();
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        public ManagementObjectCollection Get()
        {
            var query = Wql.Parse(queryString);
            return new ManagementObjectCollection(MachineData.Instances(query.ClassName).Where(query.Matches));
        }

        public void Dispose()
        {
        }
    }
}
