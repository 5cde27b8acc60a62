// Stand-in for the Parse SDK, the backend of the world score table: rows are kept in memory for the
// run, guarded by one lock, since the game's continuations run on the thread pool.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseObject
    {
        static readonly object gate = new object();
        static readonly List<ParseObject> rows = new List<ParseObject>();
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        readonly string className;

        public ParseObject(string className)
        {
            this.className = className;
        }

        public object this[string key]
        {
            get { lock (gate) return fields.TryGetValue(key, out var value) ? value : null; }
            set { lock (gate) fields[key] = value; }
        }

        public T Get<T>(string key)
        {
            return (T)Convert.ChangeType(this[key], typeof(T));
        }

        // A new object is stored; one already stored is the same row, so its fields are already saved.
        public Task SaveAsync()
        {
            lock (gate)
            {
                if (!rows.Contains(this))
                {
                    rows.Add(this);
                }
            }
            return Task.CompletedTask;
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className, r => true, null, int.MaxValue);
        }

        internal static List<ParseObject> Rows(string className)
        {
            lock (gate) return rows.Where(r => r.className == className).ToList();
        }
    }

    public class ParseQuery<T> where T : ParseObject
    {
        readonly string className, orderKey;
        readonly Func<ParseObject, bool> filter;
        readonly int limit;

        internal ParseQuery(string className, Func<ParseObject, bool> filter, string orderKey, int limit)
        {
            this.className = className;
            this.filter = filter;
            this.orderKey = orderKey;
            this.limit = limit;
        }

        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            return new ParseQuery<T>(className, r => filter(r) && Equals(r[key], value), orderKey, limit);
        }

        public ParseQuery<T> OrderByDescending(string key)
        {
            return new ParseQuery<T>(className, filter, key, limit);
        }

        public ParseQuery<T> Limit(int count)
        {
            return new ParseQuery<T>(className, filter, orderKey, count);
        }

        /// <summary>
        /// The rows are read at the call and the returned task is already complete, where the real
        /// query goes to the server.
        /// </summary>
        public Task<IEnumerable<T>> FindAsync()
        {
            IEnumerable<ParseObject> found = ParseObject.Rows(className).Where(filter);
            if (orderKey != null)
            {
                found = found.OrderByDescending(r => r[orderKey], Comparer<object>.Default);
            }
            return Task.FromResult<IEnumerable<T>>(found.Take(limit).Cast<T>().ToList());
        }
    }
}
