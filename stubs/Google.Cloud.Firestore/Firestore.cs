// Replacement for the Google.Cloud.Firestore client library: a small document database kept in this
// process. Documents are field maps stored under their path ("coll/doc/subcoll/subdoc"); one store per
// project id. Only the members the setup program calls are here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Google.Cloud.Firestore
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FirestoreDataAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class FirestorePropertyAttribute : Attribute
    {
        public FirestorePropertyAttribute()
        {
        }

        public FirestorePropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public sealed class FirestoreDb
    {
        private static readonly Dictionary<string, FirestoreDb> stores = new Dictionary<string, FirestoreDb>();
        internal readonly Dictionary<string, Dictionary<string, object>> docs = new Dictionary<string, Dictionary<string, object>>();

        private FirestoreDb()
        {
        }

        public static FirestoreDb Create(string projectId)
        {
            lock (stores)
            {
                if (!stores.TryGetValue(projectId, out FirestoreDb db))
                {
                    stores[projectId] = db = new FirestoreDb();
                }
                return db;
            }
        }

        public CollectionReference Collection(string path)
        {
            return new CollectionReference(this, path);
        }
    }

    public sealed class CollectionReference
    {
        private readonly FirestoreDb db;

        internal CollectionReference(FirestoreDb db, string path)
        {
            this.db = db;
            Path = path;
        }

        internal string Path { get; }

        public DocumentReference Document(string id)
        {
            return new DocumentReference(db, Path + "/" + id);
        }

        public Task<QuerySnapshot> GetSnapshotAsync()
        {
            lock (db.docs)
            {
                string prefix = Path + "/";
                var found = db.docs.Where(d => d.Key.StartsWith(prefix, StringComparison.Ordinal) && d.Key.IndexOf('/', prefix.Length) < 0)
                    .OrderBy(d => d.Key, StringComparer.Ordinal)
                    .Select(d => new DocumentSnapshot(d.Key, new Dictionary<string, object>(d.Value)))
                    .ToList();
                return Task.FromResult(new QuerySnapshot(found));
            }
        }
    }

    public sealed class DocumentReference
    {
        private readonly FirestoreDb db;

        internal DocumentReference(FirestoreDb db, string path)
        {
            this.db = db;
            Path = path;
        }

        internal string Path { get; }

        public CollectionReference Collection(string id)
        {
            return new CollectionReference(db, Path + "/" + id);
        }

        public Task<DocumentSnapshot> GetSnapshotAsync()
        {
            lock (db.docs)
            {
                db.docs.TryGetValue(Path, out Dictionary<string, object> data);
                return Task.FromResult(new DocumentSnapshot(Path, data == null ? null : new Dictionary<string, object>(data)));
            }
        }

        // Creates or replaces the document with the given field map.
        public Task<WriteResult> SetAsync(object documentData)
        {
            if (!(documentData is IDictionary<string, object> fields))
            {
                throw new ArgumentException("Document data must be a field map.", nameof(documentData));
            }
            lock (db.docs)
            {
                db.docs[Path] = new Dictionary<string, object>(fields);
            }
            return Task.FromResult(new WriteResult());
        }

        // Changes the given fields of an existing document; fails when the document does not exist.
        public Task<WriteResult> UpdateAsync(IDictionary<string, object> updates)
        {
            lock (db.docs)
            {
                if (!db.docs.TryGetValue(Path, out Dictionary<string, object> data))
                {
                    return Task.FromException<WriteResult>(new InvalidOperationException("NotFound: no document to update: " + Path));
                }
                foreach (var kv in updates)
                {
                    data[kv.Key] = kv.Value;
                }
            }
            return Task.FromResult(new WriteResult());
        }

        // Deletes the document; its sub-collections stay, as on the server.
        public Task<WriteResult> DeleteAsync()
        {
            lock (db.docs)
            {
                db.docs.Remove(Path);
            }
            return Task.FromResult(new WriteResult());
        }
    }

    public sealed class WriteResult
    {
    }

    public sealed class DocumentSnapshot
    {
        private readonly Dictionary<string, object> data;

        internal DocumentSnapshot(string path, Dictionary<string, object> data)
        {
            this.data = data;
        }

        public bool Exists => data != null;

        // Fills a [FirestoreData] class through its [FirestoreProperty] properties.
        public T ConvertTo<T>() where T : new()
        {
            if (data == null)
            {
                return default(T);
            }
            if (typeof(T).GetCustomAttribute<FirestoreDataAttribute>() == null)
            {
                throw new ArgumentException(typeof(T).Name + " is not marked [FirestoreData].");
            }
            T obj = new T();
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                var attr = p.GetCustomAttribute<FirestorePropertyAttribute>();
                if (attr != null && data.TryGetValue(attr.Name ?? p.Name, out object value) && value != null)
                {
                    p.SetValue(obj, Convert.ChangeType(value, p.PropertyType, CultureInfo.InvariantCulture));
                }
            }
            return obj;
        }
    }

    public sealed class QuerySnapshot
    {
        internal QuerySnapshot(IReadOnlyList<DocumentSnapshot> documents)
        {
            Documents = documents;
        }

        public IReadOnlyList<DocumentSnapshot> Documents { get; }
    }
}
