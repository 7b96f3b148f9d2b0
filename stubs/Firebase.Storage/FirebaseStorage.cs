// Replacement for the Firebase.Storage client: files are kept in a local folder, one sub-folder per
// bucket, under FIREBASE_STORAGE_ROOT (default: <local application data>/FirebaseStorage). Download
// URLs are file:// URLs of those files. Only the members FireStoreUpload calls are here.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Firebase.Storage
{
    public class FirebaseStorageOptions
    {
        public Func<Task<string>> AuthTokenAsyncFactory { get; set; }
        public bool ThrowOnCancel { get; set; }
    }

    public class FirebaseStorage
    {
        public FirebaseStorage(string storageBucket, FirebaseStorageOptions options = null)
        {
            string root = Environment.GetEnvironmentVariable("FIREBASE_STORAGE_ROOT");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FirebaseStorage");
            }
            Folder = Path.Combine(root, storageBucket);
        }

        internal string Folder { get; }

        public FirebaseStorageReference Child(string childRoot)
        {
            return new FirebaseStorageReference(Path.Combine(Folder, childRoot));
        }
    }

    public class FirebaseStorageReference
    {
        private readonly string path;

        internal FirebaseStorageReference(string path)
        {
            this.path = path;
        }

        public FirebaseStorageReference Child(string name)
        {
            return new FirebaseStorageReference(Path.Combine(path, name));
        }

        public FirebaseStorageTask PutAsync(Stream stream, CancellationToken cancellationToken)
        {
            return new FirebaseStorageTask(path, stream, cancellationToken);
        }

        public Task<string> GetDownloadUrlAsync()
        {
            if (!File.Exists(path))
            {
                return Task.FromException<string>(new FileNotFoundException("Object does not exist.", path));
            }
            return Task.FromResult(new Uri(path).AbsoluteUri);
        }

        public Task DeleteAsync()
        {
            if (!File.Exists(path))
            {
                return Task.FromException(new FileNotFoundException("Object does not exist.", path));
            }
            File.Delete(path);
            return Task.CompletedTask;
        }
    }

    // An upload in progress; awaiting it gives the download URL.
    public class FirebaseStorageTask
    {
        private readonly Task<string> task;

        internal FirebaseStorageTask(string path, Stream stream, CancellationToken cancellationToken)
        {
            Progress = new Progress<FirebaseStorageProgress>();
            task = Task.Run(async () =>
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                long length = stream.CanSeek ? stream.Length - stream.Position : 0;
                using (FileStream file = File.Create(path))
                {
                    await stream.CopyToAsync(file, 81920, cancellationToken);
                    ((IProgress<FirebaseStorageProgress>)Progress).Report(new FirebaseStorageProgress(file.Length, Math.Max(length, file.Length)));
                }
                return new Uri(path).AbsoluteUri;
            }, cancellationToken);
        }

        public Progress<FirebaseStorageProgress> Progress { get; }

        public TaskAwaiter<string> GetAwaiter()
        {
            return task.GetAwaiter();
        }
    }

    public class FirebaseStorageProgress
    {
        public FirebaseStorageProgress(long position, long length)
        {
            Position = position;
            Length = length;
        }

        public long Position { get; }
        public long Length { get; }
        public int Percentage => Length == 0 ? 100 : (int)(Position * 100 / Length);
    }
}
