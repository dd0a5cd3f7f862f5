// Stand-in for the WMI classes of System.Management, which Mono does not implement: only what the
// licence check calls. It answers "Select * From Win32_BaseBoard" with one board whose
// SerialNumber is this machine's id (/etc/machine-id); any other query finds nothing.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
            set { properties[propertyName] = value; }
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public List<ManagementObject> Get()
        {
            List<ManagementObject> found = new List<ManagementObject>();
            if (query.Trim().EndsWith("Win32_BaseBoard", StringComparison.OrdinalIgnoreCase))
            {
                ManagementObject board = new ManagementObject();
                board["SerialNumber"] = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                found.Add(board);
            }
            return found;
        }
    }
}
